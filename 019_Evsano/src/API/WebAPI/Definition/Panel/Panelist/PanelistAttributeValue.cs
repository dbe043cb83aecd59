/*
 * Carries one panelist attribute value, identified by either its attribute definition id or its
 * name, and adds a check that at least one of the two is given.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Panel.Panelist
{
    /// <summary>
    /// Panelist attribute value
    /// </summary>
    [DataContract()]
    public class PanelistAttributeValue : IValidatableObject
    {
        /// <summary>
        /// Attribute Definition ID
        /// </summary>
        [DataMember()]
        [Description("Id of the attribute definition")]
        public int AttributeDefinitionId { get; set; }
        
        /// <summary>
        /// Value of the attribute
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Value of the attribute")]
        public string Value { get; set; }

        /// <summary>
        /// Name of the attribute
        /// </summary>
        [DataMember()]
        [Description("Name of the attribute")]
        public string Name { get; set; }

        /// <summary>
        /// Yields at most one result, and an empty sequence means the object is valid.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Either identifier is enough: id 0 with Name "Age" passes, id 7 with no name passes,
            // and id 0 with a null or empty name fails.
            if (AttributeDefinitionId < 1 && string.IsNullOrEmpty(Name))
            {
                yield return new ValidationResult("The fields AttributeDefinitionId or Name must be provided.");
            }
        }
    }
}
