using System.Collections;
using System.Windows.Forms;

namespace Torrira.Installer
{
    /// <summary>
    /// Contract every installer module offers to the installer manager.
    /// </summary>
    public interface IInstallerModule
    {
        // basic module management (can be drived to form, windows service, silverlight app....)
        void StopModule();
        void StartModule();

        // used when InitModule is called separately
        Form InitModuleWithConfigForm(int _moduleIndex, bool _inDevMode, ref Hashtable _globalParams);

        // mandatory init
        void InitModule(int _moduleIndex, bool _inDevMode, ref Hashtable _globalParams);

        // asked by the installer manager
        void LoadConfigFormFields();

        // first step for the selected module
        void InstallModule();

        // second step
        void ConfigureModule();

        // when running as uninstaller mode
        void UninstallModule();

        // when user select a module and hit Get local config
        void FetchLocalConfig();

        // Apply a specific patch to the module
        void ApplyPatch();
    }
}
