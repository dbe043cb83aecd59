using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Torrira.Util;

namespace Evsano.Framework.Security
{
    /// <summary>
    /// Tickets for the platform's own internal calls ("System" authorization): the eight
    /// ';'-separated fields a system ticket carries (context id, context, user id, user name,
    /// restore id, expiry, "WebAPI", session timeout), here with no context or user and an expiry
    /// two days ahead, encrypted with this platform's key or with the command center's.
    /// </summary>
    public class SecurityTicketEncrypter
    {
        private static SecurityTicketEncrypter instance;

        public static SecurityTicketEncrypter Instance
        {
            get { return instance ?? (instance = new SecurityTicketEncrypter()); }
        }

        public string GetSystemToken()
        {
            return Encrypter.Encrypt(GetSystemTicket());
        }

        public string GetSystemTokenForCommandCenter()
        {
            return Encrypter.EncryptForCommandCenter(GetSystemTicket());
        }

        /// <summary>
        /// A user's API access key: "clientId;userId encrypted with the client's key;API token;expiry",
        /// encrypted with this platform's key (the form the Word import sends to the Web API).
        /// </summary>
        public string EncryptClientTicket(AuthorizationTicket ticket)
        {
            string userId = Encrypter.Encrypt(ticket.UserId.ToString(), GetClientKey(ticket.ClientId), GetVector());
            string expiration = ticket.Expiration?.ToString(CultureInfo.InvariantCulture);
            return Encrypter.Encrypt(ticket.ClientId + ";" + userId + ";" + ticket.APIToken + ";" + expiration);
        }

        /// <summary>
        /// The ticket of an API access key written by EncryptClientTicket.
        /// </summary>
        public AuthorizationTicket DecryptClientTicket(string token)
        {
            string[] fields = Encrypter.Decrypt(token).Split(';');
            int clientId = int.Parse(fields[0]);
            int userId = int.Parse(Encrypter.Decrypt(fields[1], GetClientKey(clientId), GetVector()));
            DateTime? expiration = string.IsNullOrEmpty(fields[3]) ? (DateTime?)null
                : DateTime.Parse(fields[3], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            return new AuthorizationTicket(clientId, userId, string.IsNullOrEmpty(fields[2]) ? null : fields[2], expiration);
        }

        // The client's own key: the MD5 hash of its id.
        private static string GetClientKey(int clientId)
        {
            using (var md5 = MD5.Create())
            {
                return Convert.ToBase64String(md5.ComputeHash(Encoding.Unicode.GetBytes(clientId.ToString())));
            }
        }

        private static string GetVector()
        {
            return Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("CriptoVector", "");
        }

        private static string GetSystemTicket()
        {
            return string.Join(";", "", "", "", "", "", DateTime.UtcNow.AddDays(2).ToString(CultureInfo.InvariantCulture), "WebAPI", "0");
        }
    }
}
