/*
 * Wraps the nodes that make up a tree view.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO
{
    public class ListViewConfigDTO
    {
        public IEnumerable<TreeViewNodeDTO> Nodes { get; set; }
    }
}
