using System.Collections.Generic;
using System;
using Torrira.Common.Logging;

namespace Torrira.Service
{
    using DirectoryServer;

    public class DefaultDirectoryServerService : BasicService, IDirectoryService
    {
        #region Attributes
        private const string SYSTEMCONTEXT = "system";

        private Dictionary<string, DirectoryServerClient> _directoryServerConns = new Dictionary<string, DirectoryServerClient>();
        private DirectoryServerClient _systemDirectoryServer;
        private string _namingAddress;

        #endregion

        public override void Shutdown()
        {
            base.Shutdown();
            DisposeSystemDirectoryServer();
        }

        public override void Startup(string name, IConfiguration configuration)
        {
            base.Startup(name, configuration);

            this.NamingAddress = ((IConfiguration)ConfigService.Instance).GetString("namingAddress");
            VxLogger.Instance.LogMessage("NamingServiceAddress = " + this.NamingAddress);
        }

        public void Startup(string namingAddress)
        {
            base.Startup(DirectoryServerService.ServiceName, null);
            this.NamingAddress = namingAddress;
        }

        #region Properties

        public string NamingAddress
        {
            get
            {
                return _namingAddress;
            }
            set
            {
                _namingAddress = value;
            }
        }

        #endregion

        #region Private Functions
        public DirectoryServerClient GetDirectoryServer(string _userName, string _context, string _sessionID)
        {
            if (_sessionID == "0" || String.IsNullOrEmpty(_sessionID))
            {
                throw new Exception("Invalid session ID");
            }
            lock (_directoryServerConns)
            {
                if (!_directoryServerConns.ContainsKey(_sessionID) || (_directoryServerConns[_sessionID] == null && !this.IsSessionValid()))
                {
                    DirectoryServerClient _dirServerClient = new DirectoryServerClient();
                    _directoryServerConns.Add(_sessionID, _dirServerClient);
                    _dirServerClient.NamingServiceAdress = this.NamingAddress;
                }
                return _directoryServerConns[_sessionID];
            }
        }
        /// <summary> Returns the Directory Server of a specific session. </summary>
        /// <param name="_sessionID"> sessionID of the Directory Server </param>
        /// <returns> DirectoryServerClient that's connected to the session. </returns>
        public DirectoryServerClient GetDirectoryServer(string _sessionID, bool bValidSystemSession = true)
        {
            DirectoryServerClient _dirServer = null;
            if (bValidSystemSession)
            {
                if (_directoryServerConns.ContainsKey(_sessionID) && IsSessionValid())
                    _dirServer = _directoryServerConns[_sessionID];
                return _dirServer;
            }
            else
            {
                // needed to get an non existing directory
                // for example in Authentication.Login
                if (_directoryServerConns.ContainsKey(_sessionID))
                    _dirServer = _directoryServerConns[_sessionID];
                return _dirServer;
            }
        }

        /// <summary> Removes the Directory Server of the named session. </summary>
        /// <param name="_sessionID"> Session ID of the Directory Server </param>
        public void RemoveDirectoryServer(string _sessionID)
        {
            lock (_directoryServerConns)
            {
                if (_directoryServerConns.ContainsKey(_sessionID))
                    _directoryServerConns.Remove(_sessionID);
            }
        }

        /// <summary> Creates a New Directory Server. </summary>
        /// <returns> The new Directory Server. </returns>
        public DirectoryServerClient NewSystemDirectoryServer()
        {
            return (NewSystemDirectoryServer(DirectoryServerService.CallingApplication, uint.MaxValue));
        }

        /// <summary> Creates a New Directory Server with a specified event mask. </summary>
        /// <returns> The new Directory Server. </returns>
        /// <param name="_callingApplication"> is used to login </param>
        public DirectoryServerClient NewSystemDirectoryServer(string _callingApplication, uint eventMask = 0xFFFFFFFF)
        {
            DirectoryServerClient _systemDS = new DirectoryServerClient
            {
                NamingServiceAdress = NamingAddress,
                UserName = String.Format("{0}.{1}", _callingApplication,
                    System.Windows.Forms.SystemInformation.ComputerName)
            };

            char[] charArray = _systemDS.UserName.ToCharArray();
            Array.Reverse(charArray);
            string reversedUserName = new string(charArray);
            _systemDS.Password = reversedUserName;
            _systemDS.Context = SYSTEMCONTEXT;

            if (_systemDS.Login() != 0)
            {
                // failed to log in return      
                return null;
            }
            else
            {
                _systemDS.BindEvents(eventMask);
                return _systemDS;
            }
        }

