using System.Collections.Generic;
using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.Models
{
    /// <summary>
    /// The panelist export dialog (written from the panelists controller): the panel's custom exports to choose from
    /// and the sample exported (0 for the panelists of the panel).
    /// </summary>
    public class PanelistsExportModel
    {
        public PanelistsExportModel(IEnumerable<PanelCustomExportDTO> customExports, int sampleId)
        {
            CustomExports = customExports;
            SampleId = sampleId;
        }

        public IEnumerable<PanelCustomExportDTO> CustomExports { get; set; }
        public int SampleId { get; set; }
    }
}
