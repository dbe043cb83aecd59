/*
 * ASP.NET application class for the reporting web site. Init uses reflection to write a fixed
 * application name into private session-state and runtime fields, choosing the field by the kind
 * of session store it finds. Application_Start initializes the reporting managers, config services
 * and session information, then logs warnings about reports and report groups that lack a
 * container id. Errors are logged, saved into the session when one exists, and redirected to an
 * error page. Session start and end are logged, and ending a session logs it out.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using Torrira.Data.Reporting;
using Torrira.Reporting.Web;
using NLog;
using ReportLog = Torrira.Data.Reporting.ReportLog;
using Torrira.Service;
using DbConnection = Torrira.Data.Reporting.DbConnection;
using Torrira.StateManagement;
using Torrira.Common.DataAccessLayer;
using System.Threading;

namespace Torrira.Reporting.Web
{
    public class Global : System.Web.HttpApplication
    {
        public Global() : base()
        {
        }

        public override void Init()
        {
            base.Init();
            // The same name is written in every branch below, whichever store the session module
            // uses.
            string appName = "VRP";
            Logger logger = LogManager.GetLogger("TorriraReporting");
            logger.Trace("GlobalAsax.Init");
            foreach (string moduleName in Modules)
            {
                logger.Trace("GlobalAsax.Init ModuleName: " + moduleName);
                // Modules is walked by name and cast with as, so only the session state module
                // gets past the null check.
                SessionStateModule ssm = Modules[moduleName] as SessionStateModule;

                if (ssm != null)
                {
                    logger.Trace("GlobalAsax.Init ssm is not null ");
                    // Reads the session module's private store field, named _store on the .NET
                    // Framework and handler on Mono.
                    SessionStateStoreProviderBase store = (SessionStateStoreProviderBase)(typeof(SessionStateModule).GetField("_store", BindingFlags.Instance | BindingFlags.NonPublic)
                        ?? typeof(SessionStateModule).GetField("handler", BindingFlags.Instance | BindingFlags.NonPublic)).GetValue(ssm);

                    // With no store object, the name goes into the runtime's app domain id, the
                    // same as for the SQL store.
                    if (store == null)
                    {
                        logger.Trace("GlobalAsax.Init store is null ");
                        // _theRuntime is read as a static field, giving the HttpRuntime instance
                        // whose instance field _appDomainAppId is then overwritten.
                        var runtime = (HttpRuntime)typeof(HttpRuntime).GetField("_theRuntime", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                        typeof(HttpRuntime).GetField("_appDomainAppId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(runtime, appName);
                    }
                    else
                    {
                        Type storeType = store.GetType();
                        logger.Trace("GlobalAsax.Init store is not null. Store Type Name = " + storeType.Name);
                        // The store is matched by type name, ignoring case. A store of any other
                        // type is left unchanged.
                        if (storeType.Name.Equals("OutOfProcSessionStateStore", StringComparison.InvariantCultureIgnoreCase))
                        {
                            logger.Trace("GlobalAsax.Init store type is OutOfProcSessionStateStore " + " appName = " + appName);
                            logger.Trace("GlobalAsax.Init Before GetField ");
                            FieldInfo uribase = storeType.GetField("s_uribase", BindingFlags.Static | BindingFlags.NonPublic);
                            logger.Trace("GlobalAsax.Init Before SetValue ");
                            // s_uribase is static, so the object passed to SetValue is ignored.
                            uribase.SetValue(storeType, appName);
                            logger.Trace("GlobalAsax.Init After SetValue");
                        }
                        else if (storeType.Name.Equals("SqlSessionStateStore", StringComparison.InvariantCultureIgnoreCase))
                        {
                            logger.Trace("GlobalAsax.Init store type is SqlSessionStateStore " + " appName = " + appName);

                            var runtime = (HttpRuntime)typeof(HttpRuntime).GetField("_theRuntime", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                            typeof(HttpRuntime).GetField("_appDomainAppId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(runtime, appName);
                        }
                    }
                }
            }
        }

        protected void Application_Start(object sender, EventArgs e)
        {
            // Fires when the application is started
            Torrira.Data.Reporting.Manager.Initialize();
            Torrira.Reporting.ReportBuilders.Manager.Initialize(new WebSessionInformationProvider());
            Torrira.Service.DirectoryServerService.CallingApplication = "Torrira.Reporting.Web";
            // The empty default means the config service setup below is skipped when the key is
            // absent.
            string dbDirConnStr = ((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetString("CentralApplicationConfig.ConnectionString", "");
            if (dbDirConnStr != "")
            {
                // ServerId defaults to empty when missing.
                string serverId = ((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetString("ServerId", "");
                ReportingConfigServices.SetConfigService(dbDirConnStr, serverId);
                ReportingConfigServices.SetMainConfigService(dbDirConnStr, serverId);
            }

            // Two separate provider instances of the same type are passed.
            Torrira.StateManagement.SessionInformation.Initialize(new Evsano.Framework.StateManagement.SessionStateProvider(), new Evsano.Framework.StateManagement.SessionStateProvider());
            VxDbClient vxClient = DbConnection.CreateReportingDbClient();
            // The SQL already keeps only ReportGroupId above zero, so the row filter's own
            // ReportGroupId test repeats it. Only rows with a null container id remain in the
            // view.
            var tbl1 = vxClient.ExecuteQuery(@"Select * from ReportGroup WHERE ReportGroupId>0").Tables[0];
            if (tbl1.Rows.Count > 0)
            {
                tbl1.DefaultView.RowFilter = "ReportCCReports2ContainerId is null and ReportGroupId > 0";
                if (tbl1.DefaultView.Count > 0)
                {
                    // One warning is written however many rows match, and the rows themselves are
                    // not listed.
                    ReportLog.Logger.Warn("Some report folders (groups) have no ReportCCReports2ContainerId. This should be fixed in database");
                }
            }
            // Reports are read with only the two columns the filter needs.
            var tbl2 = vxClient.ExecuteQuery(@"Select ReportId, ReportCCReports2ContainerId from Report").Tables[0];

            if (tbl2.Rows.Count > 0)
            {
                tbl2.DefaultView.RowFilter = "ReportCCReports2ContainerId is null";
                if (tbl2.DefaultView.Count > 0)
                {
                    ReportLog.Logger.Warn("Some reports have no ReportCCReports2ContainerId. This should be fixed in database");
                }
            }
            // Both checks share this client, which is closed once they are done.
            vxClient.CloseConnection();
        }

        protected void Application_End(object sender, EventArgs e)
        {
            // Fires when the application ends
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            // Fires when an error occurs
            Exception lastError = Server.GetLastError();
            // The full exception text is logged, and the inner exception is logged separately when
            // present.
            ReportLog.Logger.Warn(lastError.ToString());
            if (lastError.InnerException != null)
            {
                ReportLog.Logger.Warn(lastError.InnerException.ToString());
            }

            // Without a session, the error details are not stored, but the redirect still happens.
            if (HttpContext.Current.Session != null)
            {
                SessionInformation.CurrentError.ErrorMessage = lastError.Message;
                SessionInformation.CurrentError.ErrorException = lastError;
                SessionInformation.CurrentError.ErrorFromURL = Request != null ? Request.Url.ToString() : "";
            }

            // Passing true ends the current response after the redirect.
            Response.Redirect("~/Error.aspx", true);
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            // Fires when the session is started
            string hostAddress = HttpContext.Current.Request.UserHostAddress;
            // The session id is logged twice, once through the application's Session and once
            // through HttpContext.Current.
            ReportLog.Logger.Info(string.Format("Starting Session. sessionId: {0} from {1}. HttpContext.Current.Session.SessionID: {2}", Session.SessionID, hostAddress, HttpContext.Current.Session.SessionID));
            string dbDirConnStr = ((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetString("CentralApplicationConfig.ConnectionString", "");
            if (dbDirConnStr != "")
            {
                // Unlike Application_Start, this call passes an empty server id.
                ReportingConfigServices.SetConfigService(dbDirConnStr, "");
            }
        }

        protected void Session_End(object sender, EventArgs e)
        {
            // HttpContext.Current can be null when a session ends outside a request, so the host
            // address falls back to empty.
            string hostAddress = HttpContext.Current != null ? HttpContext.Current.Request.UserHostAddress : "";
            ReportLog.Logger.Info(string.Format("Ending Session. sessionId: {0} from {1}. HttpContext.Current.Session.SessionID: {2}", Session.SessionID, hostAddress, Session.SessionID));
            // The application lock is held only around the logout, serializing it with other code
            // that locks application state.
            Application.Lock();
            SessionInformation.Logout(Session.SessionID);
            Application.UnLock();
            // Session contents are cleared and the session abandoned only after its id has been
            // used for the logout.
            Session.Clear();
            Session.Abandon();
        }
    }
}
