/*
 * One selectable value and its label for an attribute definition, with Position giving its place
 * in the list.
 */
namespace Evsano.Model.Panel
{
    public class AttributeDefinitionItem
    {
        public int Id { get; set; }
        public int AttributeDefinitionId { get; set; }
        public string Value { get; set; }
        public string Label { get; set; }
        public int Position { get; set; }

        public virtual AttributeDefinition AttributeDefinition { get; set; }
    }
}
