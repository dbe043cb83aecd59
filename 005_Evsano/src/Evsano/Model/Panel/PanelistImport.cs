/*
 * Tracks one uploaded panelist file for a panel: its file name, size, import status, a summary and
 * audit fields, with links to its panel and a group.
 */
using System;
using Evsano.API.Panel;

namespace Evsano.Model.Panel
{
    public class PanelistImport
    {
        public int Id { get; set; }
        public string Filename { get; set; }
        public ImportStatus Status { get; set; }
        public int Size { get; set; }
        public string Summary { get; set; }
        public DateTime CreatedOn { get; set; }
        public int CreatedBy { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public int PanelId { get; set; }

        public virtual Group Group { get; set; }
        public virtual Panel Panel { get; set; }
    }
}
