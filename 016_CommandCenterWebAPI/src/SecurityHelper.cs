/*
 * Answers authorization questions for API requests by combining two systems. Role rights live in
 * USM and are reached through RoleSecurity on the primary SQL server's system database. Object
 * rights live in the directory server and are reached through DirSrvSecurity. Most checks let
 * administrators through first. Reflection helpers mask properties that carry the marker attribute
 * from CommandCenter.API.Attributes. BuildExchangeAuthenticationString produces an encrypted,
 * encoded credential string. It uses either the stored password or a generated single sign-on
 * password, depending on the user's trust and the context's SAML setting.
 */
using Evsano.Framework.Security;
using DirectoryServer;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.UI;
using Torrira.CatiProxy;
using Torrira.Common.DataAccessLayer;
using DA_Framework = Torrira.Common.DataAccessLayer;
using Torrira.Common.DirSrvSecurity;
using Torrira.Common.Logging;
using Torrira.Service;
using Torrira.UnifiedSecurity.Client;

namespace CommandCenter.WebAPI
{
    public static class SecurityHelper
    {
        /// <summary>
        /// Passed to every RoleSecurity check and embedded in the authentication string.
        /// </summary>
        private const string productName = "Command Center";

        /// <summary>
        /// Route data wins over the query string. A value already of type T is returned as is.
        /// Otherwise Convert.ChangeType is tried, so the route value "42" with T = int yields 42. A
        /// blank paramName, or an InvalidCastException during conversion, yields default(T). Other
        /// conversion exceptions, such as FormatException, propagate.
        /// </summary>
        public static T GetValueFromRoute<T>(HttpActionContext actionContext, string paramName)
        {
            if (!string.IsNullOrWhiteSpace(paramName))
            {
                object value = null;
                if (actionContext.ControllerContext.RouteData.Values.ContainsKey(paramName))
                {
                    value = actionContext.ControllerContext.RouteData.Values[paramName];
                }
                else
                {
                    value = actionContext.Request.GetQueryString(paramName);
                }
                
                if (value is T)
                {
                    return (T)value;
                }

                try
                {
                    return (T)Convert.ChangeType(value, typeof(T));
                }
                catch (InvalidCastException)
                {
                }
            }
            
            return default(T);
        }
        
