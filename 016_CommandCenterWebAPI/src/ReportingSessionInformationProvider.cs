/*
 * Supplies reporting session information taken from the current request's authenticated identity.
 * Each property reads HttpContext.Current.User.Identity again on every access, so it needs a live
 * request whose identity is an AuthenticatedIdentity. All setters are empty, so assigned values
 * are ignored. Session objects are kept in a dictionary owned by this instance, not in the HTTP
 * session. Translate returns the resource key unchanged.
 */
using Evsano.Framework.Security;
using System.Collections.Generic;
using System.Web;
using Torrira.Data.Reporting;

namespace CommandCenter.WebAPI
{
    public class ReportingSessionInformationProvider : ISessionInformationProvider
    {
        /// <summary>
        /// Lives only as long as this provider instance, and keys are compared with the default
        /// string comparer.
        /// </summary>
        private Dictionary<string, object> sessionObjects = new Dictionary<string, object>();

        public ReportingSessionInformationProvider()
        {

        }

        /// <summary>
        /// The "as" cast gives null for any other identity type, and then every property below
        /// throws NullReferenceException.
        /// </summary>
        private AuthenticatedIdentity Identidy => HttpContext.Current.User.Identity as AuthenticatedIdentity;

        public string Context
        {
            get
            {
                return Identidy.Context;
            }

            set { }
        }

        public ulong ContextId
        {
            get
            {
                return (ulong)Identidy.USMContextId;
            }

            set { }
        }

        public ulong CCReports2ContainerId
        {
            get
            {
                // Recomputed from ContextId on every read.
                return Manager.GetCCReports2ContainerId(ContextId);
            }
            set { }
        }

        public string User
        {
            get
            {
                return Identidy.Name;
            }

            set { }
        }

        public string SessionId
        {
            get
            {
                return Identidy.DirectoryServerClient.GetSessionGuid();
            }
            set { }
        }

        public ulong UserId
        {
            get
            {
                return (ulong)Identidy.USMUserId;
            }

            set { }
        }


        public string ApplicationLanguage
        {
            get
            {
                return Identidy.Language;
            }
        }

        /// <summary>
        /// Returns the same identity language as ApplicationLanguage.
        /// </summary>
        public string DataLanguage
        {
            get
            {
                return Identidy.Language;
            }

        }


        public object GetSessionObject(string key)
        {
            if (sessionObjects.ContainsKey(key))
            {
                return sessionObjects[key];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A stored null also yields defaultValue, because absent keys and null values both come
        /// back as null.
        /// </summary>
        public object GetSessionObject(string key, object defaultValue)
        {
            var result = GetSessionObject(key);
            if (result == null)
            {
                return defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Overwrites an existing key or adds a new one, so repeated calls with the same key keep
        /// only the last value.
        /// </summary>
        public void SetSessionObject(string key, object @object)
        {
            if (sessionObjects.ContainsKey(key))
            {
                sessionObjects[key] = @object;
            }
            else
            {
                sessionObjects.Add(key, @object);
            }
        }


        public string Translate(string resourceKey)
        {
            return resourceKey;
        }

        public string Translate(string resourceKey, string language)
        {
            return resourceKey;
        }
    }
}
