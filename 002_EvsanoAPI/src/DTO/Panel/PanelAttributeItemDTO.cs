/*
 * One attribute item: its definition id, value, label and integer position.
 */
namespace Evsano.API.DTO.Panel
{
    public class PanelAttributeItemDTO
    {
        public int Id { get; set; }

        public int AttributeDefinitionId { get; set; }

        public string Value { get; set; }

        public int Position { get; set; }

        public string Label { get; set; }
    }
}
