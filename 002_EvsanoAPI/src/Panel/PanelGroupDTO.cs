/*
 * One panel group row with id, name, description and last-modified details; all but ModifiedOn
 * carry the DataTableSearchable marker.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.API.Panel
{
    public class PanelGroupDTO
    {
        [DataTableSearchable]
        public int Id { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        [DataTableSearchable]
        public string Description { get; set; }

        [DataTableSearchable]
        public string ModifiedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
    }
}
