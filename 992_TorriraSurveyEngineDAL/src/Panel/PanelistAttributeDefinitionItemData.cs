/*
 * One id/value item of an attribute definition, built by GetAttributeDefinitionItems from each
 * item row.
 */
namespace Torrira.SurveyEngine.DAL.Panel
{
    public class PanelistAttributeDefinitionItemData
    {
        public int Id { get; set; }
        public string Value { get; set; }

        public PanelistAttributeDefinitionItemData(int id, string value)
        {
            this.Id = id;
            this.Value = value;
        }
    }
}
