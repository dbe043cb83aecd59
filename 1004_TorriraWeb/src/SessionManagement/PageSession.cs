/*
 * Holds values for one page, recording each stored key in a list so that RemoveAll can delete just
 * those keys. Keys are not prefixed, so they share the ASP.NET session namespace with every other
 * scope. SessionManager stores each instance in the session under its own PageName.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Torrira.Web.SessionManagement
{
    /// <summary>
    /// class for page session
    /// </summary>
    [Serializable]
    public class PageSession : AbstractSession
    {
        #region Properties

        private List<string> _pageSessions = new List<string>();

        public string PageName { get; set; }

        public PageSession(string _pageName)
        {
            PageName = _pageName;
        }

        /// <summary>
        /// Fixed module name, and assignments are ignored. It is the Module value written to
        /// persisted rows.
        /// </summary>
        public override string Module { get { return "TorriraCommandCenter"; } set { } }
        public List<string> PageSessions
        {
            get { return _pageSessions; }
            set { _pageSessions = value; }
        }

        /// <summary>
        /// Reports the Module scope, so persisted rows from page sessions are stored with Scope 2.
        /// </summary>
        public override ScopeSession Scope
        {
            get
            {
                return ScopeSession.Module;
            }
        }

        public object this[string _key]
        {
            get
            {
                return Get(_key);
            }
            set
            {
                Add(_key, value);
            }
        }
        #endregion

        #region Methods
        public void Add(string _key, object _value)
        {
            if (!_pageSessions.Contains(_key))
            {
                _pageSessions.Add(_key);
            }

            base.Add(_key, _value);
        }

        public void Remove(string _key)
        {
            _pageSessions.Remove(_key);
            base.Remove(_key);
        }

        public override void RemoveAll()
        {
            if (_pageSessions.Count > 0)
            {
                foreach (string key in _pageSessions)
                {
                    base.Remove(key);
                }

                _pageSessions.Clear();
            }

            // PageName is the session key under which SessionManager stored this object, so this
            // removes the PageSession itself from the session before its name is blanked.
            HttpContext.Current.Session.Remove(PageName);
            PageName = "";
        }
        #endregion
    }
}
