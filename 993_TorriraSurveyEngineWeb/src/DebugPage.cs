using System;
using System.Web.UI;

using Evsano.Framework.Configuration;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.Web
{
    /// <summary>
    /// Will allow to verify that the user has the right to see
    /// the debug information can be derived from
    /// </summary>
    public class DebugPage : Page
    {
        /// <summary>
        /// if user is debug user
        /// </summary>
        public const string SESSION_DEBUG_USER = "IsDebugUser";

        /// <summary>
        /// to avoid brut force
        /// </summary>
        public const string SESSION_SECURITY_LOGIN_ATTEMPT = "DebugLoggingAttempt";

        //to avoid brute force
        public const int SECURITY_MAX_LOGIN_ATTEMPT = 5;

        protected override void OnLoad(EventArgs e)
        {
            // Pages that override ValidateDebugAuthentification to return false skip the debug
            // login check entirely.
            if (ValidateDebugAuthentification)
            {
                if (!IsDebugUser)
                {
                    // Server.Transfer ends the current request by default, so base.OnLoad below
                    // runs only for pages that pass the check.
                    Server.Transfer("DebugLogin.aspx");
                }
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// to fake login
        /// </summary>
        protected virtual bool ValidateDebugAuthentification
        {
            get { return true; }
        }

        /// <summary>
        /// To know if user is a debug user
        /// </summary>
        public bool IsDebugUser
        {
            get
            {
                // With a debugger attached the session flag is never consulted, so any request
                // counts as a debug user.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    return true;
                }

                // The type check keeps a missing or non-bool session value from throwing and
                // treats it as not logged in.
                return Session[SESSION_DEBUG_USER] is bool && (bool)Session[SESSION_DEBUG_USER];
            }

            set
            {
                Session[SESSION_DEBUG_USER] = value;
            }
        }

        public int SecurityLoginAttempt
        {
            get
            {
                // A missing or non-int session value counts as zero attempts.
                if (Session[SESSION_SECURITY_LOGIN_ATTEMPT] is int)
                {
                    return (int)Session[SESSION_SECURITY_LOGIN_ATTEMPT];
                }

                return 0;
            }
            set { Session[SESSION_SECURITY_LOGIN_ATTEMPT] = value; }
        }

        public void IncreaseLoginAttempt()
        {
            int attempt = SecurityLoginAttempt;
            // Read then write, so two concurrent requests on one session can both read the same
            // count.
            SecurityLoginAttempt = ++attempt;
        }

        public string SurveyEngineDebugPassword
        {
            // The current server hour is appended, so the expected password changes every hour;
            // for example a configured value "abc" at 14:xx becomes "abc14".
            get { return Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("SurveyEngine_DebugPassword", "DEBUG_PASSWORD_PLACEHOLDER") + DateTime.Now.Hour; }
        }
    }
}
