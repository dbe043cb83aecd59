using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Web;
using NLog;
using Torrira.Data.Reporting;
using Torrira.Service;

namespace Torrira.Reporting
{
    /// <summary>
    /// What the reporting web app keeps for the signed-in user in the ASP.NET session: the user and
    /// context (through the data layer's session provider, which reads the same keys), the report
    /// being defined, the folder it goes to, and the last error for the error page.
    /// </summary>
    public class SessionInformation
    {
        private const string ActionFlagsKey = "ReportingActionFlags";

        /// <summary>The error the error page shows, kept per session.</summary>
        [Serializable]
        public class ErrorInformation
        {
            public string ErrorMessage { get; set; }
            public Exception ErrorException { get; set; }
            public string ErrorFromURL { get; set; }
        }

        private static DefaultSessionInformationProvider Provider
        {
            get { return DefaultSessionInformationProvider.GetInstance(); }
        }

        private static T Get<T>(string _key, Func<T> _default)
        {
            object value = HttpContext.Current.Session[_key];
            if (value == null)
            {
                value = _default();
                HttpContext.Current.Session[_key] = value;
            }
            return (T)value;
        }

        private static void Set(string _key, object _value)
        {
            HttpContext.Current.Session[_key] = _value;
        }

        public static Logger Logger
        {
            get { return LogManager.GetLogger("TorriraReporting"); }
        }

        #region User and context

        public static string CurrentUser
        {
            get { return Provider.User; }
            set { Provider.User = value; }
        }

        public static ulong CurrentUserID
        {
            get { return Provider.UserId; }
            set { Provider.UserId = value; }
        }

        public static string UserName
        {
            get { return CurrentUser; }
        }

        public static string CurrentContext
        {
            get { return Provider.Context; }
            set { Provider.Context = value; }
        }

        public static string Context
        {
            get { return CurrentContext; }
        }

        public static ulong CurrentContextId
        {
            get { return Provider.ContextId; }
            set { Provider.ContextId = value; }
        }

        public static ulong CurrentCCReports2ContainerId
        {
            get { return Provider.CCReports2ContainerId; }
            set { Provider.CCReports2ContainerId = value; }
        }

        public static bool IsCurrentCCReports2ContainerIdInitialized
        {
            get { return HttpContext.Current.Session["CCReports2ContainerId"] != null; }
        }

        public static string ApplicationLanguage
        {
            get { return Provider.ApplicationLanguage; }
        }

        public static string DataLanguage
        {
            get { return Provider.DataLanguage; }
        }

        /// <summary>
        /// The user's time zone id; the session keeps it as text, 13 when none was set.
        /// </summary>
        public static int CurrentTimeZoneId
        {
            get
            {
                int id;
                return int.TryParse(Provider.Timezone, out id) ? id : 13;
            }
            set { Provider.Timezone = value.ToString(CultureInfo.InvariantCulture); }
        }

        public static bool IsVICPortalMode
        {
            get { return Provider.VICPortalMode; }
            set { Provider.VICPortalMode = value; }
        }

        public static int VICPortalId
        {
            get { return Provider.VICPortalId; }
        }

        public static int VICPortalUserId
        {
            get { return Provider.VICPortalUserId; }
        }

        #endregion

        #region Report being defined

        public static GenericReportRequest.xml.ReportRequest CurrentGenericReportRequest
        {
            get { return Get("CurrentGenericReportRequest", () => new GenericReportRequest.xml.ReportRequest()); }
            set { Set("CurrentGenericReportRequest", value); }
        }

        public static ReportRequest.xml.ReportRequest CurrentReportRequest
        {
            get { return Get("CurrentReportRequest", () => new ReportRequest.xml.ReportRequest()); }
            set { Set("CurrentReportRequest", value); }
        }

        public static bool IsNewReport
        {
            get { return Get("IsNewReport", () => false); }
            set { Set("IsNewReport", value); }
        }

        /// <summary>The report folder the user works in.</summary>
        public static int CurrentGroupId
        {
            get { return Get("CurrentGroupId", () => 0); }
            set { Set("CurrentGroupId", value); }
        }

        /// <summary>The folders a report is copied or moved to.</summary>
        public static List<int> CurrentDestinationGroups
        {
            get { return Get("CurrentDestinationGroups", () => new List<int>()); }
        }

        public static ErrorInformation CurrentError
        {
            get { return Get("CurrentError", () => new ErrorInformation()); }
        }

        public static int ReportingCrossTabLimitsNumberQuestion
        {
            get { return ReportingConfigServices.ConfigService.GetInt("ReportingCrossTabLimitsNumberQuestion", 10); }
        }

        #endregion

        public static string Translate(string _resourceKey)
        {
            return Provider.Translate(_resourceKey);
        }

        public static string Translate(string _resourceKey, string _language)
        {
            return Provider.Translate(_resourceKey, _language);
        }

