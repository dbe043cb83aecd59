using System;
using System.Globalization;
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

        private static string GetSystemTicket()
        {
            return string.Join(";", "", "", "", "", "", DateTime.UtcNow.AddDays(2).ToString(CultureInfo.InvariantCulture), "WebAPI", "0");
        }
    }
}
