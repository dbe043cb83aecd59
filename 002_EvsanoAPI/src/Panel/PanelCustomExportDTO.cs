/*
 * Row shape for a custom panel export. Id, PanelName and Name are tagged DataTableSearchable, and
 * PanelId is nullable so an export can exist without a panel.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.API.Panel
{
    public class PanelCustomExportDTO
    {
        [DataTableSearchable]
        public int Id { get; set; }
        public int? PanelId { get; set; }
        [DataTableSearchable]
        public string PanelName { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        public Boolean Visible { get; set; }
        public Boolean IsInvalid { get; set; }

    }
}
