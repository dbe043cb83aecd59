using System;
using System.Linq;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.Model.EvsanoDatabase;
using Torrira.Util;

namespace Evsano.Data.Facades
{
    /// <summary>
    /// Portal sign-in against the system logins (UserLogins), whose passwords are stored as
    /// Encrypter.Encrypt gives them. The context names the client; with an empty context a login
    /// with no client (a system administrator) signs in, or else the user's first client outside
    /// the command center. Logins tied to the command center are also signed in there, which hands
    /// back the command center token.
    /// </summary>
    public partial class SystemFacade
    {
        #region Authentication

        /// <summary>
        /// SAML and single sign-on (ssoLoginDto) sign-ins were already authenticated by their
        /// provider, so only the login's state is checked; other sign-ins must give its password.
        /// </summary>
        public virtual UserLoginDTO AuthenticateUser(string userName, string password, string context, bool samlAuthentication, SSOLoginDTO ssoLoginDto, bool mfaAuthenticated)
        {
            var db = DataContext.Config.GetEvsanoEntities();
            UserLogin login;
            if (ssoLoginDto != null)
            {
                login = db.UserLogins.FirstOrDefault(x => x.Id == ssoLoginDto.UserId && x.ClientId == ssoLoginDto.ClientId);
            }
            else
            {
                string name = (userName ?? string.Empty).Trim();
                int? clientId = null;
                if (!string.IsNullOrEmpty(context) || !db.UserLogins.Any(x => x.UserName == name && x.ClientId == null))
                {
                    clientId = GetClientId(context, name);
                    if (clientId == null)
                    {
                        throw new InvalidLoginException(userName);
                    }
                }
                login = db.UserLogins.FirstOrDefault(x => x.UserName == name && x.ClientId == clientId);
            }

            if (login == null || !login.Active)
            {
                throw new InvalidLoginException(userName);
            }
            if (login.Locked)
            {
                throw new LockedOutException(login.UserName, context, 0, null);
            }
            bool providerAuthenticated = samlAuthentication || ssoLoginDto != null;
            if (!providerAuthenticated && (login.Password == null || Encrypter.Decrypt(login.Password) != password))
            {
                throw new InvalidLoginException(userName);
            }
            if (login.MustChangePassword && !providerAuthenticated)
            {
                throw new PasswordExpiredException(login.UserName, context);
            }

            Client client = login.ClientId.HasValue ? GetClient(login.ClientId.Value) : null;
            var loginInfo = new UserLoginDTO
            {
                Id = login.Id,
                UserName = login.UserName,
                Email = login.Email,
                FirstName = login.FirstName,
                LastName = login.LastName,
                ClientId = login.ClientId,
                ClientName = client?.Name,
                APIToken = login.APIToken,
                CommandCenterId = login.CommandCenterUserId,
                CommandCenterContextId = client?.CommandCenterContextId,
                IsSystemAdministrator = !login.ClientId.HasValue,
                TimeZoneName = login.TimeZoneName,
                Language = login.Language
            };

            if (login.CommandCenterUserId.HasValue)
            {
                // The command center checks the password again (a SAML sign-in gives the SSO
                // password GenerateSSOPassword makes) and hands back the session token.
                var commandCenterUser = MultiModeContext.System.Authenticate(login.UserName, ssoLoginDto != null ? Encrypter.Decrypt(login.Password) : password, string.IsNullOrEmpty(context) ? client?.Name : context);
                if (commandCenterUser == null)
                {
                    throw new InvalidLoginException(userName);
                }
                loginInfo.CommandCenterToken = commandCenterUser.Token;
                loginInfo.CommandCenterContext = commandCenterUser.Context;
                loginInfo.CommandCenterContextId = commandCenterUser.ContextId;
            }
            return loginInfo;
        }

        /// <summary>
        /// The password a SAML sign-in hands on: the user name between five random digits and
        /// their reverse, the form the command center accepts for trusted and SAML contexts.
        /// </summary>
        public string GenerateSSOPassword(string userName)
        {
            byte[] randomBytes = new byte[4];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomBytes);
            }
            string random = (BitConverter.ToUInt32(randomBytes, 0) % 99999).ToString("D5");
            return random + userName + new string(random.Reverse().ToArray());
        }

        /// <summary>
        /// A system administrator is a login with no client.
        /// </summary>
        public virtual bool IsUserSystemAdministrator(string userName)
        {
            string name = (userName ?? string.Empty).Trim();
            return DataContext.Config.GetEvsanoEntities().UserLogins.Any(x => x.UserName == name && x.ClientId == null);
        }

        #endregion
    }
}
