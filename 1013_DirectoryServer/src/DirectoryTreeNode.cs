/*
 * Builds an in-memory tree of directory items fetched through a DirectoryServerClient, with each
 * level sorted by name and the system group placed last. DirectoryServerTree.Load creates a root
 * node through a virtual factory. Each node's constructor queries the server for its child items
 * and creates every child through the tree's CreateTreeNode, so with the default factory the whole
 * subtree is fetched eagerly and recursively. LoadChildren hides a reserved entry and shows the
 * System group only to super administrators. SqlRootOnly and WithoutSqlRoot then prune the root's
 * direct children in place, by whether they carry page properties of kind 10012.
 */
using System;
using System.Collections;
using System.Linq;
using Torrira.Common.Collections;

namespace DirectoryServer
{
    /// <summary>
    /// Orders tree nodes for ArrayList.Sort: the node whose item ID equals the configured system
    /// group ID sorts after all others, null sorts first, and the rest compare by item name. With
    /// the parameterless constructor the ID is 0, so an item with ID 0 is the one placed last.
    /// </summary>
    class DirectoryTreeNodeComparer : IComparer
    {
        uint systemGroupId;

        public DirectoryTreeNodeComparer()
        { }
        public DirectoryTreeNodeComparer(uint systemGroupId) { this.systemGroupId = systemGroupId; }

        #region IComparer Members
        int IComparer.Compare(object x, object y)
        {
            try
            {
                DirectoryTreeNode o1 = (DirectoryTreeNode)x;
                DirectoryTreeNode o2 = (DirectoryTreeNode)y;
                // Two system-group nodes are equal; otherwise whichever side holds the system
                // group counts as larger. Example: Beta, Alpha and the system group sort as Alpha,
                // Beta, system group.
                if (o1 != null && o1.Item.ID == systemGroupId && o2 != null && o2.Item.ID == systemGroupId)
                    return 0;
                if (o2 != null && o2.Item.ID == systemGroupId)
                    return -1;
                if (o1 != null && o1.Item.ID == systemGroupId)
                    return 1;
                if (o1 == null)
                    return -1;
                if (o2 == null)
                    return 1;
                else
                    return o1.Item.Name.CompareTo(o2.Item.Name);
            }
            catch
            {
                // Any exception, such as a non-node argument failing the cast or a null Name,
                // makes the pair compare equal instead of aborting the sort.
                return 0;
            }
        }
        #endregion
    }

    /// <summary>
    /// Summary description for DirectoryTreeNodeCollection.
    /// </summary>
    public class DirectoryTreeNodeCollection : ArrayList
    {
        public DirectoryTreeNode GetNodeByIndex(int index)
        {
            // Out-of-range indexes yield null rather than the ArgumentOutOfRangeException the
            // indexer would throw.
            if (index < 0 || index >= Count) return null;
            return (DirectoryTreeNode)this[index];
        }
    }

    /// <summary>
    /// Summary description for DirectoryTreeNode.
    /// </summary>
    public class DirectoryTreeNode
    {
        protected DirectoryTreeItem item;
        protected DirectoryServerTree parent;
        /// <summary>
        /// Fetches the child rows of this item and turns each kept row into a node via the owning
        /// tree's factory. It sorts the children once, after all are added. Each default child node
        /// loads its own children in its constructor, so one call walks the whole subtree below.
        /// </summary>
        protected void LoadChildren(DirectoryServerClient dirsrvc)
        {
            IVoxDataList itms = dirsrvc.GetItems(item.ID);
            int nbr = itms.RowCount();
            if (nbr > 0)
            {
                // Computed once per parent and passed to the factory; the default CreateTreeNode
                // ignores it.
                bool bParentIsCompany = 21 == item.Type;
                for (int i = 0; i < nbr; i++)
                {
                    bool bAdd = true;
                    uint id = itms.GetRowUIntValue(i, "ID");
                    string name = itms.GetRowStringValue(i, "Name");
                    // The name match is case-insensitive, and the reserved entry is skipped
                    // entirely.
                    if (String.Compare(name, "_Reserved_Torrira_Users_PG_1963_", true) == 0) continue;
                    // Only rows with an ID below 5, directly under parent ID 0 or 1 and named
                    // System in any case, are hidden from non-super-administrators; every other
                    // row is added.
                    if (id < 5)
                    {
                        uint parent = itms.GetRowUIntValue(i, "ParentID");
                        if (parent < 2 && (String.Compare("System", name, true) == 0))
                        {
                            bAdd = dirsrvc.IsUserSuperAdministrator;
                        }
                    }
                    if (bAdd)
                    {
                        // Here parent is the tree field, because the ParentID local above is
                        // scoped to the inner block. A null result from an overriding factory
                        // drops the row.
                        DirectoryTreeNode o = parent.CreateTreeNode(dirsrvc, bParentIsCompany, new DirectoryTreeItem(dirsrvc, id));
                        if (o != null)
                            children.Add(o);
                    }
                }
                children.Sort(new DirectoryTreeNodeComparer(dirsrvc.GetSystemItemId()));
            }
        }
        /// <summary>
        /// Field initializers run before constructor bodies, so this list exists when the
        /// constructors call LoadChildren.
        /// </summary>
        protected DirectoryTreeNodeCollection children = new DirectoryTreeNodeCollection();

