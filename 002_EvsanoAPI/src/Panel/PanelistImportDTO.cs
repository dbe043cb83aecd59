/*
 * One panelist import job as listed in a table: file, size, group, status, and creation and
 * modification details, with Id flagged as key among the searchable columns.
 */
using Evsano.API.DTO;
using Evsano.API.Enums.Panel;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;

namespace Evsano.API.Panel
{
    public class PanelistImportDTO
    {
        [DataTableSearchable(IsKey = true)]
        public int Id { get; set; }
        [DataTableSearchable]
        public string Filename { get; set; }
        public int PanelId { get; set; }
        public ImportStatus Status { get; set; }
        [DataTableSearchable]
        public int Size { get; set; }
        [DataTableSearchable]
        public string Group { get; set; }

        public DateTime CreatedOn { get; set; }
        public int CreatedById { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }

        public string StatusName
        {
            get
            {
                // Resource lookup keyed by the ImportStatus member name; null comes back when the
                // resources have no entry of that name.
                return Resources.Types.ResourceManager.GetString(Status.ToString());
            }
        }

        public string Summary { get; set; }
    }
}
