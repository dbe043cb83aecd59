/*
 * Runs a BaseInstallerModule through install, configure, a failed step and a local configuration
 * fetch, watching the log steps it raises and the version it records in the registry. Each test
 * gets a fresh module set up in the constructor: registry values cleared, names and folders set,
 * log steps collected into a list, and InitModule called with globals that declare no IIS.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using Torrira.Installer;
using Xunit;

namespace Installer.Tests
{
    public class InstallerModuleTests
    {
        private const string ModuleName = "Installer.Tests.Module";
        private readonly BaseInstallerModule module = new BaseInstallerModule();
        /// <summary>
        /// Texts of each ModuleNewLogStep event, in the order they were raised.
        /// </summary>
        private readonly List<string> steps = new List<string>();

        public InstallerModuleTests()
        {
            // The module's registry key is kept between runs (Mono writes open keys back when
            // they are finalized), so only its values are cleared.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Torrira\Torrira.Installer\" + ModuleName, true))
            {
                if (key != null)
                {
                    key.DeleteValue("CurrentVersion", false);
                    key.DeleteValue("RootDir", false);
                }
            }
            module.ModuleName = ModuleName;
            module.ApplicationRelativeDirectory = @"\Torrira\Web";
            module.ApplicationDirectory = @"D:\Apps\Torrira\Web";
            module.ModuleNewLogStep += (sender, e) => steps.Add(e.LogText);
            // HasIIS and IsWin2003 given by the installer manager, so no IIS probe runs.
            Hashtable globals = new Hashtable { { "HasIIS", false }, { "IsWin2003", false } };
            // The globals table is passed by reference; GlobalParams later returns a table that
            // the test passes into a second InitModule.
            module.InitModule(0, false, ref globals);
        }

        [Fact]
        public void Install_then_configure_run_their_steps_in_order_and_record_the_module()
        {
            module.NewVersionToInstall = "9.1";

            module.InstallModule();

            // A zero timeout only checks whether InstallationDoneEvent is already set, so
            // installing has set it by the time InstallModule returns.
            Assert.True(module.InstallationDoneEvent.WaitOne(0));
            Assert.Equal(new[] { "Finalizing installation...", "First phase completed. Waiting for other modules...", "Installed." }, steps);
            // The installed version is written to the registry and read back from it.
            Assert.Equal("9.1", module.ReadModuleVersionInRegistry());

            Hashtable globals = module.GlobalParams;
            module.InitModule(0, false, ref globals);
            // The second InitModule leaves the done event unset, so the configure run below must
            // set it again.
            Assert.False(module.InstallationDoneEvent.WaitOne(0));
            steps.Clear();
            module.NewVersionToInstall = " ";
            module.ConfigureModule();

            Assert.True(module.InstallationDoneEvent.WaitOne(0));
            Assert.Equal(new[] { "Finalizing installation...", "First phase completed. Waiting for other modules...", "Installed." }, steps);
            // With a blank new version, 9.1 is still the recorded version after configuring.
            Assert.Equal("9.1", module.ReadModuleVersionInRegistry());
        }

        [Fact]
        public void Module_that_failed_a_step_is_released_but_not_recorded()
        {
            module.NewVersionToInstall = "9.2";
            // An error step raised by hand puts the module in the Error health state before
            // installing.
            module.DoVerboseStep(module, "Copy failed", InstallationProcessState.Error, InstallationHealthState.Error, true);
            steps.Clear();

            module.InstallModule();

            Assert.True(module.InstallationDoneEvent.WaitOne(0));
            Assert.Empty(steps);
            Assert.Equal(InstallationHealthState.Error, module.LastHealthState);
            // After the error, installing raises no log steps but still sets the done event, and
            // the registry version reads back as -1 rather than 9.2.
            Assert.Equal("-1", module.ReadModuleVersionInRegistry());
        }

        [Fact]
        public void Local_config_fetch_reads_the_installation_folder_back_from_the_registry()
        {
            // A fresh server GUID keeps this server's stored setting apart from those of other
            // tests and runs.
            BaseTools.CurrentServerGuid = Guid.NewGuid();
            module.InstallModule();

            BaseInstallerModule fetched = new BaseInstallerModule { ModuleName = module.ModuleName, ApplicationRelativeDirectory = @"\Torrira\Web" };
            // A new module with only the name and relative directory fetches its folders from the
            // registry entry the install wrote.
            fetched.FetchLocalConfig();

            // The installation folder is the application directory with the relative part removed,
            // and the application directory is rebuilt from the two parts.
            Assert.Equal(@"D:\Apps", fetched.InstallationFolder);
            Assert.Equal(@"D:\Apps\Torrira\Web", fetched.ApplicationDirectory);
            Assert.Equal(@"D:\Apps", Torrira.Installer.EnvironmentConfig.TorriraEnvironmentConfig.GetLocalConfig(BaseTools.CurrentServerGuid, null, "InstallationFolder").ConfigValue);
        }
    }
}
