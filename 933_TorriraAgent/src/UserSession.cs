/*
 * Keeps per-user state for an ASP.NET web application in the HTTP session. One UserSession object
 * is stored under the key "UserSession" and found again on each request through the static
 * UsrSession property. It holds two parts: a LoginSession whose fields carry protobuf-net member
 * tags, and a CurrentSession with no such contract, plus static helpers that read and write
 * arbitrary keys in the same HTTP session. Most properties of both nested classes ignore their own
 * instance and go through UsrSession to the fields of the stored object, so any instance acts as a
 * view onto the current request's user. Without an HTTP context or session, those getters return
 * fixed defaults and their setters do nothing, while SetKeyValue throws; a UserSession must
 * therefore be stored through UsrSession before property writes are kept.
 */
using System;
using System.Collections.Generic;
using System.Web;
using DirectoryServer;
using Torrira.Service;
using ProtoBuf;
using Torrira.Agent.Old_App_Code;

namespace Torrira.Agent
{
    /*
     * This class define a serializable session per user
     */
    public class UserSession
    {
        /// <summary>
        /// Login half of the state. The parameterless constructor creates it, and loginSession can
        /// replace it. The LoginSession property accessors that go through UsrSession read and
        /// write this field on the stored UserSession directly, without the lazy creation in
        /// loginSession.
        /// </summary>
        private LoginSession m_loginSession;
        /// <summary>
        /// Server-side half. The parameterless constructor sets it, and only the ServerSession
        /// getter reassigns it, and then only when it is null. The CurrentSession accessors read
        /// this field directly through UsrSession rather than through ServerSession.
        /// </summary>
        private CurrentSession serverSession;

        /*
         * Constructor
         */
        public UserSession()
        {
            // Both parts are built here, so the constructor that chains through this() also starts
            // with non-null parts. LoginSession's constructor writes its defaults straight into
            // its own fields, so they apply even when there is no HTTP session at all.
            this.m_loginSession = new LoginSession();
            this.serverSession = new CurrentSession();
        }
        /*
         * Constructor
         */

        public UserSession(string _context, string _user , uint _userId):this()
        {
            UsrSession.m_loginSession.Language = "EN";
            UsrSession.m_loginSession.UserName = _user;
            UsrSession.m_loginSession.ContextName = _context;
            UsrSession.m_loginSession.UserId = _userId;
        }

        /*============================================================
        *
        * Session data accessor
        *
        ============================================================*/

        /*
         * Retrieve session from http context
         */
        public static UserSession UsrSession
        {
            get
            {

                // Both checks are needed. HttpContext.Current is null when code runs outside a
                // request, and Session is null when session state isn't available to the current
                // handler; either way the caller gets null instead of an exception.
                if (HttpContext.Current == null || HttpContext.Current.Session == null)
                {
                    return null;
                }

                // The cast gives null if nothing has been stored under the key yet. A value of
                // another type stored under the same key would make this cast throw
                // InvalidCastException.
                return (UserSession)HttpContext.Current.Session["UserSession"];
            }
            set
            {
                // Without a session the assignment is dropped silently, so a caller can't tell
                // that the object wasn't stored.
                if (HttpContext.Current == null || HttpContext.Current.Session == null)
                {
                    return;
                }

                // Assigning null leaves nothing usable under the key. After that, every property
                // that goes through UsrSession falls back to its no-session default.
                HttpContext.Current.Session["UserSession"] = value;
            }
        }

        /*
         * Part of session passed by session
         */
        public LoginSession loginSession
        {
            get
            {
                // The lazy creation covers the case where the setter below stored null. The next
                // read then builds a fresh LoginSession with the constructor's defaults.
                if (m_loginSession == null)
                {
                    m_loginSession = new LoginSession();
                }

                return m_loginSession;
            }
            set
            {
                // Accepts null, which the getter then replaces on its next read. When this object
                // is the stored UserSession, the nested LoginSession accessors read the new object
                // from their next call onward.
                m_loginSession = value;
            }
        }

        /*
         * Part of session on the server side
         */
        public CurrentSession ServerSession
        {
            get
            {
                // Same lazy fallback as loginSession. Because there is no setter, this is the only
                // place serverSession is assigned after construction.
                if (serverSession == null)
                {
                    serverSession = new CurrentSession();
                }

                return serverSession;
            }
        }

        /*
         * Return current session id
         */
        public static string SessionId
        {
            get
            {
                // Callers get String.Empty rather than null outside a request or without session
                // state, so the result can be formatted or compared without a null check.
                if (HttpContext.Current == null || HttpContext.Current.Session == null)
                {
                    return String.Empty;
                }

                return HttpContext.Current.Session.SessionID;
            }
        }

        /*
         * Retrieve a value in the session without a context
         */
        public static object GetKeyValue(string _key, object _defaultValue)
        {
            // UsrSession is read once, so the null test and the call below both use the same
            // object.
            var session = UsrSession;

            if (session != null)
            {
                // UsrSession only returns non-null when both HttpContext.Current and its Session
                // exist. That lets the virtual method below use HttpContext.Current without
                // checking it again.
                return session.GetContextualCachingKeyValue(_key, _defaultValue);
            }

            // With no stored UserSession the default comes back, even if the key itself exists in
            // the HTTP session.
            return _defaultValue;
        }

