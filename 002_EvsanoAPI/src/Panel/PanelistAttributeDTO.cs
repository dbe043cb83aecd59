using Evsano.API.Security;
using System;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Data object representing a panelist attribute
    /// </summary>
    public class PanelistAttributeDTO : IObfuscatable
    {
        /// <summary>
        /// ID of the attribute's panelist
        /// </summary>
        public int PanelistId { get; set; }
        /// <summary>
        /// ID of the attribute's definition
        /// </summary>
        public int AttributeDefinitionId { get; set; }
        /// <summary>
        /// VALUE of the attribute
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// value of the attribute coming from import
        /// </summary>
        public string ImportValue { get; set; }
        ///<summary>
        /// Attribute's name
        ///</summary>
        public string Name { get; set; }
        ///<summary>
        /// Date of the attribute's last modification
        ///</summary>
        public DateTime? LastModification { get; set; }
        ///<summary>
        /// Flag to know if if the attribute is personal information
        ///</summary>
        public bool IsAnonymizable { get; set; }

        ///<summary>
        /// Definition of the attribute
        ///</summary>
        public PanelistAttributeDTO AttributeDefinition { get; set; }


        /// <summary>
        /// Definition of the attribute from imported data
        /// </summary>
        public PanelistAttributeDTO ImportedAttributeDefinition { get; set; }

        /// <summary>
        /// Definition of attribute coming from the database
        /// </summary>
        public PanelistAttributeDTO ExistingAttributeDefinition { get; set; }

        /// <summary>
        /// This properties is true when all personal information for the current Person have been obfuscated
        /// </summary>
        public bool IsPersonalInformationObfuscated { get; private set; }

        /// <summary>
        /// A null side counts as an empty string. So a missing imported definition equals an
        /// existing definition whose value is empty, and two missing definitions are also equal.
        /// </summary>
        public bool AreValuesEqual() => (ImportedAttributeDefinition != null ? ImportedAttributeDefinition.Value : string.Empty) == (ExistingAttributeDefinition != null ? ExistingAttributeDefinition.Value : string.Empty);

        /// <summary>
        /// Replaces the attribute values with a placeholder text
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            // Set before the values are overwritten. The flag stays true once set and nothing here
            // clears it.
            IsPersonalInformationObfuscated = true;

            // Only Value and ImportValue are masked. Name, the ids and the nested definitions keep
            // their contents.
            Value = Resources.Labels.SecurePlaceholder;
            ImportValue = Resources.Labels.SecurePlaceholder;
        }
    }
}
