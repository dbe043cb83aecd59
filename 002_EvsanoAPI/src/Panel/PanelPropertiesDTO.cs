/*
 * Settings record for one panel: name and description, import handling choices and a set of flags.
 * Unlike the listing DTOs, ModifiedBy here is an int rather than a display string.
 */
using System;

namespace Evsano.API.Panel
{
    public class PanelPropertiesDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int RequiredFields { get; set; }
        public Boolean EnableModificationTracking { get; set; }
        public Boolean EnableVersioning { get; set; }
        public ImportAutoResolveOptions ImportAutoResolveOptions { get; set; }
        public ImportDuplicateOptions ImportDuplicateOptions { get; set; }
        public Boolean FilterIsMaximized { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
    }
}
