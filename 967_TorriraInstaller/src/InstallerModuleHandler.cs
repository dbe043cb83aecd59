/*
 * Declares an empty public class with no fields, methods or behavior.
 */
using System.Windows.Forms;

namespace Torrira.Installer
{
    public class InstallerModuleHandler
    {
    }
}
