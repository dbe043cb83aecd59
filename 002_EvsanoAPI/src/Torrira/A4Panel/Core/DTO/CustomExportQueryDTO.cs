/*
 * Holds a named custom export query with a visibility flag, a panel-specific flag and an optional
 * panel id.
 */
namespace Torrira.A4Panel.Core.DTO
{
    public class CustomExportQueryDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Query { get; set; }
        public bool Visible { get; set; }
        public bool IsPanelSpecific { get; set; }
        public int? PanelId { get; set; }
    }
}
