/*
 * Holds one tree view node, which points to its parent by key string.
 */
namespace Evsano.API.DTO
{
    public class TreeViewNodeDTO
    {
        public string Key { get; set; }

        public string Parent { get; set; }

        public bool Highlighted { get; set; }

        public bool Expanded { get; set; }
    }
}
