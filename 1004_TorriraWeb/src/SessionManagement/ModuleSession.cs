/*
 * Holds values scoped to the current module, recording each key it stores so that only those keys
 * can be removed later. Assigning a new module name that is neither the current one nor a
 * registered child clears the tracked keys when SessionManager.ClearCacheOnNavigate is set. Child
 * modules are kept in a lowercase list, so moving into a child keeps the parent's values. Removal
 * goes through AbstractSession, so persisted copies and markers are cleared too.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Torrira.Web.Logging;

namespace Torrira.Web.SessionManagement
{
    /// <summary>
    /// class for module session
    /// </summary>
    [Serializable]
    public class ModuleSession : AbstractSession
    {
        #region Properties

        public int ProjectId
        {
            get { return 0; }
            set
            {
                _projectId = 0;
            }
        }
        private static int _projectId = 0;
        /// <summary>
        /// An empty name means no module has been set. The getter throws until one is assigned.
        /// </summary>
        private string _module = "";
        private List<string> _moduleSessions = new List<string>();
        /// <summary>
        /// Lowercased names of modules treated as part of the current one. The list is reset
        /// whenever the module changes.
        /// </summary>
        private List<string> Childrens = new List<string>();
        public ModuleSession(int _projectId)
        {
            ProjectId = _projectId;
        }

        public override string Module
        {
            get
            {
                if (_module.Trim().Length == 0)
                {
                    throw new System.IO.InvalidDataException("Module must be initialized.");
                }
                return _module;
            }
            set
            {
                // Lowercasing makes module and child comparisons case-insensitive. A null value
                // throws here.
                value = value.ToLower();
                if (!_module.Equals(value) && !Childrens.Contains(value))
                {
                    if (SessionManager.ClearCacheOnNavigate)
                    {
                        // RemoveAll also blanks _module, and the new name is assigned immediately
                        // after.
                        RemoveAll();
                    }
                    _module = value;
                    Childrens.Clear();
                }
            }
        }

        public void AddChildren(string child)
        {
            child = child.ToLower();
            if (!Childrens.Contains(child))
            {
                Childrens.Add(child);
            }
        }

        public void RemoveChildren(string child)
        {
            // Lowercased to match how AddChildren stored the name.
            Childrens.Remove(child.ToLower());
        }

        public override ScopeSession Scope
        {
            get
            {
                return ScopeSession.Module;
            }
        }

        /// <summary>
        /// This indexer, like Add and Remove below, hides the base member rather than overriding
        /// it. Access through an AbstractSession reference therefore skips the key tracking.
        /// </summary>
        public object this[string key]
        {
            get
            {
                if (_projectId != 0)
                {
                    key += _projectId.ToString();
                }
                return Get(key);
            }
            set
            {
                Add(key, value);
            }
        }
        #endregion

        #region Methods
        public void Add(string key, object value)
        {
            if (_projectId != 0)
            {
                key += _projectId.ToString();
            }


            // Each key is recorded once, however often it is stored.
            if (!_moduleSessions.Contains(key))
            {
                _moduleSessions.Add(key);
            }

            base.Add(key, value);
        }

        public void Remove(string key)
        {
            if (_projectId != 0)
            {
                key += _projectId.ToString();
            }
            _moduleSessions.Remove(key);
            base.Remove(key);
        }

        /// <summary>
        /// Removes only the keys this object tracked, each through base.Remove so database rows and
        /// markers follow the persistence flag. Afterwards Module throws until it is set again.
        /// </summary>
        public override void RemoveAll()
        {
            if (_moduleSessions.Count > 0)
            {
                foreach (string key in _moduleSessions)
                {
                    base.Remove(key);
                }

                _moduleSessions.Clear();
            }

            _module = "";
        }
        #endregion

        #region Static method public

        /// <summary>
        /// Return the folder of the module from the page object
        /// </summary>
        /// <param name="page"> page</param>
        /// <returns>return a string of the folder of the module</returns>
        public static string GetModuleFolder(Page page)
        {
            // Returns the path between the leading slash and the last slash. For
            // "/admin/users/list.aspx", LastIndexOf gives 12, so Substring(1, 11) returns
            // "admin/users". A page at the root such as "/page.aspx" gives a length of -1, and
            // Substring throws.
            return page.Request.Url.AbsolutePath.Substring(1, page.Request.Url.AbsolutePath.LastIndexOf("/") - 1);
        }
        #endregion
    }
}
