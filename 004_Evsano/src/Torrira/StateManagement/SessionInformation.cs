namespace Torrira.StateManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    using Torrira.Util;
    using System.Web.Security.AntiXss;
    using System.Collections.Concurrent;
using Torrira.Globalization;

    /// <summary>
    /// This class provides storage of session data access behind an abstract storage device
    /// </summary>
    [Obsolete("Use current context information of your site or pass arguments")]
    public class SessionInformation
    {
        #region Properties
        private static SessionInformation instance;

        /// <summary>
        /// Gets a value indicating whether the current user has been previously authenticated or not, if so a new session is configured
        /// </summary>
        public static bool UserIsLoggedIn
        {
            get { return !Instance.IsNewSession && SessionIsValid; }
        }

        /// <summary>
        /// Gets a value indicating whether the session has a valid State or not
        /// </summary>
        public static bool SessionIsValid
        {
            get { return !string.IsNullOrEmpty(SessionInformation.UserName); }
        }

        /// <summary>
        /// Gets the unique SessionID assigned by ASP.NET
        /// </summary>
        public static string SessionId
        {
            get { return Instance.GetSessionId(); }
        }

        /// <summary>
        /// Gets or sets the Current client ID assigned to the session
        /// </summary>
        public static int ClientId
        {
            get { return Instance.Context.GetValue("clientId", 0); }
            set
            {
                Instance.Context.SetValue("clientId", value);
            }
        }

        /// <summary>
        /// Gets or sets the current panel ID assigned to the session
        /// </summary>
        public static int PanelId
        {
            get
            {
                return (int)GetKeyValue("PanelId", 0);
            }
            set
            {
                SetKeyValue("PanelId", value);
            }
        }

        /// <summary>
        /// Gets or sets the company name assigned to the session
        /// </summary>
        public static string CompanyName
        {
            get
            {
                return GetKeyValue("TorriraCompanyName", "") as string;
            }
            set
            {
                SetKeyValue("TorriraCompanyName", value);
            }
        }

        /// <summary>
        /// Gets or sets the active authentication tickets
        /// </summary>
        public static SerializableDictionary<string, string> Tickets
        {
            get
            {
                return GetKeyValue("TorriraTickets", "") as SerializableDictionary<string, string>;
            }
            set
            {
                SetKeyValue("TorriraTickets", value);
            }
        }

        /// <summary>
        /// Gets or sets the object container ID assigned to the session
        /// </summary>
        public static int ObjectContainerId
        {
            get
            {
                return (int)GetKeyValue("TorriraObjectContainerId", 0);
            }
            set
            {
                SetKeyValue("TorriraObjectContainerId", value);
            }
        }

        /// <summary>
        /// Gets or sets the username assigned to the session
        /// </summary>
        public static string UserName
        {
            get
            {
                return GetKeyValue("TorriraUserName", "") as string;
            }
            set
            {
                SetKeyValue("TorriraUserName", value);
            }
        }

        /// <summary>
        /// Gets or sets the user password assigned to the session
        /// </summary>
        public static string UserPassword
        {
            get
            {
                return GetKeyValue("TorriraUserPassword", "") as string;
            }

            set
            {
                SetKeyValue("TorriraUserPassword", value);
            }
        }

        /// <summary>
        /// Sets or gets the UserId of an user
        /// </summary>
        public static int UserId
        {
            get
            {
                int id = Instance.Context.GetValue("userId", 0);
                //COV: Portal sets userId instead of portalUserId causing crash in CC
                if (id == 0)
                {
                    return PortalUserId * -1;
                }
                return id;
            }
            set
            {
                Instance.Context.SetValue("userId", value);
            }
        }

        /// <summary>
        /// Gets or sets the theme or path associated with the Portal
        /// </summary>
        public static string PortalTheme
        {
            get
            {
                return GetKeyValue("VICPortalTheme", "Torrira") as string;
            }
            set
            {
                SetKeyValue("VICPortalTheme", value);
            }
        }

        /// <summary>
        /// Gets or sets the publishing portal ID associated with the session
        /// </summary>
        public static int PublishingPortalId
        {
            get
            {
                return (int)GetKeyValue("VICPublishingPortalId", 0);
            }
            set
            {
                SetKeyValue("VICPublishingPortalId", value);
            }
        }

        /// <summary>
        /// Gets or sets the PortalId associated with a the Portal
        /// </summary>
        public static int PortalId
        {
            get
            {
                return (int)GetKeyValue("VICPortalId", 0);
            }
            set
            {
                SetKeyValue("VICPortalId", value);
            }
        }

        /// <summary>
        /// Gets or sets list of Projects user can access
        /// </summary>
        public static List<int> PortalUserAllowedProjects
        {
            get
            {
                return GetKeyValue("TorriraPortalUserAllowedProjects", null) as List<int>;
            }
            set
            {
                SetKeyValue("TorriraPortalUserAllowedProjects", value);
            }
        }

        /// <summary>
        /// Gets or sets the portal UserId associated with the session
        /// </summary>
        public static int PortalUserId
        {
            get
            {
                return (int)GetKeyValue("VICPortalUserId", 0);
            }
            set
            {
                SetKeyValue("VICPortalUserId", value);
            }
        }

        /// <summary>
        /// Gets or sets the current Binder Unique ID
        /// </summary>
        public static string CurrentBinderUniqueId
        {
            get
            {
                return (string)GetKeyValue("CCBinderUniqueId", "");
            }
            set
            {
                SetKeyValue("CCBinderUniqueId", value);
            }
        }

        /// <summary>
        /// Gets or sets the ViewId associated with the session
        /// </summary>
        public static int ViewId
        {
            get
            {
                return (int)GetKeyValue("TorriraViewId", 0);
            }
            set
            {
                SetKeyValue("TorriraViewId", value);
            }

        }

        /// <summary>
        /// Gets or sets the language associated with the session
        /// </summary>
        public static string Language
        {
            get
            {
                return GetKeyValue("TorriraLanguage", "en") as string;
            }
            set
            {
                if (value.Length >= 2)
                    value = value.Substring(0, 2).ToLower() + value.Substring(2);

                SetKeyValue("TorriraLanguage", value);
                // We must also update this information in the User Encrypted Info, to manage EmailAlerts correctly
                OnUpdateUserPreferences();
            }
        }

        /// <summary>
        /// Gets or sets the current time zone
        /// </summary>
        public static TimeZoneInfo TimeZone
        {
            get
            {
                if (GetKeyValue("TorriraTimeZone", "").ToString() == "")
                    return TimeZoneInfo.Local;

                return TimeZoneInfo.FindSystemTimeZoneById(GetKeyValue("TorriraTimeZone", "") as string);
            }
            private set
            {
                SetKeyValue("TorriraTimeZone", value.Id);
            }
        }

        /// <summary>
        /// Sets the time zone
        /// </summary>
        /// <param name="_timeZone">Time zone to set</param>
        public static void SetTimeZone(TimeZoneInfo _timeZone)
        {
            TimeZone = _timeZone;
        }

        /// <summary>
        /// Sets the time zone using the ID
        /// </summary>
        /// <param name="_timeZoneId"></param>
        public static void SetTimeZone(string _timeZoneId)
        {
            if (!string.IsNullOrEmpty(_timeZoneId))
                TimeZone = TimeZoneInfo.FindSystemTimeZoneById(_timeZoneId);
        }

        public static string UserEncryptedInfo
        {
            get
            {
                return GetKeyValue("VICUserEncryptedInfo", "") as string;
            }
            set
            {
                SetKeyValue("VICUserEncryptedInfo", value);
            }
        }

        public static void CreateUserCredentialsNPreferences(string _password)
        {
            UserEncryptedInfo = AntiXssEncoder.UrlEncode(AntiXssEncoder.HtmlEncode(UrlCredentialBuilder.SerializeCredentials(UserName, _password, "Command Center", string.Empty, Language, TimeZone.Id), false));
        }

        private static void OnUpdateUserPreferences()
        {
            string[] credentials = UrlCredentialBuilder.DeserializeCredentials(UserEncryptedInfo);
            if (credentials != null)
                UserEncryptedInfo = AntiXssEncoder.UrlEncode(AntiXssEncoder.HtmlEncode(UrlCredentialBuilder.SerializeCredentials(UserName, credentials[5], "Command Center", string.Empty, Language, TimeZone.Id), false));
        }

        /// <summary>
        /// Initialize a SessionInformation instance to be used as a storage device for session data
        /// </summary>
        /// <param name="sessionInformation">SessionInformation provider to be injected</param>
        public static void Initialize(SessionInformation sessionInformation)
        {
            instance = sessionInformation;
        }

        /// <summary>
        /// Initialize a SessionInformation instance to be used as a storage device for session data
        /// </summary>
        /// <param name="contextProvider">Context information to be associated with the state</param>
        /// <param name="sessionProvider">Session provider to be injected</param>
        public static void Initialize(IStateProvider contextProvider, IStateProvider sessionProvider)
        {
            instance = new SessionInformation(contextProvider, sessionProvider);
        }


        ///<summary>
        ///Clear all Survey Specific information from the Session
        ///</summary>
        public static void ClearActiveSurvey()
        {
            SurveyId = 0;
            SetKeyValue("RespondentFilter", null);
            SetKeyValue("RespondentFilterLim", null);
        }

        /// <summary>
        /// Gets or sets the current SurveyId assigned to the session
        /// </summary>
        public static int SurveyId
        {
            get
            {
                return (int)GetKeyValue("SurveyId", 0);
            }
            set
            {
                SetKeyValue("SurveyId", value);
            }
        }

        private static SessionInformation Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Returns true if the SessionInformation layer was initialized, if not state is inaccessible
        /// </summary>
        public static bool IsInitialized
        {
            get { return instance != null; }
        }

        /// <summary>
        /// Gets a value assigned to the key
        /// </summary>
        public static object GetKeyValue(string key, object defaultValue)
        {
            return Instance.Session.GetValue(key, defaultValue);
        }

        /// <summary>
        /// Stores a value to the key
        /// </summary>
        public static void SetKeyValue(string key, object value)
        {
            Instance.Session.SetValue(key, value);
        }

        #endregion

        #region State Providers

        /// <summary>
        /// Gets the context information associated with this state
        /// </summary>
        public IStateProvider Context { get; private set; }

        /// <summary>
        /// Gets the storage provider instance to be used for Session data
        /// </summary>
        public IStateProvider Session { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates a new SessionInformation instance
        /// </summary>
        /// <param name="contextProvider">Context provider</param>
        /// <param name="sessionProvider">Session provider</param>
        protected SessionInformation(IStateProvider contextProvider, IStateProvider sessionProvider)
        {
            Context = contextProvider;
            Session = sessionProvider;
        }
        #endregion

        #region Protected/Abstract Methods

        /// <summary>
        /// Gets a value indicating whether the current user session is new or not
        /// </summary>
        protected virtual bool IsNewSession
        {
            get
            {
                return HttpContext.Current.Session.IsNewSession;
            }
        }

        /// <summary>
        /// Gets the Unique SessionID assigned by ASP.NET
        /// </summary>
        protected virtual string GetSessionId()
        {
            if (HttpContext.Current.Session == null)
                return "";
            else
                return HttpContext.Current.Session.SessionID;
        }

        #endregion
    }
}