        /*
         * Set a key without a context
         */
        public static void SetKeyValue(string _key, object _value)
        {
            // Unlike the property setters, which drop writes silently when there is no session,
            // this method fails loudly.
            var session = UsrSession;

            if (session != null)
            {
                session.SetContextualCachingKeyValue(_key, _value);
                return;
            }

            // The base Exception type is thrown here, so a catch block must not filter on a more
            // specific exception type to see this case.
            throw new Exception("UserSession not initialized.");
        }

        /*
         * Retrieves a key value appropriate for the current context
         */
        protected virtual object GetContextualCachingKeyValue(string _key, object _defaultValue)
        {
            // Only Session is checked again here. HttpContext.Current is assumed non-null, which
            // holds when this method is reached through GetKeyValue.
            if (HttpContext.Current.Session == null)
            {
                return _defaultValue;
            }

            // A missing key and a key stored with null both yield the default, so null can't be
            // kept as a distinct stored value. Example: SetKeyValue("k", null) followed by
            // GetKeyValue("k", 5) returns 5.
            if (HttpContext.Current.Session[_key] == null)
            {
                return _defaultValue;
            }

            // The indexer is read a second time here. The raw object is returned, and the caller
            // must cast it to the type it expects.
            return HttpContext.Current.Session[_key];
        }

        /*
         * Set a key in the session
         */
        protected virtual void SetContextualCachingKeyValue(string _key, object _value)
        {
            // Writes into the same HTTP session dictionary that holds the UserSession itself.
            // Using "UserSession" as the key would overwrite that object, and a value of another
            // type would then make UsrSession's cast throw.
            HttpContext.Current.Session[_key] = _value;
        }

        /*
         * Return the VA connection string
         */
        public static String VADBConnectionString
        {
            get
            {
                // Nothing is cached, so the configuration service is asked on each read. The
                // explicit cast throws InvalidCastException if ConfigService.Instance doesn't
                // implement IConfiguration.
                return ((IConfiguration)ConfigService.Instance).GetString("TorriraSystem");
            }
        }

        /// <summary>
        /// This flag is static, so one value is shared by every user and request in the application
        /// domain, unlike the per-session state above. It is never stored in the HTTP session.
        /// </summary>
        private static bool useLinguisticsFile;

        /*
         * Define if we use an xml linguistics
         */
        public static bool UseLinguisticsXMLFile
        {
            get
            {
                return useLinguisticsFile;
            }
            set
            {
                useLinguisticsFile = value;
            }
        }
        /*
         * This class define the session part the client need to know
         */
        [ProtoContract]
        public class LoginSession
        {
            /*
             * Define some default data
             */
            public LoginSession()
            {
                // The defaults go onto this instance's own fields, not through UsrSession. Fields
                // not listed here keep the CLR defaults of null, 0 or false: userPwd,
                // m_CatiModuleName, _autoLoginProjectId, the priority, auto-login and
                // switch-project flags, _previewGroupNo and m_iRedirectQualifier. m_szIpAddress
                // and m_szLoginRawUrl take their field initializers instead.
                this.language = "EN";
                this.userId = 0;
                this.userName = String.Empty;
                this.prontoModuleId = 0;
                this.workStationId = 0;
                this.contextName = String.Empty;
                this.remoteAgent = false;
                this.prontoNo = 0;
                this.stationNo = 0;
                this.workStationName = String.Empty;
                this.prontoModuleName = String.Empty;
                this.catiModuleId = 0;
                this.projectSignedOn = false;
                this.prontoType = 0;
                this.assProntoType = 0;
                this.workStationPhoneNo = string.Empty;
                this.workStationNameFromDns = false;
                this.nbrSelection = 0;
                this._forcedRelogin = false;
                this.selectedModules = null;
                // Authentication starts as true, the same value the AgentAuthentication getter
                // returns when there is no session. The other flags start as false.
                this.m_bAgentAuthentication = true;
                this.m_bManualDialer=false;
            }

            /*
             * Language code
             */
            [ProtoMember(1)]
            string language;
            /// <summary>
            /// Like the other session-backed properties in this class, both accessors ignore this
            /// instance and use the stored UserSession's m_loginSession. A stored null reads back
            /// as "EN", the same value returned when there is no session.
            /// </summary>
            public string Language
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.m_loginSession.language == null ? "EN" : session.m_loginSession.language);
                    }

