/*
 * Edits one panel attribute: its name, type, import and anonymization flags, and, for picklists,
 * its ordered items. GetSerializedPickListFields flattens those items into one delimited string.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using A4Survey.Areas.Panel.Models;

using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class PanelAttributeViewModel
    {
        public PanelAttributeViewModel()
        {
            // Starts with an empty list, so a new attribute never has a null PicklistFields.
            PicklistFields = new List<PickListItem>();
        }

        public PanelAttributeViewModel(PanelAttributeDTO attribute)
        {
            Id = attribute.Id;
            Name = attribute.Name;
            Type = attribute.Type;
            ImportMergeAllowed = attribute.ImportMergeAllowed;
            IsAnonymizable = attribute.IsAnonymizable;
            IsRequired = attribute.IsRequired;
            EnableAutoUpdate = attribute.EnableAutoUpdate;
            // Only picklist attributes carry items. They are sorted by Position, and each keeps
            // its value and label. Any other type gets an empty list.
            PicklistFields = attribute.Type == AttributeType.Picklist
                ? attribute.AttributeDefinitionItems
                           .OrderBy(x => x.Position)
                           .Select(x => new PickListItem(x.Value, x.Label))
                           .ToList()
                : new List<PickListItem>();
        }

        public int Id { get; set; }

        [Required]
        public string Name { get; set; }

        public AttributeType Type { get; set; }

        public IList<PickListItem> PicklistFields { get; set; }

        public bool ImportMergeAllowed { get; set; }

        public bool IsAnonymizable { get; set; }

        public bool IsRequired { get; set; }

        public bool EnableAutoUpdate { get; set; }

        public bool CanReadPII { get; set; }

        /// <summary>
        /// Joins the items with "|" and writes each as value or value:label. The label is left out
        /// when it is null or empty. For example, items ("a", "Alpha") and ("b", "") give
        /// "a:Alpha|b". A null or empty list gives an empty string.
        /// </summary>
        public string GetSerializedPickListFields()
        {
            return PicklistFields != null && PicklistFields.Count() > 0
                ? string.Join("|",
                    PicklistFields.Select(x => x.Value + (!string.IsNullOrEmpty(x.Label) ? ":" + x.Label : "")))
                : string.Empty;
        }
    }
}
