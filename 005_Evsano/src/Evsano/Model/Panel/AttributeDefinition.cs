/*
 * Defines one panelist attribute of a panel: its type, flags for import merging, anonymization,
 * requirement and auto-update, and audit fields. Per-panelist values hang off PanelistAttributes,
 * allowed choices off AttributeDefinitionItems, and value changes off the modification logs.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Panel;

namespace Evsano.Model.Panel
{
    public class AttributeDefinition
    {
        /// <summary>
        /// The collections start empty so a new definition can take children before it is saved,
        /// without a null check.
        /// </summary>
        public AttributeDefinition()
        {
            PanelistAttributes = new HashSet<PanelistAttribute>();
            AttributeDefinitionItems = new HashSet<AttributeDefinitionItem>();
            PanelistAttributeModifLogss = new HashSet<PanelistAttributeModifLog>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public AttributeType Type { get; set; }
        public bool ImportMergeAllowed { get; set; }
        public bool IsAnonymizable { get; set; }
        public bool IsRequired { get; set; }
        public bool EnableAutoUpdate { get; set; }
        public int PanelId { get; set; }
        public DateTime CreatedOn { get; set; }
        public int CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public int ModifiedBy { get; set; }

        public virtual Panel Panel { get; set; }
        public virtual ICollection<PanelistAttribute> PanelistAttributes { get; set; }
        public virtual ICollection<AttributeDefinitionItem> AttributeDefinitionItems { get; set; }
        public virtual ICollection<PanelistAttributeModifLog> PanelistAttributeModifLogss { get; set; }
    }
}
