/*
 * Carries one panel attribute item (id, owning definition id, label, value and position) for the
 * panel views, either copied from the API item or left at defaults.
 */
using Evsano.API.DTO.Panel;

namespace A4Survey.Areas.Panel.Models
{
    public class AttributeDefinitionItemModel
    {
        public AttributeDefinitionItemModel()
        {

        }

        /// <summary>
        /// Copies the five fields as they stand, so item must not be null.
        /// </summary>
        public AttributeDefinitionItemModel(PanelAttributeItemDTO item)
        {
            Id = item.Id;
            AttributeDefinitionId = item.AttributeDefinitionId;
            Label = item.Label;
            Value = item.Value;
            Position = item.Position;
        }

        public int Id { get; set; }

        public int AttributeDefinitionId { get; set; }

        public string Value { get; set; }

        public string Label { get; set; }

        public int Position { get; set; }
    }
}
