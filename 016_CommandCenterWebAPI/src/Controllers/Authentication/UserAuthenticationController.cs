/*
 * Handles password checks and changes for a directory server user, hidden from API documentation.
 * Put decrypts the supplied password, opens a directory server client for the given context and
 * user name, and, if a session user comes back, optionally saves a decrypted new password before
 * answering OK. Any failure is logged and answered as Unauthorized. UserAuthenticationController
 * holds only a private helper that decrypts a password and falls back to the raw value when
 * decryption throws.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Authentication;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Common.Logging;
using Torrira.Data;
using Torrira.DTS.Adaptor;
using Torrira.Service;
using Torrira.Task.BaseLib;
using Torrira.Configuration;
using VxUser = DirectoryServer.VxUser;

namespace CommandCenter.WebAPI.Controllers.Authentication
{
    [ApiExplorerSettings(IgnoreApi = true)]
	public class UserSessionAuthenticationController : BaseApiController
	{
        public HttpResponseMessage Put([FromUri]UserAuthentication userInfo)
        {
            try
            {
                VxUser user = (VxUser)DirectoryServerCache.Instance.CreateDirectoryServerClient(userInfo.Context, userInfo.Username, Encrypter.Decrypt(userInfo.Password)).GetSessionUser();
                if (user != null)
                {
                    // An empty or null new password turns the call into a credential check only:
                    // OK is returned without saving.
                    if (!string.IsNullOrEmpty(userInfo.NewPassword))
                    {
                        user.Password = Encrypter.Decrypt(userInfo.NewPassword);
                        user.Save();
                    }
                    return Request.CreateResponse(HttpStatusCode.OK);
                        
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError($"Web API - Error update user password: {userInfo.Username}, context: {userInfo.Context}", ex);
            }

            // Reached when the session user is null or any step throws, so a wrong password and a
            // server error both give Unauthorized.
            return Request.CreateResponse(HttpStatusCode.Unauthorized);
        }
    }

    public class UserAuthenticationController : BaseApiController
    {
        private string GetDecryptedPassword(string password)
        {
            string decryptedPassword = password;
            try
            {
                decryptedPassword = Encrypter.Decrypt(password);
            }
            catch
            {
                // The password provided is used as is.
            }
            return decryptedPassword;
        }
    }
}
