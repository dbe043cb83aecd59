/*
 * Static business layer over the data managers that covers login, portals, portal users, user
 * groups, companies, images, report and project assignments, and invitation email. Most public
 * methods pass their arguments straight to one data-manager call. The ones with real logic are
 * Login, GetPortalUser, the create and update calls that encrypt passwords,
 * GetUserAssignedProjectIdsInPortal, UpdatePortal and the email methods. Login decides between a
 * directory or linked user and a local portal user, calls the LoginAuthentication.aspx web service
 * with an encrypted exchange string, then fills SessionInformation with user id, portal user id,
 * time zone, language, session id and context. Many later methods read those session values, so
 * they rely on Login having run earlier in the same session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using NLog;
using Torrira.Configuration;
using Torrira.Globalization;
using Torrira.InformationCenter.Data;
using Torrira.InformationCenter.Security;
using Torrira.Security;
using Torrira.StateManagement;
using Torrira.Util;

namespace Torrira.InformationCenter.Business
{
    public sealed class BLManager
    {
        /// <summary>
        /// Private so the class cannot be instantiated. Every member is static, so the fields below
        /// are shared by all requests in the application domain.
        /// </summary>
        private BLManager()
        {
        }

        /// <summary>
        /// Backs ApplicationName and is not reassigned anywhere in this class.
        /// </summary>
        private static string applicationName = "Torrira.InformationCenter";
        /// <summary>
        /// This value and the translator below are process-wide statics set by Initialize. Until
        /// Initialize runs, Translate returns keys unchanged.
        /// </summary>
        private static string applicationVersion = "";
        private static ResourceManager resourceManager = null;

        /// <summary>
        /// Overwrites both statics on every call, so a later call replaces the translator for every
        /// request. Passing a null manager puts Translate back into returning keys as they are.
        /// </summary>
        public static void Initialize(string _applicationVersion, ResourceManager _resourceManager)
        {
            applicationVersion = _applicationVersion;
            resourceManager = _resourceManager;
        }

        public static string ApplicationName
        {
            get { return applicationName; }
        }

        public static string ApplicationVersion
        {
            get { return applicationVersion; }
        }
        /// <summary>
        /// With no ResourceManager set, the key itself is returned. Invitation emails would then
        /// carry the raw key text as their subject and body.
        /// </summary>
        private static string Translate(string _key, string _language)
        {
            if (resourceManager != null)
            {
                return resourceManager.Translate(_key, _language);
            }
            else
            {
                return _key;
            }
        }

        /// <summary>
        /// Packs context, user name, password, session id and directory session guid into one
        /// delimited string. It encrypts that string with TripleDES using the base64 key and IV,
        /// then returns base64 text escaped for a query string. Login appends the result to the
        /// LoginAuthentication.aspx URL as the vxApp value.
        /// </summary>
        public static string BuildExchangeAuthenticationString(string _userName, string _password, string _context, string _sessionId, string _directoryServerSessionGuid, string _criptoKey, string _criptoVector)
        {
            string exchangeString = String.Empty;
            TripleDESCryptoServiceProvider tdes = null;
            byte[] aClearTextBytes = null;
            MemoryStream outint = null;
            CryptoStream combinedStreams = null;
            string base64;
            try
            {
                // Format index 0 is the separator, the character decoded from the single byte
                // value 1, and indices 1 to 8 are the fields. The field order is therefore fixed
                // by the argument list, and reordering it changes what the receiving page gets.
                exchangeString = String.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}{8}",
                    Encoding.UTF8.GetString(new byte[1] { 1 }), _context, "", _userName, "", "", _password,
                    _sessionId, _directoryServerSessionGuid);

                tdes = new TripleDESCryptoServiceProvider();
                // Encoding.Unicode yields UTF-16 at two bytes per character here. Under the
                // provider's default PKCS7 padding, the ciphertext grows to the next 8-byte block
                // boundary, or by one whole block when the input is already aligned.
                aClearTextBytes = Encoding.Unicode.GetBytes(exchangeString);

                // Key and IV arrive as base64. Malformed base64 makes Convert throw, and a key or
                // IV of the wrong size for TripleDES makes the provider throw; either exception
                // leaves through the catch below.
                tdes.Key = Convert.FromBase64String(_criptoKey);
                tdes.IV = Convert.FromBase64String(_criptoVector);

                outint = new MemoryStream();
                combinedStreams = new CryptoStream(outint, tdes.CreateEncryptor(tdes.Key, tdes.IV), CryptoStreamMode.Write);
                // Write the encrypted byte sequence to the memory stream.
                combinedStreams.Write(aClearTextBytes, 0, aClearTextBytes.Length);
                // FlushFinalBlock writes the padded last block, so reading the MemoryStream before
                // this call would miss it.
                combinedStreams.FlushFinalBlock();

                // ToArray copies the buffer, which is why the streams can be closed straight
                // afterwards.
                byte[] largeBase64bytes = outint.ToArray();

                // On the success path the streams are closed and nulled here, so the finally block
                // only closes them when an exception left them open.
                combinedStreams.Close();
                combinedStreams = null;
                outint.Close();
                outint = null;

                base64 = Convert.ToBase64String(largeBase64bytes);

                // HtmlEncode leaves base64 unchanged, because its alphabet has no HTML-special
                // characters. UrlEncode then turns '+', '/' and '=' into percent escapes so the
                // value survives as a query parameter.
                base64 = HttpUtility.HtmlEncode(base64);
                base64 = HttpUtility.UrlEncode(base64);

            }
            catch (Exception ex)
            {
                base64 = null;
                throw ex;
            }
            finally
            {
                if (combinedStreams != null)
                {
                    combinedStreams.Close();
                }
                if (outint != null)
                {
                    outint.Close();
                }
            }
            return base64;
        }

        /// <summary>
        /// Runs the same pipeline as BuildExchangeAuthenticationString, but the plaintext is a
        /// fixed literal with no user data. Worked size: the literal's 10 characters become 20
        /// UTF-16 bytes, padded to 24 bytes of ciphertext, which base64 turns into 32 characters
        /// before URL escaping.
        /// </summary>
        public static string BuildPortalUserExchangeAuthenticationString(string _criptoKey, string _criptoVector)
        {
            string exchangeString = String.Empty;                    
            TripleDESCryptoServiceProvider tdes = null;
            byte[] aClearTextBytes = null;
            MemoryStream outint = null;
            CryptoStream combinedStreams = null;
            string base64;

            try
            {
                tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = Convert.FromBase64String(_criptoKey);
                tdes.IV = Convert.FromBase64String(_criptoVector);
                aClearTextBytes = Encoding.Unicode.GetBytes("PortalUser");
             
                outint = new MemoryStream();
                combinedStreams = new CryptoStream(outint, tdes.CreateEncryptor(tdes.Key, tdes.IV), CryptoStreamMode.Write);               
                // Write the encrypted byte sequence to the memory stream.
                combinedStreams.Write(aClearTextBytes, 0, aClearTextBytes.Length);

                // Writes the final padded block before the bytes are read out of the MemoryStream.
                combinedStreams.FlushFinalBlock();

                byte[] lttlBase64bytes = outint.ToArray();

                // Closed and nulled here so the finally block only acts after an exception.
                combinedStreams.Close();
                combinedStreams = null;
                outint.Close();
                outint = null;

                base64 = Convert.ToBase64String(lttlBase64bytes);

                // As above: HtmlEncode leaves base64 unchanged, and UrlEncode escapes '+', '/' and
                // '=' for use in the query string.
                base64 = HttpUtility.HtmlEncode(base64);
                base64 = HttpUtility.UrlEncode(base64);
            }
            catch (Exception ex)
            {
                base64 = null;
                throw ex;
            }
            finally
            {
                if (combinedStreams != null)
                {
                    combinedStreams.Close();
                }
                if (outint != null)
                {
                    outint.Close();
                }
            }
            return base64;
        }

        /// <summary>
        /// Authenticates a user and fills the session. It returns normally on success and after the
        /// password-expired redirect. On refusal it throws an Exception whose message is a resource
        /// key such as ErrorMessage_InvalidCredentials or ErrorMessage_AccessNotAuthorized. The
        /// last parameter is used, in milliseconds, as the request timeout, connection lease
        /// timeout and idle time.
        /// </summary>
        public static void Login(string _userName, string _password, string _contextName, string _sessionId, string _directoryServerSessionGuid, string _baseUrl, int CST_REPORTINGWEB_REQUESTTIMEOUT)
        {
            // Reads HttpContext.Current.Session.SessionID, so Login needs a current request with
            // session state. Without it, this line throws before any user lookup.
            LogManager.GetLogger("Torrira.InformationCenter").Info(string.Format("BLManager.LoginError UserName: {0} ContextNAme: {1} _sessionId: {2} _directoryServerSessionId: {3} baseURL: {4} HttpContext.Current.Session.SessionID: {5}", _userName, _contextName, _sessionId, _directoryServerSessionGuid, _baseUrl, HttpContext.Current.Session.SessionID));
            DataTable portalUser = DataManager.PortalUserData.GetUser(_userName, _contextName); //Search for user in VIC using directory authentication
            // Three cases take the web-service branch: no table, no matching row, or a row whose
            // CC3UserId is set and above zero. Only a row with CC3UserId DBNull or at most zero
            // goes to the local portal-user branch. Example: CC3UserId 12 counts as linked, while
            // 0 or DBNull counts as a local portal user.
            if (portalUser == null || portalUser.Rows.Count == 0 || (portalUser.Rows[0]["CC3UserId"] != DBNull.Value && (int)portalUser.Rows[0]["CC3UserId"] > 0))
            {
                //DirectoryServer user or VIC user link to CC3

                string criptoKey = ((IConfiguration)ConfigManager.ApplicationConfig).GetString("CriptoKey", "");
                // Key and vector come from the CriptoKey and CriptoVector application settings.
                // Both must be valid base64 of TripleDES sizes, or the exchange-string build
                // throws.
                string criptoVector = ((IConfiguration)ConfigManager.ApplicationConfig).GetString("CriptoVector", "");
                string vxA4SExchangeString = BuildExchangeAuthenticationString(_userName, _password, _contextName, _sessionId, _directoryServerSessionGuid, criptoKey, criptoVector);
                // The escaped exchange string is appended directly after _baseUrl, so the base URL
                // must end with a slash for the path to join correctly.
                HttpWebRequest Hwreq = WebRequest.Create(_baseUrl + String.Format("WebServices/LoginAuthentication.aspx?vxApp={0}", vxA4SExchangeString)) as HttpWebRequest;
                // The cast yields null when WebRequest.Create returns a non-HTTP request type. In
                // that case the settings and the call below are skipped.
                if (Hwreq != null)
                {
                    // KeepAlive off, no proxy, and short lease and idle times keep each login on a
                    // direct connection that is released quickly.
                    Hwreq.KeepAlive = false;
                    Hwreq.Timeout = CST_REPORTINGWEB_REQUESTTIMEOUT;
                    Hwreq.Proxy = null;
                    Hwreq.ServicePoint.ConnectionLeaseTimeout = CST_REPORTINGWEB_REQUESTTIMEOUT;
                    Hwreq.ServicePoint.MaxIdleTime = CST_REPORTINGWEB_REQUESTTIMEOUT;
                }
                string responseStream = String.Empty;
                // Stays -1 when no request was sent, and that value leads to the
                // invalid-credentials exception below.
                int intlReturnValue = -1;

                try
                {
                    if (Hwreq != null)
                    {
                        using (var hResult = Hwreq.GetResponse())
                        {
                            StreamReader ResponseReader = new StreamReader(hResult.GetResponseStream());
                            int i = 0;
                            // Reads at most two lines: the check passes while i is 0 and 1 and
                            // fails at 2. Lines are joined without a separator, so a reply split
                            // over two lines becomes one string and anything after the second line
                            // is ignored.
                            while (ResponseReader.Peek() > -1 && i++ < 2)
                            {
                                responseStream += ResponseReader.ReadLine();
                            }

                            ResponseReader.Close();
                            hResult.Close();

                            // The joined text is parsed into the int status tested below. A parse
                            // failure throws and is reported through the catch in the same way as
                            // a network failure.
                            intlReturnValue = Torrira.Business.DataContracts.XmlHelper.Deserialize<int>(responseStream);
                        }

                        // Abort runs after the response is disposed and releases whatever
                        // connection resources the request still holds.
                        Hwreq.Abort();
                    }

                }
                catch (Exception e)
                {
                    // The log masks the exchange string, and the rethrown exception keeps the
                    // original as its InnerException.
                    LogManager.GetLogger("Torrira.InformationCenter").ErrorException(string.Format("Error while loging into VRP. URL: {0}WebServices/LoginAuthentication.aspx?vxApp={1}  Error Message : {2}", _baseUrl, "***", e.Message), e);
                    throw new Exception("Error while loging into VRP", e);
                }
                finally
                {
                    Hwreq = null;
                }

                // Status 0 is the only success value. Status 30 is handled in the else branch, and
                // every other value is treated as bad credentials.
                if (intlReturnValue == 0)
                {
                    // For both directory and linked users, the user id is looked up by name and
                    // context before the branch below.
                    SessionInformation.UserId = DataManager.UserData.GetUserId(_userName, _contextName);
                    // No portal record means a directory-only user. Access is granted only if the
                    // user holds at least one of the view-application, import-user or add-portal
                    // feature permissions in the context.
                    if (portalUser == null || portalUser.Rows.Count == 0)
                    {
                        bool canViewApplication = SecurityManager.Instance.HasFeaturePermission(Features.ViewApplication.ToString(), _contextName, _userName);
                        bool canImportUser = SecurityManager.Instance.HasFeaturePermission(Features.ImportUser.ToString(), _contextName, _userName);
                        bool canAddPortal = SecurityManager.Instance.HasFeaturePermission(Features.AddPortal.ToString(), _contextName, _userName);
                        if (!canViewApplication && !canImportUser && !canAddPortal)
                        {
                            throw new Exception("ErrorMessage_AccessNotAuthorized");
                        }
                        // Portal user id 0 marks the session as a non-portal user.
                        // GetSessionUserFullName and GetSessionUserEmail branch on this value
                        // being above zero.
                        SessionInformation.SetKeyValue("VICPortalUserId", 0);
                        DataTable userInfo = DataManager.UserData.GetUserInfo(SessionInformation.UserId);
                        // Time zone and language come from the user record. A missing row
                        // therefore stops the login even though the web service already accepted
                        // it.
                        if (userInfo.Rows.Count == 0)
                        {
                            LogManager.GetLogger("Torrira.InformationCenter").ErrorException(string.Format("Could not fetch database info for user {0}, context {1}", _userName, _contextName), new Exception(string.Format("Could not fetch database info for user {0}, context {1}", _userName, _contextName)));
                            throw new Exception(string.Format("Could not fetch database info for user {0}, context {1}", _userName, _contextName));
                        }

                        SessionInformation.SetKeyValue("TorriraTimeZone", userInfo.Rows[0]["TimeZone"].ToString());
                        SessionInformation.Language = userInfo.Rows[0]["LanguageId"].ToString();
                    }
                    else
                    {
                        // Linked users take id, time zone and language from their portal record,
                        // which reads the Language column rather than LanguageId.
                        SessionInformation.SetKeyValue("VICPortalUserId", (int)portalUser.Rows[0]["Id"]);
                        SessionInformation.SetKeyValue("TorriraTimeZone", portalUser.Rows[0]["TimeZone"].ToString());
                        SessionInformation.Language = portalUser.Rows[0]["Language"].ToString();
                    }
                }
                else
                {
                    //30 is returned when password expired and user must be redirected in ChangePassword page within At4Survey
                    if (intlReturnValue == 30)
                    {
                        // Format address to be redirected including returnurl
                        string returnUrl = BuildVICUrl() + _contextName;                        
                        // Reached only for status 30. The returned URL from BuildVICUrl ends with
                        // the context query value read from the session, which this call has not
                        // set yet, and _contextName is appended after it.
                        string changePasswordUrl = GetChangePasswordUrl();
                        changePasswordUrl = changePasswordUrl + "?username=" + _userName + "&context=" + _contextName + "&returnurl=" + returnUrl;
                        // With endResponse false, Redirect does not end the request. The following
                        // return makes Login exit before the session user, password, session id
                        // and context values are written.
                        HttpContext.Current.Response.Redirect(changePasswordUrl, false);
                        return;
                    }

                    // Covers every status other than 0 and 30, including -1 when no request was
                    // sent.
                    throw new Exception("ErrorMessage_InvalidCredentials");
                }
            }
            else
            {
                //Portal user

                //check if user account is active in Torrira database
                if (!(bool)portalUser.Rows[0]["Active"])
                {
                    // Checked before the password, so an inactive account is refused as not
                    // authorized even when the password given is wrong.
                    throw new Exception("ErrorMessage_AccessNotAuthorized");
                }

                // Local portal users are checked against the database first, and the web-service
                // call below runs only after this succeeds.
                if (!DataManager.SecurityData.AuthenticatePortalUser(_userName, _password, _contextName))
                {
                    throw new Exception("ErrorMessage_InvalidCredentials");
                }
                
                string criptoKey = ((IConfiguration)ConfigManager.ApplicationConfig).GetString("CriptoKey", "");
                string criptoVector = ((IConfiguration)ConfigManager.ApplicationConfig).GetString("CriptoVector", "");

                // The portal-user exchange string carries no credentials, only the fixed encrypted
                // literal.
                string vxA4SExchangeString = BuildPortalUserExchangeAuthenticationString(criptoKey, criptoVector);

                HttpWebRequest Hwreq = WebRequest.Create(_baseUrl + String.Format("WebServices/LoginAuthentication.aspx?vxApp={0}", vxA4SExchangeString)) as HttpWebRequest;
                if (Hwreq != null)
                {
                    Hwreq.KeepAlive = false;
                    Hwreq.Timeout = CST_REPORTINGWEB_REQUESTTIMEOUT;
                    Hwreq.Proxy = null;
                    Hwreq.ServicePoint.ConnectionLeaseTimeout = CST_REPORTINGWEB_REQUESTTIMEOUT;
                    Hwreq.ServicePoint.MaxIdleTime = CST_REPORTINGWEB_REQUESTTIMEOUT;
                }
                string responseStream = String.Empty;

                try
                {
                    if (Hwreq != null)
                    {
                        using (var hResult = Hwreq.GetResponse())
                        {
                            StreamReader ResponseReader = new StreamReader(hResult.GetResponseStream());
                            int i = 0;
                            while (ResponseReader.Peek() > -1 && i++ < 2)
                            {
                                responseStream += ResponseReader.ReadLine();
                            }

                            ResponseReader.Close();
                            hResult.Close();

                            // Only a parse failure affects the outcome here: it throws, is logged
                            // through the catch, and fails the login.
                            Torrira.Business.DataContracts.XmlHelper.Deserialize<int>(responseStream);
                        }

                        Hwreq.Abort();
                    }

                }
                catch (Exception e)
                {
                    LogManager.GetLogger("Torrira.InformationCenter").ErrorException(string.Format("Error while loging into VRP. URL: {0}WebServices/LoginAuthentication.aspx?vxApp={1}  Error Message : {2}", _baseUrl, "***", e.Message), e);
                    throw new Exception("Error while loging into VRP", e);
                }
                finally
                {
                    Hwreq = null;
                }
                // Portal-only users have no directory user id, so UserId is set to 0 and the
                // portal record supplies id, time zone and language.
                SessionInformation.UserId = 0;                
                SessionInformation.SetKeyValue("VICPortalUserId", (int)portalUser.Rows[0]["Id"]);
                SessionInformation.SetKeyValue("TorriraTimeZone", portalUser.Rows[0]["TimeZone"].ToString());
                SessionInformation.Language = portalUser.Rows[0]["Language"].ToString();
            }

            // Reached by directory, linked and portal users alike, but not after the
            // password-expired redirect.
            SessionInformation.UserName = _userName;
            SessionInformation.UserPassword = _password;
            // With no password, the directory session guid becomes the stored session id.
            // Otherwise the caller's session id is kept.
            if (string.IsNullOrEmpty(_password))
            {
                SessionInformation.SetKeyValue("SessionId", _directoryServerSessionGuid);
            }
            else
            {
                SessionInformation.SetKeyValue("SessionId", _sessionId);
            }
           
            // ToLower makes the comparison ignore case, so System or SYSTEM also matches. A system
            // login is stored against the first non-system context and flagged as a system user,
            // so later context-based lookups use that context.
            if (_contextName.ToLower() != "system")
            {
                SessionInformation.SetKeyValue("TorriraContext", _contextName);
            }
            else
            {
                SessionInformation.SetKeyValue("TorriraContext", DataManager.SecurityData.GetFirstNonSystemContextName());
                SessionInformation.SetKeyValue("TorriraIsSystemUser", true);
            }
            // Must come after the context name is stored, because the id is looked up from that
            // session value.
            SessionInformation.SetKeyValue("TorriraContextId", DataManager.SecurityData.GetSystemContextId(((string)SessionInformation.GetKeyValue("TorriraContext", "")), true));
        }

        public static DataTable GetUserPortals(int _portalUserId, string _language)
        {
            return DataManager.PortalData.GetUserPortals(_portalUserId, _language);
        }

        /// <summary>
        /// Picks the portal flagged IsUserDefaultPortal, otherwise the first row, otherwise 0.
        /// Example: rows Id 4 (flag 0) and Id 7 (flag 1) give 7; with neither flagged the result is
        /// 4; a null or empty table gives 0. Among several flagged rows, the first in table order
        /// wins.
        /// </summary>
        public static int GetUserActivePortalId(int _portalUserId, string _language)
        {
            DataTable dt = GetUserPortals(_portalUserId, _language);
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow[] drs = dt.Select("IsUserDefaultPortal=1");
                if (drs.Length >= 1)
                {
                    // The cast requires Id to be a non-null int column, or it throws
                    // InvalidCastException.
                    return (int)drs[0]["Id"];
                }
                else
                {
                    return (int)dt.Rows[0]["Id"];
                }
            }
            return 0;
        }

        /// <summary>
        /// Looks up the portal in the session language and returns its first row, or null when the
        /// table is null or empty.
        /// </summary>
        public static DataRow GetPortal(int _id)
        {
            DataTable dataTable = DataManager.PortalData.GetPortal(_id,SessionInformation.Language);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                return dataTable.Rows[0];
            }
            return null;
        }

        public static int GetPortalUserCount(int _contextId)
        {
            return DataManager.PortalUserData.GetUserCount(_contextId);
        }

        /// <summary>
        /// Filter, sort order and the start and end indexes are passed through unchanged. How the
        /// bounds are applied is decided by the data layer.
        /// </summary>
        public static DataTable GetPortalUsersForGrid(int _contextId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            return DataManager.PortalUserData.GetUsersForGrid(_contextId, _filter, _sortOrder, _startIndex, _endIndex);
        }

        public static int GetPortalUserCountForGrid(int _contextId, string _filter)
        {
            return DataManager.PortalUserData.GetUserCountForGrid(_contextId, _filter);
        }

        /// <summary>
        /// Returns the first row of the portal user, or null when there is none. Linked users
        /// (CC3UserId above zero) come back as stored. For other users, a non-empty Password value
        /// is replaced in the returned row by its decrypted form, so callers receive plaintext in
        /// that column.
        /// </summary>
        public static DataRow GetPortalUser(int _userId)
        {
            DataTable dataTable = DataManager.PortalUserData.GetUser(_userId);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                if (dataTable.Rows[0]["CC3UserId"] != DBNull.Value && (int)dataTable.Rows[0]["CC3UserId"] > 0)
                {
                    return dataTable.Rows[0];
                }

                // DBNull.ToString yields String.Empty, so a null password skips decryption instead
                // of passing DBNull to Decrypt.
                if (dataTable.Rows[0]["Password"].ToString().Length > 0)
                {
                    dataTable.Rows[0]["Password"] = Encrypter.Decrypt(dataTable.Rows[0]["Password"] as string, null, null);
                }

                return dataTable.Rows[0];
            }
            return null;
        }

        public static DataTable GetPortalUserRights(int _userId)
        {
            return DataManager.PortalUserData.GetPortalUserRights(_userId);
        }

        public static void DeletePortalUser(int _userId)
        {
            DataManager.PortalUserData.DeleteUser(_userId);
        }

        /// <summary>
        /// The password is stored only in Encrypter's encrypted form. GetPortalUser and
        /// SendInvitationEmail reverse it with Encrypter.Decrypt using the same null arguments.
        /// </summary>
        public static int CreatePortalUser(int _contextId, string _userName, string _password, string _firstName, string _middleName, string _lastName, string _email, string _language, int _timeZone, int _companyId)
        {
            string password = Encrypter.Encrypt(_password, null, null);
            return DataManager.PortalUserData.CreateUser(_contextId, _userName, password, _firstName, _middleName, _lastName, _email, _language, _timeZone, _companyId);
        }

        /// <summary>
        /// Callers pass a plaintext password, which is encrypted here before the update.
        /// _expectedModifiedDate goes to the data layer together with the new values.
        /// </summary>
        public static void UpdatePortalUser(int _userId, string _userName, string _password, string _firstName, string _middleName, string _lastName, string _email, string _language, int _timeZone, int _companyId, int _defaultPortalId, PortalUserData.Status _status, DateTime _expectedModifiedDate)
        {
            string password = Encrypter.Encrypt(_password, null, null);
            DataManager.PortalUserData.UpdateUser(_userId, _userName, password, _firstName, _middleName, _lastName, _email, _language, _timeZone, _companyId, _defaultPortalId, _status, _expectedModifiedDate);
        }

        /// <summary>
        /// Same encryption rule as UpdatePortalUser, for the smaller set of profile fields. User
        /// name, company and status are not among the arguments, so this call cannot change them.
        /// </summary>
        public static void UpdatePortalUserProfile(int _userId, string _password, string _firstName, string _middleName, string _lastName, string _email, string _language, int _timeZone, int _defaultPortalId, DateTime _expectedModifiedDate)
        {
            string password = Encrypter.Encrypt(_password, null, null);
            DataManager.PortalUserData.UpdateUserProfile(_userId, password, _firstName, _middleName, _lastName, _email, _language, _timeZone, _defaultPortalId, _expectedModifiedDate);
        }

        /// <summary>
        /// Key and value are passed unchanged. Which keys are accepted is decided by the data
        /// layer.
        /// </summary>
        public static DataTable SearchPortalUsers(int _contextId, string _key, string _value)
        {
            return DataManager.PortalUserData.SearchUsers(_contextId, _key, _value);
        }

        public static DataTable GetGroupsForUser(int _contextId, int _userId)
        {
            return DataManager.PortalUserData.GetGroupsForPortalUser(_contextId, _userId);
        }

        public static DataTable GetPortalsForUser(int _contextId, int _userId)
        {
            return DataManager.PortalUserData.GetPortalsForPortalUser(_contextId, _userId);
        }

        public static DataTable GetPortalsForUserGroup(int _contextId, int _portalUserGroupId)
        {
            return DataManager.PortalUserGroupData.GetPortalsForPortalUserGroup(_contextId, _portalUserGroupId);
        }

        /// <summary>
        /// Group ids arrive as one string and are not parsed here. The same holds for the portal id
        /// strings in the two save methods below.
        /// </summary>
        public static void SaveGroupsForUser(int _userId, string _userGroupIds)
        {
            DataManager.PortalUserData.SaveGroupsForPortalUser(_userId, _userGroupIds);
        }

        public static void SavePortalsForUser(int _userId, string _portalIds)
        {
            DataManager.PortalUserData.SavePortalsForPortalUser(_userId, _portalIds);
        }

        public static void SavePortalsForUserGroup(int _portalUserGroupId, string _portalIds)
        {
            DataManager.PortalUserGroupData.SavePortalsForPortalUserGroup(_portalUserGroupId, _portalIds);
        }

        public static void SavePortalUserRights(int _userId, List<Torrira.Data.ReportingData.ReportTypes> _userRights)
        {
            DataManager.PortalUserData.SavePortalUserRights(_userId, _userRights);
        }

        /// <summary>
        /// Sets CC3UserId to 0. Login and GetPortalUser then treat the account as a local portal
        /// user, because both test for a value above zero.
        /// </summary>
        public static void ClearCC3UserIdFromPortalUser(int _userId)
        {
            DataManager.PortalUserData.UpdateUserCC3UserId(_userId, 0);
        }

        /// <summary>
        /// First row of the group, or null when the table is null or empty.
        /// </summary>
        public static DataRow GetUserGroup(int _userGroupId)
        {
            DataTable dataTable = DataManager.PortalUserGroupData.GetPortaUserGroup(_userGroupId);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                return dataTable.Rows[0];
            }
            return null;
        }

        public static DataTable GetUserGroups(int _contextId, string _filter)
        {
            return DataManager.PortalUserGroupData.GetPortaUserGroups(_contextId, _filter);
        }

        /// <summary>
        /// Calls GetPortaUserGroupsForGrid, a separate data method from the one behind
        /// GetPortalUserGroupsForGrid below.
        /// </summary>
        public static DataTable GetUserGroupsForGrid(int _contextId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            return DataManager.PortalUserGroupData.GetPortaUserGroupsForGrid(_contextId, _filter, _sortOrder, _startIndex, _endIndex);
        }

        public static DataTable GetPortalUserGroupsForGrid(int _contextId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            return DataManager.PortalUserGroupData.GetPortalUserGroupsForGrid(_contextId, _filter, _sortOrder, _startIndex, _endIndex);
        }

        public static int GetPortalUserGroupCountForGrid(int _contextId, string _filter)
        {
            return DataManager.PortalUserGroupData.GetPortalUserGroupCountForGrid(_contextId, _filter);
        }

        /// <summary>
        /// Returns the same count as GetPortalUserGroupCountForGrid above, since both call the same
        /// data method.
        /// </summary>
        public static int GetUserGroupCountForGrid(int _contextId, string _filter)
        {
            return DataManager.PortalUserGroupData.GetPortalUserGroupCountForGrid(_contextId, _filter);
        }

        public static DataTable GetUsersInPortalUserGroup(int _portalUserGroupId)
        {
            return DataManager.PortalUserGroupData.GetUsersInGroup(_portalUserGroupId);
        }

        public static int CreatePortalUserGroup(int _contextId, string _name, string _description)
        {
            return DataManager.PortalUserGroupData.CreatePortalUserGroup(_contextId, _name, _description);
        }

        public static void UpdatePortalUserGroup(int _groupId, string _name, string _description, DateTime _expectedModifiedDate)
        {
            DataManager.PortalUserGroupData.UpdatePortalUserGroup(_groupId, _name, _description, _expectedModifiedDate);
        }

        public static void DeletePortalUserGroup(int _groupId)
        {
            DataManager.PortalUserGroupData.DeletePortalUserGroup(_groupId);
        }

        public static void AddUserToGroup(int _portalUserId, int _portalUserGroupId)
        {
            DataManager.PortalUserGroupData.AddUserToGroup(_portalUserId, _portalUserGroupId);
        }

        public static void RemoveUserFromGroup(int _portalUserId, int _portalUserGroupId)
        {
            DataManager.PortalUserGroupData.RemoveUserFromGroup(_portalUserId, _portalUserGroupId);
        }

        /// <summary>
        /// The company methods forward to CompnorvoRix with their arguments unchanged.
        /// </summary>
        public static DataTable GetCompanies(int _contextId)
        {
            return DataManager.CompnorvoRix.GetCompanies(_contextId);
        }

        public static DataTable GetCompaniesForGrid(int _contextId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            return DataManager.CompnorvoRix.GetCompaniesForGrid(_contextId, _filter, _sortOrder, _startIndex, _endIndex);
        }

        public static int GetCompanyCountForGrid(int _contextId, string _filter)
        {
            return DataManager.CompnorvoRix.GetCompanyCountForGrid(_contextId, _filter);
        }

        /// <summary>
        /// First company row, or null when the table is null or empty.
        /// </summary>
        public static DataRow GetCompany(int _id)
        {
            DataTable dataTable = DataManager.CompnorvoRix.GetCompany(_id);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                return dataTable.Rows[0];
            }
            return null;
        }

        public static int CreateCompany(int _contextId, string _companyName, string _firstName, string _lastName, string _email, string _telephone)
        {
            return DataManager.CompnorvoRix.CreateCompany(_contextId, _companyName, _firstName, _lastName, _email, _telephone);
        }

        public static void UpdateCompany(int _companyId, string _companyName, string _firstName, string _lastName, string _email, string _telephone, DateTime _expectedModifiedDate)
        {
            DataManager.CompnorvoRix.UpdateCompany(_companyId, _companyName, _firstName, _lastName, _email, _telephone, _expectedModifiedDate);
        }

        public static void DeleteCompany(int _id)
        {
            DataManager.CompnorvoRix.DeleteCompany(_id);
        }

        /// <summary>
        /// Merges two sources into one list without duplicates: projects assigned directly in the
        /// portal, then project databases found in the assigned project folders. Ids keep the order
        /// of their first appearance. Example: direct projects 5 and 9 plus folder databases 9 and
        /// 12 give [5, 9, 12].
        /// </summary>
        public static List<int> GetUserAssignedProjectIdsInPortal(int _portalUserId, int _portalId)
        {
            List<int> defaultAssignedProjectIds = new List<int>();

            // Projects from report folders
            DataTable dtAssignedProjectsInPortal = DataManager.PortalData.GetUserAssignedProjectsInPortal(_portalUserId, _portalId);
            foreach (DataRow dr in dtAssignedProjectsInPortal.Rows)
            {
                int projectId = (int)dr["ProjectId"];
                // List.Contains scans the list, so the duplicate check costs grow with the square
                // of the row count.
                if (!defaultAssignedProjectIds.Contains(projectId))
                {
                    defaultAssignedProjectIds.Add(projectId);
                }
            }

            // Projects from project folders and sub-folders
            List<int> assignedProjectFolderIds = new List<int>();
            // Folder ids are deduplicated before the folder query, in the same way as the project
            // ids above.
            DataTable dtAssignedProjectFoldersInPortal = DataManager.PortalData.GetUserAssignedProjectFoldersInPortal(_portalUserId, _portalId);
            foreach (DataRow dr in dtAssignedProjectFoldersInPortal.Rows)
            {
                int assignedFolterFolderId = (int)dr["ProjectFolderId"];
                if (!assignedProjectFolderIds.Contains(assignedFolterFolderId))
                {
                    assignedProjectFolderIds.Add(assignedFolterFolderId);
                }
            }

            // This query reads the shared project data manager rather than the portal data manager
            // used above, and returns database rows whose Id column holds project ids.
            DataTable dtDatabasesInConfiguredProjectFolders = Torrira.Data.DataManager.ProjectData.GetProjectDatabaseIdsInFolders(assignedProjectFolderIds);
            foreach (DataRow dr in dtDatabasesInConfiguredProjectFolders.Rows)
            {
                int projectId = (int)dr["Id"];
                if (!defaultAssignedProjectIds.Contains(projectId))
                {
                    defaultAssignedProjectIds.Add(projectId);
                }
            }

            return defaultAssignedProjectIds;
        }

        public static DataTable GetPortals(int _contextId, string _filter)
        {
            return DataManager.PortalData.GetPortals(_contextId, _filter);
        }

        public static DataTable GetPortalsForGrid(int _contextId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            return DataManager.PortalData.GetPortalsForGrid(_contextId, _filter, _sortOrder, _startIndex, _endIndex);
        }

        public static int GetPortalCountForGrid(int _contextId, string _filter)
        {
            return DataManager.PortalData.GetPortalCountForGrid(_contextId, _filter);
        }

        /// <summary>
        /// All theme values are passed on regardless of _useDefaultTheme, unlike UpdatePortal,
        /// which applies them only when the default theme is off.
        /// </summary>
        public static int CreatePortal(int _contextId, string _name, string _descrition, bool _useDefaultTheme, string _headerLogoImageUrl, string _headerLogoAlign, string _headerBackgroundColor, string _headerLogoBackgroundImageUrl, string _footerHtml, string _footerTextColor, string _footerLinkColor, string _footerBackgroundColor, string _headerBackgroundRepeat, string _footerTextAlignment)
        {
            return DataManager.PortalData.CreatePortal(_contextId, _name, _descrition, _useDefaultTheme, _headerLogoImageUrl, _headerLogoAlign, _headerBackgroundColor, _headerLogoBackgroundImageUrl, _footerHtml, _footerTextColor, _footerLinkColor, _footerBackgroundColor,  _headerBackgroundRepeat, _footerTextAlignment);
        }

        /// <summary>
        /// Saves the main portal fields first, then the theme only when the default theme is off.
        /// With the default theme on, this method leaves the stored theme values untouched. Both
        /// calls receive the same _expectedModifiedDate, and _status goes only to the first.
        /// </summary>
        public static void UpdatePortal(int _id, string _name, string _descrition, bool _useDefaultTheme, PortalUserData.Status _status, string _headerLogoImageUrl, string _headerLogoAlign, string _headerBackgroundColor, string _headerLogoBackgroundImageUrl, string _footerHtml, string _footerTextColor, string _footerLinkColor, string _footerBackgroundColor, string _headerBackgroundRepeat, string _footerTextAlignment, DateTime _expectedModifiedDate)
        {
            DataManager.PortalData.UpdatePortal(_id, _name, _descrition, _useDefaultTheme, _status, _expectedModifiedDate);
            if (!_useDefaultTheme)
            {
                DataManager.PortalData.UpdatePortalTheme(_id, _headerLogoImageUrl, _headerLogoAlign, _headerBackgroundColor, _headerLogoBackgroundImageUrl, _footerHtml, _footerTextColor, _footerLinkColor, _footerBackgroundColor, _expectedModifiedDate,  _headerBackgroundRepeat, _footerTextAlignment);
            }
        }

        public static void DeletePortal(int _id)
        {
            DataManager.PortalData.DeletePortal(_id);
        }

        public static void AddUserToPortal(int _portalUserId, int _portalId)
        {
            DataManager.PortalData.AddUserToPortal(_portalUserId, _portalId);
        }

        public static void RemoveUserFromPortal(int _portalUserId, int _portalId)
        {
            DataManager.PortalData.RemoveUserFromPortal(_portalUserId, _portalId);
        }

        public static void RemoveUserGroupFromPortal(int _portalUserGroupId, int _portalId)
        {
            DataManager.PortalData.RemoveUserGroupFromPortal(_portalUserGroupId, _portalId);
        }

        public static DataTable GetUsersInPortal(int _portalId)
        {
            return DataManager.PortalData.GetUsersInPortal(_portalId);
        }

        public static DataTable GetUserGroupsInPortal(int _portalId)
        {
            return DataManager.PortalData.GetUserGroupsInPortal(_portalId);
        }

        public static DataTable GetUsersInPortalForGrid(int _portalId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            return DataManager.PortalData.GetUsersInPortalForGrid(_portalId, _filter, _sortOrder, _startIndex, _endIndex);
        }

        public static DataTable GetUserGroupsInPortalForGrid(int _portalId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            return DataManager.PortalData.GetUserGroupsInPortalForGrid(_portalId, _filter, _sortOrder, _startIndex, _endIndex);
        }

        public static int GetUsersInPortalCountForGrid(int _portalId, string _filter)
        {
            return DataManager.PortalData.GetUsersInPortalCountForGrid(_portalId, _filter);
        }

        public static int GetUserGroupsInPortalCountForGrid(int _portalId, string _filter)
        {
            return DataManager.PortalData.GetUserGroupsInPortalCountForGrid(_portalId, _filter);
        }

        /// <summary>
        /// Image content is passed as raw bytes. The returned id comes from the data layer.
        /// </summary>
        public static int CreateImage(byte[] _content, int _contextId)
        {
            return DataManager.ImageData.CreateImage(_content, _contextId);
        }

        public static void UpdateImage(int _id, byte[] _content)
        {
            DataManager.ImageData.UpdateImage(_id, _content);
        }

        public static void DeleteImage(int _id)
        {
            DataManager.ImageData.DeleteImage(_id);
        }

        public static DataTable GetPortalUserReportsForGrid(int _portalUserId, int _portalId, string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            return DataManager.PortalData.GetPortalUserReportsForGrid(_portalUserId, _portalId, _filter, _sortOrder, _startIndex, _endIndex);
        }

        public static int GetPortalUserReportCountForGrid(int _portalUserId, int _portalId, string _filter)
        {
            return DataManager.PortalData.GetPortalUserReportCountForGrid(_portalUserId, _portalId, _filter);
        }

        public static DataTable GetReportsInPortalForUser(int _portalUserId, int _portalId)
        {
            return DataManager.PortalData.GetReportsInPortalForUser(_portalUserId, _portalId);
        }

        public static DataTable GetReportsInPortalForUserGroup(int _portalUserGroupId, int _portalId)
        {
            return DataManager.PortalData.GetReportsInPortalForUserGroup(_portalUserGroupId, _portalId);
        }

        public static DataTable GetReportFoldersInPortalForUser(int _portalUserId, int _portalId)
        {
            return DataManager.PortalData.GetReportFoldersInPortalForUser(_portalUserId, _portalId);
        }

        public static DataTable GetReportFoldersInPortalForUserGroup(int _portalUserGroupId, int _portalId)
        {
            return DataManager.PortalData.GetReportFoldersInPortalForUserGroup(_portalUserGroupId, _portalId);
        }

        public static void AddReportToPortalUser(int _reportId, int _portalUserId, int _portalId)
        {
            DataManager.PortalData.AddReportToPortalUser(_reportId, _portalUserId, _portalId);
        }

        public static void AddReportToPortalUserGroup(int _reportId, int _portalUserGroupId, int _portalId)
        {
            DataManager.PortalData.AddReportToPortalUserGroup(_reportId, _portalUserGroupId, _portalId);
        }

        public static void AddReportFolderToPortalUser(int _reportFolderId, int _portalUserId, int _portalId)
        {
            DataManager.PortalData.AddReportFolderToPortalUser(_reportFolderId, _portalUserId, _portalId);
        }

        public static void AddReportFolderToPortalUserGroup(int _reportFolderId, int _portalUserGroupId, int _portalId)
        {
            DataManager.PortalData.AddReportFolderToPortalUserGroup(_reportFolderId, _portalUserGroupId, _portalId);
        }

        public static void RemoveReportFromPortalUser(int _reportId, int _portalUserId, int _portalId)
        {
            DataManager.PortalData.RemoveReportFromPortalUser(_reportId, _portalUserId, _portalId);
        }

        public static void RemoveReportFromPortalUserGroup(int _reportId, int _portalUserGroupId, int _portalId)
        {
            DataManager.PortalData.RemoveReportFromPortalUserGroup(_reportId, _portalUserGroupId, _portalId);
        }

        public static void RemoveReportFolderFromPortalUser(int _reportFolderId, int _portalUserId, int _portalId)
        {
            DataManager.PortalData.RemoveReportFolderFromPortalUser(_reportFolderId, _portalUserId, _portalId);
        }

        public static void RemoveReportFolderFromPortalUserGroup(int _reportId, int _portalUserGroupId, int _portalId)
        {
            DataManager.PortalData.RemoveReportFolderFromPortalUserGroup(_reportId, _portalUserGroupId, _portalId);
        }

        /// <summary>
        /// Pairs with GetReportListForTree, which takes the same session id.
        /// </summary>
        public static void CreateReportListForTree(string _sessionId, DataTable _reportList)
        {
            DataManager.PortalData.CreateReportListForTree(_sessionId, _reportList);
        }

        public static DataTable GetReportListForTree(string _sessionId)
        {
            return DataManager.PortalData.GetReportListForTree(_sessionId);
        }

        public static void DeletePortalUserPrivateReport(int _externalId)
        {
            DataManager.ReportingData.DeletePortalUserPrivateReport(_externalId);
        }

        public static DataTable GetTimeZones()
        {
            return Torrira.Data.DataManager.GlobalizationData.GetTimeZones();
        }
        #region Projects

        public static DataTable GetProjectsInPortalForUser(int _portalUserId, int _portalId)
        {
            return DataManager.PortalData.GetProjectsInPortalForUser(_portalUserId, _portalId);
        }
        public static DataTable GetProjectsInPortalForUserGroup(int _portalUserGroupId, int _portalId)
        {
            return DataManager.PortalData.GetProjectsInPortalForUserGroup(_portalUserGroupId, _portalId);
        }

        public static DataTable GetProjectFoldersInPortalForUser(int _portalUserId, int _portalId)
        {
            return DataManager.PortalData.GetProjectFoldersInPortalForUser(_portalUserId, _portalId);
        }
        public static DataTable GetProjectFoldersInPortalForUserGroup(int _portalUserGroupId, int _portalId)
        {
            return DataManager.PortalData.GetProjectFoldersInPortalForUserGroup(_portalUserGroupId, _portalId);
        }

        public static void AddProjectToPortalUser(int _projectId, int _portalUserId, int _portalId)
        {
            DataManager.PortalData.AddProjectToPortalUser(_projectId, _portalUserId, _portalId);
        }
        public static void AddProjectToPortalUserGroup(int _projectId, int _portalUserGroupId, int _portalId)
        {
            DataManager.PortalData.AddProjectToPortalUserGroup(_projectId, _portalUserGroupId, _portalId);
        }

        public static void AddProjectFolderToPortalUser(int _projectFolderId, int _portalUserId, int _portalId)
        {
            DataManager.PortalData.AddProjectFolderToPortalUser(_projectFolderId, _portalUserId, _portalId);
        }
        public static void AddProjectFolderToPortalUserGroup(int _projectFolderId, int _portalUserGroupId, int _portalId)
        {
            DataManager.PortalData.AddProjectFolderToPortalUserGroup(_projectFolderId, _portalUserGroupId, _portalId);
        }

        public static void RemoveProjectFromPortalUser(int _projectId, int _portalUserId, int _portalId)
        {
            DataManager.PortalData.RemoveProjectFromPortalUser(_projectId, _portalUserId, _portalId);
        }
        public static void RemoveProjectFromPortalUserGroup(int _projectId, int _portalUserGroupId, int _portalId)
        {
            DataManager.PortalData.RemoveProjectFromPortalUserGroup(_projectId, _portalUserGroupId, _portalId);
        }

        public static void RemoveProjectFolderFromPortalUser(int _projectFolderId, int _portalUserId, int _portalId)
        {
            DataManager.PortalData.RemoveProjectFolderFromPortalUser(_projectFolderId, _portalUserId, _portalId);
        }
        public static void RemoveProjectFolderFromPortalUserGroup(int _projectFolderId, int _portalUserGroupId, int _portalId)
        {
            DataManager.PortalData.RemoveProjectFolderFromPortalUserGroup(_projectFolderId, _portalUserGroupId, _portalId);
        }

        /// <summary>
        /// Pairs with GetProjectListForTree, which takes the same session id.
        /// </summary>
        public static void CreateProjectListForTree(string _sessionId, DataTable _projectList)
        {
            DataManager.PortalData.CreateProjectListForTree(_sessionId, _projectList);
        }

        public static DataTable GetProjectListForTree(string _sessionId)
        {
            return DataManager.PortalData.GetProjectListForTree(_sessionId);
        }
        #endregion

        #region Email Related functions
        /// <summary>
        /// Joins first and last name with a space. The names come from the portal record when the
        /// session's portal user id is above zero, and otherwise from the user record by UserId.
        /// The result is empty when no row is found.
        /// </summary>
        private static string GetSessionUserFullName()
        {
            string sessionUserFullName = "";
            // The unboxing cast requires the stored value to be an int. Login stores either 0 or
            // an int id.
            if ((int)SessionInformation.GetKeyValue("VICPortalUserId", 0) > 0)
            {
                DataTable portalUser = DataManager.PortalUserData.GetUser(SessionInformation.UserName, ((string)SessionInformation.GetKeyValue("TorriraContext", "")));
                if (portalUser != null && portalUser.Rows.Count > 0)
                {
                    sessionUserFullName = portalUser.Rows[0]["FirstName"].ToString() + " " + portalUser.Rows[0]["LastName"].ToString();
                }
            }
            else
            {
                DataTable userRow = DataManager.UserData.GetUserInfo(SessionInformation.UserId);
                if (userRow != null && userRow.Rows.Count > 0)
                {
                    sessionUserFullName = userRow.Rows[0]["FirstName"].ToString() + " " + userRow.Rows[0]["LastName"].ToString();
                }
            }
            return sessionUserFullName;
        }

        /// <summary>
        /// Picks the sender address for invitations using the same branch as the full name, but
        /// reads the Email or EmailAddress column. An empty result is logged as a warning and then
        /// throws ErrorMessage_NoUserEmailAddressConfigured.
        /// </summary>
        private static string GetSessionUserEmail()
        {
            string emailFrom = "";
            if ((int)SessionInformation.GetKeyValue("VICPortalUserId", 0) > 0)
            {
                DataTable portalUser = DataManager.PortalUserData.GetUser(SessionInformation.UserName, ((string)SessionInformation.GetKeyValue("TorriraContext", "")));
                if (portalUser != null && portalUser.Rows.Count > 0)
                {
                    emailFrom = portalUser.Rows[0]["Email"].ToString();
                }
            }
            else
            {
                DataTable userRow = DataManager.UserData.GetUserInfo(SessionInformation.UserId);
                if (userRow != null && userRow.Rows.Count > 0)
                {
                    emailFrom = userRow.Rows[0]["EmailAddress"].ToString();
                }
            }

            if (string.IsNullOrEmpty(emailFrom))
            {
                LogManager.GetLogger("Torrira.InformationCenter").Warn("No email configured for user id {0}", SessionInformation.UserId);
                throw new Exception("ErrorMessage_NoUserEmailAddressConfigured");
            }
            return emailFrom;
        }

        /// <summary>
        /// The SMTPServer setting is required. SMTPServerPort 0 or absent keeps SmtpClient's
        /// default port, and the client sends with the process's default credentials.
        /// </summary>
        private static SmtpClient GetSmtpClient()
        {
            string smtpServer = ((IConfiguration)ConfigManager.ApplicationConfig).GetString("SMTPServer", "");
            if (string.IsNullOrEmpty(smtpServer))
            {
                LogManager.GetLogger("Torrira.InformationCenter").Warn("No smtp Server configured for user id {0}", SessionInformation.UserId);
                throw new Exception("ErrorMessage_NoSMTPServer");
            }

            int smtpServerPort = ((IConfiguration)ConfigManager.ApplicationConfig).GetInt("SMTPServerPort", 0);

            SmtpClient smtpClient = new SmtpClient(smtpServer);
            smtpClient.UseDefaultCredentials = true;
            if (smtpServerPort != 0)
            {
                smtpClient.Port = smtpServerPort;
            }

            return smtpClient;
        }

        /// <summary>
        /// Collects the Id of every group member and sends through SendInvitationEmail. A null or
        /// empty group throws ErrorMessage_NoUserInGroup before any mail work.
        /// </summary>
        public static void SendInvitationEmailToUserGroup(int _portalUserGroupId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("SendInvitationEmailToUserGroup UserGroupId={0}", _portalUserGroupId);
            List<int> portalUserIds = new List<int>();
            DataTable usersInGroup = DataManager.PortalUserGroupData.GetUsersInGroup(_portalUserGroupId);
            if (usersInGroup != null && usersInGroup.Rows.Count > 0)
            {
                foreach (DataRow userInGroupRow in usersInGroup.Rows)
                {
                    int portalUserId = (int)userInGroupRow["Id"];
                    portalUserIds.Add(portalUserId);
                }
                SendInvitationEmail(portalUserIds);
            }
            else
            {
                throw new Exception("ErrorMessage_NoUserInGroup");
            }
        }

        /// <summary>
        /// Resolves the sender address, SMTP client and login URL before querying users, so a
        /// missing address or server fails before any mail goes out. Failures for individual
        /// recipients are collected and reported together after the loop. Any other failure stops
        /// the loop at that user, and messages already sent stay sent.
        /// </summary>
        public static void SendInvitationEmail(List<int> _portalUserIds)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("SendInvitationEmail");
            string fromEmailAddress = GetSessionUserEmail();
            SmtpClient sc = GetSmtpClient();
            string vicUrl = BuildVICUrl();
            List<string> failedUsers = new List<string>();

            // Users are read for the session's context id. A null table sends nothing and returns
            // without error.
            DataTable dt = DataManager.PortalUserData.GetPortalUsers(((int)SessionInformation.GetKeyValue("TorriraContextId", 0)), _portalUserIds);
            if (dt != null)
            {
                string sessionUserFullName = GetSessionUserFullName();

                //Send email to every user in user group
                foreach (DataRow row in dt.Rows)
                {
                    try
                    {
                        // DBNull CC3UserId counts as 0, meaning a local portal user.
                        int cc3UserId = row["CC3UserId"] != DBNull.Value ? (int)row["CC3UserId"] : 0;
                        string to = row["Email"].ToString();
                        string language = row["Language"].ToString();

                        // Subject and body are translated into each recipient's own language.
                        string body = Translate("##Message_EmailInvitationBody##", language);
                        string subject = Translate("##Message_EmailInvitationSubject##", language);
                        string encryptedPassword = "";
                        string password = "";

                        // Local users have their stored password decrypted with Encrypter. Linked
                        // users have the password from their user record passed through
                        // VxNetString.Util.Method_2.
                        if (cc3UserId == 0)
                        {
                            encryptedPassword = row["Password"].ToString();
                            if (!string.IsNullOrEmpty(encryptedPassword))
                            {
                                password = Encrypter.Decrypt(encryptedPassword, null, null);
                            }
                        }
                        else
                        {
                            DataTable cc3User = DataManager.UserData.GetUserInfo(cc3UserId);
                            if (cc3User.Rows.Count > 0)
                            {
                                encryptedPassword = cc3User.Rows[0]["Password"].ToString();
                                if (!string.IsNullOrEmpty(encryptedPassword))
                                {
                                    password = VxNetString.Util.Method_2(encryptedPassword, true);
                                }
                            }
                        }

                        // When no stored password was found, UpdateUserPassword writes an
                        // encrypted value for the user's Id, and the mail's password slot stays
                        // empty.
                        if (string.IsNullOrEmpty(encryptedPassword))
                        {
                            encryptedPassword = "";
                            DataManager.PortalUserData.UpdateUserPassword((int)row["Id"], Encrypter.Encrypt(encryptedPassword, null, null));
                        }

                        // Template slots are {0} first name, {1} login URL, {2} user name, {3}
                        // password and {4} sender's full name. A template with malformed
                        // placeholders makes string.Format throw, and the general catch turns that
                        // into ErrorMessage_FailedSendingEmail.
                        string messageBody = string.Format(body, row["FirstName"].ToString(), vicUrl, row["UserName"].ToString(), password, sessionUserFullName);

                        SendMail(fromEmailAddress, to, subject, messageBody, sc);
                    }
                    catch (SmtpFailedRecipientException smtpex)
                    {
                        // A refused recipient is recorded and skipped, and the loop moves on to
                        // the next user.
                        failedUsers.Add(row["UserName"].ToString());
                        LogManager.GetLogger("Torrira.InformationCenter").Warn("Failed sending invitation to {0} : {1}", row["UserName"].ToString(), smtpex.Message);
                        continue;
                    }
                    catch (SmtpException smtpex)
                    {
                        // Any other SMTP error stops the whole batch at this user.
                        LogManager.GetLogger("Torrira.InformationCenter").Warn("Failed sending invitation to {0}. StatusCode={1} : {2}", row["UserName"].ToString(), smtpex.StatusCode.ToString(), smtpex.Message);
                        throw new Exception("ErrorMessage_FailedSendingEmail");
                    }
                    catch (Exception ex)
                    {
                        LogManager.GetLogger("Torrira.InformationCenter").Warn("Failed sending invitation to {0} : {1}", row["UserName"].ToString(), ex.Message);
                        throw new Exception("ErrorMessage_FailedSendingEmail");
                    }
                }
                if (failedUsers.Count > 0)
                {
                    // The user names that failed are joined with a comma and a space after the
                    // fixed message key.
                    throw new Exception("ErrorMessage_FailedSendingEmailToSomeUsers:\n" + string.Join(", ", failedUsers.ToArray()));
                }

            }
        }

        /// <summary>
        /// Builds the login URL for the session's context. Scheme and host always come from the
        /// current request; only the application path comes from the VIC_BaseUrl setting, when that
        /// setting is present.
        /// </summary>
        public static string BuildVICUrl()
        {
            string baseUrl = ((IConfiguration)ConfigManager.ApplicationConfig).GetString("VIC_BaseUrl", "");
            string vicUrl = "";

            if (string.IsNullOrEmpty(baseUrl))
            {
                // Segments[1] is the first path segment with its trailing slash, so a request for
                // /app/page.aspx gives 'app/'. A request at the site root has no such segment, and
                // the index throws.
                vicUrl = string.Format("{0}://{1}/{2}", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Url.Authority, HttpContext.Current.Request.Url.Segments[1]);
            }
            else
            {
                // Takes everything after the slash that ends the authority: idx finds the first
                // slash of '//', and searching from idx + 2 skips the second one. Example: with
                // scheme http, authority server:81 and path /reports, idx is 5, idx2 is 16 and the
                // path becomes 'reports/'.
                int idx = baseUrl.IndexOf("/");
                int idx2 = baseUrl.IndexOf("/", idx + 2);
                string applicationPath = baseUrl.Substring(idx2 + 1);
                if (!applicationPath.EndsWith("/"))
                {
                    applicationPath += "/";
                }
                // The host comes from the request's Host header, so the host and port in the
                // setting are not used.
                vicUrl = string.Format("{0}://{1}/{2}", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Headers["host"], applicationPath);
            }
            if (!vicUrl.EndsWith("/"))
            {
                vicUrl += "/";
            }
            // The context name is read from the session at call time.
            vicUrl += string.Format("Login.aspx?context={0}", ((string)SessionInformation.GetKeyValue("TorriraContext", "")));

            return vicUrl;
        }

        /// <summary>
        /// Recipients that fail IsValidEmailAddress are refused with
        /// ErrorMessage_FailedSendingEmail before any SMTP call; the sender address is not checked
        /// here. Bodies are sent as HTML, so markup in the translated template is rendered.
        /// </summary>
        private static void SendMail(string _mailFrom, string _mailTo, string _mailSubject, string _mailBody, SmtpClient _client)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("SendMail mailFrom={0} mailTo={1}", _mailFrom, _mailTo);
            if (IsValidEmailAddress(_mailTo))
            {
                MailMessage email = new MailMessage(_mailFrom, _mailTo, _mailSubject, _mailBody);
                email.IsBodyHtml = true;
                _client.Send(email);
            }
            else
            {
                throw new Exception("ErrorMessage_FailedSendingEmail");
            }
        }

        /// <summary>
        /// The local part allows word characters, hyphens and dots. The domain is either dotted
        /// labels or a bracketed three-octet IPv4 prefix, followed by 2 to 4 letters or 1 to 3
        /// digits and an optional closing bracket. A top-level label of five or more letters fails,
        /// and so does a '+' in the local part.
        /// </summary>
        public static bool IsValidEmailAddress(string _emailAddress)
        {
            if (string.IsNullOrEmpty(_emailAddress))
            {
                return false;
            }
            return Regex.IsMatch(_emailAddress, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }
        #endregion

        /// <summary>
        /// The CC3 user methods scope themselves by the context name stored in the session rather
        /// than by an argument.
        /// </summary>
        public static DataTable GetCC3UsersForGrid(string _filter, string _sortOrder, int _startIndex, int _endIndex)
        {
            return DataManager.UserData.GetUsersForGrid(((string)SessionInformation.GetKeyValue("TorriraContext", "")), _filter, _sortOrder, _startIndex, _endIndex);
        }

        public static int GetCC3UserCountForGrid(string _filter)
        {
            return DataManager.UserData.GetUserCountForGrid(((string)SessionInformation.GetKeyValue("TorriraContext", "")), _filter);
        }

        /// <summary>
        /// Each selected user is imported as a portal user in the session's context id, linked
        /// through k_Id, and the returned portal user id is added to the group. Rows are handled
        /// one at a time, so a failure part way leaves the earlier rows imported and grouped.
        /// </summary>
        public static void ImportCC3UsersInPortalUserGroup(List<int> _cc3UserIds, int _portalUserGroupId)
        {
            DataTable userData = DataManager.UserData.GetUsers(((string)SessionInformation.GetKeyValue("TorriraContext", "")), _cc3UserIds);

            foreach (DataRow userdRow in userData.Rows)
            {
                // The TimeZone and k_Id casts require non-null int columns, or the import stops at
                // that row with InvalidCastException.
                int portalUserId = DataManager.PortalUserData.ImportCC3User(((int)SessionInformation.GetKeyValue("TorriraContextId", 0)), userdRow["UserName"].ToString(), userdRow["FirstName"].ToString(), userdRow["LastName"].ToString(), userdRow["EmailAddress"].ToString(), userdRow["LanguageId"].ToString(), (int)userdRow["TimeZone"], (int)userdRow["k_Id"]);
                DataManager.PortalUserGroupData.AddUserToGroup(portalUserId, _portalUserGroupId);
            }
        }

        /// <summary>
        /// Reads one configuration value from the environment database and returns it, or an empty
        /// string when no row matches. The query is fixed text with no parameters.
        /// </summary>
        private static string GetChangePasswordUrl()
        {
            string changePasswordUrl = "";
            string sqlCommand = "SELECT top 1 [ConfigValue] FROM [TorriraEnvironment].[dbo].[Install_Config] WHERE product = 'Torrira.SurveyPlatformDatabase' AND ConfigKey = 'A4S_ChangePasswordURL'";

            // Reuses the system connection string with only its catalog switched, so server and
            // credentials are the same as for the system database.
            SqlConnection oDBConn = Torrira.Data.DataManager.CreateNewConnection(new SqlConnectionStringBuilder(Torrira.Data.DataManager.TorriraSystemDBConnectionString) { InitialCatalog = "TorriraEnvironment" }.ConnectionString);
            oDBConn.Open();
            SqlCommand cmd = new SqlCommand(sqlCommand, oDBConn) { CommandType = CommandType.Text };

            // SingleRow lets the provider return at most one row, so the loop body runs at most
            // once. GetString throws if the stored value is DBNull.
            var reader = cmd.ExecuteReader(CommandBehavior.SingleRow);

            while (reader.Read())
            {
                changePasswordUrl = reader.GetString(0);
            }

            reader.Close();
            oDBConn.Close();

            return changePasswordUrl;
        }
    }
}
