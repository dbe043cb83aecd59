/*
 * Session object for user-scoped values, with a fixed module name. Its RemoveAll deletes all
 * database rows for the session when persistence is on, then empties the whole ASP.NET session,
 * which also drops the module and page session objects stored there.
 */
using System;
using System.Web;

namespace Torrira.Web.SessionManagement
{
    /// <summary>
    /// class for user session
    /// </summary>
    [Serializable]
    public class UserSession : AbstractSession
    {
        #region Properties
        public override ScopeSession Scope
        {
            get
            {
                return ScopeSession.User;
            }
        }

        public override string Module { get { return "TorriraCommandCenter"; } set { } }
        #endregion

        #region Methods
        public override void RemoveAll()
        {
            if (ForcePersistDataProcess == true)
            {
                // Deletes every persisted row of the current session, not only those written with
                // User scope.
                PersistObject.RemoveAll();
            }
            HttpContext.Current.Session.RemoveAll();
            HttpContext.Current.Session.Clear();
            GarbageCollect();
        }
        #endregion
    }
}
