/*
 * Implements ISessionInformationProvider for the web application. Context, user and language
 * values are forwarded to the static SessionInformation class. Session objects are read from and
 * written to the ASP.NET session of the current HttpContext. These members therefore need an
 * active request that has session state enabled.
 */
using Torrira.Data.Reporting;
using NLog;
using System.Web;
namespace Torrira.Reporting
{
    public class WebSessionInformationProvider : ISessionInformationProvider
    {
        #region Fields & Constructor
        public WebSessionInformationProvider()
        { }

        #endregion
        #region ISessionInformationProvider Members
        public string Context
        {
            get { return SessionInformation.CurrentContext; }
            set { SessionInformation.CurrentContext = value; }
        }
        public ulong ContextId
        {
            get { return SessionInformation.CurrentContextId; }
            set { SessionInformation.CurrentContextId = value; }
        }

        public ulong CCReports2ContainerId
        {
            get { return SessionInformation.CurrentCCReports2ContainerId; }
            set { SessionInformation.CurrentCCReports2ContainerId = value; }
        }

        public string User
        {
            get { return SessionInformation.CurrentUser; }
            set { SessionInformation.CurrentUser = value; }
        }

        public string SessionId
        {
            // The session id comes from the default provider's shared instance, not from
            // SessionInformation.
            get { return Torrira.Data.Reporting.DefaultSessionInformationProvider.GetInstance().SessionId; }
        }

        public ulong UserId
        {
            get { return SessionInformation.CurrentUserID; }
            set { SessionInformation.CurrentUserID = value; }
        }

        public string ApplicationLanguage
        {
            get { return SessionInformation.ApplicationLanguage; }
        }

        public string DataLanguage
        {
            get { return SessionInformation.DataLanguage; }
        }

        public Logger Logger
        {
            get { return SessionInformation.Logger; }
        }

        public string Translate(string _resourceKey)
        {
            return SessionInformation.Translate(_resourceKey);
        }
        public string Translate(string _resourceKey, string _language)
        {
            return SessionInformation.Translate(_resourceKey, _language);
        }


        /// <summary>
        /// Reads the ASP.NET session directly, so a call made outside a request, where
        /// HttpContext.Current is null, throws.
        /// </summary>
        public object GetSessionObject(string _key)
        {
            return HttpContext.Current.Session[_key];
        }
        public object GetSessionObject(string _key, object _defaultValue)
        {
            // A stored null is treated the same as a missing key, so both return the default
            // value.
            object _obj = GetSessionObject(_key);
            if (_obj == null)
                return _defaultValue;
            else
                return _obj;

        }
        public void SetSessionObject(string _key, object _object)
        {
            HttpContext.Current.Session[_key] = _object;
        }
        #endregion
    }
}
