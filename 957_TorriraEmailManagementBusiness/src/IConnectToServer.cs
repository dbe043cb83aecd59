/*
 * Contract for connecting to, testing, checking and disconnecting from a server.
 */
using Torrira.EmailManagement.Business.Protocols.Mime;

namespace Torrira.EmailManagement.Business
{
    public interface IConnectToServer
    {
        bool IsConnected { get; }

        bool Connect();
        bool TestConnection();
        void Disconnect();
    }
}
