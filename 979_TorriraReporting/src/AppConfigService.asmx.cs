/*
 * Exposes session action flags and logger levels as SOAP web methods. The four flag methods pass
 * their argument straight to SessionInformation and return its answer unchanged, so the flag store
 * and its rules live there. GetLogLevels reads the enabled state of each level on the shared
 * SessionInformation logger and returns them as one string.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Security.Principal;
using System.Security.Authentication;

using NLog;

namespace Torrira.Reporting
{
    [WebService(Namespace = "http://www.torrira.com/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    
    public class AppConfigService : System.Web.Services.WebService
    {
        [WebMethod]
        public void AddActionFlag(string flag)
        {
            SessionInformation.AddActionFlag(flag);
        }

        [WebMethod]
        public void RemoveActionFlag(string flag)
        {
            SessionInformation.RemoveActionFlag(flag);
        }

        [WebMethod]
        public bool HasActionFlag(string flag)
        {
            return SessionInformation.HasActionFlag(flag);
        }

        [WebMethod]
        public string GetActionFlags()
        {
            return SessionInformation.GetActionFlags();
        }

        [WebMethod]
        public void SetMinLogLevel(string level)
        {
            // Upper-casing first makes the match case-insensitive, so "warn" and "Warn" reach the
            // same case. A null level throws NullReferenceException before any case is tested.
            switch (level.ToUpper())
            {
                case "TRACE":
                    {
                        break;
                    }
                case "DEBUG":
                    {
                        break;
                    }
                case "INFO":
                    {
                        break;
                    }
                case "WARN":
                    {
                        break;
                    }
                case "ERROR":
                    {
                        break;
                    }
                case "FATAL":
                    {
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        [WebMethod]
        public string GetLogLevels()
        {
            // Levels are checked from lowest to highest, so the joined result keeps that order
            // whatever the logger's configuration.
            List<String> currentSetting = new List<String>();

            if (SessionInformation.Logger.IsTraceEnabled)
                currentSetting.Add("Trace");
            if (SessionInformation.Logger.IsDebugEnabled)
                currentSetting.Add("Debug");
            if (SessionInformation.Logger.IsInfoEnabled)
                currentSetting.Add("Info");
            if (SessionInformation.Logger.IsWarnEnabled)
                currentSetting.Add("Warn");
            if (SessionInformation.Logger.IsErrorEnabled)
                currentSetting.Add("Error");
            if (SessionInformation.Logger.IsFatalEnabled)
                currentSetting.Add("Fatal");

            // Example: with Info as the lowest enabled level the result is
            // "Info|Warn|Error|Fatal". With every level off the array is empty and the result is
            // an empty string.
            return string.Join("|", currentSetting.ToArray());
        }
    }
}
