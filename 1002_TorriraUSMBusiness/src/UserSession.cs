#region Using Directives

using System;
using System.Data;
using System.Web;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.Service;

#endregion Using Directives


namespace Torrira.USM.Business
{
    /// <summary>
    /// Static view of the current web session; every member quietly falls back to a default when no
    /// session exists.
    /// </summary>
    public class UserSession
    {
        /// <summary>
        /// Off unless the "AllowMultiContext" setting says otherwise.
        /// </summary>
        public static bool AllowMultiContext
        {
            get
            {
                return ConfigService.Instance.GetBoolean("AllowMultiContext", false);
            }
        }

        /// <summary>
        /// Shown unless the "DisplayLoginMultiContextSelector" setting turns it off.
        /// </summary>
        public static bool DisplayLoginMultiContextSelector
        {
            get
            {
                return ConfigService.Instance.GetBoolean("DisplayLoginMultiContextSelector", true);
            }
        }

        public static string DefaultLanguage
        {
            get
            {
                string lang = string.Empty;
                try
                {
                    //get the default language from the configuration
                    lang = ConfigService.Instance.GetString("DefaultLang");
                }
                catch (Exception ex)
                {
                    // A failed lookup is logged and answered with "EN" so callers always get a
                    // language code.
                    VxLogger.Instance.LogError($"Could not get default language: {ex.Message}");
                    //set the language to be en, seeings as how it was not found
                    lang = "EN";
                }

                return lang;
            }
        }

        /// <summary>
        /// With no session or no stored value this falls back to the configured default, not to an
        /// empty string.
        /// </summary>
        public static string Language
        {
            get
            {
                //if we dont have a session, return the default language
                if (HttpContext.Current.Session != null)
                {
                    //get the language saved in the session
                    object o = HttpContext.Current.Session["CurrentLanguage"];
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
                return DefaultLanguage;
            }
            // Without a session the value is dropped silently, so the next read gives the default
            // again.
            set
            {
                //if we have a session save the language into the session
                if (HttpContext.Current.Session != null)
                {
                    HttpContext.Current.Session["CurrentLanguage"] = value;
                }
            }
        }

        /// <summary>
        /// An empty name means no session or nobody stored yet; callers should treat it as not
        /// signed in.
        /// </summary>
        public static string UserName
        {
            get
            {
                //if we dont have a session, return an empty string
                if (HttpContext.Current.Session != null)
                {
                    //get the user name saved in the session
                    object o = HttpContext.Current.Session["CurrentUser"];
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
                return string.Empty;
            }
            set
            {
                //if we have a session save the user name into the session
                if (HttpContext.Current.Session != null)
                {
                    HttpContext.Current.Session["CurrentUser"] = value;
                }
            }
        }

        public static string CurrentProduct
        {
            get
            {
                //if we dont have a session, return an empty string
                if (HttpContext.Current.Session != null)
                {
                    //get the current product saved in the session
                    object o = HttpContext.Current.Session["CurrentProduct"];
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
                return string.Empty;
            }
            set
            {
                //if we have a session save the current product into the session
                if (HttpContext.Current.Session != null)
                {
                    HttpContext.Current.Session["CurrentProduct"] = value;
                }
            }
        }

        /// <summary>
        /// Zero stands for no session or no stored id.
        /// </summary>
        public static ulong CurrentProdId
        {
            get
            {
                //if we dont have a session, return 0
                if (HttpContext.Current.Session != null)
                {
                    //get the current product id saved in the session
                    object o = HttpContext.Current.Session["CurrentProdId"];
                    if (o != null)
                    {
                        // The stored value is parsed from its text form, so a stored string like
                        // "42" also reads as 42; text that is not a whole non-negative number
                        // throws here.
                        return Convert.ToUInt64(o.ToString());
                    }
                }
                return 0;
            }
            set
            {
                //if we have a session save the current product id into the session
                if (HttpContext.Current.Session != null)
                {
                    HttpContext.Current.Session["CurrentProdId"] = value;
                }
            }
        }

        /// <summary>
        /// Zero stands for no session or no stored id, as with CurrentProdId.
        /// </summary>
        public static ulong CurrentContextId
        {
            get
            {
                //if we dont have a session, return 0
                if (HttpContext.Current.Session != null)
                {
                    //get the current context id saved in the session
                    object o = HttpContext.Current.Session["CurrentContextId"];
                    if (o != null)
                    {
                        return Convert.ToUInt64(o.ToString());
                    }
                }
                return 0;
            }

            set
            {
                //if we have a session save the current context id into the session
                if (HttpContext.Current.Session != null)
                {
                    HttpContext.Current.Session["CurrentContextId"] = value;
                }
            }
        }

        public static bool SuperAdmin
        {
            get
            {
                //if we dont have a session, return false
                if (HttpContext.Current.Session != null)
                {
                    //get the super admin flag saved in the session
                    object o = HttpContext.Current.Session["SuperAdmin"];
                    if (o != null)
                    {
                        // Parsed from text, so only "True" or "False" in any letter case is
                        // accepted; anything else throws here.
                        return Convert.ToBoolean(o.ToString());
                    }
                }
                // Missing session or flag means not a super admin.
                return false;
            }
            set
            {
                //if we have a session save the super admin flag into the session
                if (HttpContext.Current.Session != null)
                {
                    HttpContext.Current.Session["SuperAdmin"] = value;
                }
            }
        }

        public static string CurrentContext
        {
            get
            {
                //if we dont have a session, return an empty string
                if (HttpContext.Current.Session != null)
                {
                    //get the current context saved in the session
                    object o = HttpContext.Current.Session["CurrentContext"];
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
                return string.Empty;
            }
            set
            {
                //if we have a session save the current context into the session
                if (HttpContext.Current.Session != null)
                {
                    HttpContext.Current.Session["CurrentContext"] = value;
                }
            }
        }

        /// <summary>
        /// Returns null when the client cannot be built or the stored procedure fails; callers must
        /// handle null.
        /// </summary>
        public static DataSet GetSupportedLanguages()
        {
            DataSet ds = null;
            VxDbClient dbClient = null;
            try
            {
                dbClient = DataAccess.CreateDbClient();
                if (dbClient != null)
                {
                    ds = dbClient.ExecuteStoredProc("USM_GetSupportedLanguages", new VxDbParameter[0]);
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(string.Format("Could not get supported languages: {0}", ex.Message));
                // A partly filled result is cleared and dropped so a failure always yields null.
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
            }
            finally
            {
                // The connection is closed and released on both success and failure.
                if (dbClient != null)
                {
                    dbClient.CloseConnection();
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return ds;
        }
    }
}
