/*
 * Checks TorriraEnvironmentConfig's settings: global and per-server values, and fallback from
 * server to global. It also covers deletion by emptying a value, the need for a server in server
 * settings, server values equal to the global one, the install flags raised by a changed
 * installation folder, and encryption of setting text. The server added to ServerList is removed
 * at the end of its test.
 */
using System;
using System.Collections.Generic;
using Torrira.Installer.EnvironmentConfig;
using Xunit;

namespace Installer.Tests
{
    /// <summary>
    /// The configuration lives in static dictionaries of TorriraEnvironmentConfig, so each test
    /// uses keys and servers of its own.
    /// </summary>
    public class EnvironmentConfigTests
    {
        private static string Key(string _name)
        {
            // A GUID suffix gives each test a key that no other test or run writes.
            return _name + "_" + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void Settings_written_globally_and_per_server_read_back_with_global_fallback()
        {
            Guid server = Guid.NewGuid();
            string portKey = Key("SQLServerPort");
            string folderKey = Key("BackupFolder");

            TorriraEnvironmentConfig.SetGlobalConfig("", portKey, "1433");
            TorriraEnvironmentConfig.SetLocalConfig(server, null, folderKey, @"D:\Backup");

            Assert.Equal("1433", TorriraEnvironmentConfig.GetGlobalConfig("", portKey).ConfigValue);
            // GetConfig finds no server value for the port and falls back to the global one.
            Assert.Equal("1433", TorriraEnvironmentConfig.GetConfig(server, null, portKey).ConfigValue);
            Assert.Equal(@"D:\Backup", TorriraEnvironmentConfig.GetLocalConfig(server, null, folderKey).ConfigValue);
            // GetLocalConfig does not fall back to the global value: with no server value, it
            // returns the given default.
            Assert.Equal("none", TorriraEnvironmentConfig.GetLocalConfig(server, null, portKey, "none").ConfigValue);

            TorriraEnvironmentConfig.SetLocalConfig(server, null, portKey, "1500");
            Assert.Equal("1500", TorriraEnvironmentConfig.GetConfig(server, null, portKey).ConfigValue);
            // A server with no value of its own still reads the global 1433.
            Assert.Equal("1433", TorriraEnvironmentConfig.GetConfig(Guid.NewGuid(), null, portKey).ConfigValue);
        }

        [Fact]
        public void Emptied_setting_is_marked_deleted_and_reads_as_the_default()
        {
            Guid server = Guid.NewGuid();
            string key = Key("RepositoryAdresse");

            TorriraEnvironmentConfig.SetLocalConfig(server, null, key, "http://127.0.0.1/repo");
            ConfigValues stored = TorriraEnvironmentConfig.GetLocalConfig(server, null, key);
            TorriraEnvironmentConfig.SetLocalConfig(server, null, key, "");

            // The object read before emptying is itself flagged Deleted, and later reads return
            // the given default.
            Assert.True(stored.Deleted);
            Assert.Equal("fallback", TorriraEnvironmentConfig.GetLocalConfig(server, null, key, "fallback").ConfigValue);
        }

        [Fact]
        public void Server_settings_need_a_server()
        {
            // Guid.Empty is refused by both the server setter and the combined setter.
            Assert.Throws<Exception>(() => TorriraEnvironmentConfig.SetLocalConfig(Guid.Empty, null, Key("X"), "1"));
            Assert.Throws<Exception>(() => TorriraEnvironmentConfig.SetConfig(Guid.Empty, null, Key("X"), "1"));
        }

        [Fact]
        public void Server_setting_equal_to_the_global_one_is_not_stored_for_the_server()
        {
            Guid server = Guid.NewGuid();
            string key = Key("SmtpServer");

            Guid otherServer = Guid.NewGuid();

            TorriraEnvironmentConfig.SetConfig(server, null, key, "mail1");
            TorriraEnvironmentConfig.SetConfig(otherServer, null, key, "MAIL1");

            // After the first call, both the global value and the first server's value are mail1.
            Assert.Equal("mail1", TorriraEnvironmentConfig.GetGlobalConfig("", key).ConfigValue);
            Assert.Equal("mail1", TorriraEnvironmentConfig.GetLocalConfig(server, null, key).ConfigValue);
            // The second call differs only in case from the global value and stores nothing for
            // the other server, which still reads mail1 through GetConfig.
            Assert.Equal("none", TorriraEnvironmentConfig.GetLocalConfig(otherServer, null, key, "none").ConfigValue);
            Assert.Equal("mail1", TorriraEnvironmentConfig.GetConfig(otherServer, null, key).ConfigValue);
        }

        [Fact]
        public void Changing_the_installation_folder_forces_a_reinstall_of_the_server()
        {
            Guid serverGuid = Guid.NewGuid();
            // The server is registered in ServerList so that its install flags can be read back.
            TorriraEnvironmentConfig.ServerList[serverGuid] = new Server { ServerGuid = serverGuid, ServerAddress = "127.0.0.1" };

            TorriraEnvironmentConfig.SetLocalConfig(serverGuid, null, "CurrentInstallationFolder", @"C:\Apps");
            TorriraEnvironmentConfig.SetLocalConfig(serverGuid, null, "InstallationFolder", @"C:\Apps");
            // Setting the current folder, then the same folder as the installation folder, then a
            // different one, ends with both flags set and the new folder stored.
            TorriraEnvironmentConfig.SetLocalConfig(serverGuid, null, "InstallationFolder", @"D:\Apps");

            Assert.True(TorriraEnvironmentConfig.ServerList[serverGuid].ForceInstall);
            Assert.True(TorriraEnvironmentConfig.ServerList[serverGuid].ForceUninstall);
            Assert.Equal(@"D:\Apps", TorriraEnvironmentConfig.GetLocalConfig(serverGuid, null, "InstallationFolder").ConfigValue);
            // The entry is removed from the shared static list so that it does not outlast this
            // test.
            TorriraEnvironmentConfig.ServerList.Remove(serverGuid);
        }

        [Fact]
        public void Settings_encrypted_with_a_key_decrypt_to_the_same_text()
        {
            string key = Convert.ToBase64String(new byte[24] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 });
            string vector = Convert.ToBase64String(new byte[8] { 8, 7, 6, 5, 4, 3, 2, 1 });

            // A fixed key and vector, both as Base64 text, make encryption and decryption
            // repeatable.
            string encrypted = TorriraEnvironmentConfig.EncryptSetting(key, vector, "Password='p@ss'");

            Assert.NotEqual("Password='p@ss'", encrypted);
            Assert.Equal("Password='p@ss'", TorriraEnvironmentConfig.DecryptSetting(key, vector, encrypted));
            // Decrypt takes the text first, then the key and vector, unlike DecryptSetting. An
            // empty text comes back as an empty string.
            Assert.Equal("", TorriraEnvironmentConfig.Decrypt("", key, vector));
        }
    }
}
