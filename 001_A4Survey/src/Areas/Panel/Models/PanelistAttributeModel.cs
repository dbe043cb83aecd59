using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Evsano.API.Panel;
using Resources;

namespace A4Survey.Areas.Panel.Models
{
    /// <summary>
    /// One panel attribute of a panelist in the panelist editor (written from the panelist models that build it):
    /// the attribute definition and the panelist's value, empty when the panelist has none. A required attribute
    /// needs a value (the panelist model clears IsRequired when it hides the value behind the placeholder).
    /// </summary>
    public class PanelistAttributeModel : IValidatableObject
    {
        public PanelistAttributeModel()
        {
        }

        public PanelistAttributeModel(PanelAttributeDTO attribute, PanelistAttributeDTO panelistAttribute = null)
        {
            AttributeDefinitionId = attribute.Id;
            Name = attribute.Name;
            Type = attribute.Type;
            IsAnonymizable = attribute.IsAnonymizable;
            IsRequired = attribute.IsRequired;
            Value = panelistAttribute?.Value;
        }

        public int AttributeDefinitionId { get; set; }
        public string Name { get; set; }
        public AttributeType Type { get; set; }
        public string Value { get; set; }
        public bool IsAnonymizable { get; set; }
        public bool IsRequired { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (IsRequired && string.IsNullOrWhiteSpace(Value))
            {
                yield return new ValidationResult(ErrorMessages.FieldIsRequired, new[] { "Value" });
            }
        }
    }
}
