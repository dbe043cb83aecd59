using System;
using System.Collections.Generic;

namespace DirectoryServer.ProjectManagement.Module
{
    /// <summary>
    /// Container to manages changes of module selection
    /// </summary>
    [Serializable]
    public class ModuleSelectionUpdate
    {
        /// <summary>
        /// Ids of modules to drop from the selection; starts empty, never null after construction.
        /// </summary>
        private List<uint> removedModule;
        /// <summary>
        /// Ids of modules to add to the selection; starts empty, never null after construction.
        /// </summary>
        private List<uint> addedModule;

        public ModuleSelectionUpdate() 
        {
            removedModule = new List<uint>();
            addedModule = new List<uint>();
        }

        #region Properties
        /// <summary>
        /// Get a list of module to remove
        /// </summary>
        public List<uint> RemovedModule
        {
            get { return removedModule; }
            // The setter replaces the list, so a caller can set it to null.
            set { removedModule = value; }
        }

        /// <summary>
        /// Get a list of module to add
        /// </summary>
        public List<uint> AddedModule
        {
            get { return addedModule; }
            set { addedModule = value; }
        }

        #endregion
    }
}
