/*
 * Minimal id and name pair identifying a panel.
 */
namespace Evsano.API.Panel
{
    public class PanelNameDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