                    return "EN";
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Storing null is accepted, and the getter maps it back to "EN".
                        session.m_loginSession.language = value;
                    }
                }
            }

            /*
             * User Id
             */
            [ProtoMember(2)]
            uint userId;
            /// <summary>
            /// Returns 0 when there is no session, which is also the constructor default. A result
            /// of 0 therefore can't tell "no session" apart from "user id never set".
            /// </summary>
            public uint UserId
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.userId;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.userId = value;
                    }
                }
            }

            /*
             * User login
             */
            [ProtoMember(3)]
            string userName;
            /// <summary>
            /// A stored null reads back as String.Empty, as does the no-session case, so callers
            /// never get null from this getter.
            /// </summary>
            public string UserName
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.m_loginSession.userName == null ? String.Empty : session.m_loginSession.userName);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.userName = value;
                    }
                }
            }

            /*
             * User Password
             */
            [ProtoMember(4)]
            string userPwd;
            /// <summary>
            /// The constructor doesn't set userPwd, so a fresh login part holds null here. The
            /// getter maps that null to String.Empty. The value sits in the tagged login part as
            /// tag 4.
            /// </summary>
            public string UserPassword
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.m_loginSession.userPwd == null ? String.Empty : session.m_loginSession.userPwd);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.userPwd = value;
                    }
                }
            }

            /*
             * Context
             */
            [ProtoMember(5)]
            string contextName;
            /// <summary>
            /// Same pattern as UserName: the value is read from and written to the stored session,
            /// and null or no session reads as String.Empty.
            /// </summary>
            public string ContextName
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.m_loginSession.contextName == null ? String.Empty : session.m_loginSession.contextName);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.contextName = value;
                    }
                }
            }

            /*
             * Pronto Module Id
             */
            [ProtoMember(6)]
            uint prontoModuleId;
            /// <summary>
            /// Reads the stored session's module id and returns 0 without a session, which matches
            /// the constructor default.
            /// </summary>
            public uint ProntoModuleId
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.prontoModuleId;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.prontoModuleId = value;
                    }
                }
            }

            /*
             * Workstation Id
             */
            [ProtoMember(7)]
            uint workStationId;
            /// <summary>
            /// Reads this instance's own field, unlike WorkStationId below, which reads the stored
            /// session. The two agree only when this object is the stored m_loginSession.
            /// </summary>
            public uint getWorkStationId()
            {
                return this.workStationId;
            }
            public uint WorkStationId
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.workStationId;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.workStationId = value;
                    }
                }
            }

            /*
             * WorkStation Name
             */
            [ProtoMember(8)]
            string workStationName;
            /// <summary>
            /// A stored null or a missing session both read as String.Empty.
            /// </summary>
            public string WorkStationName
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.m_loginSession.workStationName == null ? String.Empty : session.m_loginSession.workStationName);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.workStationName = value;
                    }
                }
            }

            /// <summary>
            /// Tag numbers identify each field in protobuf-net's wire format, so they must stay
            /// unique and unchanged for stored or exchanged data to read back. Tags 1 through 36
            /// are all in use in LoginSession, declared out of numeric order as here, so a new
            /// field needs tag 37 or above.
            /// </summary>
            [ProtoMember(29)]
            uint[] selectedModules;
            public uint[] SelectedModules
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // A null array reads back as a new empty array that is never stored.
                        // Assigning the property is the only way to put modules into the session.
                        if (session.m_loginSession.selectedModules == null)
                        {
                            return new uint[] { };
                        }

                        if (session.m_loginSession.selectedModules.Length == 
                            session.m_loginSession.selectedModules.GetUpperBound(0))
                        {
                            Array.Resize(ref session.m_loginSession.selectedModules, session.m_loginSession.selectedModules.Length + 1);
                        }

                        // Returns the stored array itself, not a copy, so element writes made by
                        // the caller change the session's data directly.
                        return session.m_loginSession.selectedModules;
                    }

                    return new uint[] { };
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Stores the caller's array reference. Later changes the caller makes to
                        // that array therefore show up in the session.
                        session.m_loginSession.selectedModules = value;
                    }
                }
            }

            /*
             * Tell if we are a remote agent
             */
            [ProtoMember(11)]
            bool remoteAgent;
            /// <summary>
            /// False without a session, and false from the constructor, so the two cases read the
            /// same.
            /// </summary>
            public bool RemoteAgent
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.remoteAgent;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.remoteAgent = value;
                    }
                }
            }

            /// <summary>
            /// Has a field initializer but no constructor assignment. ipAddress is its accessor,
            /// while getPrint reads this field from its own instance instead.
            /// </summary>
            [ProtoMember(32)]
            private String m_szIpAddress = "0.0.0.0";

            /*
             * Pronto Module Name
             */
            [ProtoMember(9)]
            string prontoModuleName;
            public string ProntoModuleName
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.m_loginSession.prontoModuleName == null ? String.Empty : session.m_loginSession.prontoModuleName);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.prontoModuleName = value;
                    }
                }
            }

            [ProtoMember(35)]
            private string m_CatiModuleName;
            /// <summary>
            /// m_CatiModuleName only gets a value through this setter. The getter maps its initial
            /// null to String.Empty.
            /// </summary>
            public string CatiModuleName
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.m_loginSession.m_CatiModuleName == null ? String.Empty : session.m_loginSession.m_CatiModuleName);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.m_CatiModuleName = value;
                    }
                }
            }

            /*
             * CATI Module id
             */
            [ProtoMember(10)]
            uint catiModuleId;
            /// <summary>
            /// Stored independently of CatiModuleName. Nothing here keeps the id and the name in
            /// step.
            /// </summary>
            public uint CatiModuleId
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.catiModuleId;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.catiModuleId = value;
                    }
                }
            }

            /*
             * Pronto Type
             */
            [ProtoMember(12)]
            uint prontoType;
            /// <summary>
            /// ProntoType and AssProntoType are separate uint fields, both 0 from the constructor
            /// and 0 when there is no session.
            /// </summary>
            public uint ProntoType
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.prontoType;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.prontoType = value;
                    }
                }
            }

            /*
             * Ass Pronto Type
             */
            [ProtoMember(13)]
            uint assProntoType;
            public uint AssProntoType
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.assProntoType;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.assProntoType = value;
                    }
                }
            }

            /*
             * Pronto No
             */
            [ProtoMember(14)]
            int prontoNo;
            /// <summary>
            /// ProntoNo is a signed int, unlike the uint module ids, so negative values can be
            /// stored and read back.
            /// </summary>
            public int ProntoNo
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.prontoNo;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.prontoNo = value;
                    }
                }
            }

            /// <summary>
            /// Starts as an empty string. Unlike most string accessors in this class, rawLoginUrl
            /// returns a stored null unchanged.
            /// </summary>
            [ProtoMember(33)]
            private string m_szLoginRawUrl = "";

            public string rawLoginUrl
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // There is no null mapping here, so a caller that stored null gets null
                        // back.
                        return session.m_loginSession.m_szLoginRawUrl;
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.m_szLoginRawUrl = value;
                    }
                }
            }

            public String ipAddress
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.m_szIpAddress;
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.m_szIpAddress = value;
                    }
                }
            }

            /*
             * Workstation number
             */
            [ProtoMember(15)]
            int stationNo;
            /// <summary>
            /// Signed int like ProntoNo; 0 both by default and without a session.
            /// </summary>
            public int StationNo
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.stationNo;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.stationNo = value;
                    }
                }
            }

            /*
             * Detect if we are sign in or not
             */
            [ProtoMember(16)]
            bool projectSignedOn;
            /// <summary>
            /// SignedOn and isSignedOn use this instance's field, while ProjectSignedOn goes
            /// through the stored session. A flag set one way is seen the other way only when this
            /// object is the stored m_loginSession.
            /// </summary>
            public void SignedOn(bool bSignedOn)
            {
                this.projectSignedOn = bSignedOn;
            }
            public bool isSignedOn()
            {
                return this.projectSignedOn;
            }
            public bool ProjectSignedOn
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.projectSignedOn;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.projectSignedOn = value;
                    }
                }
            }

            [ProtoMember(30)]
            bool m_bAgentAuthentication;
            public bool AgentAuthentication
            {
                get
                {
                    // Starts as true so the no-session result equals a fresh login's value. Most
                    // other boolean getters here fall back to false instead.
                    bool bAuthentication = true;
                    UserSession pSession = UserSession.UsrSession;
                    if (pSession != null)
                    {
                        bAuthentication = pSession.m_loginSession.m_bAgentAuthentication;
                    }
                    return bAuthentication;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.m_bAgentAuthentication = value;
                    }
                }
            }

            [ProtoMember(31)]
            bool m_bManualDialer;
            public bool ManualDialer
            {
                get
                {
                    // Falls back to false, matching the constructor default for m_bManualDialer.
                    bool bManualDialer = false;
                    UserSession pSession = UserSession.UsrSession;
                    if (pSession != null)
                    {
                        bManualDialer = pSession.m_loginSession.m_bManualDialer;
                    }
                    return bManualDialer;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.m_bManualDialer = value;
                    }
                }
            }

            /// <summary>
            /// WorkStationNameFromDns and WorkStationPhoneNo are the only properties in this class
            /// that use this instance's fields and never touch UsrSession. Values set on a
            /// LoginSession other than the stored one don't reach the session.
            /// </summary>
            [ProtoMember(17)]
            string workStationPhoneNo;
            /// <summary>
            /// The field declared just above backs WorkStationPhoneNo further down. This property's
            /// own field is declared after it.
            /// </summary>
            public bool WorkStationNameFromDns
            {
                get
                {
                    return this.workStationNameFromDns;
                }
                set
                {
                    this.workStationNameFromDns = value;
                }
            }

            [ProtoMember(18)]
            bool workStationNameFromDns;
            public string WorkStationPhoneNo
            {
                get
                {
                    return this.workStationPhoneNo;
                }
                set
                {
                    this.workStationPhoneNo = value;
                }
            }

            /*
             * Nbr Call sent
             */
            [ProtoMember(19)]
            uint nbrSelection;
            /// <summary>
            /// This is a uint, so in the default unchecked context a caller that decrements it from
            /// 0 wraps it to 4294967295.
            /// </summary>
            public uint NbrSelection
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.nbrSelection;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.nbrSelection = value;
                    }
                }
            }

    
            /// <summary>
            /// Not set in the constructor, so it starts at 0, the same value the getter returns
            /// without a session.
            /// </summary>
            [ProtoMember(20)]
            uint _autoLoginProjectId;
            public uint AutoLoginProjectId
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession._autoLoginProjectId;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession._autoLoginProjectId = value;
                    }
                }
            }

            /// <summary>
            /// NotPrioritySelected and IsPrioritySelected are separate stored fields with no code
            /// tying them together, so both can be true or both false at the same time.
            /// </summary>
            [ProtoMember(21)]
            private bool _notPrioritySelected;
            public bool NotPrioritySelected
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession._notPrioritySelected;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession._notPrioritySelected = value;
                    }
                }
            }

            [ProtoMember(22)]
            private bool _isPrioritySelected;
            public bool IsPrioritySelected
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession._isPrioritySelected;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession._isPrioritySelected = value;
                    }
                }
            }

            /// <summary>
            /// IsAutoLogin and IsA4SLogin are independent flags. Neither is set by the constructor,
            /// so each starts false.
            /// </summary>
            [ProtoMember(23)]
            private bool _isAutoLogin;
            public bool IsAutoLogin
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession._isAutoLogin;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession._isAutoLogin = value;
                    }
                }
            }

            [ProtoMember(36)]
            private bool _isA4SLogin;
            public bool IsA4SLogin
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession._isA4SLogin;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession._isA4SLogin = value;
                    }
                }
            }

            /// <summary>
            /// The three switch-project flags are independent booleans that nothing here keeps
            /// consistent. None is set by the constructor, so each starts false, as it reads
            /// without a session.
            /// </summary>
            [ProtoMember(24)]
            private bool _allowSwitchProject;
            public bool AllowSwitchProject
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession._allowSwitchProject;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession._allowSwitchProject = value;
                    }
                }
            }

            [ProtoMember(25)]
            private bool _allowSwitchProjectFromUrl;
            public bool AllowSwitchProjectFromUrl
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession._allowSwitchProjectFromUrl;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession._allowSwitchProjectFromUrl = value;
                    }
                }
            }

            [ProtoMember(26)]
            private bool _allowSwitchProjectSingle;
            public bool AllowSwitchProjectSingle
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession._allowSwitchProjectSingle;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession._allowSwitchProjectSingle = value;
                    }
                }
            }
            /// <summary>
            /// This flag is handled only through the three methods below. They use this instance's
            /// field rather than UsrSession, so they must be called on the stored m_loginSession
            /// for the change to be part of the session.
            /// </summary>
            [ProtoMember(27)]
            private bool _forcedRelogin;
            /// <summary>
            /// Returns whatever AllowReLogin or ResetReLogin last set on this instance, or false
            /// from the constructor.
            /// </summary>
            public bool CanRelogin()
            {
                return this._forcedRelogin;
            }
            public void ResetReLogin()
            {
                this._forcedRelogin = false;
            }

            public void AllowReLogin ()
            {
                this._forcedRelogin = true;
            }
            /// <summary>
            /// Not set by the constructor, so it starts at 0, the same value returned without a
            /// session.
            /// </summary>
            [ProtoMember(28)]
            uint _previewGroupNo;
            public uint PreviewGroupNo
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession._previewGroupNo;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession._previewGroupNo = value;
                    }
                }
            }


            /// <summary>
            /// Starts at 0 and returns 0 without a session. Callers can't tell those two cases
            /// apart.
            /// </summary>
            [ProtoMember(34)]
            int m_iRedirectQualifier;
            public int RedirectQualifier
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.m_loginSession.m_iRedirectQualifier;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.m_loginSession.m_iRedirectQualifier = value;
                    }
                }
            }


            public string getPrint()
            {
                return String.Format("Agent:{0,-10}| Id:{1,-5}| ip:{2,-15}| SessionId:{3}| ",
                                    userName,
                                    userId,
                                    m_szIpAddress,
                                    UserSession.SessionId
                                    );
            }

            /// <summary>
            /// Reads this instance's field. UserId reads the stored session instead, so the two
            /// differ on a LoginSession that isn't the stored one.
            /// </summary>
            public uint getUserId()
            {
                return this.userId;
            }



            /// <summary>
            /// Generic list wrapper carrying a protobuf-net contract, with the list as tag 1. It is
            /// nested in LoginSession but holds no LoginSession data and isn't a field of it.
            /// </summary>
            [ProtoContract]
            public class DataList<T>
            {
                [ProtoMember(1)]
                private List<T> array;

                public DataList()
                {
                    // Creating the list here keeps SetValue and GetValue from hitting null on a
                    // new instance. Populated still checks null as well.
                    this.array = new List<T>();
                }
                public void SetValue(T v,int pos )
                {
                    // Inserts rather than replaces: the item at pos and every item after it shift
                    // up by one. pos must be between 0 and Count inclusive, or List.Insert throws
                    // ArgumentOutOfRangeException. For example, on an empty list only pos 0 is
                    // valid, and SetValue(a, 0) then SetValue(b, 0) leaves b first and a second.
                    this.array.Insert(pos,v);
                }
                public T GetValue(int pos )
                {
                    // pos must be below Count, or the list indexer throws. Because SetValue shifts
                    // items, the value at a given position can change after later inserts.
                    return this.array[pos];
                }
                public bool Populated()
                {
                    return array != null && array.Count > 0;
                }
            }

            
        }
        /// <summary>
        /// Server-side half of the user state, with no protobuf contract. Its session-backed
        /// accessors, like LoginSession's, go through UsrSession to the stored UserSession's
        /// serverSession field rather than to this instance.
        /// </summary>
        public class CurrentSession
        {
            [NonSerialized]
            string defaultLanguage;

            string oraPhoneNumber;
            string iraPhoneNumber;
            string phoneNIP;
            uint iraTimeout;
            bool showLogo;
            uint m_IntWebNo;
            /// <summary>
            /// Set only by its initializer. InitData doesn't touch it, so Init leaves the IntWeb
            /// URL as it was.
            /// </summary>
            private string m_szIntWebUrl = "";

            string userFirstName;
            string userLastName;
            string userTimeZoneName;
            string userEmailAddress;

            bool dontSignOff;
            bool redirected;
            bool fixedCATIModule;
            bool singleSignOn;
            bool m_bCatiReassigned;
            bool isClosingSession;
            bool isCallDelayInPreview;
            uint prontoCalldelay;
            string userBaseURL;
            string sessionGuid;
            double userUTCdtOffset;

            string dirSrvSessionGuid;
            /// <summary>
            /// Holds a live client object. InitData drops the reference by assigning null, and
            /// nothing in this class closes it.
            /// </summary>
            DirectoryServerClient dirSrvHandle;

            string extType;
            string extPhone;
            string dialer;

            private string m_szLoginSessionId;
            uint alternateCatiId;

            bool topMenuBar;
            bool m_bLogEnable;
            int userTimeZone;

            bool _advanced;

            /// <summary>
            /// Both transfer dictionaries are created by field initializers, not by InitData, so
            /// Init keeps their contents.
            /// </summary>
            Dictionary<string, string> _advanceTransferPhoneNo = new Dictionary<string, string>();
            Dictionary<string, string> _advanceTransferLine = new Dictionary<string, string>();
            bool _advanceConference;
            bool _advanceTransfer;
            bool _bCrossDomainBroadcasted;
            bool _advanceUserDialing;

            string _autoLoginSignOutUrl;
            /// <summary>
            /// Both tree-view settings are plain auto-properties on this instance and don't go
            /// through UsrSession. InitData sets each of them to 3.
            /// </summary>
            public int ProjectTreeViewType { get; set; }
            public int ProjectTreeViewCollapsedLevel { get; set; }

            public CurrentSession()
            {
                // Runs InitData, so a new instance and one reset with Init get the same defaults
                // for the fields InitData covers.
                InitData();
            }

            /*
             * Define some default data
             */
            public void Init()
            {
                // Resets only the fields InitData assigns, and only on this instance. The
                // following keep their values: the transfer dictionaries; the conference,
                // transfer, user-dialing and cross-domain flags; m_IntWebNo and m_szIntWebUrl;
                // m_bCatiReassigned and m_bLogEnable; alternateCatiId, _autoLoginSignOutUrl and
                // _selectedProjectsInfo; and the three string auto-properties. Call it on the
                // stored serverSession to change what the accessors return.
                InitData();
            }


            private void InitData()
            {
                this.ProjectTreeViewType = 3;
                this.ProjectTreeViewCollapsedLevel = 3;
                this.userFirstName = String.Empty;
                this.userLastName = String.Empty;
                this.userTimeZoneName = String.Empty;
                this.userEmailAddress = String.Empty;
                this.m_szLoginSessionId = String.Empty;
                this.showLogo = true;
                this.iraPhoneNumber = String.Empty;
                this.oraPhoneNumber = String.Empty; ;
                this.userTimeZone = 0;
                this.phoneNIP = String.Empty;
                this.dontSignOff = false;
                this.redirected = false;
                this.fixedCATIModule = false;
                this.singleSignOn = false;
                this.iraTimeout = 0;
                this.isClosingSession = false;
                this.defaultLanguage = String.Empty;
                this.isCallDelayInPreview = false;
                this.prontoCalldelay = 0;
                this.userBaseURL = String.Empty;
                this.sessionGuid = String.Empty;
                this.userUTCdtOffset = 0;
                this.dirSrvSessionGuid = String.Empty;
                this.extType = String.Empty;
                this.extPhone = String.Empty;
                this.dialer = String.Empty;
                this.dirSrvHandle = null;
                this.topMenuBar = false;
                this._advanced = false;
                // A new dictionary replaces the old one. A reference a caller obtained earlier
                // from ModuleModifiedGroupValue keeps the old contents and no longer reaches the
                // session.
                moduleModifiedGroupValue = new Dictionary<string, string>();
            }

            /// <summary>
            /// Reads this instance's m_szLoginSessionId. LoginSessionId below reads the stored
            /// session instead and returns null, not an empty string, when there is no session.
            /// </summary>
            public string getSessionId()
            {
                return this.m_szLoginSessionId;
            }
            /*
             * Set if we are currently closing a session
             */
            public bool ClosingSession
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Reads the serverSession field directly, not the lazy ServerSession
                        // property. The field is set when the UserSession is constructed.
                        return session.serverSession.isClosingSession;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.isClosingSession = value;
                    }
                }
            }

            public bool CatiReassigned
            {
                get
                {
                    var session = UsrSession;

                    // The && short-circuits, so with no session the result is false before
                    // serverSession is touched. InitData doesn't reset this flag.
                    return session != null && session.serverSession.m_bCatiReassigned;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.m_bCatiReassigned = value;
                    }
                }
            }

            public bool LogEnable
            {
                get
                {
                    var session = UsrSession;

                    // Same short-circuit as CatiReassigned. This flag is also left alone by
                    // InitData.
                    return session != null && session.serverSession.m_bLogEnable;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.m_bLogEnable = value;
                    }
                }
            }


            /*
             * Language code definition
             */
            public string DefaultLanguage
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Returns the stored value with no null mapping. InitData sets it to
                        // empty, but a caller that stores null gets null back. This value is
                        // separate from LoginSession.Language, which defaults to "EN".
                        return session.serverSession.defaultLanguage;
                    }

                    return string.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.defaultLanguage = value;
                    }
                }
            }

            /*
             * ORA phone number
             */
            public string ORAPhoneNumber
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // A stored null and a missing session both read as String.Empty, as in the
                        // other name and phone getters of this class.
                        return (session.serverSession.oraPhoneNumber == null ? String.Empty : session.serverSession.oraPhoneNumber);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.oraPhoneNumber = value;
                    }
                }
            }

            /*
             * IRA Phone number
             */
            public string IRAPhoneNumber
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.serverSession.iraPhoneNumber == null ? String.Empty : session.serverSession.iraPhoneNumber);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.iraPhoneNumber = value;
                    }
                }
            }

            /*
             * IRA NIP
             */
            public string PhoneNIP
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Same mapping as the phone numbers: null or no session reads as
                        // String.Empty.
                        return (session.serverSession.phoneNIP == null ? String.Empty : session.serverSession.phoneNIP);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.phoneNIP = value;
                    }
                }
            }

            /*
             * Tell if we should show logo or not
             */
            public bool ShowLogo
            {
                get
                {
                    var session = UsrSession;

                    // True without a session, unlike most flags here, which fall back to false.
                    // InitData also starts it as true, so both cases agree.
                    return (session == null || session.serverSession.showLogo);
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.showLogo = value;
                    }
                }
            }


            /*
             * First name
             */
            public string FirstName
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // FirstName, LastName, TimeZoneName and EmailAddress all map a stored null
                        // to String.Empty. InitData sets each of them to empty.
                        return (session.serverSession.userFirstName == null ? String.Empty : session.serverSession.userFirstName);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.userFirstName = value;
                    }
                }
            }

            /*
             * Last name
             */
            public string LastName
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.serverSession.userLastName == null ? String.Empty : session.serverSession.userLastName);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.userLastName = value;
                    }
                }
            }

            /*
             * Time zone name
             */
            public string TimeZoneName
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.serverSession.userTimeZoneName == null ? String.Empty : session.serverSession.userTimeZoneName);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.userTimeZoneName = value;
                    }
                }
            }

            /*
             * Email address
             */
            public string EmailAddress
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return (session.serverSession.userEmailAddress == null ? String.Empty : session.serverSession.userEmailAddress);
                    }

                    return String.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.userEmailAddress = value;
                    }
                }
            }

            /*
             * IntWeb module no
             */
            public uint IntwebNo
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Not set by InitData, so it starts at 0 and keeps its value across Init.
                        return session.serverSession.m_IntWebNo;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.m_IntWebNo = value;
                    }
                }
            }

            public String IntWebUrl
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Returns the stored value as is, so null comes back if null was stored.
                        // Without a session the getter returns an empty string.
                        return session.serverSession.m_szIntWebUrl;
                    }

                    return "";
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.m_szIntWebUrl = value;
                    }
                }
            }

            /*
             * Tell if we should sign off at the end of the call
             */
            public bool DontSignOff
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // False both from InitData and without a session.
                        return session.serverSession.dontSignOff;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.dontSignOff = value;
                    }
                }
            }

            /*
             * Tell if we are redirected
             */
            public bool Redirected
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.serverSession.redirected;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.redirected = value;
                    }
                }

            }

            /*
             * IRA Timeout
             */
            public uint IRATimeout
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Starts at 0 through InitData and is returned unchanged. No range is
                        // enforced here.
                        return session.serverSession.iraTimeout;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.iraTimeout = value;
                    }
                }
            }

            /*
             * Tell if we should show all cati module in the popup
             */
            public bool FixedCATIModule
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // FixedCATIModule and SingleSignOn both start false through InitData and
                        // fall back to false without a session.
                        return session.serverSession.fixedCATIModule;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.fixedCATIModule = value;
                    }
                }
            }

            /*
             * Tell if we accept a single sign on or not
             */
            public bool SingleSignOn
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.serverSession.singleSignOn;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.singleSignOn = value;
                    }
                }
            }

            public bool CrossDomainBroadcasted
            {
                get
                {
                    // InitData doesn't reset this flag. It reads false without a session and false
                    // on a new instance.
                    bool bBroadcasted = false;
                    UserSession pSession = UserSession.UsrSession;
                    if (pSession != null)
                    {
                        bBroadcasted = pSession.serverSession._bCrossDomainBroadcasted;
                    }
                    return bBroadcasted;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession._bCrossDomainBroadcasted = value;
                    }
                }
            }

            /*
             * Tell if we allow to change calldelay in preview
             */
            public bool AllowCallDelayInPreview
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // The property name and its backing field differ: AllowCallDelayInPreview
                        // reads and writes isCallDelayInPreview.
                        return session.serverSession.isCallDelayInPreview;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.isCallDelayInPreview = value;
                    }
                }
            }

            /*
             * Return the default pronto Call delay
             */
            public uint ProntoCalldelay
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Starts at 0 through InitData. It is a uint, so negative delays can't be
                        // stored.
                        return session.serverSession.prontoCalldelay;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.prontoCalldelay = value;
                    }
                }
            }

            /*
             * User Base URL
             */
            public string UserBaseURL
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // UserBaseURL, SessionGuid and DirSrvSessionGuid return their stored value
                        // without null mapping, and string.Empty without a session.
                        return session.serverSession.userBaseURL;
                    }

                    return string.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.userBaseURL = value;
                    }
                }
            }

            /*
             * Session Guid
             */
            public string SessionGuid
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.serverSession.sessionGuid;
                    }

                    return string.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.sessionGuid = value;
                    }
                }
            }
            /// <summary>
            /// These three auto-properties live on this instance only and never go through
            /// UsrSession, so they must be set on the stored serverSession to be seen through it.
            /// InitData doesn't assign them, so they start null.
            /// </summary>
            public string SqlCnxString { get; set; }
            public string ParamStr { get; set; }
            public string ApplicationPath { get; set; }
            /*
             * User UTC offset
             */
            public double UserUTCDtimeOffset
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Starts at 0 through InitData, and 0.0 is also the no-session result.
                        return session.serverSession.userUTCdtOffset;
                    }

                    return 0.0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.userUTCdtOffset = value;
                    }
                }
            }


            /*
             * Security Directory Guid
             */
            public string DirSrvSessionGuid
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.serverSession.dirSrvSessionGuid;
                    }

                    return string.Empty;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.dirSrvSessionGuid = value;
                    }
                }
            }

            /*
             * Security Directory Handle
             */
            public DirectoryServerClient DirSrvHandle
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Returns the client reference itself. A null result means either that
                        // there is no session or that no handle has been stored.
                        return session.serverSession.dirSrvHandle;
                    }

                    return null;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.dirSrvHandle = value;
                    }
                }
            }
            /*
             * Extension External Type
             */
            public string ExtType
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.serverSession.extType;
                    }

                    // Returns null rather than String.Empty without a session, as do
                    // LoginSessionId, ExtPhone and Dialer. Callers must null-check these four
                    // string getters.
                    return null;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.extType = value;
                    }
                }
            }

            /*
             * Login session id
             */
            public string LoginSessionId
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Reads the stored session's login session id, while getSessionId above
                        // reads this instance's copy.
                        return session.serverSession.m_szLoginSessionId;
                    }

                    return null;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.m_szLoginSessionId = value;
                    }
                }
            }

            /*
             * Extension external phone
             */
            public string ExtPhone
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.serverSession.extPhone;
                    }

                    return null;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.extPhone = value;
                    }
                }
            }

            /*
             * Time Zone
             */
            public int TimeZone
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Integer time zone held separately from TimeZoneName and
                        // UserUTCDtimeOffset. Nothing here keeps the three consistent.
                        return session.serverSession.userTimeZone;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.userTimeZone = value;
                    }
                }
            }

            /*
             * Dialer
             */
            public string Dialer
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.serverSession.dialer;
                    }

                    return null;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.dialer = value;
                    }
                }
            }


            /*
             * Alternate CATI ID
             */
            public uint AlternateCatiId
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // alternateCatiId isn't set by InitData, so it starts at 0 and survives
                        // Init.
                        return session.serverSession.alternateCatiId;
                    }

                    return 0;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.alternateCatiId = value;
                    }
                }
            }

            public bool TopMenuBar
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // InitData sets topMenuBar to false, and false is also the no-session
                        // result.
                        return session.serverSession.topMenuBar;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.topMenuBar = value;
                    }
                }
            }


            public Dictionary<string, string> AdvanceTransferPhoneNo
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Returns the stored dictionary itself, so Add or Remove on the result
                        // changes the session. Without a session the result is a new empty
                        // dictionary, and any changes made to it are lost.
                        return session.serverSession._advanceTransferPhoneNo;
                    }

                    return new Dictionary<string, string>();
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession._advanceTransferPhoneNo = value;
                    }
                }
            }

            public Dictionary<string, string> AdvanceTransferLine
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Same reference semantics as AdvanceTransferPhoneNo: edits to the
                        // returned dictionary reach the session only when a session exists.
                        return session.serverSession._advanceTransferLine;
                    }

                    return new Dictionary<string, string>();
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession._advanceTransferLine = value;
                    }
                }
            }

            public bool AdvanceConference
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // The advance conference, transfer and user-dialing flags are left alone
                        // by InitData and fall back to false without a session.
                        return session.serverSession._advanceConference;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession._advanceConference = value;
                    }
                }
            }

            public bool AdvanceTransfer
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.serverSession._advanceTransfer;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession._advanceTransfer = value;
                    }
                }
            }

            public bool AdvanceUserDialing
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        return session.serverSession._advanceUserDialing;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession._advanceUserDialing = value;
                    }
                }
            }

            public bool Advanced
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Unlike the other advance flags, _advanced is reset to false by InitData.
                        return session.serverSession._advanced;
                    }

                    return false;
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession._advanced = value;
                    }
                }
            }

            public string AutoLoginSignOutUrl
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // _autoLoginSignOutUrl has no initializer and InitData doesn't set it. A
                        // session that never assigned it returns null, while the no-session case
                        // returns an empty string.
                        return session.serverSession._autoLoginSignOutUrl;
                    }

                    return "";
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession._autoLoginSignOutUrl = value;
                    }
                }
            }

            public Dictionary<string, string> ModuleModifiedGroupValue
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // Returns the dictionary InitData last created, or one assigned through
                        // the setter. Edits to it change the session directly.
                        return session.serverSession.moduleModifiedGroupValue;
                    }

                    return new Dictionary<string, string>();
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession.moduleModifiedGroupValue = value;
                    }
                }
            }

            /// <summary>
            /// Recreated on each InitData run, which breaks links to any copy a caller kept
            /// earlier.
            /// </summary>
            private Dictionary<string, string> moduleModifiedGroupValue;

            /// <summary>
            /// Has no initializer and isn't set by InitData, so it stays null until
            /// SelectedProjectsInfo is assigned.
            /// </summary>
            private NestedDictionary<string, string> _selectedProjectsInfo;

            public NestedDictionary<string, string> SelectedProjectsInfo
            {
                get
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        // With a session this returns null if nothing was assigned, while the
                        // no-session path returns a new empty NestedDictionary. Callers need to
                        // handle both results.
                        return session.serverSession._selectedProjectsInfo;
                    }

                    return new NestedDictionary<string, string>();
                }
                set
                {
                    var session = UsrSession;

                    if (session != null)
                    {
                        session.serverSession._selectedProjectsInfo = value;
                    }
                }
            }
        }
    }
}
