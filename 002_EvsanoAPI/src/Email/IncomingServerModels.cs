/*
 * Holds one incoming mail server row: customer, inbox address, server address and port, protocol,
 * and the active and SSL flags.
 */
using Evsano.API.DTO;

namespace Evsano.API.Email
{
    public class IncomingMailDTO
    {
        public int Id { get; set; }

        [DataTableSearchable]
        public string Customer { get; set; }

        [DataTableSearchable]
        public string InboxEmail { get; set; }

        [DataTableSearchable]
        public string ServerAddress { get; set; }

        public int ServerPort { get; set; }

        /// <summary>
        /// Kept as a string; nothing here converts it to the Protocol enum below.
        /// </summary>
        public string Protocol { get; set; }

        public bool Active { get; set; }

        public bool UseSSL { get; set; }
    }
    public enum Protocol
    {
        IMAP,
        POP3
    }
}