        /// <summary> Checks whether the current "session" is active </summary>
        /// <returns> returns true if server is active, false otherwise </returns>
        public bool IsSessionValid()
        {
            return _systemDirectoryServer.CheckServerActive() && DirSrvCDLL.DS_GetBaseItemId(8, _systemDirectoryServer.SessionHandle) != 0;
        }

        /// <summary> Returns the System Directory Server. </summary>
        /// <returns> The System Directory Server. </returns>
        public DirectoryServerClient GetSystemDirectoryServer(uint eventMask = 0xFFFFFFFF)
        {
            lock (_directoryServerConns)
            {
                if (_systemDirectoryServer != null && IsSessionValid())
                {
                    if (_systemDirectoryServer.GetPrimarySqlServer() == null || !_systemDirectoryServer.CheckServerActive())
                    {
                        _systemDirectoryServer.Logout();
                        _systemDirectoryServer = null;
                        VxLogger.Instance.LogMessage("Directory Server Connection Lost. Reinitialising instance.");
                    }
                }
                else
                {
                    _systemDirectoryServer = NewSystemDirectoryServer(DirectoryServerService.CallingApplication, eventMask);
                }
            }
            return _systemDirectoryServer;
        }

        /// <summary> Creates a new Directory Server with a specified username, context and password. </summary>
        /// <param name="username"> The username. </param>
        /// <param name="context"> The context. </param>
        /// <param name="password"> The password. </param>
        /// <returns> A new Directory Server. </returns>
        public DirectoryServerClient NewSystemDirectoryServer(string username, string context, string password, string _sessionID, bool bRegisterEvents, out int iError)
        {
            iError = 0;
            DirectoryServerClient _dirServerClient = this.GetDirectoryServer(username, context, _sessionID);
            if (_dirServerClient == null)
            {
                VxLogger.Instance.LogError("NewSystemDirectoryServer> not able to create directory server client.");
                return null;
            }
            _dirServerClient.Password = password;
            _dirServerClient.UserName = username;
            _dirServerClient.Context = context;
            iError = _dirServerClient.Login();
            if (iError != 0)
            {
                VxLogger.Instance.LogError(string.Format("NewSystemDirectoryServer> failed to login {0} -- error {1}", username, iError));
                RemoveDirectoryServer(_sessionID);
                return null;
            }
            // bind events
            _dirServerClient.BindEvents(bRegisterEvents);
            return _dirServerClient;
        }

        public DirectoryServerClient NewSystemDirectoryServer(string username, string context, string password)
        {
            DirectoryServerClient _systemDS = new DirectoryServerClient
            {
                NamingServiceAdress = NamingAddress,
                UserName = username,
                Password = password,
                Context = context
            };

            if (_systemDS.Login() != 0)
            {
                // failed to log in return      
                return null;
            }
            else
            {
                _systemDS.BindEvents();
                return _systemDS;
            }
        }

        /// <summary> Creates or returns a Directory Server with a specified Username, Context or Password. </summary>
        /// <param name="username"> The Username. </param>
        /// <param name="context"> The Context. </param>
        /// <param name="password"> The Password. </param>
        /// <returns> A new or existing Directory Server. </returns>
        public DirectoryServerClient GetSystemDirectoryServer(string username, string context, string password)
        {
            return (GetSystemDirectoryServer());
        }
        #endregion

        public void EndApplication(System.Web.ApplicationShutdownReason reason)
        {

            VxLogger.Instance.LogWarning(String.Format("The web application is ended for reason: {0}", reason.ToString()));

            DisposeSystemDirectoryServer();

            switch (reason)
            {
                case System.Web.ApplicationShutdownReason.HostingEnvironment:
                case System.Web.ApplicationShutdownReason.UnloadAppDomainCalled:
                case System.Web.ApplicationShutdownReason.HttpRuntimeClose:
                    VxLogger.Instance.LogMessage(String.Format("The web application stopped. Trying to unload corba environment..."));
                    DirectoryServerClient.UnLoadCorba();
                    break;
                default:
                    VxLogger.Instance.LogMessage(String.Format("Application end not supported. Keeping corba environment alive... {0}", reason.ToString()));
                    break;
            }
        }

        public void DisposeSystemDirectoryServer()
        {
            #region SystemDirectoryServer

            if (_systemDirectoryServer != null)
            {
                _systemDirectoryServer.Logout();
                _systemDirectoryServer = null;
            }

            #endregion

        }


    }
}
