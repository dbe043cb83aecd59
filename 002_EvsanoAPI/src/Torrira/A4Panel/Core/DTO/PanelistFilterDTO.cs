/*
 * Holds a named panelist filter with its configuration as one string.
 */
namespace Torrira.A4Panel.Core.DTO
{
    public class PanelistFilterDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Configuration { get; set; }
    }
}
