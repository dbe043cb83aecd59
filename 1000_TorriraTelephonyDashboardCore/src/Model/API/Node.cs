/*
 * Tree node for folders, projects and modules; each node starts with an empty child list, so
 * children can be added directly.
 */
using System.Collections.Generic;
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class Node
    {
        public Node()
        {
            Children = new List<Node>();
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public NodeType Type { get; set; }

        public IList<Node> Children { get; set; }
    }
}
