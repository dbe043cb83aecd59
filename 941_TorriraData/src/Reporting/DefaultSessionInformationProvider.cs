/*
 * Reads and writes per-user values for the reporting code through the ASP.NET session of the
 * current request. Callers share one provider instance obtained from GetInstance. The instance
 * holds no per-user state of its own: every property goes to HttpContext.Current.Session, so
 * concurrent requests each see their own session. Most string getters store an empty string under
 * their key on first read, so later reads never see null, while the numeric getters fall back to
 * 0. Free-form values go through GetSessionObject and SetSessionObject, which keep them in one
 * dictionary under a single session key, and Translate looks strings up in global resources.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Torrira.Data.Reporting
{
    /// <summary>
    /// Gets and assigns session information - Use the Singleton GetInstance method to return the static instance of this class.
    /// </summary>
    public class DefaultSessionInformationProvider : ISessionInformationProvider
    {
        /// <summary>
        /// Fallback used by ApplicationLanguage only when the session has neither a stored
        /// application language nor a non-empty TorriraLanguage.
        /// </summary>
        private string applicationLanguage = "en";
        /// <summary>
        /// Fallback used by DataLanguage under the same conditions, kept apart so the two languages
        /// can default independently.
        /// </summary>
        private string dataLanguage = "en";
        /// <summary>
        /// Private, so the only way to get an instance is GetInstance.
        /// </summary>
        private DefaultSessionInformationProvider() { }


        public static DefaultSessionInformationProvider GetInstance()
        {
            // Double-checked creation: the outer test avoids taking the lock once the instance
            // exists, and the inner test stops two threads that both saw null from each building
            // an instance.
            if (_mySingletonInstenace == null)
                lock (_myLock)
                {
                    if (_mySingletonInstenace == null)
                        _mySingletonInstenace = new DefaultSessionInformationProvider();
                }
            return _mySingletonInstenace;
        }

        public string SessionId
        {
            get
            {
                // Outside a request, or where session state is off, a fixed id is returned instead
                // of throwing; the other members have no such fallback and need a current session
                // to work.
                if (HttpContext.Current != null && HttpContext.Current.Session != null)
                {
                    return HttpContext.Current.Session.SessionID;
                }
                return "LocalSession";
            }
        }

        public string Context
        {
            get
            {
                // A first read writes an empty string into the session, so reading Context changes
                // session state even before anything is set.
                if (HttpContext.Current.Session["TorriraContext"] == null)
                    HttpContext.Current.Session["TorriraContext"] = "";
                return HttpContext.Current.Session["TorriraContext"].ToString();
            }
            set { HttpContext.Current.Session["TorriraContext"] = value; }
        }

        public ulong ContextId
        {
            // Convert.ToUInt64 turns a missing (null) entry into 0 without storing anything; the
            // setter stores a boxed ulong, which converts back unchanged.
            get { return Convert.ToUInt64(HttpContext.Current.Session["TorriraContextId"]); }
            set { HttpContext.Current.Session["TorriraContextId"] = value; }
        }

        public ulong CCReports2ContainerId
        {
            get
            {
                ulong returnContainterId = 0;
                // Gives the same result as ContextId for a missing key: 0 is returned and nothing
                // is written to the session.
                if (HttpContext.Current.Session["CCReports2ContainerId"] != null)
                {
                    returnContainterId = Convert.ToUInt64(HttpContext.Current.Session["CCReports2ContainerId"]);
                }
                return returnContainterId;
            }
            set { HttpContext.Current.Session["CCReports2ContainerId"] = value; }
        }

		/// <value>
		/// The user name.
		/// </value>
        public string User
		{
			get
			{						
				if (HttpContext.Current.Session["TorriraUserName"] == null)
					HttpContext.Current.Session["TorriraUserName"] = "";
				return HttpContext.Current.Session["TorriraUserName"].ToString();
			}
			set { HttpContext.Current.Session["TorriraUserName"] = value; }
        }

        public ulong UserId
        {
            get { return Convert.ToUInt64(HttpContext.Current.Session["TorriraUserId"]); }
            set { HttpContext.Current.Session["TorriraUserId"] = value; }

        }
        public string UserPassword
        {
            get
            {
                if (HttpContext.Current.Session["TorriraUserPassword"] == null)
                    HttpContext.Current.Session["TorriraUserPassword"] = "";
                return HttpContext.Current.Session["TorriraUserPassword"].ToString();
            }
            set { HttpContext.Current.Session["TorriraUserPassword"] = value; }
        }

        public string DataLanguage
        {
            get
            {
                // Chosen once per session in this order: the stored data language, then a
                // non-empty TorriraLanguage, then "en". After that the choice stays even if
                // TorriraLanguage changes.
                if (HttpContext.Current.Session["dataLanguage"] == null)
                {
                    if (HttpContext.Current.Session["TorriraLanguage"] != null && !string.IsNullOrEmpty(HttpContext.Current.Session["TorriraLanguage"].ToString()))
                        HttpContext.Current.Session["dataLanguage"] = HttpContext.Current.Session["TorriraLanguage"].ToString();
                    else
                        HttpContext.Current.Session["dataLanguage"] = dataLanguage;
                }
                return HttpContext.Current.Session["dataLanguage"].ToString();
            }
            set { HttpContext.Current.Session["dataLanguage"] = value; }
        }

        public string ApplicationLanguage
        {
            get
            {
                // Same once-per-session choice as DataLanguage but kept under its own key, so each
                // can later be set on its own. Example: if Language was read first it stored "",
                // which counts as empty, so this falls back to "en".
                if (HttpContext.Current.Session["applicationLanguage"] == null)
                {
                    if (HttpContext.Current.Session["TorriraLanguage"] != null && !string.IsNullOrEmpty(HttpContext.Current.Session["TorriraLanguage"].ToString()))
                        HttpContext.Current.Session["applicationLanguage"] = HttpContext.Current.Session["TorriraLanguage"].ToString();
                    else
                        HttpContext.Current.Session["applicationLanguage"] = applicationLanguage;
                }
                return HttpContext.Current.Session["applicationLanguage"].ToString();
            }
            set { HttpContext.Current.Session["applicationLanguage"] = value; }
        }

        public string Language
        {
            get
            {
                if (HttpContext.Current.Session["TorriraLanguage"] == null)
                    HttpContext.Current.Session["TorriraLanguage"] = "";
                return HttpContext.Current.Session["TorriraLanguage"].ToString();
            }
            set { HttpContext.Current.Session["TorriraLanguage"] = value; }
        }

        public string Timezone
        {
            get
            {
                if (HttpContext.Current.Session["TorriraTimeZone"] == null)
                    HttpContext.Current.Session["TorriraTimeZone"] = "";
                return HttpContext.Current.Session["TorriraTimeZone"].ToString();
            }
            set { HttpContext.Current.Session["TorriraTimeZone"] = value; }
        }

        public bool VICPortalMode
        {
            get
            {
                // A missing flag is stored as false before the cast; the cast needs the stored
                // value to be a bool, otherwise it throws InvalidCastException.
                if (HttpContext.Current.Session["VICPortalMode"] == null)
                    HttpContext.Current.Session["VICPortalMode"] = false;
                return (bool)HttpContext.Current.Session["VICPortalMode"];
            }
            set { HttpContext.Current.Session["VICPortalMode"] = value; }
        }

        public int VICPortalId
        {
            get
            {
                // Only a getter here: with nothing stored, 0 is written and returned; a value
                // placed in the session elsewhere must be a boxed int for the unboxing cast to
                // succeed.
                if (HttpContext.Current.Session["VICPortalId"] == null)
                    HttpContext.Current.Session["VICPortalId"] = 0;
                return (int)HttpContext.Current.Session["VICPortalId"];
            }
        }

        public int VICPortalUserId
        {
            get
            {
                if (HttpContext.Current.Session["VICPortalUserId"] == null)
                    HttpContext.Current.Session["VICPortalUserId"] = 0;
                return (int)HttpContext.Current.Session["VICPortalUserId"];
            }
        }

        public List<int> TorriraPortalUserAllowedProjects
        {
            get
            {
                // The as cast gives null when the key is missing or holds something other than a
                // List<int>, so callers must handle null.
                return HttpContext.Current.Session["TorriraPortalUserAllowedProjects"] as List<int>;
            }
            set { HttpContext.Current.Session["TorriraPortalUserAllowedProjects"] = value; }
        }


        public object GetSessionObject(string _key)
        {
            // Null is passed as the default, so both a missing key and a stored null give null.
            return GetSessionObject(_key, null);
        }

        /// <summary>
        /// Returns an object of any type from the current session. If a null value is retrieved then the default value is returned.
        /// </summary>
        /// <param name="_key"></param>
        /// <returns></returns>
        public object GetSessionObject(string _key, object _defaultValue)
        {
            // The shared dictionary is created lazily by whichever of GetSessionObject or
            // SetSessionObject runs first in the session.
            if (HttpContext.Current.Session["sessionObjects"] == null)
                HttpContext.Current.Session["sessionObjects"] = new Dictionary<string, object>();

            Dictionary<string, object> objects = (Dictionary<string, object>)HttpContext.Current.Session["sessionObjects"];
            // A key stored with a null value is treated like a missing key; a null _key makes the
            // dictionary lookup throw ArgumentNullException.
            if (objects.ContainsKey(_key) && objects[_key] != null)
                return objects[_key];
            else
                return _defaultValue;

        }

        /// <summary>
        /// Adds/Updates an object to the current session using the provided key.
        /// </summary>
        /// <param name="_key"></param>
        /// <param name="_object"></param>
        public void SetSessionObject(string _key, object _object)
        {
            if (HttpContext.Current.Session["sessionObjects"] == null)
                HttpContext.Current.Session["sessionObjects"] = new Dictionary<string, object>();

            Dictionary<string, object> objects = (Dictionary<string, object>)HttpContext.Current.Session["sessionObjects"];
            // Overwrites an existing entry or adds a new one. Storing null is allowed, and later
            // reads of that key then return the caller's default.
            if (objects.ContainsKey(_key))
                objects[_key] = _object;
            else
                objects.Add(_key, _object);
        }

        public string Translate(string _resourceKey)
        {
            // Looks in the global resource class named Resource for the current thread's UI
            // culture. When no string is found the key itself is returned, e.g. Translate("Save")
            // gives "Save" when there is no entry.
            string _value = HttpContext.GetGlobalResourceObject("Resource", _resourceKey, System.Threading.Thread.CurrentThread.CurrentUICulture) as string;
            if (_value != null)
                return _value;
            else
                return _resourceKey;
        }

        public string Translate(string _resourceKey, string _language)
        {
            // The culture name is the language plus "-ca", e.g. "fr" gives "fr-ca"; the result
            // then falls back to the key in the same way as the single-argument overload.
            var ci = new System.Globalization.CultureInfo(_language + "-ca");
            string _value = HttpContext.GetGlobalResourceObject("Resource", _resourceKey, ci) as string;
            if (_value != null)
                return _value;
            else
                return _resourceKey;
        }

        /// <summary>
        /// Guards only the creation of the shared instance; the property accessors take no lock.
        /// </summary>
        private static object _myLock = new object();
        static DefaultSessionInformationProvider _mySingletonInstenace = null;

    }	
}
