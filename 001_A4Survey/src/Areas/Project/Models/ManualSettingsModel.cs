/*
 * Holds the originating caller-id alias for a project's manual-mode settings. The copy constructor
 * copies only that alias, not ProjectId or PageModuleEnabled.
 */
using Evsano.API.MultiMode;

namespace A4Survey.Areas.Project.Models;
public class ManualSettingsModel
{
    public ManualSettingsModel()
    {
    }

    public ManualSettingsModel(ManualSettingsModel settings)
    {
        OriginatingCallerIdAlias = settings.OriginatingCallerIdAlias;
    }

    public int ProjectId { get; set; }
    public string OriginatingCallerIdAlias { get; set; }
    public ModuleEnabled PageModuleEnabled { get; set; }
}
