/*
 * Describes one panel attribute for listing and editing: its identity, type and flags, with
 * read-only properties that render the type and each flag as placeholder tokens for display, plus
 * the attribute's pick-list items.
 */
using Evsano.API.DTO;
using Evsano.API.DTO.Panel;
using Evsano.API.Enums.Panel;
using System;
using System.Collections.Generic;

namespace Evsano.API.Panel
{
    public class PanelAttributeDTO
    {
        [DataTableSearchable]
        public int Id { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        [DataTableSearchable]
        public AttributeType Type { get; set; }
        [DataTableSearchable]
        public string ModifiedBy { get; set; }

        public bool ImportMergeAllowed { get; set; }

        public bool IsAnonymizable { get; set; }
        
        public bool IsRequired { get; set; }

        public bool EnableAutoUpdate { get; set; }

        public DateTime ModifiedOn { get; set; }

        public string TypeName
        {
            get
            {
                // Builds a token from the enum member name, e.g. Type set to Text gives
                // "##AttributeType_Text##".
                return String.Format("##AttributeType_{0}##", Type.ToString());
            }
        }

        public string MergeAllowed
        {
            get
            {
                // Each of the four yes/no properties maps its bool to one of two shared tokens,
                // true to "##Global_Yes##" and false to "##Global_No##".
                return (ImportMergeAllowed) ? "##Global_Yes##" : "##Global_No##";
            }
        }

        public string Anonymizable
        {
            get
            {
                return (IsAnonymizable) ? "##Global_Yes##" : "##Global_No##";
            }
        }

        public string Required
        {
            get
            {
                return (IsRequired) ? "##Global_Yes##" : "##Global_No##";
            }
        }

        public string AutoUpdate
        {
            get
            {
                return (EnableAutoUpdate) ? "##Global_Yes##" : "##Global_No##";
            }
        }

        public int PanelId { get; set; }

        public string PickListFields { get; set; }

        /// <summary>
        /// Not initialised here, so it stays null until assigned.
        /// </summary>
        public List<PanelAttributeItemDTO> AttributeDefinitionItems { get; set; }
    }
}
