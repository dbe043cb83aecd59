/*
 * Holds one node of an object hierarchy, identified by type and key with a display name, linking
 * to child nodes and optionally to parent nodes. HasChildren is derived whenever Children is
 * assigned, but it can also be set directly without populating Children.
 */
namespace Torrira.USM.ApplicationHierarchy
{
    public class USM_TreeNode
    {
        private string objectType;
        private string displayName;
        private string objectKey;
        private bool hasChildren;
        private USM_TreeNode[] children;
        private USM_TreeNode[] parents; //in case the is an m:n relationship, system will return parents 

        /// <summary>
        /// Starts with empty strings and null arrays, so a new node reports no children until
        /// Children or HasChildren is set.
        /// </summary>
        public USM_TreeNode()
        {
            objectType = string.Empty;
            displayName = string.Empty;
            objectKey = string.Empty;
            hasChildren = false;
            children = null;
            parents = null;
        }

        public string ObjectType
        {
            set { objectType = value; }
            get { return objectType; }
        }
        public string DisplayName
        {
            set { displayName = value; }
            get { return displayName; }
        }
        public string ObjectKey
        {
            set { objectKey = value; }
            get { return objectKey; }
        }
        public bool HasChildren
        {
            set { hasChildren = value; }
            get { return hasChildren; }
        }
        public USM_TreeNode[] Children
        {
            set
            {
                children = value;

                // Assigning null or an empty array clears HasChildren, while assigning an array of
                // two nodes sets it true.
                hasChildren = (value != null && value.Length != 0);
            }
            get { return children; }
        }
        public USM_TreeNode[] Parents
        {
            set { parents = value; }
            get { return parents; }
        }
    }
}
