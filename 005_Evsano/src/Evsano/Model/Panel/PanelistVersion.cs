/*
 * A dated version entry for a panelist that records the kind of change and who made it, with its
 * data in PanelistVersionData.
 */
using System;
using Evsano.API.Panel;

namespace Evsano.Model.Panel
{
    public class PanelistVersion
    {
        public int Id { get; set; }
        public int PanelistId { get; set; }
        public PanelistVersionChange Status { get; set; }
        public DateTime CreatedOn { get; set; }
        public int CreatedBy { get; set; }

        public virtual Panelist Panelist { get; set; }

        public virtual PanelistVersionData PanelistVersionData { get; set; }
    }
}