        /// <summary>
        /// Three things are all required: a non-empty USM hierarchy for the parent, the USM CREATE
        /// right on objectTypeName within it, and directory server permission to create objectType.
        /// Directory server administrators skip all three.
        /// </summary>
        public static bool CanCreateObject(AuthenticatedIdentity identity, int parentId, string objectTypeName, uint objectType)
        {
            if (identity.DirectoryServerClient.IsUserAdministrator)
            {
                return true;
            }

            var dirSrvSecurity = new DirSrvSecurity(identity.DirectoryServerClient);

            var parentUSMHierarchy = dirSrvSecurity.GetUSMHierarchy((uint)parentId);

            if (!string.IsNullOrWhiteSpace(parentUSMHierarchy))
            {
                using (var roleSecurity = new RoleSecurity(GetUSMConnectionString(identity)))
                {
                    if (roleSecurity.HasUserRightOnObject(identity.Context,
                            productName,
                            identity.Name,
                            "CREATE",
                            objectTypeName,
                            parentUSMHierarchy))
                    {
                        return dirSrvSecurity.CanCreateObjectType(objectType);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reflects on the static type T, not each item's runtime type. Each marked property is
        /// overwritten with "*****", so every such property must accept a string. If T declares the
        /// personal-information flag property, it is set to true on each item. Items are changed in
        /// place.
        /// </summary>
        public static void Obfuscate<T>(IEnumerable<T> obfuscatables)
        {
            var type = typeof(T);
            IEnumerable<System.Reflection.PropertyInfo> properties = type.GetProperties()
                .Where(property => property.GetCustomAttributes(typeof(CommandCenter.API.Attributes.Obfuscatable), false).FirstOrDefault() != null);
            var piHasPIO = type.GetProperty("IsPersonalInformationObfuscated");
            foreach (var obfuscatable in obfuscatables)
            {
                object item = obfuscatable;
                foreach (var property in properties)
                {
                    property.SetValue(item, "*****");
                }

                // set IsPersonalInformationObfuscated if found
                if (piHasPIO != null)
                {
                    piHasPIO.SetValue(item, true);
                }
            }
        }

        /// <summary>
        /// Returns the names of T's public properties that carry the marker attribute; this is the
        /// same set the masking method overwrites.
        /// </summary>
        public static List<string> GetPropertiesToObfuscate<T>()
        {
            List<string> props = new List<string>();
            var type = typeof(T);
            IEnumerable<System.Reflection.PropertyInfo> properties = type.GetProperties()
                .Where(property => property.GetCustomAttributes(typeof(CommandCenter.API.Attributes.Obfuscatable), false).FirstOrDefault() != null);
            var piHasPIO = type.GetProperty("IsPersonalInformationObfuscated");
            foreach (var property in properties)
            {
                props.Add(property.Name);
            }
            return props;
        }

        public static void ObfuscateSingle<T>(T obfuscatable)
        {
            Obfuscate(new[] { obfuscatable });
        }

        /// <summary>
        /// Grants access through IsAdministrator, which also covers USM administrators. Otherwise
        /// it asks RoleSecurity only for CREATE. There is no object-type check, and an empty
        /// hierarchy is passed on rather than denied.
        /// </summary>
        public static bool CanCreateUSMObject(AuthenticatedIdentity identity, int parentId, string objectTypeName)
        {
            if (IsAdministrator(identity))
            {
                return true;
            }

            var dirSrvSecurity = new DirSrvSecurity(identity.DirectoryServerClient);

            var parentUSMHierarchy = dirSrvSecurity.GetUSMHierarchy((uint)parentId);

            using (var roleSecurity = new RoleSecurity(GetUSMConnectionString(identity)))
            {
                return roleSecurity.HasUserRightOnObject(identity.Context,
                    productName,
                    identity.Name,
                    "CREATE",
                    objectTypeName,
                    parentUSMHierarchy);
            }
        }

        /// <summary>
        /// Directory server rights only: administrators pass, and others need permission to create
        /// objectType.
        /// </summary>
        public static bool CanCreateDirectoryServerObject(AuthenticatedIdentity identity, uint objectType)
        {
            if (identity.DirectoryServerClient.IsUserAdministrator)
            {
                return true;
            }

            var dirSrvSecurity = new DirSrvSecurity(identity.DirectoryServerClient);

            return dirSrvSecurity.CanCreateObjectType(objectType);
        }

        /// <summary>
        /// Returns an empty string when the directory server reports no primary SQL server.
        /// </summary>
        private static string GetUSMConnectionString(AuthenticatedIdentity identity)
        {
            var primaryServer = (VxSQLServer)identity.DirectoryServerClient.GetPrimarySqlServer();

            if (primaryServer == null)
            {
                return string.Empty;
            }

            return primaryServer.SqlServer.GetConnectionString(primaryServer.SystemDatabase, true);
        }

        /// <summary>
        /// Text that does not parse as uint, such as "" or "-1", leaves result at 0.
        /// </summary>
        public static uint GetUSMIdForDirectoryItem(AuthenticatedIdentity identity, uint id, uint pageKind)
        {
            var usmId = identity.DirectoryServerClient.GetStringItemPageField(id, pageKind, "USMId", "false");

            uint result = 0;

            UInt32.TryParse(usmId, out result);

            return result;
        }
       
        /// <summary>
        /// Only a boolean true SystemGroup value counts, so no row, DBNull or a non-boolean value
        /// gives false. Any failure is rethrown as a new exception carrying only the message text.
        /// The client is disposed either way.
        /// </summary>
        public static bool IsSystemUserGroup(AuthenticatedIdentity identity, uint userGroupId)
        {
            bool userIsSystemGroup = false;

            DA_Framework.VxDbClient dbClient = null;

            try
            {
                dbClient = new DA_Framework.VxDbClient(DA_Framework.VxDbType.Sql, GetUSMConnectionString(identity));
                if (dbClient == null)
                    throw new Exception("Connection to database not defined.");

                object scalar = dbClient.RetrieveScalar(
                    "SELECT SystemGroup FROM USM_UserGroup WHERE GroupId = @GroupId",
                    new[] { new DA_Framework.VxDbParameter(DA_Framework.VxDbType.Sql, "@GroupId", (int)userGroupId) });

                userIsSystemGroup = (scalar != null && scalar is bool) ? (bool)scalar : false;
            }
            catch (Exception ex)
            {
                throw new Exception("CanDeleteUserGroup exception : " + ex.Message);
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }

            return userIsSystemGroup;
        }

        /// <summary>
        /// Same lookup and error handling as IsSystemUserGroup, against USM_User.SystemUser.
        /// </summary>
        public static bool IsSystemUser(AuthenticatedIdentity identity, uint userId)
        {
            DA_Framework.VxDbClient dbClient = null;

            try
            {
                dbClient = new DA_Framework.VxDbClient(DA_Framework.VxDbType.Sql, GetUSMConnectionString(identity));
                if (dbClient == null)
                    throw new Exception("Connection to database not defined.");

                var scalar = dbClient.RetrieveScalar(
                    "SELECT SystemUser FROM USM_User WHERE UserId = @UserId",
                    new[] { new DA_Framework.VxDbParameter(DA_Framework.VxDbType.Sql, "@UserId", (int)userId) });

                return scalar != null && scalar is bool && (bool)scalar;
            }
            catch (Exception ex)
            {
                throw new Exception("CanDeleteUser exception : " + ex.Message);
            }
            finally
            {
                if (dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
        }

        /// <summary>
        /// A directory server super administrator or a USM administrator of the identity's context
        /// passes. When specificUserId is given, it replaces the identity's USM user id in the USM
        /// check only.
        /// </summary>
        public static bool IsAdministrator(AuthenticatedIdentity identity, int? specificUserId = null)
        {
            return identity.DirectoryServerClient.IsUserSuperAdministrator || Torrira.USM.Business.USMUser.IsUserAdministrator(identity.USMContextId, 1, specificUserId ?? identity.USMUserId);
        }

        /// <summary>
        /// The hierarchy is comma-separated, and its first element is used as the object type. For
        /// "A,B", the check is for permissionCode on type "A" within "A,B". A null hierarchy
        /// denies.
        /// </summary>
        public static bool HasUSMPermissionOnObject(AuthenticatedIdentity identity, int objectId, string permissionCode)
        {
            if (IsAdministrator(identity))
            {
                // admins are allowed everywhere
                return true;
            }

            var dsecurity = new DirSrvSecurity(identity.DirectoryServerClient);

            var usmHierarchy = dsecurity.GetUSMHierarchy((uint)objectId);

            if (usmHierarchy == null)
            {
                // not found
                return false;
            }

            var parts = usmHierarchy.Split(new[] { ',' });

            using (var roleSecurity = new RoleSecurity(GetUSMConnectionString(identity)))
            {
                return roleSecurity.HasUserRightOnObject(identity.Context, productName, identity.Name, permissionCode, parts[0], usmHierarchy);
            }
        }

        /// <summary>
        /// Asks the directory server alone, with no administrator shortcut here.
        /// </summary>
        public static bool HasDirectoryServerPermissionOnObject(AuthenticatedIdentity identity, int objectId, string permissionCode)
        {
            var dsecurity = new DirSrvSecurity(identity.DirectoryServerClient);

            return dsecurity.UserHasRightForObject((uint)objectId, permissionCode);
        }

        /// <summary>
        /// The directory server is asked only when the USM check passes. USM administrators are not
        /// exempted from the directory server check.
        /// </summary>
        public static bool HasPermissionOnObject(AuthenticatedIdentity identity, int objectId, string permissionCode)
        {
            return HasUSMPermissionOnObject(identity, objectId, permissionCode) &&
                   HasDirectoryServerPermissionOnObject(identity, objectId, permissionCode);
        }

        /// <summary>
        /// Features are rights on the CCW_FEATURES object. For context 12, the hierarchy passed is
        /// "CCW_FEATURES,,CONTEXT,12".
        /// </summary>
        public static bool HasPermissionOnFeature(AuthenticatedIdentity identity, string feature)
        {
            if (IsAdministrator(identity))
            {
                return true;
            }

            using (var roleSecurity = new RoleSecurity(GetUSMConnectionString(identity)))
            {
                return roleSecurity.HasUserRightOnObject(identity.Context,
                    productName,
                    identity.Name,
                    feature,
                    "CCW_FEATURES",
                    string.Format("CCW_FEATURES,,CONTEXT,{0}", identity.Context));
            }
        }

        /// <summary>
        /// HasPermissionOnFeature returns true for administrators, so they can always read PII.
        /// </summary>
        public static bool CanReadPII(AuthenticatedIdentity identity)
        {
            return HasPermissionOnFeature(identity, "CAN_READ_PII");
        }

        public static string BuildExchangeAuthenticationString(AuthenticatedIdentity identity)
        {
            VxUser iUser = (VxUser)identity.DirectoryServerClient.GetUser((uint)identity.DSUserId);
            return BuildExchangeAuthenticationString(identity, iUser);
        }

        /// <summary>
        /// The result is Base64 of TripleDES-encrypted text, then HTML-encoded, then URL-encoded. A
        /// receiver must undo these steps in reverse order. Key and IV are Base64 values from the
        /// CriptoKey and CriptoVector settings. Exceptions are rethrown after the streams are
        /// closed.
        /// </summary>
        public static string BuildExchangeAuthenticationString(AuthenticatedIdentity identity, VxUser iUser)
        {
            // Encrypt and URLEncode...
            string strRetVal = string.Empty;

            System.Security.Cryptography.TripleDESCryptoServiceProvider oTDES = null;
            byte[] abData = null;
            System.IO.MemoryStream oMemStream = null;
            System.Security.Cryptography.CryptoStream oCryptStream = null;

            string strEncryptedRetVal = string.Empty;

            try
            {
                string usernameClear = iUser.UserName;

                string passwordClear;

                // Trusted domain users and SAML-enabled contexts get a generated SSO password
                // instead of the stored one.
                if (IsTrusted(identity, iUser) || IsSamlEnabled(identity))
                {
                    passwordClear = GenerateSSOPassword(usernameClear);
                }
                else
                {
                    passwordClear = iUser.Password;
                }

                // Seven fields are joined by a separator character built from one byte, which is
                // placeholder {0}. In order, they are context, product name, user name,
                // upper-cased language, time zone, password and session guid.
                strRetVal = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}",
                    System.Text.Encoding.UTF8.GetString(new byte[] { 0x01 }),
                    identity.Context,
                    productName,
                    usernameClear,
                    iUser.Language.ToUpper(),
                    iUser.TimeZone,
                    passwordClear,
                    identity.DirectoryServerClient.GetSessionGuid());

                oTDES = new System.Security.Cryptography.TripleDESCryptoServiceProvider();

                oTDES.Key = Convert.FromBase64String(ConfigService.Instance.GetString("CriptoKey", ""));
                oTDES.IV = Convert.FromBase64String(ConfigService.Instance.GetString("CriptoVector", ""));

                // Encoding.Unicode yields UTF-16 bytes, so the plaintext must be decoded as
                // UTF-16.
                abData = System.Text.Encoding.Unicode.GetBytes(strRetVal);

                oMemStream = new System.IO.MemoryStream();
                oCryptStream = new System.Security.Cryptography.CryptoStream(oMemStream, oTDES.CreateEncryptor(oTDES.Key, oTDES.IV), System.Security.Cryptography.CryptoStreamMode.Write);

                oCryptStream.Write(abData, 0, abData.Length);
                // The padded last block is written only here, so the buffer must be read after
                // this call.
                oCryptStream.FlushFinalBlock();

                byte[] abRetVal = oMemStream.ToArray();

                oCryptStream.Close();
                oCryptStream = null;
                oMemStream.Close();
                oMemStream = null;

                // Base64 encode encryption results
                strEncryptedRetVal = Convert.ToBase64String(abRetVal);

                strEncryptedRetVal = HttpUtility.HtmlEncode(strEncryptedRetVal);
                strEncryptedRetVal = HttpUtility.UrlEncode(strEncryptedRetVal);
            }
            catch (Exception ex)
            {
                strEncryptedRetVal = null;
                throw ex;
            }
            finally
            {
                // Closes only the streams an exception left open; the success path already closed
                // and nulled them.
                if (oCryptStream != null) oCryptStream.Close();
                if (oMemStream != null) oMemStream.Close();
            }

            return strEncryptedRetVal;

        }

        /// <summary>
        /// Trust needs a non-zero Trusted flag plus a domain, taken from the user or from the
        /// context.
        /// </summary>
        public static bool IsTrusted(AuthenticatedIdentity identity, VxUser user)
        {
            bool trusted = user.Trusted != 0;

            string domain = GetDomain(identity, user);

            return trusted && !string.IsNullOrEmpty(domain);
        }

        /// <summary>
        /// Falls back to the context's LDAPdomainController setting. The result can still be null
        /// or empty when neither source has a value.
        /// </summary>
        public static string GetDomain(AuthenticatedIdentity identity, VxUser user)
        {
            string domain = user.LDAPdomain;

            if (string.IsNullOrEmpty(domain))
            {
                var props = identity.DirectoryServerClient.GetItemPageProperties((uint)identity.DSContextId, (uint)Torrira.Common.Enums.ItemPage.ContextSecurity);
                if (props != null)
                {
                    domain = props.GetStringValue("LDAPdomainController", string.Empty);
                }
            }

            return domain;
        }

        /// <summary>
        /// Enabled only when SAMLEnabled converts to the text "1"; a missing page or value means
        /// disabled.
        /// </summary>
        public static bool IsSamlEnabled(AuthenticatedIdentity identity)
        {
            string samlEnabled = "0";

            var props = identity.DirectoryServerClient.GetItemPageProperties((uint)identity.DSContextId, (uint)Torrira.Common.Enums.ItemPage.ContextSecurity);
            if (props != null)
            {
                samlEnabled = props.GetValue("SAMLEnabled", "0").ToString();
            }

            return samlEnabled == "1";
        }

        /// <summary>
        /// The random uint modulo 99999 falls in 0..99998, and D5 pads it to five digits. So 42
        /// becomes "00042", and user "bob" gets "00042bob24000": the digits, the name, then the
        /// digits reversed.
        /// </summary>
        public static string GenerateSSOPassword(string username)
        {
            byte[] randomBytes = new byte[4];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomBytes);
            }
            string random = (BitConverter.ToUInt32(randomBytes, 0) % 99999).ToString("D5");
            return $"{random}{username}{new string(random.Reverse().ToArray())}";
        }
    }
}
