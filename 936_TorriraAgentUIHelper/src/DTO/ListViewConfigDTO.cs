using System.Collections.Generic;

namespace Torrira.Agent.UIHelper.DTO
{
    /// <summary>
    /// DTO that holds the configuration for the listview
    /// </summary>
    public class ListViewConfigDTO
    {
        /// <summary>
        /// Gets or sets the nodes.
        /// </summary>
        /// <value>
        /// The nodes.
        /// </value>
        public IEnumerable<TreeViewNodeDTO> Nodes { get; set; }
    }

    /// <summary>
    /// DTO use to hold the information about the item in the tree view.
    /// </summary>
    public class TreeViewNodeDTO
    {
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TreeViewNodeDTO"/> is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if selected; otherwise, <c>false</c>.
        /// </value>
        public bool Selected { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TreeViewNodeDTO"/> is expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if expanded; otherwise, <c>false</c>.
        /// </value>
        public bool Expanded { get; set; }
    }
}
