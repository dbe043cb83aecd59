/*
 * Extends the connection contract with enumerating the server's messages as parsed MimeMessage
 * objects.
 */
using System.Collections.Generic;
using Torrira.EmailManagement.Business.Protocols.Mime;

namespace Torrira.EmailManagement.Business
{
    public interface IReadEmails : IConnectToServer
    {
        IEnumerable<MimeMessage> GetMessages();
    }
}