        /// <summary>
        /// Pages run in the user's application language: "fr" and "de" get their Canadian French and
        /// German cultures, any other language en-CA.
        /// </summary>
        public static void InitializeCulture()
        {
            string language = (ApplicationLanguage ?? "").ToLowerInvariant();
            CultureInfo culture = new CultureInfo(language == "fr" ? "fr-CA" : language == "de" ? "de-DE" : "en-CA");
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        #region Login

        public static bool Login(string _login, string _password, string _url, string _sessionId, string _contextName, ulong _contextId, out int _reasonCode)
        {
            return Login(_login, _password, _url, _sessionId, _sessionId, _contextName, _contextId, out _reasonCode);
        }

        /// <summary>
        /// Signs the user in to the directory server under the web session id and keeps the user and
        /// context in the session; the reason code is the directory server's (0 success, 30 password
        /// expired). A user without the reporting product is refused.
        /// </summary>
        public static bool Login(string _login, string _password, string _url, string _sessionId, string _serverSessionId, string _contextName, ulong _contextId, out int _reasonCode)
        {
            DirectoryServer.DirectoryServerClient dsc;
            CurrentContext = _contextName;
            CurrentContextId = _contextId;
            if (!Manager.LoginDirectoryServerClient(_login, _password, _contextName, _serverSessionId, out dsc, out _reasonCode))
            {
                return false;
            }
            if (!Manager.CanUserUseProduct(_login))
            {
                Logger.Info("User {0} in context {1} is not allowed to reporting", _login, _contextName);
                dsc.Logout();
                _reasonCode = -1;
                return false;
            }
            ulong userId;
            string language;
            bool knownUser;
            Manager.GetUser(_login, _password, out userId, out language, out knownUser);
            CurrentUser = _login;
            CurrentUserID = userId;
            Provider.UserPassword = _password;
            if (!string.IsNullOrEmpty(language))
            {
                Provider.Language = language;
            }
            Logger.Info("User {0} signed in to context {1} from {2}", _login, _contextName, _url);
            return true;
        }

        /// <summary>
        /// Takes over the sign-in of the portal (VIC) application that shares this session: its user,
        /// context and directory server session.
        /// </summary>
        public static void LoginFromVIC()
        {
            string user = Torrira.StateManagement.SessionInformation.UserName;
            string context = (string)Torrira.StateManagement.SessionInformation.GetKeyValue("TorriraContext", "");
            string dirSrvSessionId = (string)Torrira.StateManagement.SessionInformation.GetKeyValue("DirSrvSessionId", "");
            DirectoryServer.DirectoryServerClient dsc;
            int result;
            if (!string.IsNullOrEmpty(user)
                && Manager.LoginDirectoryServerClientFromTorriraWeb(user, context, dirSrvSessionId, out dsc, out result))
            {
                CurrentUser = user;
                CurrentContext = context;
                CurrentContextId = Convert.ToUInt64(Torrira.StateManagement.SessionInformation.GetKeyValue("TorriraContextId", 0));
                CurrentUserID = (ulong)Torrira.StateManagement.SessionInformation.UserId;
            }
        }

        /// <summary>
        /// The portal's management pages sign in the same way as the portal itself.
        /// </summary>
        public static void LoginFromVICMgmt()
        {
            LoginFromVIC();
        }

        /// <summary>
        /// Signs in with the credentials another Torrira application put in the URL (vxapp).
        /// </summary>
        public static bool LoginFromUrl(string _vxapp)
        {
            string[] credentials = Torrira.Util.UrlCredentialBuilder.DeserializeCredentials(_vxapp);
            if (credentials == null || credentials.Length < 4)
            {
                return false;
            }
            int reasonCode;
            return Login(credentials[0], credentials[1], HttpContext.Current.Request.Url.ToString(), HttpContext.Current.Session.SessionID, credentials[3], 0, out reasonCode) && reasonCode == 0;
        }

        public static void Logout(string _sessionId)
        {
            Manager.LogoutDirectoryServerClient(CurrentUser, CurrentContext, _sessionId);
        }

        /// <summary>
        /// The "LoginInfo" cookie the login page reads back: the user name, then the context id.
        /// </summary>
        public static HttpCookie CreateCookie(string _user, string _contextId)
        {
            HttpCookie cookie = new HttpCookie("LoginInfo", _user + "," + _contextId);
            cookie.Expires = DateTime.Now.AddDays(30);
            return cookie;
        }

        #endregion

        #region Action flags

        /// <summary>Flags set through the AppConfigService web service, shared by the whole application.</summary>
        private static HashSet<string> ActionFlags
        {
            get
            {
                HttpApplicationState application = HttpContext.Current.Application;
                HashSet<string> flags = application[ActionFlagsKey] as HashSet<string>;
                if (flags == null)
                {
                    flags = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    application[ActionFlagsKey] = flags;
                }
                return flags;
            }
        }

        public static void AddActionFlag(string _flag)
        {
            lock (ActionFlags) ActionFlags.Add(_flag);
        }

        public static void RemoveActionFlag(string _flag)
        {
            lock (ActionFlags) ActionFlags.Remove(_flag);
        }

        public static bool HasActionFlag(string _flag)
        {
            lock (ActionFlags) return ActionFlags.Contains(_flag);
        }

        public static string GetActionFlags()
        {
            lock (ActionFlags) return string.Join(",", ActionFlags);
        }

        #endregion

        /// <summary>Writes the session's keys and values to the trace log.</summary>
        public static void DumpSessionInformation()
        {
            StringBuilder dump = new StringBuilder("Session " + HttpContext.Current.Session.SessionID);
            foreach (string key in HttpContext.Current.Session.Keys)
            {
                dump.AppendLine().Append(key).Append(" = ").Append(HttpContext.Current.Session[key]);
            }
            LogManager.GetLogger("Torrira.Reporting.SessionInformationDump").Trace(dump.ToString());
        }
    }
}
