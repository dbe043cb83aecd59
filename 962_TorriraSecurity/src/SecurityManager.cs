/*
 * Provides a process-wide singleton that authenticates users against context-scoped user records,
 * issues encrypted time-limited security tokens, and checks feature permissions through a lazily
 * built RoleSecurity. Initialize must run before the first permission check, because RoleSecurity
 * is built once from the connection string held at that moment and then reused. Tokens carry the
 * credentials and context, so renewal and validation can decrypt them and run AuthenticateUser
 * again.
 */
using System;
using System.Data;
using static Torrira.Data.DataManager;
using Torrira.UnifiedSecurity.Client;
using Torrira.Util;
using VxNetString;
using NLog;

namespace Torrira.Security
{
    public sealed class SecurityManager : ISecurityManager
    {
        #region Instance Management
        private static SecurityManager instance = null;
        private static readonly object instanceLock = new object();

        private SecurityManager()
        {
        }

        public static SecurityManager Instance
        {
            get
            {
                // The unlocked check skips the lock once the instance exists. The second check
                // inside the lock stops two threads that both saw null from each creating an
                // instance.
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                            instance = new SecurityManager();
                    }
                }
                return instance;
            }
        }

        #endregion

        #region Init
        ParamValidator paramValidator = new ParamValidator();
        string applicationName = "";
        string usmDBConnectionString = "";
        /// <summary>
        /// Built on first access through the RoleSecurity property and kept for the life of the
        /// singleton.
        /// </summary>
        RoleSecurity roleSecurity;

        /// <summary>
        /// Calling this again replaces the name and connection string, but a RoleSecurity already
        /// built keeps the earlier connection string.
        /// </summary>
        public void Initialize(string _applicationName, string _usmDBConnectionString)
        {
            LogManager.GetLogger("Torrira.Framework").Info("Initialize applicationName={0}", _applicationName);
            applicationName = _applicationName;
            usmDBConnectionString = _usmDBConnectionString;
        }
        #endregion

        #region Security Token
        public string CreateSecurityToken(string _userName, string _password, string _context)
        {
            const string Seperator = ";";
            // The fields are user name, password, context and an expiry two hours after now in
            // UTC, in sortable format; a token made at 10:00 UTC expires at 12:00. No field may
            // contain a semicolon, because readers split on it and take fields by position.
            string[] parameters = { _userName, _password, _context, DateTime.UtcNow.AddHours(2).ToString("s") };
            return Encrypter.Encrypt(string.Join(Seperator, parameters));
        }

        public string RenewSecurityToken(string _securityToken)
        {
            string[] creds = Encrypter.Decrypt(_securityToken).Split(';');
            // Keeps the same credentials and context but gets a fresh two-hour expiry; the old
            // expiry is not checked here.
            return CreateSecurityToken(creds[0], creds[1], creds[2]);
        }

        public bool IsSecurityTokenValid(string _securityToken, bool _validateCredentials)
        {
            // Index 3 is the expiry written by CreateSecurityToken.
            string dateOffsetStr = Encrypter.Decrypt(_securityToken).Split(';')[3];
            DateTime dateOffset = DateTime.MinValue;

            if (DateTime.TryParse(dateOffsetStr, out dateOffset))
            {
                // An expired or unparsable token throws instead of returning false, so false can
                // come only from the credential check.
                if (dateOffset > DateTime.UtcNow)
                {
                    if (!_validateCredentials)
                        return true;

                    string[] creds = Encrypter.Decrypt(_securityToken).Split(';');
                    // AuthenticateUser throws on a wrong password or an unknown user, so this
                    // returns false only when the user id is 0.
                    return (AuthenticateUser(creds[0], creds[1], creds[2]) != 0);
                }
                else
                {
                    LogManager.GetLogger("Torrira.Framework").Warn("SecurityToken is expired. Server UTC time is {0} and SecurityToken UTC expiration time is {1}", DateTime.UtcNow.ToString(), dateOffset.ToString());
                    throw new Exception("SecurityToken is expired");
                }
            }
            else
            {
                LogManager.GetLogger("Torrira.Framework").Warn("Could not parse SecurityToken date");
                throw new Exception("Could not parse SecurityToken date");
            }
        }

        public string GetUserNameFromSecurityToken(string _securityToken)
        {
            return Encrypter.Decrypt(_securityToken).Split(';')[0];
        }

        public string GetContextFromSecurityToken(string _securityToken)
        {
            return Encrypter.Decrypt(_securityToken).Split(';')[2];
        }
        #endregion

        #region Authentication

        private RoleSecurity RoleSecurity
        {
            get
            {
                if (roleSecurity == null)
                    roleSecurity = new RoleSecurity(usmDBConnectionString);

                return roleSecurity;
            }
        }


        public bool HasFeaturePermission(string _featureName, string _contextName, string _userName)
        {
            // A context named system, in any letter case, is granted every feature without
            // consulting roles. A null context skips this check and goes to RoleSecurity.
            if (_contextName != null && _contextName.ToLower() == "system")
                return true;

            LogManager.GetLogger("Torrira.Framework").Trace("HasFeaturePermission _featureName={0} _userName={1} _contextName={2}", _featureName, _userName, _contextName);
            // For context Sales, the object path passed is CCW_FEATURES,,CONTEXT,Sales.
            return RoleSecurity.HasUserRightOnObject(_contextName, applicationName, _userName, _featureName, "CCW_FEATURES", string.Format("CCW_FEATURES,,CONTEXT,{0}", _contextName));
        }

        public int AuthenticateUser(string _userName, string _password, int _usmContextId)
        {
            LogManager.GetLogger("Torrira.Framework").Trace("AutheticateUser _userName={0} _contextId={1}", _userName, _usmContextId);
            // Filters the system context table to rows whose USMContextId matches. Exactly one row
            // must match, or the method throws.
            DataView dvContext = new DataView(SecurityData.GetSystemContexts(), "USMContextId=" + _usmContextId, "", DataViewRowState.CurrentRows);

            if (dvContext != null && dvContext.Count == 1)
            {
                return AuthenticateUser(_userName, _password, dvContext[0]["ContextName"].ToString());
            }
            else
            {
                throw new Exception(string.Format("USM Context Id {0} not found", _usmContextId));
            }
        }

        public int AuthenticateUser(string _userName, string _password, string _contextName)
        {
            LogManager.GetLogger("Torrira.Framework").Trace("AutheticateUser _userName={0} _contextName={1}", _userName, _contextName);
            DataTable dt = UserData.GetUserInfo(_userName, SecurityData.GetSystemContextId(_contextName));
            // Zero rows, or more than one row, for this name in the context both throw.
            if (dt != null && dt.Rows.Count == 1)
            {
                // The stored password is decrypted and compared exactly, case included, with the
                // supplied one. On a match, the row's k_Id is returned as the user id.
                if (dt.Rows[0]["Password"].ToString().Decrypt(true) == _password)
                    return (int)dt.Rows[0]["k_Id"];
                else
                    throw new Exception("Invalid username or password");
            }
            else
            {
                throw new Exception(string.Format("Username {0} not found in context {1}", _userName, _contextName));
            }
        }
        #endregion
    }
}
