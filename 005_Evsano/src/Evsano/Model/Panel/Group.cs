/*
 * A named group of panelists within one panel, with audit fields. Group and Panelist each hold a
 * collection of the other, and groups also list panelist imports.
 */
using System;
using System.Collections.Generic;

namespace Evsano.Model.Panel
{
    public class Group
    {
        /// <summary>
        /// Collections start empty so panelists and imports can be added to a new group without a
        /// null check.
        /// </summary>
        public Group()
        {
            Panelists = new HashSet<Panelist>();
            PanelistImports = new HashSet<PanelistImport>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public System.DateTime CreatedOn { get; set; }
        public int CreatedBy { get; set; }
        public int ModifiedBy { get; set; }
        public System.DateTime ModifiedOn { get; set; }
        public int PanelId { get; set; }
    
        public virtual ICollection<Panelist> Panelists { get; set; }
        public virtual ICollection<PanelistImport> PanelistImports { get; set; }
        public virtual Panel Panel { get; set; }
    }
}
