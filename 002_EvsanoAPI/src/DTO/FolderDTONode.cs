/*
 * Builds a folder hierarchy from a flat list. CreateTree wraps every folder in a node, keys the
 * nodes by Id, attaches each node under the node whose Id equals its ParentId and returns the
 * nodes that have no such parent as roots. Traverse then walks one subtree, yielding the
 * descendants before the node itself.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.DTO
{
    public class FolderDTONode
    {
        private readonly ICollection<FolderDTONode> children;

        public FolderDTONode(FolderDTO value)
        {
            Value = value;
            children = new List<FolderDTONode>();
        }

        public FolderDTO Value { get; }

        public FolderDTONode Parent { get; set; }

        public IEnumerable<FolderDTONode> Children => children;

        /// <summary>
        /// Sets the node's Parent and appends it, but does not remove it from a previous parent's
        /// children.
        /// </summary>
        public void Add(FolderDTONode node)
        {
            node.Parent = this;
            children.Add(node);
        }

        /// <summary>
        /// Post-order walk: for a root A with children B and C, where B has child D, it yields D,
        /// B, C, A.
        /// </summary>
        public IEnumerable<FolderDTONode> Traverse()
        {
            foreach (var child in children)
            {
                foreach (var childDescendant in child.Traverse())
                {
                    yield return childDescendant;
                }
            }

            yield return this;
        }

        public static IEnumerable<FolderDTONode> CreateTree(IEnumerable<FolderDTO> folders)
        {
            var tree = new List<FolderDTONode>();
            // ToDictionary throws if two folders share an Id.
            var folderMap = folders.ToDictionary(folder => folder.Id, folder => new FolderDTONode(folder));

            foreach (var folder in folderMap.Values)
            {
                // A folder becomes a root when no folder in the input has its ParentId as Id, for
                // example ParentId 0 when no folder has Id 0.
                if (!folderMap.TryGetValue(folder.Value.ParentId, out var parent))
                {
                    tree.Add(folder);
                    continue;
                }

                parent.Add(folder);
            }

            return tree;
        }
    }
}