        public DirectoryTreeNode(DirectoryServerTree parent, DirectoryServerClient dirsrvc, DirectoryTreeItem item)
        {
            this.parent = parent;
            this.item = item;
            LoadChildren(dirsrvc);
        }

        /// <summary>
        /// Works like the other constructor but lets the caller skip the server query and leave
        /// Children empty.
        /// </summary>
        public DirectoryTreeNode(DirectoryServerTree parent, DirectoryServerClient dirsrvc, DirectoryTreeItem item, bool _generateChildren)
        {

            this.parent = parent;
            this.item = item;
            if (_generateChildren)
            {
                LoadChildren(dirsrvc);
            }
        }
        public DirectoryTreeItem Item
        {
            get { return item; }
        }
        public DirectoryTreeNodeCollection Children
        {
            get { return children; }
        }
        public DirectoryServerTree ParentTree
        {
            get { return parent; }
        }
    }

    /// <summary>
    /// Summary description for DirectoryTreeItem.
    /// </summary>
    public class DirectoryTreeItem : DirectoryItem
    {
        public DirectoryTreeItem() : base() { }
        public DirectoryTreeItem(DirectoryServerClient dirsrvclient, uint id) : base(dirsrvclient, id) { }
    }

    /// <summary>
    /// Summary description for DirectoryRootItem.
    /// </summary>
    public class DirectoryRootItem : DirectoryTreeItem
    {
        /// <summary>
        /// A rootid of 0 yields a synthetic item named Root with ID 0 and no server lookup. Any
        /// other rootid replaces the description with the one from a DirectoryItem loaded for that
        /// ID.
        /// </summary>
        public DirectoryRootItem(DirectoryServerClient dirsrvc, uint rootid)
            : base()
        {
            itemdesc.ID = rootid;
            if (rootid > 0)
            {
                DirectoryItem item = new DirectoryItem(dirsrvc, rootid);
                itemdesc = item.ItemDescription;
            }
            else itemdesc.Name = "Root";
        }
        /// <summary>
        /// The extra flag is only passed on to the DirectoryItem constructor.
        /// </summary>
        public DirectoryRootItem(DirectoryServerClient dirsrvc, uint rootid, bool _bDontGetKinds)
            : base()
        {
            itemdesc.ID = rootid;
            if (rootid > 0)
            {
                DirectoryItem item = new DirectoryItem(dirsrvc, rootid, _bDontGetKinds);
                itemdesc = item.ItemDescription;
            }
            else itemdesc.Name = "Root";
        }
    }

