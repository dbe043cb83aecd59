/*
 * Extends the connection contract with deleting one message by its string id.
 */
using Torrira.EmailManagement.Business.Protocols.Mime;

namespace Torrira.EmailManagement.Business
{
    public interface IDeleteEmails : IConnectToServer
    {
        bool DeleteMessage(string id);
    }
}
