/*
 * Top-level panel entity that owns panelists, attribute definitions, samples, groups, custom
 * export queries and panelist filters. It also holds settings for import handling, modification
 * tracking and versioning.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Panel;

namespace Evsano.Model.Panel
{
    public class Panel
    {
        /// <summary>
        /// New panels start with modification tracking off, RequiredFields at 7 and the filter
        /// collapsed. When Entity Framework loads a panel it runs this constructor first and then
        /// overwrites these values with the stored ones.
        /// </summary>
        public Panel()
        {
            EnableModificationTracking = false;
            RequiredFields = 7;
            Panelists = new HashSet<Panelist>();
            AttributeDefinitions = new HashSet<AttributeDefinition>();
            Samples = new HashSet<Sample>();
            Groups = new HashSet<Group>();
            CustomExportQueries = new HashSet<CustomExportQuery>();
            PanelistFilters = new HashSet<PanelistFilter>();
            FilterIsExpanded = false;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool EnableModificationTracking { get; set; }
        public int RequiredFields { get; set; }
        public ImportAutoResolveOptions ImportAutoResolveOptions { get; set; }
        public ImportDuplicateOptions ImportDuplicateOptions { get; set; }
        public DateTime CreatedOn { get; set; }
        public int CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public int ModifiedBy { get; set; }
        public bool EnableVersioning { get; set; }
        public bool FilterIsExpanded { get; set; }

        /// <summary>
        /// Virtual navigation collections let Entity Framework lazy-load them through proxies when
        /// proxy creation is on. Otherwise they hold only what was loaded, or stay empty.
        /// </summary>
        public virtual ICollection<Panelist> Panelists { get; set; }
        public virtual ICollection<AttributeDefinition> AttributeDefinitions { get; set; }
        public virtual ICollection<Sample> Samples { get; set; }
        public virtual ICollection<Group> Groups { get; set; }
        public virtual ICollection<CustomExportQuery> CustomExportQueries { get; set; }
        public virtual ICollection<PanelistFilter> PanelistFilters { get; set; }
    }
}
