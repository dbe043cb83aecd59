/*
 * Maps project Pronto settings from a ProntoSettingsDTO into a form model. ProjectId and
 * PageModuleEnabled are left for the caller to set.
 */
using Evsano.API.Projects.DTO;
using Evsano.API.MultiMode;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models;

public class ProntoSettingsModel
{
    public ProntoSettingsModel()
    {
    }

    public ProntoSettingsModel(ProntoSettingsDTO settings)
    {
        OriginatingCallerIdAlias = settings.OriginatingCallerIdAlias;
        NoDropOnPriority9 = settings.NoDropOnPriority9;
        ReadAhead = settings.ReadAhead;
        Threshold = settings.Threshold;
    }

    public int ProjectId { get; set; }
    public string OriginatingCallerIdAlias { get; set; }
    public bool NoDropOnPriority9 { get; set; }
    public int ReadAhead { get; set; }

    /// <summary>
    /// Threshold must be 1 to 100, while ReadAhead has no attribute and accepts any int.
    /// </summary>
    [Required, Range(1, 100)]
    public int Threshold { get; set; }

    public ModuleEnabled PageModuleEnabled { get; set; }
}