    /// <summary>
    /// Summary description for DirectoryTreeRootNode.
    /// </summary>
    public class DirectoryTreeRootNode : DirectoryTreeNode
    {
        /// <summary>
        /// Always loads the full child tree.
        /// </summary>
        public DirectoryTreeRootNode(DirectoryServerTree parent, DirectoryServerClient dirsrvc, uint rootid)
            : base(parent, dirsrvc, new DirectoryRootItem(dirsrvc, rootid), true)
        { }
        public DirectoryTreeRootNode(DirectoryServerTree parent, DirectoryServerClient dirsrvc, uint rootid, bool _generateChildren)
            : base(parent, dirsrvc, new DirectoryRootItem(dirsrvc, rootid), _generateChildren) { }
        public DirectoryTreeRootNode(DirectoryServerTree parent, DirectoryServerClient dirsrvc, uint rootid, bool _generateChildren, bool _bDontGetKinds) : base(parent, dirsrvc, new DirectoryRootItem(dirsrvc, rootid, _bDontGetKinds), _generateChildren) { }
    }

    /// <summary>
    /// Summary description for DirectoryServerTree.
    /// </summary>
    public class DirectoryServerTree
    {
        private DirectoryTreeRootNode root;
        /// <summary>
        /// The factory methods are virtual so subclasses can supply their own node types; Load uses
        /// them to create the root.
        /// </summary>
        public virtual DirectoryTreeRootNode CreateRootNode(DirectoryServerClient dirsrvc, uint rootid, bool _bDontGetKind)
        {
            return new DirectoryTreeRootNode(this, dirsrvc, rootid, true, _bDontGetKind);
        }
        public virtual DirectoryTreeRootNode CreateRootNode(DirectoryServerClient dirsrvc, uint rootid)
        {
            return new DirectoryTreeRootNode(this, dirsrvc, rootid);
        }
        public virtual DirectoryTreeRootNode CreateRootNode(DirectoryServerClient dirsrvc)
        {
            return new DirectoryTreeRootNode(this, dirsrvc, dirsrvc.RootNodeId);
        }
        /// <summary>
        /// bParentIsCompany is unused here and available to overrides.
        /// </summary>
        public virtual DirectoryTreeNode CreateTreeNode(DirectoryServerClient dirsrvc, bool bParentIsCompany, DirectoryTreeItem item)
        {
            return new DirectoryTreeNode(this, dirsrvc, item);
        }


        public DirectoryServerTree()
        {
            root = null;
        }
        /// <summary>
        /// Each Load overload replaces any earlier root; Root returns null until one of them has
        /// run.
        /// </summary>
        public void Load(DirectoryServerClient dirsrvc)
        {
            root = CreateRootNode(dirsrvc);
        }
        public void Load(DirectoryServerClient dirsrvc, uint rootid)
        {
            root = CreateRootNode(dirsrvc, rootid);
        }
        public void Load(DirectoryServerClient dirsrvc, uint rootid, bool _bDontGetKind)
        {
            root = CreateRootNode(dirsrvc, rootid, _bDontGetKind);
        }
        public DirectoryTreeRootNode Root()
        {
            return root;
        }
        /// <summary>
        /// Keeps only the root's direct children that have at least one page property of kind
        /// 10012, removing the rest from the live Children list, so Root shows the change
        /// afterwards. The matches are collected with ToList before removal because removing from
        /// an ArrayList while enumerating it throws.
        /// </summary>
        public DirectoryTreeRootNode SqlRootOnly(DirectoryServerClient _dirSrvC)
        {
            var excludeAll = root.Children.Cast<DirectoryTreeNode>().Select(_children => new { _children, _ex = _dirSrvC.GetItemPageProperties(_children.Item.ID, 10012u) }).Where(d => d._ex.Count == 0).Select(d => d._children).ToList();
            foreach (DirectoryTreeNode o in excludeAll)
                root.Children.Remove(o);
            return root;
        }
        /// <summary>
        /// The inverse of SqlRootOnly: removes the direct children that have any page property of
        /// kind 10012. Deeper levels are not filtered.
        /// </summary>
        public DirectoryTreeRootNode WithoutSqlRoot(DirectoryServerClient _dirSrvC)
        {
            var excludeAll = root.Children.Cast<DirectoryTreeNode>().Select(_children => new { _children, _ex = _dirSrvC.GetItemPageProperties(_children.Item.ID, 10012u) }).Where(d => d._ex.Count > 0).Select(d => d._children).ToList();
            foreach (DirectoryTreeNode o in excludeAll)
                root.Children.Remove(o);
            return root;
        }
    }
}
