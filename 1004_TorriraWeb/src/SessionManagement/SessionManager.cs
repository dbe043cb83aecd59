/*
 * Static entry point that creates the user, module and page session objects on first access and
 * keeps them in the ASP.NET session under fixed names. It also caches, per session, whether the
 * SQL Sessions table is available, and it lets callers set the persistence and garbage-collection
 * flags on the module and user sessions together. Static fields and properties here are shared by
 * every request in the application domain.
 */
using System;
using System.Web.Compilation;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;



namespace Torrira.Web.SessionManagement
{
    /// <summary>
    /// Implement controll of sessions used by Torrira
    /// </summary>
    [Serializable]
    public static class SessionManager
    {
        #region Properties

        public static int ProjectId
        {
            get { return 0; }
            set
            {
                _projectId = 0;
            }
        }
        private static int _projectId = 0;

        /// <summary>
        /// Returns null when there is no HTTP context or session. Otherwise it creates the
        /// UserSession on first access and reuses it afterwards.
        /// </summary>
        public static UserSession UserSession
        {
            get
            {
                if (HttpContext.Current == null || HttpContext.Current.Session == null)
                {
                    return null;
                }

                if (HttpContext.Current.Session["TorriraUserSession"] == null)
                {
                    HttpContext.Current.Session["TorriraUserSession"] = new UserSession();
                }
                return (UserSession)HttpContext.Current.Session["TorriraUserSession"];
            }
        }

        public static ModuleSession ModuleSession
        {
            get
            {
                // Each project would get its own session entry, for example
                // "TorriraModuleSession5" for project 5.
                if (_projectId != 0)
                {
                    string sessionName = string.Format("TorriraModuleSession{0}", _projectId);
                    string message = string.Format("|            Module Session For Project {0} Created.             |", _projectId);
                    if (HttpContext.Current.Session[sessionName] == null)
                    {
                        HttpContext.Current.Session[sessionName] = new ModuleSession(_projectId);
                    }

                    ModuleSession modSession = (ModuleSession)HttpContext.Current.Session[sessionName];
                    if (modSession == null)
                    {
                        HttpContext.Current.Response.Redirect("~/login.aspx");
                    }
                    else
                    {
                        modSession.ProjectId = _projectId;
                    }
                    return modSession;
                }
                else
                {
                    // A single module session per ASP.NET session, created lazily with project 0.
                    // Unlike UserSession, there is no null check on HttpContext here.
                    if (HttpContext.Current.Session["TorriraModuleSession"] == null)
                    {
                        HttpContext.Current.Session["TorriraModuleSession"] = new ModuleSession(0);
                    }
                    return (ModuleSession)HttpContext.Current.Session["TorriraModuleSession"];
                }
            }
        }

        /// <summary>
        /// Static, so one value is shared by all concurrent requests and users.
        /// </summary>
        public static string PageName { get; set; }
        public static string DropPageName { get; set; }

        /// <summary>
        /// Derives the session name from the last path segment without ".aspx". For
        /// "/admin/orders.aspx", Split gives ["", "admin", "orders.aspx"], which yields
        /// "PageSession_orders". A null or empty PageName yields "PageSession_Main". That name is
        /// also handed to the new PageSession as its PageName.
        /// </summary>
        public static PageSession PageSession
        {
            get
            {
                string[] splittedPageName = String.IsNullOrEmpty(PageName) ? new string[0] : PageName.Split('/');
                string pageName = splittedPageName.Length > 0 ? splittedPageName[splittedPageName.Length - 1].Replace(".aspx", "") : "";

                string sessionName = string.Format("PageSession_{0}", String.IsNullOrEmpty(pageName) ? "Main" : pageName);
                if (HttpContext.Current.Session[sessionName] == null)
                {
                    HttpContext.Current.Session[sessionName] = new PageSession(sessionName);
                }
                return (PageSession)HttpContext.Current.Session[sessionName];
            }
        }

        public static PageSession DropSession { get; set; }

        public static bool SessionManagerDatabaseExists
        {
            get
            {
                // The probe runs once per ASP.NET session. A false result is cached too, so the
                // table is not retried until a new session starts.
                if (HttpContext.Current.Session["TorriraSessionManagerDatabaseExists"] == null)
                {
                    bool ret = SessionManagerDatabase.CreateSessionManagerTableIfNotFound();
                    HttpContext.Current.Session["TorriraSessionManagerDatabaseExists"] = ret;
                }

                return (bool)HttpContext.Current.Session["TorriraSessionManagerDatabaseExists"];
            }
        }

        /// <summary>
        /// The getter reads only the module session. The setter writes the module and user sessions
        /// but not the page sessions, and either access creates those session objects if they are
        /// missing.
        /// </summary>
        public static bool ForcePersistDataProcess
        {
            get
            {
                return ModuleSession.ForcePersistDataProcess;
            }
            set
            {
                ModuleSession.ForcePersistDataProcess = value;
                UserSession.ForcePersistDataProcess = value;
            }
        }

        public static bool ForceGarbageCollectAfterSessionRemove
        {
            get
            {
                return ModuleSession.ForceGarbageCollectAfterSessionRemove;
            }
            set
            {
                ModuleSession.ForceGarbageCollectAfterSessionRemove = value;
                UserSession.ForceGarbageCollectAfterSessionRemove = value;
            }
        }

        /// <summary>
        /// Read by ModuleSession when its Module changes, to decide whether tracked keys are
        /// removed.
        /// </summary>
        public static bool ClearCacheOnNavigate = true;
        #endregion
    }
}
