/*
 * Holds one panelist attribute definition as read by GetAllAttributesForCache; the constructor
 * takes the type as its stored byte and casts it to AttributeType.
 */
using Evsano.API.Panel;
using Evsano.Data.Panel;

namespace Torrira.SurveyEngine.DAL.Panel
{
    public class PanelistAttributeDefinitionData : IPanelistAttributeDefinitionData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public AttributeType Type { get; set; }
        public bool IsRequired { get; set; }
        public bool EnableAutoUpdate { get; set; }

        public PanelistAttributeDefinitionData(int id, string name, byte type, bool isRequired, bool enableAutoUpdate)
        {
            this.Id = id;
            this.Name = name;
            this.Type = (AttributeType)type;
            this.IsRequired = isRequired;
            this.EnableAutoUpdate = enableAutoUpdate;
        }
    }
}
