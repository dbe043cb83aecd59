/*
 * Keeps the installer's environment configuration in static dictionaries shared across the
 * process: servers and their selected modules, module templates, config values and patch data. It
 * syncs these with a SQL configuration database through Manager, with two XML files in the working
 * directory and with a remote file repository. InitializeConfig must run first; it loads the
 * templates before the servers and the config values. Config reads fall back from a server value
 * to a global one keyed by Guid.Empty and a null product. An entry with Id -1 exists only in
 * memory, and the next save inserts it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Torrira.Installer.EnvironmentConfig;
using System.Reflection;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
using VxNetString;

namespace Torrira.Installer.EnvironmentConfig
{
    /// <summary>
    /// Every member is static, so one set of dictionaries serves every caller in the process, and a
    /// second InitializeConfig call clears what the first one loaded.
    /// </summary>
    public class TorriraEnvironmentConfig
    {

        /// <summary>
        /// Holds the role/module tree read from ServerRoleList.xml after filtering against
        /// roleTemplate, or null when the file is missing or nothing valid remains. It is assigned
        /// at the very end of InitializeConfig, so the role methods treat the XML as absent until
        /// then.
        /// </summary>
        private static XDocument xmlServerRoleList = null;

        /// <summary>
        /// Base64 text decoded into the Triple DES key used by the one-argument Encrypt and
        /// Decrypt; it has to decode to a length Triple DES accepts (16 or 24 bytes), otherwise
        /// assigning Key throws.
        /// </summary>
        private static string INSTALLER_ENCRYPTION_KEY = "<installer-encryption-key>";
        /// <summary>
        /// Base64 text decoded into the initialization vector for the one-argument overloads; it
        /// has to decode to the 8-byte Triple DES block size.
        /// </summary>
        private static string INSTALLER_ENCRYPTION_VECTOR = "<installer-encryption-vector>";

        /// <summary>
        /// Uses the class's fixed key and vector, so the result can be read back only by
        /// Decrypt(string) or by the three-argument Decrypt given the same pair.
        /// </summary>
        public static string Encrypt(string str)
        {
            return Encrypt(str, INSTALLER_ENCRYPTION_KEY, INSTALLER_ENCRYPTION_VECTOR);
        }

        /// <summary>
        /// Counterpart of Encrypt(string); input must be Base64 produced with the same fixed key
        /// and vector.
        /// </summary>
        public static string Decrypt(string str)
        {
            return Decrypt(str, INSTALLER_ENCRYPTION_KEY, INSTALLER_ENCRYPTION_VECTOR);
        }

        /// <summary>
        /// Null or empty input is replaced by "" and still encrypted, so the result is never empty:
        /// zero UTF-16 bytes become one 8-byte padding block, which is 12 Base64 characters. "abc"
        /// gives 6 bytes, padded to 8, and also 12 characters.
        /// </summary>
        public static string Encrypt(string _value, string _key, string _vector)
        {
            if (String.IsNullOrEmpty(_value))
                _value = "";

            // The provider is used with its default CBC mode and PKCS7 padding; Decrypt builds its
            // provider the same way, which is what lets the two round-trip.
            TripleDESCryptoServiceProvider symmetricKey = new TripleDESCryptoServiceProvider();

            symmetricKey.Key = Convert.FromBase64String(_key);
            symmetricKey.IV = Convert.FromBase64String(_vector);

            // Encoding.Unicode is UTF-16 little-endian, two bytes per character, and Decrypt turns
            // bytes back into text with the same encoding.
            byte[] data = Encoding.Unicode.GetBytes(_value);

            MemoryStream memStr = new MemoryStream();

            // The stream runs in write mode, so plaintext written in comes out as ciphertext in
            // memStr.
            CryptoStream cryptoStream = new CryptoStream(memStr, symmetricKey.CreateEncryptor(symmetricKey.Key, symmetricKey.IV),
                CryptoStreamMode.Write);

            cryptoStream.Write(data, 0, data.Length);

            // FlushFinalBlock pads and writes the last partial block; reading memStr before this
            // call would drop the final 1 to 8 bytes of ciphertext.
            cryptoStream.FlushFinalBlock();

            byte[] output = memStr.ToArray();

            cryptoStream.Close();

            memStr.Close();
            memStr = null;

            // Ciphertext is returned as Base64 so it can be stored as text in config values.
            return Convert.ToBase64String(output);
        }

        /// <summary>
        /// Returns "" at once for null or empty input, so Decrypt(Encrypt("")) also yields "". Any
        /// other input must be Base64 made with the same key, vector and provider settings. A wrong
        /// key or vector normally surfaces as a CryptographicException from the padding check in
        /// FlushFinalBlock.
        /// </summary>
        public static string Decrypt(string _value, string _key, string _vector)
        {
            if (String.IsNullOrEmpty(_value))
                return "";

            TripleDESCryptoServiceProvider symmetricKey = new TripleDESCryptoServiceProvider();

            symmetricKey.Key = Convert.FromBase64String(_key);
            symmetricKey.IV = Convert.FromBase64String(_vector);

            // Convert.FromBase64String throws FormatException when the stored value is not Base64,
            // for example a plain-text value that was never encrypted.
            byte[] data = Convert.FromBase64String(_value);

            MemoryStream memStr = new MemoryStream();

            // The decryptor is attached in write mode: ciphertext goes in and plaintext collects
            // in memStr.
            CryptoStream cryptoStream = new CryptoStream(memStr, symmetricKey.CreateDecryptor(symmetricKey.Key, symmetricKey.IV),
                CryptoStreamMode.Write);

            cryptoStream.Write(data, 0, data.Length);

            // Removes the PKCS7 padding from the final block; a mismatched key or vector usually
            // fails here.
            cryptoStream.FlushFinalBlock();

            byte[] output = memStr.ToArray();

            cryptoStream.Close();
            memStr.Close();

            // Decodes the bytes as UTF-16, mirroring Encrypt.
            return Encoding.Unicode.GetString(output);
        }

        /// <summary>
        /// Connection string used by the persistence calls that do not take one as a parameter. It
        /// is set by InitializeConfig or the property; methods with an explicit
        /// _sqlConnectionString argument use that argument instead.
        /// </summary>
        private static string connectionString = "";
        /// <summary>
        /// Assigning this property does not reload anything; the dictionaries stay as they were
        /// loaded from the previous connection.
        /// </summary>
        public static string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        /// <summary>
        /// Servers keyed by server Guid, filled by Manager.GetServers. New entries created in
        /// memory carry Id -1 until SaveServer inserts them.
        /// </summary>
        private static Dictionary<Guid, Server> serverList = new Dictionary<Guid, Server>();
        /// <summary>
        /// The setter swaps the dictionary object, while InitializeConfig clears whichever object
        /// the field holds at that moment, so outside holders of the old object stop seeing updates
        /// after a swap.
        /// </summary>
        public static Dictionary<Guid, Server> ServerList
        {
            get { return serverList; }
            set { serverList = value; }
        }

        /// <summary>
        /// Module templates keyed by module name. Several methods (GetModuleListByServer,
        /// DoesAnyServerContainsAnObsoleteModule, GetFilenameListToDownload) index this with every
        /// selected role key and throw KeyNotFoundException for a module absent here.
        /// </summary>
        private static Dictionary<string, RoleTemplate> roleTemplate = new Dictionary<string, RoleTemplate>();
        public static Dictionary<string, RoleTemplate> RoleTemplate
        {
            get { return roleTemplate; }
            set { roleTemplate = value; }
        }

        /// <summary>
        /// Unlike the other caches, this one is not cleared by InitializeConfig; it is replaced
        /// only when a dependencies dictionary is passed in.
        /// </summary>
        private static Dictionary<string, List<string>> roleTemplateDependenciesDict = new Dictionary<string, List<string>>();
        public static Dictionary<string, List<string>> RoleTemplateDependenciesDict
        {
            get { return roleTemplateDependenciesDict; }
            set { roleTemplateDependenciesDict = value; }
        }

        /// <summary>
        /// Patches keyed by version and patch number, filled from the database by
        /// GetInstalledPatches and extended from the repository's patch list by UpdatePatchList.
        /// </summary>
        private static Dictionary<PatchKey, PatchValue> patchList = new Dictionary<PatchKey, PatchValue>();
        public static Dictionary<PatchKey, PatchValue> PatchList
        {
            get { return patchList; }
            set { patchList = value; }
        }

        /// <summary>
        /// Maps a config key to the module names that use it. It mirrors GlobalConfigModuleList.xml
        /// and lets SetGlobalConfig find which selected modules are affected by a changed key.
        /// </summary>
        private static Dictionary<string, List<string>> globalConfigModuleList = new Dictionary<string, List<string>>();
        public static Dictionary<string, List<string>> GlobalConfigModuleList
        {
            get { return globalConfigModuleList; }
            set { globalConfigModuleList = value; }
        }

        /// <summary>
        /// Per-server, per-module patch records keyed by version, patch number, server id and
        /// module name.
        /// </summary>
        private static Dictionary<PatchDetailKey, PatchDetailValue> patchDetailList = new Dictionary<PatchDetailKey, PatchDetailValue>();
        public static Dictionary<PatchDetailKey, PatchDetailValue> PatchDetailList
        {
            get { return patchDetailList; }
            set { patchDetailList = value; }
        }

        /// <summary>
        /// Zip-file records for installed patch details, added or updated one at a time by
        /// UpdatePatchDetailZipFileConfig.
        /// </summary>
        private static Dictionary<PatchDetailZipFileKey, PatchDetailZipFileValue> patchDetailZipFileList = new Dictionary<PatchDetailZipFileKey, PatchDetailZipFileValue>();
        public static Dictionary<PatchDetailZipFileKey, PatchDetailZipFileValue> PatchDetailZipFileList
        {
            get { return patchDetailZipFileList; }
            set { patchDetailZipFileList = value; }
        }

        /// <summary>
        /// All config values keyed by server Guid, product and key; global values use Guid.Empty
        /// with a null product. Lookups always build a new ConfigKey, so they depend on ConfigKey
        /// comparing by those three parts. Entries set to empty stay in the dictionary flagged
        /// Deleted until a save removes their row.
        /// </summary>
        private static Dictionary<ConfigKey, ConfigValues> configDetail = new Dictionary<ConfigKey, ConfigValues>();
        /// <summary>
        /// Must be called before any other member. It clears the caches, reloads them in a fixed
        /// order and writes the SQL Server settings into the global config. The optional
        /// dictionaries merge a fresh template set and replace the dependency map.
        /// </summary>
        public static void InitializeConfig(string _connectionString,
                                            string _sqlServerName,
                                            string _sqlServerPort,
                                            string _sqlUserName,
                                            string _sqlPassword,
                                            Dictionary<string, RoleTemplate> _roleTemplateDict = null,
                                            Dictionary<string, List<string>> _roleTemplateDependenciesDict = null
                                            )
        {
            // The caches are cleared rather than recreated, so references obtained earlier through
            // the properties remain the live objects. The loaders below add entries, and
            // Dictionary.Add throws on a key that is already present.
            serverList.Clear();
            patchList.Clear();
            patchDetailList.Clear();
            patchDetailZipFileList.Clear();
            configDetail.Clear();
            roleTemplate.Clear();
            globalConfigModuleList.Clear();

            // Has to come after clearing globalConfigModuleList, because the loader calls Add for
            // each key in the file.
            LoadGlobalConfigModuleListFromXML();

            connectionString = _connectionString;

            // A name such as "HOST\INST" splits into "HOST" and "INST"; a plain "HOST" gives a
            // one-element array.
            string[] sqlServerSplit = _sqlServerName.Split('\\');

            // Database and table creation runs only when the calling assembly's manifest module
            // name contains that text; every other caller expects the schema to exist already.
            if (Assembly.GetCallingAssembly().ManifestModule.ToString().Contains("Torrira.InstallationManager"))
            {
                //Create EnvironmentConfig database and tables if missing
                Manager.CreateConfigDbAndTables(connectionString);
            }

            // Templates load first, because UpdateRoleTemplateList and the server load below both
            // look modules up in roleTemplate.
            Manager.GetRoleTemplate(connectionString, roleTemplate);
            if (_roleTemplateDict != null)
            {
                // Merging here also writes every template to the database and reloads the servers.
                UpdateRoleTemplateList(_roleTemplateDict);
            }

            if (_roleTemplateDependenciesDict != null)
            {
                roleTemplateDependenciesDict = _roleTemplateDependenciesDict;
            }

            // Loads servers and config values after the templates, so that server roles can be
            // matched to template entries.
            RefreshServerListAndConfigList();

            //Update SQL server Settings
            SetGlobalConfig("", "SQLServerName", sqlServerSplit[0], false);

            // The instance setting is written only when the name contained a backslash; otherwise
            // any stored instance name is left unchanged.
            if (sqlServerSplit.Length > 1)
            {
                SetGlobalConfig("", "SQLServerInstanceName", sqlServerSplit[1], false);
            }

            // These go through SetGlobalConfig, so they only change memory; they reach the
            // database on the next SaveConfig.
            SetGlobalConfig("", "SQLServerPort", _sqlServerPort, false);
            SetGlobalConfig("", "SQLServerUserName", _sqlUserName, false);
            SetGlobalConfig("", "SQLServerUserPWD", _sqlPassword, false);

            // Runs last because the role XML is filtered against the final template set.
            xmlServerRoleList = GetValidServerRoleListFromXml();
        }

        /// <summary>
        /// Hands the live dictionaries to Manager to fill; this method does not clear them itself.
        /// It needs roleTemplate already loaded, since server loading receives it.
        /// </summary>
        public static void RefreshServerListAndConfigList()
        {
            Manager.GetServers(connectionString, serverList, roleTemplate);

            Manager.GetConfig(connectionString, configDetail);
        }

        /// <summary>
        /// Merges an incoming template set into roleTemplate, writes every entry to the database
        /// and reloads the servers. For example, if the database holds A (Id 3) and B (Id 5) and
        /// the incoming set is {A, C}: A is updated in place, C is added with Id -1 and inserted,
        /// and B is marked Obsolete and updated.
        /// </summary>
        private static void UpdateRoleTemplateList(Dictionary<string, RoleTemplate> _roleTemplateDict)
        {
            //loop thru all new values and update or add them.
            foreach (KeyValuePair<string, RoleTemplate> kvList in _roleTemplateDict)
            {
                // Existing entries keep their database Id and are updated field by field, so the
                // save loop below updates them instead of inserting duplicates.
                if (roleTemplate.ContainsKey(kvList.Key))
                {
                    roleTemplate[kvList.Key].ModuleName = kvList.Value.ModuleName;
                    roleTemplate[kvList.Key].Version = kvList.Value.Version;
                    roleTemplate[kvList.Key].VersionDateTime = kvList.Value.VersionDateTime;
                    roleTemplate[kvList.Key].AssemblyName = kvList.Value.AssemblyName;
                    roleTemplate[kvList.Key].AssemblyType = kvList.Value.AssemblyType;
                    roleTemplate[kvList.Key].Obsolete = kvList.Value.Obsolete;
                    roleTemplate[kvList.Key].ApplicationFamily = kvList.Value.ApplicationFamily;
                    // The zip list is assigned by reference, so the stored template and the
                    // incoming one share the same value.
                    roleTemplate[kvList.Key].ZipFileNameList = kvList.Value.ZipFileNameList;
                }
                else
                {
                    //Add new
                    RoleTemplate newRoleTemplate = new RoleTemplate();
                    // Id -1 routes this new template to the insert call in the save loop below.
                    newRoleTemplate.Id = -1;
                    newRoleTemplate.ModuleName = kvList.Value.ModuleName;
                    newRoleTemplate.Version = kvList.Value.Version;
                    newRoleTemplate.VersionDateTime = kvList.Value.VersionDateTime;
                    newRoleTemplate.AssemblyName = kvList.Value.AssemblyName;
                    newRoleTemplate.AssemblyType = kvList.Value.AssemblyType;
                    newRoleTemplate.Obsolete = kvList.Value.Obsolete;
                    newRoleTemplate.ApplicationFamily = kvList.Value.ApplicationFamily;
                    newRoleTemplate.ZipFileNameList = kvList.Value.ZipFileNameList;
                    roleTemplate.Add(kvList.Key, newRoleTemplate);
                }
            }
            //loop thru all product and make obsolete the ones that are no longer there
            List<String> keyList = new List<string>(roleTemplate.Keys);
            // Loops over a copy of the keys taken before this loop, so the loop works on a
            // snapshot of the names.
            foreach (string key in keyList)
            {
                // Templates are never removed here, only flagged Obsolete;
                // DeleteObsoleteProductInTemplateList removes them from memory.
                if (!_roleTemplateDict.ContainsKey(key))
                {
                    roleTemplate[key].Obsolete = true;
                }
            }

            // RoleTemplate is a class (its properties are assigned through the indexer above), so
            // the Id set here is kept in the dictionary entry.
            foreach (KeyValuePair<string, RoleTemplate> kvList in roleTemplate)
            {
                if (kvList.Value.Id == -1)
                {
                    // The value returned by the insert becomes the template's Id, so later merges
                    // update this row.
                    kvList.Value.Id = Manager.InsertRoleTemplate(connectionString, kvList.Key, kvList.Value);
                }
                else
                {
                    Manager.UpdateRoleTemplate(connectionString, kvList.Key, kvList.Value);
                }
            }

            //refresh roleTemplateId
            Manager.GetServers(connectionString, serverList, roleTemplate);
        }

        /// <summary>
        /// Persists one server from memory. An unknown Guid is silently ignored; Id -1 inserts and
        /// stores the returned Id, any other Id updates.
        /// </summary>
        public static void SaveServer(Guid _serverGuid)
        {
            if (serverList != null && serverList.ContainsKey(_serverGuid))
            {
                if (serverList[_serverGuid].Id == -1)
                {
                    serverList[_serverGuid].Id = Manager.InsertServer(connectionString, serverList[_serverGuid]);
                }
                else
                {
                    Manager.UpdateServer(connectionString, serverList[_serverGuid]);
                }
            }

        }


        /// <summary>
        /// Writes pending config changes. The Id and Deleted flag select the action: (-1, not
        /// deleted) inserts, (set, deleted) deletes the row, (set, not deleted) updates. Passing
        /// true restricts the pass to global entries.
        /// </summary>
        public static void SaveConfig(bool _saveGlobalConfigOnly = false)
        {
            foreach (KeyValuePair<ConfigKey, ConfigValues> kvList in configDetail)
            {
                // Global entries are those keyed by Guid.Empty, so this skips every
                // server-specific value.
                if (_saveGlobalConfigOnly && kvList.Key.serverGuid != Guid.Empty)
                {
                    continue;
                }

                if (kvList.Value.Id == -1 && !kvList.Value.Deleted)
                {
                    // The returned Id is stored, so the next save takes the update branch.
                    kvList.Value.Id = Manager.InsertConfig(connectionString, kvList.Key, kvList.Value);
                }
                else if (kvList.Value.Id != -1 && kvList.Value.Deleted)
                {
                    Manager.DeleteConfig(connectionString, kvList.Value.Id);
                    // After the delete the entry stays in memory with Id -1 and Deleted set. No
                    // branch matches that pair, so later saves skip it until a Set call gives it a
                    // value again, which clears Deleted and leads to an insert.
                    kvList.Value.Id = -1;
                }
                else if (kvList.Value.Id != -1 && !kvList.Value.Deleted)
                {
                    Manager.UpdateConfig(connectionString, kvList.Key, kvList.Value);
                }
            }
        }

        /// <summary>
        /// Same insert/delete/update rules as above, limited to one server's entries; passing
        /// Guid.Empty saves only the global entries.
        /// </summary>
        public static void SaveConfig(Guid _serverGuid)
        {
            foreach (KeyValuePair<ConfigKey, ConfigValues> kvList in configDetail)
            {
                if (kvList.Key.serverGuid != _serverGuid)
                {
                    continue;
                }

                if (kvList.Value.Id == -1 && !kvList.Value.Deleted)
                {
                    kvList.Value.Id = Manager.InsertConfig(connectionString, kvList.Key, kvList.Value);
                }
                else if (kvList.Value.Id != -1 && kvList.Value.Deleted)
                {
                    Manager.DeleteConfig(connectionString, kvList.Value.Id);
                    kvList.Value.Id = -1;
                }
                else if (kvList.Value.Id != -1 && !kvList.Value.Deleted)
                {
                    Manager.UpdateConfig(connectionString, kvList.Key, kvList.Value);
                }
            }
        }

        /// <summary>
        /// Update the given server in the EnvironmentConfig database.
        /// </summary>
        /// <param name="_serverGuid"></param>
        public static void UpdateServerConfigTables(Guid _serverGuid)
        {
            //Create/Update Server in Environment.Config
            Manager.UpdateServer(connectionString, serverList[_serverGuid]);
            //Since we can only configure the current server, we won't be able to update the config in environment config.
            //this is done in the service start.
        }

        /// <summary>
        /// Drops every config entry of one server from memory, and deletes from the given database
        /// the rows of those that were already stored.
        /// </summary>
        public static void RemoveServerConfig(string _sqlConnectionString, Guid _serverGuid)
        {
            List<ConfigKey> keyList = new List<ConfigKey>();
            // Rows are deleted as the loop finds them, but the keys are only collected here.
            foreach (KeyValuePair<ConfigKey, ConfigValues> kvList in configDetail)
            {
                if (kvList.Key.serverGuid == _serverGuid)
                {
                    keyList.Add(kvList.Key);
                    if (kvList.Value.Id != -1)
                    {
                        Manager.DeleteConfig(_sqlConnectionString, kvList.Value.Id);
                    }
                }
            }
            // Memory removal happens after the scan, because removing from a Dictionary while
            // enumerating it throws InvalidOperationException.
            foreach (ConfigKey kl in keyList)
            {
                configDetail.Remove(kl);
            }
        }

        /// <summary>
        /// Removes from a server every module that is unselected and has no installed version,
        /// together with its config entries, optionally deleting their database rows too. If no
        /// modules remain, the server itself is deleted. The server Guid must be in serverList or
        /// the indexer throws.
        /// </summary>
        public static void CleanUnselectedServerModuleFromConfig(string _sqlConnectionString, Guid _serverGuid, bool _cleanSQL)
        {
            List<string> keyList = new List<string>();
            //1.remove all unselected module
            foreach (KeyValuePair<string, Role> _roleDict in serverList[_serverGuid].RoleList)
            {
                // A module that was once installed (non-empty InstallVersion) is kept even when
                // unselected. For example, unselected with InstallVersion "" is removed, but
                // unselected with a recorded version stays.
                if (!_roleDict.Value.Selected && string.IsNullOrEmpty(_roleDict.Value.InstallVersion))
                {
                    keyList.Add(_roleDict.Key);

                    List<ConfigKey> configKeyList = new List<ConfigKey>();
                    //fetch config for module
                    foreach (KeyValuePair<ConfigKey, ConfigValues> kvList in configDetail)
                    {
                        if (kvList.Key.serverGuid == _serverGuid && kvList.Key.product == _roleDict.Key)
                        {
                            configKeyList.Add(kvList.Key);
                        }
                    }
                    if (_cleanSQL)
                    {
                        // Only a positive Id means a server-module row exists; new roles carry -1
                        // and skip the delete.
                        if (_roleDict.Value.Id > 0)
                        {
                            Manager.DeleteServerModule(_sqlConnectionString, _roleDict.Value.Id, _serverGuid, _roleDict.Value.RoleTemplateId);
                        }
                        // The module's config rows are deleted by server and module name, whether
                        // or not any were found in memory.
                        Manager.DeleteModuleConfig(_sqlConnectionString, _serverGuid, _roleDict.Key);
                    }
                    foreach (ConfigKey config_kl in configKeyList)
                    {
                        configDetail.Remove(config_kl);
                    }
                }
            }

            // Roles are removed after the loop, because the role list was being enumerated above.
            foreach (string kl in keyList)
            {
                serverList[_serverGuid].RoleList.Remove(kl);
            }

            // A server left with no modules goes through DeleteServer, which removes its row when
            // it has one and always removes it from serverList.
            if (serverList[_serverGuid].RoleList.Count == 0)
            {
                DeleteServer(_sqlConnectionString, ServerList[_serverGuid]);
            }
        }

        /// <summary>
        /// Marks a module selected or unselected on a server in memory only, creating the server
        /// and role entries when missing. Both get Id -1 until SaveServer persists them.
        /// </summary>
        public static void UpdateSelectedServerModule(Guid _serverGuid, string _serverAddress, string _moduleName, bool _selected, int _roleTemplateId)
        {
            //Add server if new server and we dont have an ID
            if (!serverList.ContainsKey(_serverGuid))
            {
                // The placeholder server keeps Id -1, so SaveServer will insert it.
                Server tmp = new Server();
                tmp.Id = -1;
                tmp.ServerAddress = _serverAddress;
                tmp.ServerGuid = _serverGuid;
                tmp.Req = "";
                tmp.ForceInstall = false;
                tmp.ForceUninstall = false;
                tmp.InstallState = "";
                serverList.Add(_serverGuid, tmp);
            }

            if (serverList[_serverGuid].RoleList.ContainsKey(_moduleName))
            {
                serverList[_serverGuid].RoleList[_moduleName].Selected = _selected;
                // Refreshing ConfigDate and ConfigVersion on every call, even when the selection
                // is unchanged, records the module as reconfigured by this installer version.
                serverList[_serverGuid].RoleList[_moduleName].ConfigDate = DateTime.UtcNow;
                serverList[_serverGuid].RoleList[_moduleName].ConfigVersion = TorriraInstaller.Default.InstallerVersion;
            }
            else
            {
                Role newRole = new Role();
                // Id -1 leaves the row to be inserted later; a null InstallDate and empty
                // InstallVersion mark the module as never installed, which
                // GetFilenameListToDownload and ModuleToBeUninstalledList rely on.
                newRole.Id = -1;
                newRole.RoleTemplateId = _roleTemplateId;
                newRole.Selected = _selected;
                newRole.ConfigDate = DateTime.UtcNow;
                newRole.ConfigVersion = TorriraInstaller.Default.InstallerVersion;
                newRole.InstallDate = null;
                newRole.InstallVersion = "";
                newRole.InstallState = "";
                newRole.Module = null;
                serverList[_serverGuid].RoleList.Add(_moduleName, newRole);
            }
        }

        /// <summary>
        /// Method that retreive a configuration using the ServerGuid and the Combinaison of the Product and the configKey.
        /// Use "" for product to get a global config.
        /// </summary>
        /// <param name="_serverGuid"></param>
        /// <param name="_product"></param>
        /// <param name="_configKey"></param>
        /// <returns></returns>
        public static ConfigValues GetConfig(Guid _serverGuid, string _product, string _configKey, string _defaultValue = "")
        {
            // Resolution order: the server's own value, then the global value, then the default.
            // An empty value at either level counts as missing; for example, server value "" with
            // global "8080" returns "8080". The returned object is the live dictionary entry when
            // found, so changing it changes the cache.
            ConfigValues tmpConfigValue;

            // Reading with a product also registers the key-to-module pair and may write
            // GlobalConfigModuleList.xml, so a lookup can touch the disk.
            if (!string.IsNullOrEmpty(_product))
            {
                updateGlobalConfig(_configKey, _product);
            }

            //first verify server config
            ConfigKey tmpConfigKey = new ConfigKey(_serverGuid, _product, _configKey);

            // Empty server values, including entries flagged Deleted, fall through to the global
            // level.
            if (configDetail.TryGetValue(tmpConfigKey, out tmpConfigValue))
            {
                if (!string.IsNullOrEmpty(tmpConfigValue.ConfigValue))
                    return tmpConfigValue;
            }

            //if config doesnt exist, check if a global config value exist
            tmpConfigKey = new ConfigKey(Guid.Empty, null, _configKey);
            // The global key always uses a null product whatever module was asked for, so one
            // global value serves every module that reads the key.
            if (configDetail.TryGetValue(tmpConfigKey, out tmpConfigValue))
            {
                if (!string.IsNullOrEmpty(tmpConfigValue.ConfigValue))
                    return tmpConfigValue;
            }

            //if nothing found return default value
            tmpConfigValue = new ConfigValues(-1, "");
            // The default is a new object with Id -1 that is not stored; changing it does not add
            // anything to the cache.
            tmpConfigValue.ConfigValue = _defaultValue;
            return tmpConfigValue;
        }

        /// <summary>
        /// Method that retreive a global configuration using the Config Key.
        /// </summary>
        /// <param name="_moduleName"></param>
        /// <param name="_configKey"></param>
        /// <returns></returns>
        public static ConfigValues GetGlobalConfig(string _moduleName, string _configKey, string _defaultValue = "")
        {
            // Reads only the global level; the module name is used just to register the
            // key-to-module pair.
            ConfigValues tmpConfigValue;

            if (!string.IsNullOrEmpty(_moduleName))
            {
                updateGlobalConfig(_configKey, _moduleName);
            }
            //check if a global config value exist
            ConfigKey tmpConfigKey = new ConfigKey(Guid.Empty, null, _configKey);
            // Unlike GetConfig, a stored global entry is returned even when its value is empty or
            // flagged Deleted, so the default applies only when no entry exists at all.
            if (configDetail.TryGetValue(tmpConfigKey, out tmpConfigValue))
            {
                return tmpConfigValue;
            }

            //if nothing found return default value
            tmpConfigValue = new ConfigValues(-1, "");
            tmpConfigValue.ConfigValue = _defaultValue;
            return tmpConfigValue;
        }

        /// <summary>
        /// Method that return a config setting for a specific server.
        /// </summary>
        /// <param name="_serverGuid"></param>
        /// <param name="_product"></param>
        /// <param name="_configKey"></param>
        /// <returns></returns>
        public static ConfigValues GetLocalConfig(Guid _serverGuid, string _product, string _configKey, string _defaultValue = "")
        {
            // Reads only the server's own value, with no global fallback and no registration of
            // the key. An empty stored value yields the default.
            ConfigValues tmpConfigValue;

            //verify server config
            ConfigKey tmpConfigKey = new ConfigKey(_serverGuid, _product, _configKey);

            if (configDetail.TryGetValue(tmpConfigKey, out tmpConfigValue))
            {
                if (!string.IsNullOrEmpty(tmpConfigValue.ConfigValue))
                    return tmpConfigValue;
            }

            //if nothing found return default value
            tmpConfigValue = new ConfigValues(-1, "");
            tmpConfigValue.ConfigValue = _defaultValue;
            return tmpConfigValue;
        }

        /// <summary>
        /// Get the server Guid of the first server with the module selected
        /// </summary>
        /// <param name="_module"></param>
        /// <returns></returns>
        public static Guid GetServerGuidOfFirstSelectedModule(string _module)
        {
            // "First" follows the dictionary's enumeration order. When no server selects the
            // module, the result is Guid.Empty.
            foreach (KeyValuePair<Guid, Server> kvServer in serverList)
            {
                foreach (KeyValuePair<string, Role> kvRole in kvServer.Value.RoleList)
                {
                    if (kvRole.Key == _module && kvRole.Value.Selected)
                    {
                        return kvServer.Key;
                    }
                }
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Get the server Name of the first server with the module selected
        /// </summary>
        /// <param name="_module"></param>
        /// <returns></returns>
        public static string GetServerNameOfFirstSelectedModule(string _module)
        {
            // Same search as above but returns the server address, or "" when no server selects
            // the module.
            foreach (KeyValuePair<Guid, Server> kvServer in serverList)
            {
                foreach (KeyValuePair<string, Role> kvRole in kvServer.Value.RoleList)
                {
                    if (kvRole.Key == _module && kvRole.Value.Selected)
                    {
                        return kvServer.Value.ServerAddress;
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Method that will update a Config for a specific server in the list
        /// </summary>
        /// <param name="_ServerGuid"></param>
        /// <param name="_product"></param>
        /// <param name="_configKey"></param>
        /// <param name="_configValue"></param>
        public static void SetConfig(Guid _ServerGuid, string _product, string _configKey, string _configValue)
        {
            // Server values must have a real Guid, because Guid.Empty is reserved for global
            // entries.
            if (_ServerGuid == Guid.Empty)
            {
                throw new Exception("Torrira.Installer.EnvironmentConfig.SetConfig: Error Server Guid is empty. ConfigKey: " + _configKey + " ConfigValue: " + _configValue);
            }

            //Verify if global Config already exist, if so then overwrite global config value, otherwise create a new server config
            ConfigKey tmpConfigKey = new ConfigKey(_ServerGuid, _product, _configKey);
            // Sets a server value, seeding a shared global value the first time a key gets a
            // non-empty value. For example, with no global yet, server S1 setting "60" adds both a
            // global "60" and a server "60". S2 setting "60" then returns early, leaving S2 to
            // inherit the global. S3 setting "90" gets its own server entry.
            ConfigKey tmpGlobalConfigKey = new ConfigKey(Guid.Empty, null, _configKey);

            //make sure that the value is not set to the same value. to do that, first check if exist in server config, second  check global config
            if (configDetail.ContainsKey(tmpConfigKey))
            {
                // The comparison ignores case, so changing only the letter case ("abc" to "ABC")
                // stores nothing and leaves ConfigDate untouched.
                if (configDetail[tmpConfigKey].ConfigValue.Equals(_configValue, StringComparison.InvariantCultureIgnoreCase))
                    return;
                else
                {
                    //If values are different, then check if the config value is be deleted or added
                    if (!string.IsNullOrEmpty(_configValue))
                        configDetail[tmpConfigKey].Deleted = false;
                    else
                        configDetail[tmpConfigKey].Deleted = true;

                    // Setting an existing value to empty keeps the entry and flags it Deleted, so
                    // the next save deletes its row.
                    configDetail[tmpConfigKey].ConfigValue = _configValue;
                }
            }
            else
            {
                //We only add a new value if the value is not empty
                if (!string.IsNullOrEmpty(_configValue))
                {
                    // The key-to-module pair is registered only when a new non-empty value is
                    // about to be added.
                    if (!string.IsNullOrEmpty(_product))
                    {
                        updateGlobalConfig(_configKey, _product);
                    }
                    // if config key doesn't exist then we need to verify if the global key exists.
                    // if global key doesn't exist then we can add the local key.
                    // if global key does exist then it mean that the global key was changed for a local key.
                    //   the local key need to be kept in order to avoid a merge issue with the globalKey.
                    if (configDetail.ContainsKey(tmpGlobalConfigKey))
                    {
                        //If config is the same then return
                        if (configDetail[tmpGlobalConfigKey].ConfigValue.Equals(_configValue, StringComparison.InvariantCultureIgnoreCase))
                            return;
                    }
                    else
                    {
                        // These per-server keys, and all keys of the reporting portal product,
                        // never seed a global value, so each server keeps its own copy.
                        if (_configKey != "BOAiiopPort"
                            && _configKey != "InstallationFolder"
                            && _configKey != "CurrentInstallationFolder"
                            && _configKey != "BackupFolder"
                            && _configKey != "InstallerServiceListeningPort"
                            && _product != "Torrira.Reporting.Portal"
                            )
                        {
                            //key is temp, will be saved to the dictionnary if necessary after the mergge of servers
                            ConfigValues tmpGlobalConfigValue = new ConfigValues(-1, _configValue);
                            // The seeded global entry has Id -1 and is inserted by the next
                            // SaveConfig that covers globals.
                            configDetail.Add(tmpGlobalConfigKey, tmpGlobalConfigValue);
                        }
                    }
                }
                else
                {
                    //Do not create an empty value.
                    return;
                }

                //add a new one for that Server
                ConfigValues tmpConfigValue = new ConfigValues(-1, _configValue);
                // Reached when no global existed or the global differs (case-insensitively) from
                // the new value.
                configDetail.Add(tmpConfigKey, tmpConfigValue);
            }

            // Marks the server's module as reconfigured; the early returns above skip this, so
            // unchanged values do not bump ConfigDate.
            if (!string.IsNullOrEmpty(_product) && ServerList != null && ServerList.ContainsKey(_ServerGuid) && ServerList[_ServerGuid].RoleList.ContainsKey(_product))
            {
                serverList[_ServerGuid].RoleList[_product].ConfigDate = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Writes a global value (Guid.Empty, null product). Equal values (ignoring case) return
        /// early; empty values flag an existing entry Deleted and are never added as new entries.
        /// After a real change, the ConfigDate of every selected module using the key is refreshed.
        /// </summary>
        public static void SetGlobalConfig(string _moduleName, string _configKey, string _configValue, bool _trueGolbalConfig = true)
        {
            // A named module registers itself as a user of the key before the write.
            if (!string.IsNullOrEmpty(_moduleName))
            {
                updateGlobalConfig(_configKey, _moduleName);
            }

            //All Config are Keyed by ServerGuid.Empty for global config
            ConfigKey tmpConfigKey = new ConfigKey(Guid.Empty, null, _configKey);

            //update the value if the key already exists
            if (configDetail.ContainsKey(tmpConfigKey))
            {
                // An unchanged value returns here, before the ConfigDate updates below.
                if (configDetail[tmpConfigKey].ConfigValue.Equals(_configValue, StringComparison.InvariantCultureIgnoreCase))
                    return;
                else
                {
                    if (!string.IsNullOrEmpty(_configValue))
                        configDetail[tmpConfigKey].Deleted = false;
                    else
                        configDetail[tmpConfigKey].Deleted = true;

                    // An existing entry keeps its Id, so SaveConfig updates or deletes its row
                    // depending on the Deleted flag set just above.
                    configDetail[tmpConfigKey].ConfigValue = _configValue;
                }
            }
            else if (!string.IsNullOrEmpty(_configValue)) //Add the value if it is not empty
            {
                // New globals get Id -1 and wait for SaveConfig to insert them.
                ConfigValues tmpConfigValue = new ConfigValues(-1, _configValue);
                configDetail.Add(tmpConfigKey, tmpConfigValue);
            }
            else
            {
                //Do not create an empty value.
                return;
            }

            //Update the config date of all selected server modules using the modified config
            if (globalConfigModuleList.ContainsKey(_configKey))
            {
                // For example, if key "SQLServerPort" is registered for modules M1 and M2, every
                // server where M1 or M2 is selected gets a new ConfigDate; unselected copies are
                // left alone.
                foreach (string kv in globalConfigModuleList[_configKey])
                {
                    if (serverList != null)
                    {
                        foreach (KeyValuePair<Guid, Server> kSrv in serverList)
                        {
                            if (kSrv.Value.RoleList.ContainsKey(kv) && kSrv.Value.RoleList[kv].Selected)
                            {
                                kSrv.Value.RoleList[kv].ConfigDate = DateTime.UtcNow;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Records that a module uses a config key, in globalConfigModuleList and in
        /// GlobalConfigModuleList.xml. The file is resolved against the current working directory
        /// and loaded on every call, but saved only when something new is added.
        /// </summary>
        private static void updateGlobalConfig(string _configKey, string _moduleName)
        {
            //readGlobalConfigModuleListFromXML
            XmlDocument xmlConfigs = new XmlDocument();

            //create The xml structure if it doesn't already exist
            if (!File.Exists("GlobalConfigModuleList.xml"))
            {
                // A missing file is first created with an XML declaration and an empty root
                // element, so the Load below always has a document to read.
                XmlDeclaration xmlDeclaration = xmlConfigs.CreateXmlDeclaration("1.0", "UTF-8", null);
                // On a new document DocumentElement is null, and InsertBefore with a null
                // reference node appends the declaration as the first child.
                XmlElement root = xmlConfigs.DocumentElement;
                xmlConfigs.InsertBefore(xmlDeclaration, root);
                XmlElement rootConfigElement = xmlConfigs.CreateElement(string.Empty, "GlobalConfigs", string.Empty);
                xmlConfigs.AppendChild(rootConfigElement);
                xmlConfigs.Save("GlobalConfigModuleList.xml");
            }
            // Loading after the possible creation makes the in-memory XmlDocument match the file
            // before any nodes are appended.
            xmlConfigs.Load("GlobalConfigModuleList.xml");

            // The in-memory dictionary, not the file, decides whether the key is new.
            if (!globalConfigModuleList.ContainsKey(_configKey))
            {
                globalConfigModuleList.Add(_configKey, new List<string>());

                //add to xml if doesn't exist
                XmlNode xConfigKey = xmlConfigs.SelectSingleNode("GlobalConfigs");
                // Adds a GlobalConfig element carrying the key as its Key attribute, the shape
                // LoadGlobalConfigModuleListFromXML reads back.
                XmlElement xmlConfigKeyRoot = xmlConfigs.CreateElement("GlobalConfig");
                XmlAttribute attdConfigKeyRoot = xmlConfigs.CreateAttribute("Key");
                attdConfigKeyRoot.Value = _configKey;
                xmlConfigKeyRoot.Attributes.Append(attdConfigKeyRoot);
                xConfigKey.AppendChild(xmlConfigKeyRoot);
                // Saved right away, so the module step below finds this key element when it
                // queries the document.
                xmlConfigs.Save("GlobalConfigModuleList.xml");
            }

            // Duplicate module names are skipped both in memory and, via the query below, in the
            // file.
            if (!globalConfigModuleList[_configKey].Contains(_moduleName))
            {
                globalConfigModuleList[_configKey].Add(_moduleName);

                // The key is inserted into the XPath inside single quotes to find that key's
                // element.
                XmlNode nodConfigKey = xmlConfigs.SelectSingleNode("GlobalConfigs/GlobalConfig[@Key='" + _configKey + "']");
                //add to xml if doesn't exist
                if (nodConfigKey != null && nodConfigKey.SelectSingleNode("Module[@ModuleName='" + _moduleName + "']") == null)
                {
                    // A Module element with a ModuleName attribute is appended under the key
                    // element, and the file is saved again.
                    XmlElement xmlModuleRoot = xmlConfigs.CreateElement("Module");
                    XmlAttribute attdModuleRoot = xmlConfigs.CreateAttribute("ModuleName");
                    attdModuleRoot.Value = _moduleName;
                    xmlModuleRoot.Attributes.Append(attdModuleRoot);
                    nodConfigKey.AppendChild(xmlModuleRoot);

                    xmlConfigs.Save("GlobalConfigModuleList.xml");
                }
            }
        }

        /// <summary>
        /// Rebuilds globalConfigModuleList from the XML file when the file exists; otherwise the
        /// dictionary is left unchanged.
        /// </summary>
        public static void LoadGlobalConfigModuleListFromXML()
        {
            XmlDocument xmlConfigs = new XmlDocument();

            if (File.Exists("GlobalConfigModuleList.xml"))
            {
                // The relative path is resolved against the current working directory, as in
                // updateGlobalConfig.
                xmlConfigs.Load("GlobalConfigModuleList.xml");
                
                // Each GlobalConfig element becomes one dictionary entry keyed by its Key
                // attribute.
                foreach (XmlNode nodConfigKey in xmlConfigs.SelectNodes("GlobalConfigs/GlobalConfig"))
                {
                    List<string> moduleList = new List<string>();

                    foreach (XmlNode nodModule in nodConfigKey.ChildNodes)
                    {
                        // Every child node is read as a Module element with a ModuleName
                        // attribute.
                        moduleList.Add(nodModule.Attributes["ModuleName"].Value);
                    }

                    // Add throws if the key is already present, so callers clear the dictionary
                    // first, as InitializeConfig does.
                    globalConfigModuleList.Add(nodConfigKey.Attributes["Key"].Value, moduleList);
                }
            }
        }

        /// <summary>
        /// Method that will set a Local Config Value in the current Environment.Config object.
        /// </summary>
        /// <param name="_ServerGuid"></param>
        /// <param name="_product"></param>
        /// <param name="_configKey"></param>
        /// <param name="_configValue"></param>
        public static void SetLocalConfig(Guid _ServerGuid, string _product, string _configKey, string _configValue)
        {
            // Server-only values need a real server Guid; Guid.Empty is reserved for globals.
            if (_ServerGuid == Guid.Empty)
            {
                throw new Exception("Torrira.Installer.EnvironmentConfig.SetLocalConfig: Error Server Guid is empty. ConfigKey: " + _configKey + " ConfigValue: " + _configValue);
            }

            //All Config are Keyed by ServerGuid
            ConfigKey tmpConfigKey = new ConfigKey(_ServerGuid, _product, _configKey);

            //update the value if the key already exists
            if (configDetail.ContainsKey(tmpConfigKey))
            {
                // Writes only the server's own value, with no global seeding or fallback;
                // case-only changes are ignored as in SetConfig.
                if (configDetail[tmpConfigKey].ConfigValue.Equals(_configValue, StringComparison.InvariantCultureIgnoreCase))
                    return;
                else
                {
                    // An empty value keeps the entry but flags it Deleted for the next save.
                    if (!string.IsNullOrEmpty(_configValue))
                        configDetail[tmpConfigKey].Deleted = false;
                    else
                        configDetail[tmpConfigKey].Deleted = true;

                    // The folder of the current installation is read before the write, to tell
                    // whether InstallationFolder is really moving.
                    string oldInstallationFolder = GetLocalConfig(_ServerGuid, null, "CurrentInstallationFolder", "").ConfigValue.Trim();

                    //If the installation folder changed, all modules of the server must be reinstalled
                    if (_product == null && _configKey == "InstallationFolder" && !string.IsNullOrEmpty(configDetail[tmpConfigKey].ConfigValue)
                        && _configValue != oldInstallationFolder && ServerList != null && ServerList.ContainsKey(_ServerGuid))
                    {
                        //If the installation folder changed, the ForceInstall/ForceUninstall flag was set to true
                        serverList[_ServerGuid].ForceInstall = true;
                        // For example, stored "D:\App", current "D:\App" and new "E:\App" set both
                        // flags so every module is reinstalled. Setting it back to "D:\App" later
                        // only stores the value; the flags are not cleared. Clearing the value to
                        // "" also differs from the current folder and sets the flags.
                        serverList[_ServerGuid].ForceUninstall = true;

                        //this will keep the config value in memory for as long as the installation manager is running this particular server
                        configDetail[tmpConfigKey].ConfigValue = _configValue;

                        // The early return skips the ConfigDate update below; with a null product
                        // there is no module date to touch anyway.
                        return;
                    }
                    else
                    {
                        // Ordinary changes just replace the value; the Deleted flag was already
                        // set above.
                        configDetail[tmpConfigKey].ConfigValue = _configValue;
                    }
                }
            }
            else
            {
                //We only add a new value if the value is not empty
                if (!string.IsNullOrEmpty(_configValue))
                {
                    //add a new one for that Server
                    ConfigValues tmpConfigValue = new ConfigValues(-1, _configValue);
                    // New values start with Id -1 and are inserted by the next save for this
                    // server.
                    configDetail.Add(tmpConfigKey, tmpConfigValue);
                }
                else
                {
                    //Do not create an empty value.
                    return;
                }
            }

            // Marks the module reconfigured, but only when the server and that module are known in
            // memory.
            if (!string.IsNullOrEmpty(_product) && ServerList != null && ServerList.ContainsKey(_ServerGuid) && ServerList[_ServerGuid].RoleList.ContainsKey(_product))
            {
                serverList[_ServerGuid].RoleList[_product].ConfigDate = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Builds a grid with one row per module template for a server, showing selection, install
        /// state, install version and install date; a server Guid with no entry shows every module
        /// unselected.
        /// </summary>
        public static System.Data.DataTable GetServerRoleDataTable(Guid _serverGuid)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("Id", typeof(int));
            dt.Columns.Add("Selected", typeof(bool));
            dt.Columns.Add("ModuleName", typeof(string));
            dt.Columns.Add("Version", typeof(string));
            dt.Columns.Add("VersionDateTime", typeof(string));
            dt.Columns.Add("AssemblyName", typeof(string));
            dt.Columns.Add("AssemblyType", typeof(string));
            dt.Columns.Add("MachineName", typeof(string));
            dt.Columns.Add("InstallState", typeof(string));
            dt.Columns.Add("InstallVersion", typeof(string));
            dt.Columns.Add("InstallDate", typeof(string));

            foreach (KeyValuePair<string, RoleTemplate> tmpRole in roleTemplate)
            {
                bool tmpRoleSelected = false;
                string tmpRoleSelectionState = "";
                string tmpInstallVersion = "";
                string tmpInstallDate = "";
                // Selection and install values come from the server's role when it has one;
                // otherwise the defaults above stand.
                if (serverList.ContainsKey(_serverGuid) && serverList[_serverGuid].RoleList.ContainsKey(tmpRole.Key))
                {
                    tmpRoleSelected = serverList[_serverGuid].RoleList[tmpRole.Key].Selected;
                    tmpRoleSelectionState = serverList[_serverGuid].RoleList[tmpRole.Key].InstallState;
                    tmpInstallVersion = serverList[_serverGuid].RoleList[tmpRole.Key].InstallVersion;
                    DateTime? dtValue = serverList[_serverGuid].RoleList[tmpRole.Key].InstallDate;
                    // The format prints the date part, then a "T" and the time with literal
                    // letters, so 14:05:09 appears as "T14h05m09s" after the date.
                    if (dtValue.HasValue)
                        tmpInstallDate = dtValue.Value.ToString(@"yyyy-MM-ddTHH\hmm\mss\s");
                }
                // Obsolete templates still appear when selected on this server or installed with
                // state "good", compared case-insensitively, so existing installations stay
                // visible.
                if (tmpRoleSelected || !tmpRole.Value.Obsolete || tmpRoleSelectionState.ToLower() == "good")
                    dt.Rows.Add(tmpRole.Value.Id, tmpRoleSelected, tmpRole.Key, tmpRole.Value.Version, tmpRole.Value.VersionDateTime, tmpRole.Value.AssemblyName, tmpRole.Value.AssemblyType, _serverGuid, tmpRoleSelectionState, tmpInstallVersion, tmpInstallDate);
            }

            return dt;
        }

        public static void DeleteProductInTemplateList(string _key)
        {
            // Memory only; nothing is removed from the database.
            roleTemplate.Remove(_key);
        }

        /// <summary>
        /// Removes every template flagged Obsolete from memory, for example those flagged by
        /// UpdateRoleTemplateList.
        /// </summary>
        public static void DeleteObsoleteProductInTemplateList()
        {
            // Keys are queued first and removed afterwards, because removing from the dictionary
            // while iterating its keys throws InvalidOperationException.
            List<string> deleteQueue = new List<string>();

            foreach (string key in roleTemplate.Keys)
            {
                if (roleTemplate[key].Obsolete)
                {
                    deleteQueue.Add(key);
                }
            }

            foreach (string key in deleteQueue)
            {
                roleTemplate.Remove(key);
            }

        }

        public static DataTable GetServerInstallPackageLog(string _sqlConnectionString, int _installId, Guid _serverGuid)
        {
            // The final true argument is what distinguishes this call from GetLogVerboseSequence,
            // which reads the same log with false.
            return Manager.GetServerInstallPackageLog(_sqlConnectionString, _installId, _serverGuid, true);
        }


        /// <summary>
        /// Returns the VerboseSequence of the first log row, or 0 when there are no rows or the
        /// value is not an integer, since int.TryParse writes 0 on failure.
        /// </summary>
        public static int GetLogVerboseSequence(string _sqlConnectionString, int _installId, Guid _serverGuid)
        {
            int verboseSequence = 0;
            DataTable dt = Manager.GetServerInstallPackageLog(_sqlConnectionString, _installId, _serverGuid, false);
            if (dt != null && dt.Rows.Count > 0)
            {
                int.TryParse(dt.Rows[0]["VerboseSequence"].ToString(), out verboseSequence);
            }
            return verboseSequence;
        }

        /// <summary>
        /// Delegates to Manager with the shared ServerList; the database is the source of each
        /// server's module list.
        /// </summary>
        public static List<Server> GetLogServerList(string _sqlConnectionString, int _installId)
        {
            //refresh modules list for each servers. Can't use Serverlist global object.
            return Manager.GetLogServerList(_sqlConnectionString, _installId, ServerList);
        }

        public static DataTable GetInstallPackageSumaryLog(string _sqlConnectionString, int _installId)
        {
            return Manager.GetInstallPackageSumaryLog(_sqlConnectionString, _installId);
        }
        public static int CreateInstallPackage(string _sqlConnectionString, string _version, string _installType, string _installAction, int _uninstallPackageId)
        {
            return Manager.CreateInstallPackage(_sqlConnectionString, _version, _installType, _installAction, _uninstallPackageId);
        }

        public static int CreateInstallPackageServer(string _sqlConnectionString, int _installPackageId, Guid _serverGuid, string _serverAddress)
        {
            return Manager.CreateInstallPackageServer(_sqlConnectionString, _installPackageId, _serverGuid, _serverAddress);
        }

        public static int CreateInstallPackagePatch(string _sqlConnectionString, int _installPackageId
            , int _installSequence
            , int _patchNumber)
        {
            return Manager.CreateInstallPackagePatch(_sqlConnectionString, _installPackageId
                , _installSequence
                , _patchNumber);
        }


        public static int CreateInstallPackageActivities(string _sqlConnectionString, int _installPackageId
            , int _installPackagePatchId
            , int _installSequence
            , int _patchNumber
            , Guid _serverGuid
            , string _serverAddress)
        {
            return Manager.CreateInstallPackageActivities(_sqlConnectionString, _installPackageId
                , _installPackagePatchId
                , _installSequence
                , _patchNumber
                , _serverGuid
                , _serverAddress);
        }

        public static int GetInstallServerActivityId(string _sqlConnectionString
            , int _installPackageId
           , Guid _serverGuid
           )
        {
           return Manager.GetInstallServerActivityId(_sqlConnectionString
               , _installPackageId
              , _serverGuid
              );
        }

        public static Dictionary<int, PatchServerActivity> GetInstallServerActivities(string _sqlConnectionString
            , int _installPackageId
           , Guid _serverGuid
           )
        {
            return Manager.GetInstallServerActivities(_sqlConnectionString
                , _installPackageId
               , _serverGuid
               );
        }

        public static bool IsPatchInstallCompleted(string _sqlConnectionString
             , int _installPackageId
             , int _installPackagePatchId
             , int _patchNumber
             , out string _patchHealth
             )
        {
            return Manager.IsPatchInstallCompleted(_sqlConnectionString
               , _installPackageId
               , _installPackagePatchId
               , _patchNumber
               , out _patchHealth
               );
        }

        public static void UpdateServerActivityProgress(string _sqlConnectionString, int _installPackageId, int _serverActivityId, int _patchNumber, string _progressState, string _healthState)
        {
            Manager.UpdateServerActivityProgress(_sqlConnectionString, _installPackageId, _serverActivityId, _patchNumber, _progressState, _healthState);
        }

        public static void UpdateInstallPackageServerProgress(string _sqlConnectionString, int _installPackageId, Guid _serverGuid, string _progressState, string _healthState)
        {
            Manager.UpdateInstallPackageServerProgress(_sqlConnectionString, _installPackageId, _serverGuid, _progressState, _healthState);
        }

        public static void UpdateInstallPackageProgress(string _sqlConnectionString, int _installPackageId, string _progressState, string _healthState)
        {
            Manager.UpdateInstallPackageProgress(_sqlConnectionString, _installPackageId, _progressState, _healthState);
        }

        public static void DeleteInstallPackage(string _sqlConnectionString, int _installId)
        {
            Manager.DeleteInstallPackage(_sqlConnectionString, _installId);
        }
        public static DataTable GetInstallPackageList(string _sqlConnectionString)
        {
            return Manager.GetInstallPackageList(_sqlConnectionString);
        }

        /// <summary>
        /// Fills the shared patchList from the database for one version; GetVersionPatchList and
        /// UpdatePatchList read from that list afterwards.
        /// </summary>
        public static void GetInstalledPatches(string _sqlConnectionString, string _version)
        {
            Manager.GetInstalledPatches(_sqlConnectionString, patchList, _version);
        }

        /// <summary>
        /// Lists patches that touch at least one installed module. Without history, patches in
        /// state "Good", "Superseded" or "NA" are hidden, leaving pending or failed ones. Any
        /// exception is rethrown as a new Exception that carries only the original message.
        /// </summary>
        public static DataTable GetVersionPatchList(string _version, bool _displayHistory)
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("Selected", typeof(bool));
                dt.Columns.Add("Id", typeof(int));
                dt.Columns.Add("Version", typeof(string));
                dt.Columns.Add("PatchNumber", typeof(int));
                dt.Columns.Add("PatchName", typeof(string));
                dt.Columns.Add("PatchDate", typeof(DateTime));
                dt.Columns.Add("InstallId", typeof(int));
                dt.Columns.Add("InstallDate", typeof(DateTime));
                dt.Columns.Add("InstallState", typeof(string));
                dt.Columns.Add("InstallStateString", typeof(string));
                dt.Columns.Add("Prerequisite", typeof(string));
                dt.Columns.Add("Revoked", typeof(bool));

                // Works on the cached patchList and patchDetailList, so GetInstalledPatches and
                // the detail load must have run first.
                foreach (KeyValuePair<PatchKey, PatchValue> kv in patchList)
                {
                    bool tmpModuleInstalled = false;

                    foreach (KeyValuePair<PatchDetailKey, PatchDetailValue> kvDetail in patchDetailList)
                    {
                        // Details are matched to the patch by patch number alone, without
                        // comparing the version.
                        if (kvDetail.Key.patchNumber == kv.Key.patchNumber)
                        {
                            foreach (KeyValuePair<Guid, Server> tmpServer in serverList)
                            {
                                //if server contains module, then we show the patch detail for this module
                                if (tmpServer.Value.RoleList.ContainsKey(kvDetail.Value.ModuleName))
                                {
                                    // A module counts only if the server has an install date for
                                    // it; being selected is not enough.
                                    if (tmpServer.Value.RoleList[kvDetail.Value.ModuleName].InstallDate.HasValue)
                                    {
                                        tmpModuleInstalled = true;
                                        // The break leaves only the server loop; the remaining
                                        // details are still scanned, but the flag cannot become
                                        // false again.
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (tmpModuleInstalled)
                    {
                        if (_displayHistory || (kv.Value.InstallState != "Good" && kv.Value.InstallState != "Superseded" && kv.Value.InstallState != "NA"))
                        {
                            DataRow dr = dt.NewRow();
                            dr["Selected"] = false;
                            dr["Id"] = kv.Value.Id;
                            dr["Version"] = kv.Value.Version;
                            dr["PatchNumber"] = kv.Value.PatchNumber;
                            dr["PatchName"] = kv.Value.PatchName;
                            dr["PatchDate"] = kv.Value.PatchDate;
                            dr["InstallId"] = kv.Value.InstallId;
                            // A null install date is stored as DBNull.Value, because a DataRow
                            // cell cannot hold a null reference.
                            dr["InstallDate"] = (object)kv.Value.InstallDate ?? DBNull.Value;
                            dr["InstallState"] = kv.Value.InstallState;
                            dr["InstallStateString"] = kv.Value.InstallState;
                            dr["Prerequisite"] = kv.Value.Prerequisite;
                            dr["Revoked"] = kv.Value.Revoked;

                            dt.Rows.Add(dr);
                        }
                    }
                }
                return dt;
            }
            catch (Exception ex)
            {
                throw new Exception("Torrira.Installer.EnvironmentConfig.GetInstallPackageList: Error during GetInstallPackageList. " + ex.Message);
            }
        }


        /// <summary>
        /// Fills the shared patchDetailList from the database for one version.
        /// </summary>
        public static void GetInstalledPatchesDetails(string _sqlConnectionString, string _version)
        {
            Manager.GetInstalledPatchDetails(_sqlConnectionString, patchDetailList, _version);
        }

        /// <summary>
        /// Lists the cached details whose version and patch number both match; other exceptions are
        /// rewrapped with only the message kept.
        /// </summary>
        public static DataTable GetVersionPatchDetailList(string _version, int _patchNumber)
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("Id", typeof(int));
                dt.Columns.Add("Version", typeof(string));
                dt.Columns.Add("PatchNumber", typeof(int));
                dt.Columns.Add("ServerId", typeof(int));
                dt.Columns.Add("ServerAddress", typeof(string));
                dt.Columns.Add("ServerGuid", typeof(Guid));
                dt.Columns.Add("ModuleName", typeof(string));
                dt.Columns.Add("ModuleVersion", typeof(string));
                dt.Columns.Add("ServerRoleId", typeof(int));
                dt.Columns.Add("InstallId", typeof(int));
                dt.Columns.Add("InstallDate", typeof(DateTime));
                dt.Columns.Add("InstallState", typeof(string));
                dt.Columns.Add("SupersededByPatch", typeof(string));

                foreach (KeyValuePair<PatchDetailKey, PatchDetailValue> kv in patchDetailList)
                {
                    if (kv.Key.version == _version && kv.Key.patchNumber == _patchNumber)
                    {
                        DataRow dr = dt.NewRow();
                        dr["Id"] = kv.Value.Id;
                        dr["Version"] = kv.Value.Version;
                        dr["PatchNumber"] = kv.Value.PatchNumber;
                        dr["ServerId"] = kv.Value.ServerId;
                        dr["ServerAddress"] = kv.Value.ServerAddress;
                        dr["ServerGuid"] = kv.Value.ServerGuid;
                        dr["ModuleName"] = kv.Value.ModuleName;
                        dr["ModuleVersion"] = kv.Value.ModuleVersion;
                        dr["ServerRoleId"] = kv.Value.ServerRoleId;
                        dr["InstallId"] = kv.Value.InstallId;
                        // A missing install date becomes DBNull, as in GetVersionPatchList.
                        dr["InstallDate"] = (object)kv.Value.InstallDate ?? DBNull.Value;
                        dr["InstallState"] = kv.Value.InstallState;
                        dr["SupersededByPatch"] = kv.Value.SupersededByPatch;
                        dt.Rows.Add(dr);
                    }
                }
                return dt;
            }
            catch (Exception ex)
            {
                throw new Exception("Torrira.Installer.EnvironmentConfig.GetVersionPatchDetailList: Error during GetVersionPatchDetailList. " + ex.Message);
            }
        }

        /// <summary>
        /// Returns a new dictionary holding the cached detail entries of one patch, matched by
        /// version and patch number. The entries themselves are shared, so changing them changes
        /// the cache.
        /// </summary>
        public static Dictionary<PatchDetailKey, PatchDetailValue> GetPatchDetailList(PatchValue _patchValue)
        {
            try
            {
                Dictionary<PatchDetailKey, PatchDetailValue> dict = new Dictionary<PatchDetailKey, PatchDetailValue>();
                foreach (KeyValuePair<PatchDetailKey, PatchDetailValue> kv in patchDetailList)
                {
                    if (kv.Key.version == _patchValue.Version && kv.Key.patchNumber == _patchValue.PatchNumber)
                    {
                        dict.Add(kv.Key, kv.Value);
                    }
                }
                return dict;
            }
            catch (Exception ex)
            {
                throw new Exception("Torrira.Installer.EnvironmentConfig.GetVersionPatchDetailList: Error during GetVersionPatchDetailList. " + ex.Message);
            }
        }

        /// <summary>
        /// Filters patchDetailList, not patchDetailZipFileList, by the given detail's version and
        /// patch number, so it returns every detail record of that patch on all servers and
        /// modules.
        /// </summary>
        public static Dictionary<PatchDetailKey, PatchDetailValue> GetPatchDetailZipFileList(PatchDetailValue _patchValue)
        {
            try
            {
                Dictionary<PatchDetailKey, PatchDetailValue> dict = new Dictionary<PatchDetailKey, PatchDetailValue>();
                foreach (KeyValuePair<PatchDetailKey, PatchDetailValue> kv in patchDetailList)
                {
                    if (kv.Key.version == _patchValue.Version && kv.Key.patchNumber == _patchValue.PatchNumber)
                    {
                        dict.Add(kv.Key, kv.Value);
                    }
                }
                return dict;
            }
            catch (Exception ex)
            {
                throw new Exception("Torrira.Installer.EnvironmentConfig.GetVersionPatchDetailList: Error during GetVersionPatchDetailList. " + ex.Message);
            }
        }

        public static string GetInstallPackageLog(string _sqlConnectionString, int _installId)
        {
            return Manager.GetInstallPackageLog(_sqlConnectionString, _installId);
        }

        /// <summary>
        /// Asks Manager whether an installation is active within an inactivity window in minutes,
        /// read from the global "InstallInactivityDelayInMin" with a default of 30.
        /// </summary>
        public static bool IsInstallationInProgress(string _sqlConnectionString)
        {
            int inactivityDelayInMinutes = 30;
            // GetGlobalConfig returns a stored entry even when it is empty, and int.TryParse
            // writes 0 when parsing fails, so an empty or non-numeric stored value gives a window
            // of 0 rather than 30.
            int.TryParse(GetGlobalConfig("", "InstallInactivityDelayInMin", "30").ConfigValue.Trim(), out inactivityDelayInMinutes);

            return Manager.IsInstallationInProgress(_sqlConnectionString, inactivityDelayInMinutes);
        }

        /// <summary>
        /// Removes a server from memory, and from the database when it has a stored row (Id above
        /// 0); servers still at Id -1 only leave memory. Its config entries are not removed here.
        /// </summary>
        public static void DeleteServer(string _sqlConnectionString, Server _server)
        {
            if (_server.Id > 0)
            {
                //Remove row from database
                Manager.DeleteServer(_sqlConnectionString, _server);
            }
            //Remove config from Memory
            serverList.Remove(_server.ServerGuid);
        }

        /// <summary>
        /// Persists every cached patch, and the patch details of one server, or of all servers when
        /// Guid.Empty is passed. Id -1 inserts and keeps the returned Id; any other Id updates.
        /// </summary>
        public static void SavePatchConfig(Guid _serverGuid)
        {
            // Patch headers are saved for every server, whatever Guid is passed.
            foreach (KeyValuePair<PatchKey, PatchValue> kv in patchList)
            {
                if (kv.Value.Id == -1)
                {
                    kv.Value.Id = Manager.InsertPatch(connectionString, kv.Value);
                }
                else
                {
                    Manager.UpdatePatch(connectionString, kv.Value);
                }
            }

            foreach (KeyValuePair<PatchDetailKey, PatchDetailValue> kv in patchDetailList)
            {
                // Guid.Empty acts as "all servers" for the detail records.
                if (_serverGuid == Guid.Empty || _serverGuid == kv.Value.ServerGuid)
                {
                    if (kv.Value.Id == -1)
                    {
                        kv.Value.Id = Manager.InsertPatchDetail(connectionString, kv.Value);
                    }
                    else
                    {
                        Manager.UpdatePatchDetail(connectionString, kv.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Adds or updates one zip-file record, in memory and in the database at once.
        /// </summary>
        public static void UpdatePatchDetailZipFileConfig(PatchDetailZipFileKey _patchDetailZipFileKey, PatchDetailZipFileValue _patchDetailZipFileValue)
        {
            if (patchDetailZipFileList.ContainsKey(_patchDetailZipFileKey))
            {
                // For a known key only BackupFileName is copied onto the cached object before the
                // update; other changed fields in the argument are ignored.
                patchDetailZipFileList[_patchDetailZipFileKey].BackupFileName = _patchDetailZipFileValue.BackupFileName;
                Manager.UpdatePatchDetailZipFile(connectionString, patchDetailZipFileList[_patchDetailZipFileKey]);
            }
            else
            {
                // The caller's object itself is stored in the cache, and the insert call's return
                // value is not kept in it.
                patchDetailZipFileList.Add(_patchDetailZipFileKey, _patchDetailZipFileValue);
                Manager.InsertPatchDetailZipFile(connectionString, patchDetailZipFileList[_patchDetailZipFileKey]);
            }
        }

        /// <summary>
        /// Fills a dictionary the caller supplies, not the cached patchDetailZipFileList.
        /// </summary>
        public static void GetInstalledPatchDetailZipFileList(Dictionary<PatchDetailZipFileKey, PatchDetailZipFileValue> _patchDetailZipFileList, int _serverRolePatchId)
        {
            Manager.GetInstalledPatchDetailZipFileList(connectionString, _patchDetailZipFileList, _serverRolePatchId);
        }

        public static void DeleteInstalledPatchDetailZipFile(int _id)
        {
            Manager.DeleteInstalledPatchDetailZipFile(connectionString, _id);
        }

        /// <summary>
        /// Structure
        /// Dictionary list are not serializable, therefore used return as a Dictionary<string,Dictionary<string,string[]>>
        /// 
        /// [ServerName]
        ///      [ModuleName, [ProductFamily, [Additional1]]]
        /// 
        /// Additional1 = Specific for DB: MultiMedia on shared folder?
        /// 
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, Dictionary<string, string[]>> GetModuleListByServer()
        {
            // Builds server address → selected module → argument array. The first element is the
            // module's application family, and for the survey platform database module a second
            // "true"/"false" element tells whether the multimedia path is a network share. Servers
            // with nothing selected are left out; two servers with the same address would make Add
            // throw.
            Dictionary<string, Dictionary<string, string[]>> tmpModuleList = new Dictionary<string, Dictionary<string, string[]>>();

            //parse all servers
            foreach (KeyValuePair<Guid, Server> tmpServer in serverList)
            {
                //Create a new list for each server
                Dictionary<string, string[]> tmpModuleNameList = new Dictionary<string, string[]>();
                // Only selected modules are listed, and each must exist in roleTemplate or the
                // indexer throws.
                foreach (KeyValuePair<string, Role> tmpModule in tmpServer.Value.RoleList)
                {
                    if (tmpModule.Value.Selected)
                    {
                        if (roleTemplate[tmpModule.Key].ModuleName == "Torrira.SurveyPlatformDatabase")
                        {
                            // A path starting with two backslashes (a UNC share such as
                            // \\host\share) gives "true"; ConfigSanityCheckPassed reads this flag
                            // to require shared multimedia on multi-server setups.
                            string tmpIsMultimediaOnSharedFolder = GetGlobalConfig("Torrira.SurveyPlatformDatabase", "A4S_SurveyMultimediaPhysicalPath", "").ConfigValue.Trim().StartsWith(@"\\") ? "true" : "false";
                            string[] tmpModuleNameArgs = { roleTemplate[tmpModule.Key].ApplicationFamily, tmpIsMultimediaOnSharedFolder };
                            tmpModuleNameList.Add(tmpModule.Key, tmpModuleNameArgs);
                        }
                        else
                        {
                            string[] tmpModuleNameArgs = { roleTemplate[tmpModule.Key].ApplicationFamily };
                            tmpModuleNameList.Add(tmpModule.Key, tmpModuleNameArgs);
                        }

                    }
                }
                // Servers whose modules are all unselected are left out, so the sanity checks
                // ignore them.
                if (tmpModuleNameList.Count > 0)
                {
                    tmpModuleList.Add(tmpServer.Value.ServerAddress, tmpModuleNameList);
                }
            }
            return tmpModuleList;
        }



        /// <summary>
        /// Reports whether a module of this family is installed locally. _installedVersion stays
        /// "-1" unless the module's file is found and read. The database module always returns
        /// false here, and unlisted module names skip the folder and version lookups.
        /// </summary>
        public static bool IsA4SModuleInstalled(Guid _serverGuid, string _moduleName, out string _installedVersion)
        {
            String tmpFolderName = "";
            String tmpFileName = "";
            // The out value starts as "-1", so every early return still leaves a defined version.
            _installedVersion = "-1";

            switch (_moduleName)
            {
                // Whether a database exists cannot be judged from the local disk, so this case
                // returns false before any lookup.
                case "Torrira.SurveyPlatformDatabase":
                    //To know if a database is installed, we need the installer to communicate with the destination server.
                    return false;

                case "Torrira.SurveyPlatform":
                    tmpFolderName = @"A4Survey";
                    tmpFileName = @"A4Survey\bin\A4Survey.dll";
                    break;

                case "Torrira.A4SWebApi":
                    tmpFolderName = @"Evsano.WebAPI";
                    tmpFileName = @"Evsano.WebAPI\bin\Evsano.WebAPI.dll";
                    break;

                case "Torrira.A4SEmailServer":
                    tmpFolderName = @"Torrira.EM.Server";
                    tmpFileName = @"Torrira.EM.Server\Torrira.EM.Server.exe";
                    break;

                case "Torrira.A4STaskServer":
                    tmpFolderName = @"Torrira.Task.Server";
                    tmpFileName = @"Torrira.Task.Server\Torrira.Task.Server.exe";
                    break;

                case "Torrira.A4SurveyEngine":
                    tmpFolderName = @"Torrira.SurveyEngine";
                    tmpFileName = @"Torrira.SurveyEngine\bin\Torrira.SurveyEngine.dll";
                    break;
            }
            // The install path from Manager is joined directly to the relative names below, so it
            // has to end with a backslash for the folder and file paths to be correct.
            string tmpInstallationPath = "";

            //we check if installed config value is true, then we get their value and try to find check if the file exists
            bool A4Surveyinstalled = Manager.IsA4SurveyInstalled(connectionString, out tmpInstallationPath);
            // When Manager reports the product as not installed, the result is false and nothing
            // else is checked.
            if (!A4Surveyinstalled)
                return A4Surveyinstalled;

            if (!string.IsNullOrEmpty(tmpInstallationPath))
            {
                // For an unlisted module the folder name is "", so this checks only that the
                // install path itself exists.
                if (!Directory.Exists(tmpInstallationPath + tmpFolderName))
                    return false;

                //get version info
                if (!string.IsNullOrEmpty(tmpFileName))
                    _installedVersion = FileVersionInfo.GetVersionInfo(tmpInstallationPath + tmpFileName).FileVersion;

                //Set the value to remote server... We won't be able to save Env config object for RemoteServer config... 
                //But remoteserver now uses another installer to reconfigure the server.
                ConfigKey tmpConfigKey = new ConfigKey(_serverGuid, null, "InstallationFolder");
                // The server's InstallationFolder is seeded from the detected path only if it has
                // none, and is written straight into configDetail, so SetLocalConfig's reinstall
                // flags and ConfigDate updates are bypassed.
                if (!configDetail.ContainsKey(tmpConfigKey))
                {
                    // Keeps everything before the first occurrence of the fixed marker folder
                    // pair, found case-insensitively through ToUpper; for a path P + marker + rest
                    // the stored folder is P. If the marker is absent IndexOf returns -1 and
                    // Substring throws ArgumentOutOfRangeException.
                    string installationFolder = tmpInstallationPath.Substring(0, tmpInstallationPath.ToUpper().IndexOf(@"\TORRIRA\A4S\"));
                    ConfigValues tmpConfigValue = new ConfigValues(-1, installationFolder);
                    configDetail.Add(tmpConfigKey, tmpConfigValue);
                }
            }
            return A4Surveyinstalled;
        }

        public static bool VerifyIfAnyCCModuleInstalled(Dictionary<string, Dictionary<string, string[]>> _moduleListByServer)
        {
            foreach (KeyValuePair<string, Dictionary<string, string[]>> kvServer in _moduleListByServer)
            {
                foreach (KeyValuePair<string, string[]> kvRole in kvServer.Value)
                {
                    // The family code is the first element of each module's argument array from
                    // GetModuleListByServer; one "CC" module anywhere is enough.
                    if (kvRole.Value[0] == "CC")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool VerifyIfAnyA4SModuleInstalled(Dictionary<string, Dictionary<string, string[]>> _moduleListByServer)
        {
            // Application modes "1" and "3" count as having A4S even when no server lists an A4S
            // module; any other value, including the default "0", falls through to the module
            // scan.
            string applicationMode = GetGlobalConfig("", "A4S_ApplicationMode", "0").ConfigValue.Trim();
            if (applicationMode == "1" || applicationMode == "3")// 1=>Mono, 3=>HighAvailability
            {
                return true;
            }

            foreach (KeyValuePair<string, Dictionary<string, string[]>> kvServer in _moduleListByServer)
            {
                foreach (KeyValuePair<string, string[]> kvRole in kvServer.Value)
                {
                    if (kvRole.Value[0] == "A4S")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the pre-install checks and returns false if any fails, with a text report in
        /// _sanityCheckReport. Every check runs even after an earlier failure, so one report lists
        /// all problems. Each failure appends its heading, "Failed!" and the offending servers.
        /// </summary>
        public static bool ConfigSanityCheckPassed(out string _sanityCheckReport)
        {
            // The checks see only selected modules, grouped by server address.
            Dictionary<string, Dictionary<string, string[]>> moduleListByServer = GetModuleListByServer();

            bool returnValue = true;
            bool success;
            bool hasCC = VerifyIfAnyCCModuleInstalled(moduleListByServer);
            bool hasA4S = VerifyIfAnyA4SModuleInstalled(moduleListByServer);

            //All servers must have an installation folder
            StringBuilder sbInstallationFolder = new StringBuilder();
            success = true;
            StringBuilder sbNoneSelected = new StringBuilder();
            // Every known server needs a non-empty InstallationFolder of its own; a global value
            // does not count, since GetLocalConfig has no fallback.
            foreach (KeyValuePair<Guid, Server> tmpServer in serverList)
            {
                if (string.IsNullOrEmpty(GetLocalConfig(tmpServer.Key, null, "InstallationFolder", "").ConfigValue.Trim()))
                {
                    sbNoneSelected.AppendLine(string.Format("  Missing installation folder for server {0}.", tmpServer.Value.ServerAddress));
                    success = false;
                    // The loop stops at the first server without a folder, so the report names
                    // only that one.
                    break;
                }
            }
            if (!success)
            {
                sbInstallationFolder.Append("All servers must have an Installation Folder : ");
                sbInstallationFolder.AppendLine("Failed!");
                sbInstallationFolder.AppendLine("");
                sbInstallationFolder.AppendLine(sbNoneSelected.ToString());
                sbInstallationFolder.AppendLine("");
                sbInstallationFolder.AppendLine("");
                returnValue = false;
            }

            // The module checks run only when at least one server has a selected module; otherwise
            // only the folder check applies.
            if (moduleListByServer.Count > 0)
            {
                //SanityCheck-1 : Check Mandatory role
                //============================================================

                success = true;
                sbNoneSelected = new StringBuilder();
                bool successMandatory;

                //check mandatory roles Torrira.Framework
                foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                {
                    // Each listed server must carry the framework module; servers that select
                    // nothing were never listed and are not checked.
                    if (!server.Value.ContainsKey("Torrira.Framework"))
                    {
                        sbNoneSelected.AppendLine(string.Format("  Server {0} does not have Torrira.Framework selected.", server.Key));
                        success = false;
                    }
                }

                if (!success)
                {
                    sbInstallationFolder.Append("All servers must have Torrira.Framework Module : ");
                    sbInstallationFolder.AppendLine("Failed!");
                    sbInstallationFolder.AppendLine("");
                    sbInstallationFolder.AppendLine(sbNoneSelected.ToString());
                    sbInstallationFolder.AppendLine("");
                    sbInstallationFolder.AppendLine("");
                    returnValue = false;
                }

                // isMultiServer and surveyPlatformServer are filled here and read later by the A4S
                // checks.
                bool isMultiServer = false;
                string surveyPlatformServer = "";
                successMandatory = false;
                int found = 0;
                // The survey platform module must exist on some server; when several servers have
                // it, surveyPlatformServer ends up holding the last one enumerated.
                foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                {
                    if (server.Value.ContainsKey("Torrira.SurveyPlatform"))
                    {
                        successMandatory = true;
                        surveyPlatformServer = server.Key;
                    }
                }

                if (!successMandatory)
                {
                    sbInstallationFolder.Append("Survey Platform Module is mandatory : ");
                    sbInstallationFolder.AppendLine("Failed!");
                    sbInstallationFolder.AppendLine("");
                    sbInstallationFolder.AppendLine("");
                    returnValue = false;
                }

                successMandatory = true;
                bool successMandatoryMultimedia = false;
                found = 0;
                sbNoneSelected = new StringBuilder();

                // The survey platform database module must appear on exactly one server; two
                // servers make found 2 and fail the check with both servers listed.
                foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                {
                    if (server.Value.ContainsKey("Torrira.SurveyPlatformDatabase"))
                    {
                        found++;
                        sbNoneSelected.AppendLine(string.Format("  Selected on Server {0}.", server.Key));

                        //additional Args on db tell you if MM is on shared folder
                        successMandatoryMultimedia = server.Value["Torrira.SurveyPlatformDatabase"].GetValue(1).ToString().ToLower() == "true";
                    }
                }
                // With several database modules, the multimedia flag above was overwritten by each
                // match, so the last server enumerated decides it.
                if (found == 0 || found > 1)
                {
                    successMandatory = false;
                }

                if (!successMandatory)
                {
                    sbInstallationFolder.Append("Survey Platform Database Module is mandatory and only one can be present : ");
                    sbInstallationFolder.AppendLine("Failed!");
                    sbInstallationFolder.AppendLine("");
                    if (found == 0)
                        sbInstallationFolder.AppendLine("  Survey Platform DB Module is missing.");
                    sbInstallationFolder.AppendLine(sbNoneSelected.ToString());
                    sbInstallationFolder.AppendLine("");
                    sbInstallationFolder.AppendLine("");
                    returnValue = false;
                }



                // The remaining module rules apply only when some selected module has family "CC".
                if (hasCC)
                {
                    successMandatory = true;
                    found = 0;
                    sbNoneSelected = new StringBuilder();

                    foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                    {
                        // The system database module must appear on exactly one server, using the
                        // same counting rule as above.
                        if (server.Value.ContainsKey("Torrira.SystemDatabase"))
                        {
                            found++;
                            sbNoneSelected.AppendLine(string.Format("  Selected on Server {0}.", server.Key));
                        }
                    }
                    if (found == 0 || found > 1)
                    {
                        successMandatory = false;
                    }
                    if (!successMandatory)
                    {
                        sbInstallationFolder.Append("System DB Module is mandatory and only one can be present : ");
                        sbInstallationFolder.AppendLine("Failed!");
                        sbInstallationFolder.AppendLine("");
                        if (found == 0)
                            sbInstallationFolder.AppendLine("  System DB Module is missing.");
                        sbInstallationFolder.AppendLine(sbNoneSelected.ToString());
                        sbInstallationFolder.AppendLine("");
                        sbInstallationFolder.AppendLine("");
                        returnValue = false;
                    }

                    successMandatory = true;
                    found = 0;
                    sbNoneSelected = new StringBuilder();

                    foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                    {
                        // The directory server module also needs exactly one instance.
                        if (server.Value.ContainsKey("Torrira.DirectoryServer"))
                        {
                            found++;
                            sbNoneSelected.AppendLine(string.Format("  Selected on Server {0}.", server.Key));
                        }
                    }
                    if (found == 0 || found > 1)
                    {
                        successMandatory = false;
                    }
                    if (!successMandatory)
                    {
                        sbInstallationFolder.Append("Directory Server Module is mandatory and only one can be present : ");
                        sbInstallationFolder.AppendLine("Failed!");
                        sbInstallationFolder.AppendLine("");
                        if (found == 0)
                            sbInstallationFolder.AppendLine("  Directory Server Module is mandatory.");
                        sbInstallationFolder.AppendLine(sbNoneSelected.ToString());
                        sbInstallationFolder.AppendLine("");
                        sbInstallationFolder.AppendLine("");
                        returnValue = false;
                    }

                    success = true;
                    sbNoneSelected = new StringBuilder();
                    // Task server and web API must be paired on each server: a server with one of
                    // them and not the other fails, while a server with neither passes.
                    foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                    {
                        StringBuilder sb_local = new StringBuilder();
                        bool hasTaskServer = false;
                        bool hasWebApi = false;
                        if (server.Value.ContainsKey("Torrira.TaskServer"))
                        {
                            hasTaskServer = true;
                            sb_local.AppendLine(string.Format("  Torrira.TaskServer is selected on Server {0}.", server.Key));
                        }
                        if (server.Value.ContainsKey("Torrira.WebAPI"))
                        {
                            hasWebApi = true;
                            sb_local.AppendLine(string.Format("  Torrira.WebApi is selected on Server {0}.", server.Key));
                        }
                        // && binds tighter than ||, so this reads as (task server without web API)
                        // or (web API without task server).
                        if (hasTaskServer && !hasWebApi || hasWebApi && !hasTaskServer)
                        {
                            sbNoneSelected.AppendLine(sb_local.ToString());
                            success = false;
                        }
                    }
                    if (!success)
                    {
                        sbInstallationFolder.Append("Task Server and Web.API must all be installed on any given server  : ");
                        sbInstallationFolder.AppendLine("Failed!");
                        sbInstallationFolder.AppendLine("");
                        sbInstallationFolder.AppendLine(sbNoneSelected.ToString());
                        sbInstallationFolder.AppendLine("");
                        sbInstallationFolder.AppendLine("");
                        returnValue = false;
                    }

                    successMandatory = false;
                    // At least one web API module must exist somewhere in the environment.
                    foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                    {
                        if (server.Value.ContainsKey("Torrira.WebAPI"))
                        {
                            successMandatory = true;
                        }
                    }
                    if (!successMandatory)
                    {
                        sbInstallationFolder.Append("Web API Module is mandatory : ");
                        sbInstallationFolder.AppendLine("Failed!");
                        sbInstallationFolder.AppendLine("");
                        sbInstallationFolder.AppendLine("");
                        returnValue = false;
                    }

                    success = true;
                    sbNoneSelected = new StringBuilder();
                    // On each server, selecting the agent or the agent web service requires all
                    // three: agent, agent web service and interviewer web.
                    foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                    {
                        StringBuilder sb_local = new StringBuilder();
                        bool hasAgent = false;
                        bool hasAgentService = false;
                        bool hasInterviewerWeb = false;
                        if (server.Value.ContainsKey("Torrira.Agent"))
                        {
                            hasAgent = true;
                            sb_local.AppendLine(string.Format("  Torrira.Agent is selected on Server {0}.", server.Key));
                        }
                        if (server.Value.ContainsKey("Torrira.Agent.WebService"))
                        {
                            hasAgentService = true;
                            sb_local.AppendLine(string.Format("  Torrira.Agent.WebService is selected on Server {0}.", server.Key));
                        }
                        if (server.Value.ContainsKey("Torrira.InterviewerWeb"))
                        {
                            hasInterviewerWeb = true;
                            sb_local.AppendLine(string.Format("  Torrira.InterviewerWeb is selected on Server {0}.", server.Key));
                        }
                        // Servers with neither agent module skip the rule, even if interviewer web
                        // is selected alone.
                        if (hasAgent || hasAgentService)
                        {
                            if (!hasAgent || !hasAgentService || !hasInterviewerWeb)
                            {
                                sbNoneSelected.AppendLine(sb_local.ToString());
                                success = false;
                            }
                        }
                    }
                    if (!success)
                    {
                        sbInstallationFolder.Append("Torrira.InterviewerWeb, Torrira.Agent and Torrira.Agent.Service must be installed if Torrira.Agent and/or Torrira.Agent.Service is installed  : ");
                        sbInstallationFolder.AppendLine("Failed!");
                        sbInstallationFolder.AppendLine("");
                        sbInstallationFolder.AppendLine(sbNoneSelected.ToString());
                        sbInstallationFolder.AppendLine("");
                        sbInstallationFolder.AppendLine("");
                        returnValue = false;
                    }

                    //TELEPHONY
                    {
                        // The telephony rule is environment-wide: a Pronto server anywhere needs
                        // the dashboard somewhere and the reverse, and each unmatched case appends
                        // its own heading.
                        bool hasProntoServerInstalled = false;
                        bool hasTelephonyDashboardInstalled = false;

                        success = true;
                        sbNoneSelected = new StringBuilder();
                        foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                        {
                            if (server.Value.ContainsKey("Torrira.ProntoServer"))
                            {
                                hasProntoServerInstalled = true;
                                sbNoneSelected.AppendLine(string.Format("  Torrira.ProntoServer is selected on Server {0}.", server.Key));
                            }
                            if (server.Value.ContainsKey("Torrira.Telephony.Dashboard"))
                            {
                                hasTelephonyDashboardInstalled = true;
                                sbNoneSelected.AppendLine(string.Format("  Torrira.Telephony.Dashboard is selected on Server {0}.", server.Key));
                            }
                        }

                        // Each heading is appended here, and the shared "Failed!" line and server
                        // list follow once below.
                        if (!hasProntoServerInstalled && hasTelephonyDashboardInstalled)
                        {
                            sbInstallationFolder.Append("Telephony dashboard can only be installed if at least one Pronto Server is installed : ");
                            success = false;
                        }
                        if (hasProntoServerInstalled && !hasTelephonyDashboardInstalled)
                        {
                            sbInstallationFolder.Append("Telephony dashboard must be installed if at least one Pronto Server is installed : ");
                            success = false;
                        }
                        if (!success)
                        {
                            sbInstallationFolder.AppendLine("Failed!");
                            sbInstallationFolder.AppendLine("");
                            sbInstallationFolder.AppendLine(sbNoneSelected.ToString());
                            sbInstallationFolder.AppendLine("");
                            sbInstallationFolder.AppendLine("");
                            returnValue = false;
                        }
                    }
                }

                // The A4S checks apply when an A4S module is listed or the application mode forces
                // A4S.
                if (hasA4S)
                {
                    //SanityCheck-2 : Check Mandatory role
                    //============================================================
                    //check mandatory roles 

                    //if multi server, then setup multimedia to be in a shared directory.
                    success = false;
                    // The survey engine is required, and having it on any server other than the
                    // survey platform's server marks the setup as multi-server.
                    foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                    {
                        if (server.Value.ContainsKey("Torrira.A4SurveyEngine"))
                        {
                            success = true;
                            // If no survey platform was found, surveyPlatformServer is "", so any
                            // engine server counts as multi-server.
                            if (surveyPlatformServer != server.Key)//If SurveyEngine is not on the same server as surveyPlatform, this means that config is done on multiple server.
                            {
                                isMultiServer = true;
                            }
                        }
                    }

                    if (!success)
                    {
                        sbInstallationFolder.Append("A4 Survey Engine Module is mandatory : ");
                        sbInstallationFolder.AppendLine("Failed!");
                        sbInstallationFolder.AppendLine("");
                        sbInstallationFolder.AppendLine("");
                        returnValue = false;
                    }

                    // The A4S task server must exist on at least one server.
                    success = false;
                    foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                    {
                        if (server.Value.ContainsKey("Torrira.A4STaskServer"))
                        {
                            success = true;
                        }
                    }
                    if (!success)
                    {
                        sbInstallationFolder.Append("A4S Task Server Module is mandatory : ");
                        sbInstallationFolder.AppendLine("Failed!");
                        sbInstallationFolder.AppendLine("");
                        sbInstallationFolder.AppendLine("");
                        returnValue = false;
                    }

                    // The A4S web API must exist on at least one server.
                    success = false;
                    foreach (KeyValuePair<string, Dictionary<string, string[]>> server in moduleListByServer)
                    {
                        if (server.Value.ContainsKey("Torrira.A4SWebApi"))
                        {
                            success = true;
                        }
                    }
                    if (!success)
                    {
                        sbInstallationFolder.Append("A4S Web Api Module is mandatory : ");
                        sbInstallationFolder.AppendLine("Failed!");
                        sbInstallationFolder.AppendLine("");
                        sbInstallationFolder.AppendLine("");
                        returnValue = false;
                    }

                    // On a multi-server setup the multimedia path must be a UNC share. With no
                    // database module the flag stays false, so this also fails.
                    if (isMultiServer && !successMandatoryMultimedia)
                    {
                        sbInstallationFolder.AppendLine("  Multimedia physical path needs to be a shared folder since A4 modules are installed on different servers: Failed!");
                        returnValue = false;
                    }

                }
            }

            // The report is empty when every check passed.
            _sanityCheckReport = sbInstallationFolder.ToString();
            return returnValue;
        }

        /// <summary>
        /// Method that verify if any server is including a module that is getting Obsolete next release.
        /// </summary>
        /// <returns></returns>
        public static bool ObsoleteModuleCheckPassed()
        {
            // Returns true when no selected module is obsolete; otherwise it shows an OK/Cancel
            // dialog and returns true only when the user clicks OK.
            bool result = true;

            if (DoesAnyServerContainsAnObsoleteModule())
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Install includes obsolete module(s) that will be uninstalled!");
                sb.AppendLine("");
                sb.AppendLine("If some files are needed please cancel install then copy needed files and restart install.");
                sb.AppendLine("Note: All database will remain untouched.");

                // The dialog blocks the calling thread, so this must run where a Windows Forms
                // message box can be shown.
                result = (System.Windows.Forms.MessageBox.Show(sb.ToString(), "Obsolete Module Check!", MessageBoxButtons.OKCancel) == DialogResult.OK);
            }

            return result;
        }

        /// <summary>
        /// Returns true when any server selects a module whose template is marked Obsolete; every
        /// selected module must exist in roleTemplate, or the indexer throws.
        /// </summary>
        public static bool DoesAnyServerContainsAnObsoleteModule()
        {
            bool result = false;
            foreach (KeyValuePair<Guid, Server> kvServer in serverList)
            {
                foreach (KeyValuePair<string, Role> kvModule in kvServer.Value.RoleList)
                {
                    if (kvModule.Value.Selected)
                    {
                        if (roleTemplate[kvModule.Key].Obsolete)
                        {
                            result = true;
                            // The break leaves only the current server's loop; the other servers
                            // are still scanned, but the result stays true.
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Method that asks for confirmation when installed modules are no longer selected and will be uninstalled.
        /// </summary>
        /// <returns></returns>
        public static bool UninstallAnyModuleCheckPassed()
        {
            // Returns true when nothing will be uninstalled, or when the user confirms the list in
            // an OK/Cancel dialog.
            bool result = true;

            string listOfModuleToBeUninstalled = ModuleToBeUninstalledList();
            if (!string.IsNullOrEmpty(listOfModuleToBeUninstalled))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Install includes module(s) that will be uninstalled!");
                sb.AppendLine("");
                sb.AppendLine(string.Format("Module list: {0}.", listOfModuleToBeUninstalled));
                sb.AppendLine("");
                sb.AppendLine("If you click OK, these modules will be uninstalled.");

                result = (System.Windows.Forms.MessageBox.Show(sb.ToString(), "Module To Be Uninstalled Check!", MessageBoxButtons.OKCancel) == DialogResult.OK);
            }

            return result;
        }

        /// <summary>
        /// Lists modules that are unselected but have an install date, separated by ", ", for
        /// example "A, B". A module dropped on two servers appears twice, and the result is "" when
        /// there are none.
        /// </summary>
        public static string ModuleToBeUninstalledList()
        {
            string result = "";

            foreach (KeyValuePair<Guid, Server> kvServer in serverList)
            {
                foreach (KeyValuePair<string, Role> kvModule in kvServer.Value.RoleList)
                {
                    if (!kvModule.Value.Selected)
                    {
                        if (kvModule.Value.InstallDate.HasValue)
                        {
                            if (!string.IsNullOrEmpty(result))
                            {
                                result += ", ";
                            }
                            // The separator is added before each name except the first, so the
                            // string neither starts nor ends with ", ".
                            result += kvModule.Key;
                        }
                    }
                }
            }

            return result;
        }



        public static bool IsA4SurveyClientCreated()
        {
            return Manager.IsA4SurveyClientCreated(connectionString);
        }


        /// <summary>
        /// Method that retreive a Module state using the ServerGuid and the Module.
        /// </summary>
        /// <param name="_serverGuid"></param>
        /// <param name="_moduleName"></param>
        /// <returns></returns>
        public static bool IsModuleInstalled(Guid _serverGuid, string _moduleName)
        {
            // Guid.Empty never names a real server, so it returns false without a lookup.
            if (_serverGuid == Guid.Empty)
                return false;

            if (serverList.ContainsKey(_serverGuid))
            {
                // Only the exact state "Good" counts, compared case-sensitively; selection alone
                // does not.
                if (serverList[_serverGuid].RoleList.ContainsKey(_moduleName) && serverList[_serverGuid].RoleList[_moduleName].InstallState == "Good")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts the servers where the module is selected, whether installed or not.
        /// </summary>
        public static int GetNbOfInstallOfModule(string _moduleName)
        {
            int nbOfInstallOfModule = 0;

            foreach (KeyValuePair<Guid, Server> kv in serverList)
            {
                if (kv.Value.RoleList.ContainsKey(_moduleName) && kv.Value.RoleList[_moduleName].Selected)
                {
                    nbOfInstallOfModule++;
                }
            }
            return nbOfInstallOfModule;
        }

        public static void UpdateA4SApplicationSetting(string _settingName, string _value)
        {
            Manager.UpdateA4SApplicationSetting(connectionString, _settingName, _value);
        }

        public static void UpdateNotificationSMTPSettings(string _serverName, string _serverPort, string _useSSL, string _smtpUserName, string _smtpPassword)
        {
            Manager.UpdateNotificationSMTPSettings(connectionString, _serverName, _serverPort, _useSSL, _smtpUserName, _smtpPassword);
        }

        public static void EncryptA4SConnectionStrings()
        {
            Manager.EncryptA4SConnectionStrings(connectionString);
        }

        public static string EncryptA4SSetting(string _setting)
        {
            return Manager.EncryptA4SSetting(_setting);
        }

        public static string DecryptA4SSetting(string _value)
        {
            return Manager.DecryptA4SSetting(_value);
        }



        /// <summary>
        /// Returns the names of roles from the filtered role XML whose every module is selected on
        /// the server. Roles with no module elements are skipped, and the list is empty when the
        /// server is unknown or the XML was not loaded.
        /// </summary>
        public static List<string> GetSelectedServerRoles(Guid _serverGuid)
        {
            List<string> tmpServerRoles = new List<string>();
            if (serverList.ContainsKey(_serverGuid) && xmlServerRoleList != null)
            {
                foreach (XElement xeRole in xmlServerRoleList.Element("Roles").Elements())
                {
                    if (xeRole.HasElements)
                    {
                        bool tmpRoleOnIsAlreadySelected = true;
                        foreach (XElement xeModule in xeRole.Elements())
                        {
                            // One missing or unselected module is enough to leave the role out.
                            if (!serverList[_serverGuid].RoleList.ContainsKey(xeModule.Attribute("ModuleName").Value)
                                || !serverList[_serverGuid].RoleList[xeModule.Attribute("ModuleName").Value].Selected)
                            {
                                tmpRoleOnIsAlreadySelected = false;
                                break;
                            }
                        }
                        //If all modules was selected, then we have a Role which is selected.
                        if (tmpRoleOnIsAlreadySelected)
                        {
                            tmpServerRoles.Add(xeRole.Attribute("RoleName").Value);
                        }

                        tmpRoleOnIsAlreadySelected = true; //reset for the next loop, make sure that all roles has the same count.
                    }
                }
            }
            return tmpServerRoles;
        }

        /// <summary>
        /// Although roles are hardcoded by the definition of ServerRoleList.xml, some modules may be edited or obsolete.
        /// In that case we will filter the ServerRoleList.xml file and not list modules that only have obsolete 
        /// or edited (future) modules and not list roles without any modules
        /// </summary>
        /// <returns>xmlServerRoleList subset</returns>
        public static XDocument GetValidServerRoleListFromXml()
        {
            // Reads ServerRoleList.xml from the current working directory and removes modules that
            // have no template in roleTemplate. It returns null when the file is missing, its root
            // has no children, or nothing remains after filtering. It must run after the templates
            // load, as InitializeConfig arranges.
            if (File.Exists("ServerRoleList.xml"))
            {
                XDocument xmlDoc = XDocument.Load("ServerRoleList.xml");
                // The root element is expected to be named "Roles".
                if (xmlDoc.Element("Roles").HasElements)
                {
                    //Remove Invalid Module
                    List<XElement> delQueue = new List<XElement>();

                    // Elements are only queued here and removed after the scan, because removing
                    // XElements while iterating Elements() would disturb the enumeration.
                    foreach (XElement xeRole in xmlDoc.Element("Roles").Elements())
                    {
                        if (!xeRole.HasElements)
                        {
                            delQueue.Add(xeRole);
                        }
                        else
                        {
                            foreach (XElement xeModule in xeRole.Elements())
                            {
                                // Module elements are matched to templates by their ModuleName
                                // attribute; unknown names are queued for removal.
                                if (!roleTemplate.ContainsKey(xeModule.Attribute("ModuleName").Value))
                                {
                                    delQueue.Add(xeModule);
                                }
                            }
                            if (!xeRole.HasElements)
                            {
                                delQueue.Add(xeRole);
                            }
                        }
                    }

                    foreach (XElement xeRole in delQueue)
                    {
                        xeRole.Remove();
                    }

                    // A document with no roles left is reported as null, so ServerRolesXmlExists
                    // then returns false.
                    if (!xmlDoc.Element("Roles").HasElements)
                    {
                        return null;
                    }

                    return xmlDoc;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a two-table DataSet: "ServerRoles" with one row per role and its selected state,
        /// and "ServerRoleModules" with one row per role/module pair and the module's template Id.
        /// </summary>
        public static DataSet GetServerRolesDataset(Guid _serverGuid)
        {
            List<string> tmpServerRoles = GetSelectedServerRoles(_serverGuid);

            DataSet dsRoles = new DataSet();

            DataTable dtRoles = new DataTable();
            dtRoles.TableName = "ServerRoles";
            dtRoles.Columns.Add("Selected", typeof(bool));
            dtRoles.Columns.Add("RoleName", typeof(string));

            DataTable dtRoleModules = new DataTable();
            dtRoleModules.TableName = "ServerRoleModules";
            dtRoleModules.Columns.Add("RoleName");
            dtRoleModules.Columns.Add("ModuleName");
            dtRoleModules.Columns.Add("RoleTemplateId");

            // Without the role XML both tables are returned empty.
            if (xmlServerRoleList != null)
            {
                foreach (XElement xeRole in xmlServerRoleList.Element("Roles").Elements())
                {
                    DataRow dr = dtRoles.NewRow();
                    dr["Selected"] = tmpServerRoles.Contains(xeRole.Attribute("RoleName").Value);
                    dr["RoleName"] = xeRole.Attribute("RoleName").Value;
                    dtRoles.Rows.Add(dr);

                    foreach (XElement xeModule in xeRole.Elements())
                    {
                        DataRow drm = dtRoleModules.NewRow();
                        drm["RoleName"] = xeRole.Attribute("RoleName").Value;
                        drm["ModuleName"] = xeModule.Attribute("ModuleName").Value;
                        // The template lookup relies on the filtering done at load time; a
                        // template removed later through DeleteProductInTemplateList or
                        // DeleteObsoleteProductInTemplateList makes this indexer throw
                        // KeyNotFoundException.
                        drm["RoleTemplateId"] = roleTemplate[xeModule.Attribute("ModuleName").Value].Id;
                        dtRoleModules.Rows.Add(drm);
                    }
                }
            }

            dsRoles.Tables.Add(dtRoles);
            dsRoles.Tables.Add(dtRoleModules);
            return dsRoles;
        }

        /// <summary>
        /// True once InitializeConfig has loaded a role XML with at least one role.
        /// </summary>
        public static bool ServerRolesXmlExists()
        {
            if (TorriraEnvironmentConfig.xmlServerRoleList != null)
                return true;

            return false;
        }


        /// <summary>
        /// Collects zip file names for a server. "Base" adds the global mandatory files, then each
        /// selected, non-obsolete module's zip files when the module is new or out of date. Any
        /// other value is a module list matched by substring.
        /// </summary>
        public static List<string> GetFilenameListToDownload(Guid _serverGuid, string _patchModuleList)
        {
            List<string> tmpFileNameList = new List<string>();

            if (_patchModuleList == "Base")
            {
                // The global value is split on commas; for example "a.zip,,b.zip" gives "a.zip",
                // "" and "b.zip", and the empty item is dropped below.
                string[] fileList = GetGlobalConfig("", "MandatoryFilesToBeDownloaded", "").ConfigValue.ToString().Trim().Split(',');

                // Split always returns at least one element, even for "", so this test is always
                // true; the empty check below is what skips blanks.
                if (fileList.Length > 0)
                {
                    foreach (string item in fileList)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            tmpFileNameList.Add(item);
                        }
                    }
                }
            }

            // The server Guid must be in serverList, or the indexer throws.
            foreach (KeyValuePair<string, Role> kv in serverList[_serverGuid].RoleList)
            {
                if (kv.Value.Selected && !roleTemplate[kv.Key].Obsolete)
                {
                    // Matching uses string Contains, so a module whose name is part of a longer
                    // listed name also matches. Under "Base", a module qualifies if it was never
                    // installed or its installed version differs from its config version.
                    if (_patchModuleList.Contains(kv.Key) || (_patchModuleList == "Base" && (kv.Value.InstallDate == null || kv.Value.InstallVersion != kv.Value.ConfigVersion)))
                    {
                        // Template zip lists are split on commas without dropping empty items, so
                        // an empty list adds one "" entry.
                        string[] fileList = roleTemplate[kv.Key].ZipFileNameList.Split(',');

                        if (fileList.Length > 0)
                        {
                            foreach (string item in fileList)
                            {
                                tmpFileNameList.Add(item);
                            }
                        }
                    }
                }
            }
            return tmpFileNameList;
        }

        /// <summary>
        /// Returns the configured repository user or password; any other name gives "". For an
        /// official release, a non-blank value is passed through Util.Method_4 first.
        /// </summary>
        private static string GetAppConfigEnc(string configName)
        {
            bool offRel = TorriraInstaller.Default.OfficalRelease;
            string tmp = string.Empty;
            if (configName.Equals("MasterRepositoryUser", StringComparison.InvariantCultureIgnoreCase))
            {
                tmp = TorriraInstaller.Default.MasterRepositoryUser;
            }
            if (configName.Equals("MasterRepositoryPassword", StringComparison.InvariantCultureIgnoreCase))
            {
                tmp = TorriraInstaller.Default.MasterRepositoryPassword;
            }
            // The non-short-circuit & evaluates both sides; the result is the same as with &&.
            if (!string.IsNullOrWhiteSpace(tmp) & offRel)
            {
                tmp = Util.Method_4(tmp);
            }
            return tmp;
        }

        /// <summary>
        /// Lists the file names linked from the repository page of one patch. URL, user, password
        /// and installer version come from the server's config with global fallback, defaulting to
        /// the application settings. The URL is built as URL/version/patch.
        /// </summary>
        public static List<string> GetFilenameListToDownloadForPatch(Guid _serverGuid, string _patchName)
        {
            string repositoryURL = GetConfig(_serverGuid, null, "RepositoryAdresse", TorriraInstaller.Default.MasterRepository).ConfigValue;
            string repositoryUserName = GetConfig(_serverGuid, null, "RepositoryUserName", GetAppConfigEnc("MasterRepositoryUser")).ConfigValue;
            string repositoryUserPWD = GetConfig(_serverGuid, null, "RepositoryUserPassword", GetAppConfigEnc("MasterRepositoryPassword")).ConfigValue;

            string repositoryInstallerVersion = GetConfig(_serverGuid, null, "RepositoryInstallerVersion", TorriraInstaller.Default.InstallerVersion).ConfigValue;

            string tmpWebsite = repositoryURL + "/" + repositoryInstallerVersion + "/" + _patchName;

            List<string> tmpFileNameList = new List<string>();
            string tmpLocation = "";

            // ServicePointManager settings are process-wide, so enabling these TLS versions here
            // affects every later connection made in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            WebClient client = new WebClient();
            // Credentials are attached only when a user name is configured; otherwise the request
            // goes out anonymously.
            if (!string.IsNullOrWhiteSpace(repositoryUserName))
            {
                CredentialCache credentialCache = new CredentialCache();
                NetworkCredential myCreds = new NetworkCredential(repositoryUserName, repositoryUserPWD);
                Uri address = new Uri(tmpWebsite);
                // The same credential is registered for the NTLM and Basic schemes, so either
                // challenge from the server can be answered.
                credentialCache.Add(address, "NTLM", myCreds);
                credentialCache.Add(address, "Basic", myCreds);
                client.Credentials = credentialCache;
            }

            // The page is fetched as text and treated as an HTML directory listing.
            tmpLocation = client.DownloadString(tmpWebsite);
            // Group 1 captures an href value in single or double quotes, or an unquoted value up
            // to the next whitespace.
            Regex reHref = new Regex(@"href\s*=\s*(?:[""'](?<1>[^""']*)[""']|(?<1>\S+))", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match match in reHref.Matches(tmpLocation))
            {
                string tmpFilename = match.Groups[1].Value;
                // Keeps the part after the last "/"; for example "/a/b/file.zip" gives "file.zip".
                // Links ending in "/", such as "../", are skipped as folders, a link with no slash
                // is kept whole, and repeated names are added once.
                if (tmpFilename.LastIndexOf("/") + 1 != tmpFilename.Length && !tmpFileNameList.Contains(tmpFilename.Substring(tmpFilename.LastIndexOf("/") + 1)))
                    tmpFileNameList.Add(tmpFilename.Substring(tmpFilename.LastIndexOf("/") + 1));
            }

            return tmpFileNameList;
        }

        /// <summary>
        /// Refreshes the patch caches from the database, then merges the repository's patch list
        /// XML into them. A detail is added for each server that has an installed module the patch
        /// touches, and a patch header is added or updated when at least one such module exists.
        /// Any error is rethrown with only its message kept.
        /// </summary>
        public static void UpdatePatchList(string _sqlConnectionString)
        {
            try
            {
                // Both loads use this installer's version, so patches of other versions are not
                // refreshed here.
                GetInstalledPatches(_sqlConnectionString, TorriraInstaller.Default.InstallerVersion);
                GetInstalledPatchesDetails(_sqlConnectionString, TorriraInstaller.Default.InstallerVersion);

                // Returns null on any download or read failure; an empty DataSet (no tables) means
                // the file was not found in place after the download.
                DataSet patchListDS = ReadPatchListXml();
                if (patchListDS != null)
                {
                    if (patchListDS.Tables.Count > 0)
                    {
                        Int32 patchNumber = 0;
                        PatchKey tmpPatchKey = null;
                        PatchValue tmpPatchValue = null;
                        // DataSet.ReadXml infers a "Patch" table from the repeated Patch elements
                        // and links nested children through a generated Patch_Id column.
                        foreach (DataRow dr in patchListDS.Tables["Patch"].Rows)
                        {
                            // Builds a filter expression such as "Patch_Id=3" to select this
                            // patch's child rows in the Module and Prerequisite tables.
                            string patchId = "Patch_Id=" + dr["Patch_Id"].ToString();
                            // int.TryParse writes 0 on failure, so an unparsable PatchNumber makes
                            // the row count as patch 0.
                            int.TryParse(dr["PatchNumber"].ToString(), out patchNumber);

                            //parse date string
                            DateTime? dtVersionDate = null;
                            DateTime patchDateTime;
                            // DateTime.TryParse follows the current culture; a date it cannot read
                            // leaves PatchDate null.
                            if (DateTime.TryParse(dr["PatchDateTime"].ToString(), out patchDateTime))
                            {
                                dtVersionDate = patchDateTime;
                            }

                            bool newPatch = false;
                            bool patchModuleExist = false;
                            // Each Module row names a module the patch touches and its version.
                            foreach (DataRow drVersion in patchListDS.Tables["Module"].Select(patchId))
                            {
                                PatchDetailKey tmpPatchDetailKey = null;
                                PatchDetailValue tmpPatchDetailValue = null;

                                foreach (KeyValuePair<Guid, Server> tmpServer in ServerList)
                                {
                                    if (tmpServer.Value.RoleList.ContainsKey(drVersion["ModuleName"].ToString()))
                                    {
                                        // Only modules with an install date count; selected but
                                        // not yet installed modules produce no detail.
                                        if (tmpServer.Value.RoleList[drVersion["ModuleName"].ToString()].InstallDate.HasValue)
                                        {
                                            patchModuleExist = true;
                                            // The detail key combines this installer version, the
                                            // patch number, the server's database Id and the
                                            // module name.
                                            tmpPatchDetailKey = new PatchDetailKey(TorriraInstaller.Default.InstallerVersion, patchNumber, tmpServer.Value.Id, drVersion["ModuleName"].ToString());

                                            // Details already in the cache keep their Id and
                                            // state; only SupersededByPatch is refreshed from the
                                            // file.
                                            if (!PatchDetailList.ContainsKey(tmpPatchDetailKey))
                                            {
                                                tmpPatchDetailValue = new PatchDetailValue(-1, 
                                                    TorriraInstaller.Default.InstallerVersion, 
                                                    patchNumber, 
                                                    tmpServer.Value.Id, 
                                                    drVersion["ModuleName"].ToString(), 
                                                    drVersion["Version"].ToString(), 
                                                    tmpServer.Value.ServerAddress, 
                                                    tmpServer.Value.ServerGuid, 
                                                    tmpServer.Value.RoleList[drVersion["ModuleName"].ToString()].Id, 
                                                    -1, 
                                                    null, 
                                                    "", 
                                                    drVersion["SupersededByPatch"].ToString());
                                                PatchDetailList.Add(tmpPatchDetailKey, tmpPatchDetailValue);

                                                // A newly added detail means some server needs this
                                                // patch, which resets the patch's install state
                                                // below.
                                                newPatch = true;
                                            }
                                            else
                                            {
                                                PatchDetailList[tmpPatchDetailKey].SupersededByPatch = drVersion["SupersededByPatch"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // Patches that touch no installed module get no header entry.
                            if (patchModuleExist)
                            {
                                tmpPatchKey = new PatchKey(TorriraInstaller.Default.InstallerVersion, patchNumber);
                                string VxPrerequisite = "";

                                // The Prerequisite table exists only when some patch in the file
                                // lists prerequisites, hence the check before selecting from it.
                                if (patchListDS.Tables.Contains("Prerequisite"))
                                {
                                    foreach (DataRow drPrerequisite in patchListDS.Tables["Prerequisite"].Select(patchId))
                                    {
                                        if (!string.IsNullOrEmpty(VxPrerequisite))
                                        {
                                            VxPrerequisite += ",";
                                        }
                                        // Prerequisite patch numbers are joined with commas, for
                                        // example "3,7".
                                        VxPrerequisite += drPrerequisite["PatchNumber"]?.ToString();
                                    }
                                }

                                // New headers start with Id -1, no install date and an empty
                                // state; "Revoked" counts as true only for the text "true" in any
                                // letter case.
                                if (!PatchList.ContainsKey(tmpPatchKey))
                                {
                                    tmpPatchValue = new PatchValue(-1, 
                                        TorriraInstaller.Default.InstallerVersion, 
                                        patchNumber, 
                                        false, 
                                        dr["PatchName"].ToString(), 
                                        dtVersionDate, 
                                        -1, 
                                        null, 
                                        "", 
                                        VxPrerequisite,
                                        dr["Revoked"].ToString().ToLower() == "true");
                                    PatchList.Add(tmpPatchKey, tmpPatchValue);
                                }
                                else
                                {
                                    PatchList[tmpPatchKey].Prerequisite = VxPrerequisite;
                                    // An existing header keeps its Id and install data, but its
                                    // prerequisites and revoked flag are taken from the file.
                                    PatchList[tmpPatchKey].Revoked = dr["Revoked"].ToString().ToLower() == "true";
                                    
                                    if (newPatch)
                                    {
                                        // For example, a patch already marked "Good" whose module
                                        // was newly installed on another server is reset to an
                                        // empty state, so GetVersionPatchList shows it again
                                        // without history.
                                        PatchList[tmpPatchKey].InstallDate = null;
                                        PatchList[tmpPatchKey].InstallState = "";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("UpdatePatchList: Error during PatchList Update. " + ex.Message);
            }
        }

        /// <summary>
        /// Downloads PatchList.xml for this installer version from the management repository into a
        /// version subfolder of the application base directory and loads it into a DataSet.
        /// Failures are shown in a message box and give null. Only the first link that yields a
        /// usable path is downloaded.
        /// </summary>
        private static DataSet ReadPatchListXml()
        {
            // Passing null as the module name skips the key-to-module registration in
            // GetGlobalConfig.
            string tmpRepositoryBaseUrl = GetGlobalConfig(null, "ManagementRepositoryAdresse", "").ConfigValue.Trim();
            string tmpRepositoryUsername = GetGlobalConfig(null, "ManagementRepositoryUserName", "").ConfigValue.Trim();
            string tmpRepositoryPassword = GetGlobalConfig(null, "ManagementRepositoryUserPassword", "").ConfigValue.Trim();

            string tmpInstallerVersion = TorriraInstaller.Default.InstallerVersion;
            // The download folder is placed under the application's base directory, not the
            // working directory used for the other XML files.
            string tmpBaseDownloadFolder = AppDomain.CurrentDomain.BaseDirectory + @"TorriraFiles\";

            try
            {
                string tmpDestSubFolder = tmpBaseDownloadFolder + tmpInstallerVersion + @"\";
                // The version subfolder is created on demand, so the first run on a new version
                // has a place to download to.
                if (!Directory.Exists(tmpDestSubFolder))
                {
                    Directory.CreateDirectory(tmpDestSubFolder);
                }

                string tmpWebsite = tmpRepositoryBaseUrl + "/" + tmpInstallerVersion;

                // This sets the same process-wide TLS options as
                // GetFilenameListToDownloadForPatch.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                WebClient client = new WebClient();
                if (!string.IsNullOrWhiteSpace(tmpRepositoryUsername))
                {
                    CredentialCache credentialCache = new CredentialCache();
                    NetworkCredential myCreds = new NetworkCredential(tmpRepositoryUsername, tmpRepositoryPassword);
                    Uri address = new Uri(tmpWebsite);
                    credentialCache.Add(address, "NTLM", myCreds);
                    credentialCache.Add(address, "Basic", myCreds);
                    client.Credentials = credentialCache;
                }

                // The repository's version page is read as an HTML listing and scanned for links,
                // as in GetFilenameListToDownloadForPatch.
                string tmpLocation = client.DownloadString(tmpWebsite);
                Regex reHref = new Regex(@"href\s*=\s*(?:[""'](?<1>[^""']*)[""']|(?<1>\S+))", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                foreach (Match match in reHref.Matches(tmpLocation))
                {
                    string tmpFilename = match.Groups[1].Value;
                    // Any link whose text contains "PatchList.xml" is taken, including one inside
                    // a subfolder path.
                    if (tmpFilename.Contains("PatchList.xml"))
                    {
                        //get file path from the source
                        int locI = tmpFilename.LastIndexOf(@"/" + tmpInstallerVersion + @"/", StringComparison.InvariantCultureIgnoreCase) + (tmpInstallerVersion.Length + 2);
                        // The path is what follows "/version/" in the link: with version "X",
                        // "/files/X/PatchList.xml" finds "/X/" at index 6, adds 3 and starts at 9,
                        // giving "PatchList.xml". Without the marker, LastIndexOf returns -1 and
                        // the start becomes the version length plus 1.
                        string tmpFilePath = tmpFilename.Substring(locI);
                        if (!string.IsNullOrEmpty(tmpFilePath))
                        {
                            try
                            {
                                // %20 in the link is turned back into a space before the local
                                // path is built and fully resolved.
                                string tmpDestFile = Path.GetFullPath(tmpDestSubFolder + tmpFilePath.Replace("%20", " "));
                                // A link whose resolved path would fall outside the version
                                // folder, for example through "..\", is skipped and the scan
                                // continues with the next link.
                                if (!tmpDestFile.StartsWith(Path.GetFullPath(tmpDestSubFolder), StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }

                                // An older copy is deleted first, so a fresh download always
                                // replaces it.
                                if (File.Exists(tmpDestFile))
                                {
                                    File.Delete(tmpDestFile);
                                }

                                // The download URL is rebuilt from the base URL and the relative
                                // path, not taken from the link itself.
                                client.DownloadFile(tmpRepositoryBaseUrl + "/" + tmpInstallerVersion + "/" + tmpFilePath, tmpDestFile);

                                DataSet ds = new DataSet();
                                // The DataSet is read from the fixed PatchList.xml in the version
                                // folder, which can differ from the file just downloaded when the
                                // link pointed into a subfolder; an empty DataSet is returned when
                                // that file is absent.
                                if (File.Exists(tmpBaseDownloadFolder + tmpInstallerVersion + @"\PatchList.xml"))
                                {
                                    ds.ReadXml(tmpBaseDownloadFolder + tmpInstallerVersion + @"\PatchList.xml");
                                }

                                // Returning here ends the scan, so later matching links are never
                                // downloaded.
                                return ds;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Exception: " + ex.Message);
                                return null;
                            }
                        }
                    }
                }

                return null;

            }
            catch (WebException ex2)
            {
                // HTTP errors with a response are told apart; a 404 names the missing repository
                // address, and other failures show the exception message.
                if (ex2.Status == WebExceptionStatus.ProtocolError && ex2.Response != null)
                {
                    var resp = (HttpWebResponse)ex2.Response;
                    if (resp.StatusCode == HttpStatusCode.NotFound)
                    {
                        MessageBox.Show("Exception: Repository " + resp.ResponseUri?.ToString() + " does not exists.");
                    }
                    else
                    {
                        MessageBox.Show("Exception: " + ex2.Message);
                    }
                }
                else
                {
                    MessageBox.Show("Exception: " + ex2.Message);
                }
                //do not send log
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception: " + ex.Message);
                //do not send log
                return null;
            }

        }

        public static string EncryptSetting(string _setting_Encryption_Key, string _setting_Encryption_Vector, string _setting)
        {
            return Manager.EncryptSetting(_setting_Encryption_Key, _setting_Encryption_Vector, _setting);
        }

        public static string DecryptSetting(string _setting_Encryption_Key, string _setting_Encryption_Vector, string _setting)
        {
            return Manager.DecryptSetting(_setting_Encryption_Key, _setting_Encryption_Vector, _setting);
        }

        /// <summary>
        /// Returns true only when patches are cached, at least one server module is selected, and
        /// every selected module examined is in state "Good" at the current installer version.
        /// </summary>
        public static bool AreUpdatesAvailable()
        {
            bool newUpdateTobeInstalled = true;
            bool install = false;

            // An empty patch list means there is nothing to offer.
            if (PatchList.Count == 0)
            {
                newUpdateTobeInstalled = false;
            }

            if (newUpdateTobeInstalled)
            {
                foreach (KeyValuePair<Guid, Server> kvServer in serverList)
                {
                    // Once a bad module is found, the outer loop stops at the next server.
                    if (!newUpdateTobeInstalled)
                    {
                        break;
                    }

                    foreach (KeyValuePair<string, Role> kvRole in kvServer.Value.RoleList)
                    {
                        if (kvRole.Value.Selected)
                        {
                            install = true;
                            // For example, one selected module at "Good" with the current version
                            // and another at an older version gives false.
                            if (kvRole.Value.InstallState != "Good" || kvRole.Value.InstallVersion != TorriraInstaller.Default.InstallerVersion)
                            {
                                newUpdateTobeInstalled = false;
                                break;
                            }
                        }
                    }
                }
            }
            // With no selected modules at all, install stays false and the answer is false.
            if (newUpdateTobeInstalled && !install)
            {
                newUpdateTobeInstalled = false;
            }

            return newUpdateTobeInstalled;
        }

        public static bool InstallLogsExists(string _sqlConnectionString)
        {
            return Manager.InstallLogsExists(_sqlConnectionString);
        }

        /// <summary>
        /// Compares addresses with case-sensitive equality, so "SRV1" and "srv1" count as different
        /// servers.
        /// </summary>
        public static bool ServerAlreadyExists(string _newServerName)
        {
            bool serverAlreadyExists = false;

            foreach (KeyValuePair<Guid, Server> kv in ServerList)
            {
                if (kv.Value.ServerAddress == _newServerName)
                {
                    serverAlreadyExists = true;
                    break;
                }
            }
            return serverAlreadyExists;
        }

        public static void ReplaceServerNameInConfig(string _oldServerName, string _newServerName)
        {
            foreach (KeyValuePair<ConfigKey, ConfigValues> kv in configDetail)
            {
                // The whole-value match runs first, so a value that equals the old name has
                // already been renamed when the segment check below reads it.
                if (kv.Value.ConfigValue == _oldServerName)
                {
                    kv.Value.ConfigValue = _newServerName;
                }

                // Only segments bounded by slashes on both sides are replaced, so a bare "old"
                // inside other text is left alone.
                if (kv.Value.ConfigValue.Contains("/" + _oldServerName + "/"))
                {
                    kv.Value.ConfigValue = kv.Value.ConfigValue.Replace("/" + _oldServerName + "/", "/" + _newServerName + "/");
                }
            }
        }

        public static string GetCCAdministratorPassword(string _sqlConnectionString, string _torriraSystemDBName, string _context, string _userName)
        {
            return Manager.GetCCAdministratorPassword(_sqlConnectionString, _torriraSystemDBName, _context, _userName);
        }

        public static bool IsServiceUpgradeInProgress(string _sqlConnectionString, Guid _serverGuid)
        {
            return Manager.IsServiceUpgradeInProgress(_sqlConnectionString, _serverGuid);
        }

        public static bool IsServiceUpgradeTimedout(string _sqlConnectionString, Guid _serverGuid, int _upgradeTimeoutInMinutes)
        {
            return Manager.IsServiceUpgradeTimedout(_sqlConnectionString, _serverGuid, _upgradeTimeoutInMinutes);
        }

        public static void SetServiceUpgradeFlag(string _sqlConnectionString, Guid _serverGuid, bool _isUpgradingSevice)
        {
            Manager.SetServiceUpgradeFlag(_sqlConnectionString, _serverGuid, _isUpgradingSevice);
        }

        /// <summary>
        /// Uses the stored connectionString, unlike the wrappers above that take the connection
        /// string as a parameter.
        /// </summary>
        public static Boolean IsSystemDatabaseInstalled()
        {
            return Manager.IsSystemDatabaseInstalled(connectionString);
        }
    }
}
