/*
 * Handles an authentication request whose credentials arrive packed in the vxApp query-string
 * value, and answers with an XML-serialized integer status. Each request first loads the central
 * configuration from the App_Config web.config connection string, then unpacks the credentials,
 * logs both the URL values and what the session provider currently holds, resolves the named
 * security context to its id, and calls SessionInformation.Login with them. Any exception is
 * logged, together with its inner exception, and rethrown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Torrira.Business.DataContracts;
using Torrira.Data.Reporting;
using Torrira.Reporting;
using System.Web.Configuration;
using Torrira.Configuration;
using Torrira.Util;

namespace WebServices {
    public class LoginAuthentication : Page {

        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e) {
            try {
                ReportLog.Logger.Info(string.Format("LoginAuthentication.Page_Load HttpContext.Current.Session.SessionID: {0}", HttpContext.Current.Session.SessionID));

                // The connection string is read from ~/App_Config/web.config rather than the root
                // configuration; an empty value skips initialization entirely.
                var configStr = WebConfigurationManager.OpenWebConfiguration("~/App_Config/" + "web.config").ConnectionStrings.ConnectionStrings["CentralConfiguration"].ConnectionString;
                if (configStr != "") {
                    // A value without "Data Source" is taken to be encrypted and is decrypted
                    // before use; a plain connection string is passed through unchanged.
                    if (!configStr.Contains("Data Source")) {
                        configStr = Manager.Decrypt(configStr);
                    }
                    ConfigManager.Initialize(configStr, "Reporting", "");
                }

                var vxApp = Request.QueryString["vxApp"];
                ReportLog.Logger.Info(string.Format("LoginAuthentication.Page_Load vxApp length: {0}", vxApp == null ? 0 : vxApp.Length));

                // The result is an array of fields: null or a wrong length yields status 0, and
                // the single marker "PortalUser" yields 1.
                var sParams = UrlCredentialBuilder.DeserializeCredentials(vxApp, null, null);

                if (sParams == null) {
                    Response.Clear();
                    Response.Write(XmlHelper.Serialize(0));
                }
                else if (sParams.Length == 1 && sParams[0] == "PortalUser") {
                    Response.Clear();
                    Response.Write(XmlHelper.Serialize(1));
                }
                else if (sParams.Length != 8) {
                    Response.Clear();
                    Response.Write(XmlHelper.Serialize(0));
                }
                else {
                    // Field positions are fixed: 0 context, 1 product, 2 user name, 3 language, 4
                    // time zone, 5 password, 6 session id, 7 directory server session id.
                    string context = sParams[0];
                    string userName = sParams[2];
                    string password2 = sParams[5];
                    string sessionId = sParams[6];
                    string ServerSessionId = sParams[7];

                    string str = string.Format(
                        "LoginAuthentication.PageLoad - Login from URL (URL Param), Context: {0}",
                        context);
                    str = str + $" - Product: {sParams[1]}";
                    str = str + $" - UserName: {userName}";
                    str = str + $" - Language: {sParams[3]}";
                    str = str + $" - TimeZone: {sParams[4]}";
                    str = str + $" - SessionId: {sParams[6]}";
                    str = str + $" - Directory Server Session Id: {sParams[7]}";
                    str = str + $" - HttpContext.Current.Session.SessionID: {HttpContext.Current.Session.SessionID}";

                    var ip = HttpContext.Current.Request.UserHostAddress;
                    str = str + $" - Ip: {ip}";
                    ReportLog.Logger.Info(str);

                    // Logs the session provider's values as they stand before Login runs, so they
                    // can be compared with the URL values logged just above.
                    str = string.Format(
                        "LoginAuthentication.PageLoad - Login from URL (Session), Context: {0}",
                        DefaultSessionInformationProvider.GetInstance().Context);
                    str = str +
                          $" - UserName: {DefaultSessionInformationProvider.GetInstance().User}";
                    str = str +
                          $" - Language: {DefaultSessionInformationProvider.GetInstance().Language}";
                    str = str +
                          $" - TimeZone: {DefaultSessionInformationProvider.GetInstance().Timezone}";
                    str = str +
                          $" - SessionId: {DefaultSessionInformationProvider.GetInstance().SessionId}";
                    str = str + $" - HttpContext.Current.Session.SessionID: {HttpContext.Current.Session.SessionID}";
                    ReportLog.Logger.Info(str);

                    // Single quotes are doubled so the DataTable filter expression stays well
                    // formed, e.g. O'Brien becomes 'O''Brien'; a null context gives
                    // ContextName=''.
                    DataRow[] securityContexts =
                        Manager.GetSecurityContexts().Select(string.Format("ContextName='{0}'", context == null ? null : context.Replace("'", "''")));

                    // Any asterisk anywhere in the password replaces the whole password with an
                    // empty string, e.g. "ab*c" becomes "".
                    if (password2.Contains("*")) {
                        password2 = "";
                    }

                    // When no context row matches, no status is written to the response.
                    if (securityContexts.Length > 0) {
                        // Only the first matching row's ContextId is used.
                        ulong contextId = Convert.ToUInt64(securityContexts[0]["ContextId"]);

                        int error = -1;
                        var currentURL = HttpContext.Current.Request.Url.ToString();
                        // Login sets error through its out parameter, and the same serialized code
                        // is written on success and on failure, so the caller tells the outcomes
                        // apart by that number.
                        if (SessionInformation.Login(userName, password2, currentURL, sessionId, ServerSessionId, context, contextId, out error)) {
                            ReportLog.Logger.Info($"Login successfull for user {userName}.");
                            Response.Clear();
                            Response.Write(XmlHelper.Serialize(error));
                        }
                        else {
                            ReportLog.Logger.Info($"Login failed for user {userName}, error code : {error}");
                            Response.Clear();
                            Response.Write(XmlHelper.Serialize(error));
                        }
                    }
                }
            }
            catch (Exception ex) {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                if (ex.InnerException != null) {
                    ReportLog.Logger.Error("InnerExeception!");
                    ReportLog.Logger.ErrorException(ex.InnerException.Message, ex.InnerException);
                }
                // A bare throw keeps the original stack trace for the ASP.NET error pipeline after
                // logging.
                throw;
            }
        }
    }
}
