/*
 * One name and value pair belonging to a PanelistVersionData record.
 */
namespace Evsano.Model.Panel
{
    public class PanelistVersionDataAttribute
    {
        public int Id { get; set; }
        public int PanelistVersionDataId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public virtual PanelistVersionData PanelistVersionData { get; set; }
    }
}
