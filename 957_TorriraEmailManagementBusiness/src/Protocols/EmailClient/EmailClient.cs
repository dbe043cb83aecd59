/*
 * Opens the TCP connection, optionally wrapped in SSL, and gives derived protocol clients a line
 * reader (outputStream) and an auto-flushing writer (inputStream) over it. Connect reads and
 * checks the server greeting through the abstract ReceiveResponse and IsResponseValid, so each
 * subclass defines what a valid greeting is. Certificate failures are recorded in hasError and
 * ErrorMessage, which HasError reports together. Disconnect closes reader, writer and socket and
 * nulls them, and IsConnected checks exactly those three fields.
 */
using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace Torrira.EmailManagement.Business.Protocols.EmailClient
{
    public abstract class EmailClient : ClientBase, IConnectToServer
    {
        protected TcpClient tcpClient;
        protected System.IO.StreamReader outputStream;
        protected System.IO.StreamWriter inputStream;

        protected bool hasError;
        public EmailClient(string serverAddress, int port, string user, string password, bool useSSL)
            : base(serverAddress, port, user, password, useSSL)
        {
        }

        /// <summary>
        /// Needs both the flag and a non-empty message, so setting hasError without ErrorMessage
        /// still reads as no error.
        /// </summary>
        public bool HasError
        {
            get
            {
                return hasError && !string.IsNullOrEmpty(ErrorMessage);
            }
        }

        public string ErrorMessage { get; protected set; }

        protected abstract bool IsResponseValid(string response);
        protected abstract string ReceiveResponse();

        public virtual bool IsConnected
        {
            get
            {
                return tcpClient != null && outputStream != null && inputStream != null;
            }
        }

        /// <summary>
        /// An existing connection is left alone and reported as true; for a new one the result is
        /// the greeting check, not the socket state.
        /// </summary>
        public virtual bool Connect()
        {
            try
            {
                if (!IsConnected)
                {
                    // Clears any half-built state, such as a socket left without streams, before
                    // opening a new one.
                    Disconnect();
                    tcpClient = new TcpClient(ServerAddress, ServerPort);
                    if (UseSSL)
                    {
                        SslStream sslStream = new SslStream(tcpClient.GetStream(), false, ValidateServerCertificate);
                        // A false result from ValidateServerCertificate makes this call throw, and
                        // Connect passes the exception on to the caller.
                        sslStream.AuthenticateAsClient(ServerAddress);
                        sslStream.ReadTimeout = CONNECTION_TIMEOUT;

                        outputStream = new System.IO.StreamReader(sslStream);
                        inputStream = new System.IO.StreamWriter(sslStream);
                        // AutoFlush sends each WriteLine at once, so a command reaches the server
                        // before the code waits for its response.
                        inputStream.AutoFlush = true;
                    }
                    else
                    {
                        var networkStream = tcpClient.GetStream();
                        networkStream.WriteTimeout = CONNECTION_TIMEOUT;
                        networkStream.ReadTimeout = CONNECTION_TIMEOUT;

                        outputStream = new System.IO.StreamReader(networkStream, System.Text.Encoding.Default, true);
                        inputStream = new System.IO.StreamWriter(networkStream);
                        inputStream.AutoFlush = true;
                    }

                    return IsResponseValid(ReceiveResponse());
                }
            }
            catch (Exception)
            {
                throw;
            }

            return IsConnected;
        }

        public bool ValidateServerCertificate(
              object sender,
              X509Certificate certificate,
              X509Chain chain,
              SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;

            hasError = true;
            ErrorMessage = string.Format("Certificate error: {0}", sslPolicyErrors);

            // Do not allow this client to communicate with unauthenticated servers.
            return false;
        }

        /// <summary>
        /// Calls the virtual Connect and Disconnect, so a subclass that logs in on Connect is
        /// tested with its login too; an already open connection is reported as working without a
        /// round trip.
        /// </summary>
        public override bool TestConnection()
        {
            if (IsConnected)
                return true;

            if (Connect())
            {
                Disconnect();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each resource is closed in its own try with errors ignored and its field nulled in
        /// finally, so a failure on one still releases the rest and a second call finds nothing to
        /// do.
        /// </summary>
        public virtual void Disconnect()
        {
            if (outputStream != null)
            {
                try
                {
                    outputStream.Close();
                    outputStream.Dispose();
                }
                catch { }
                finally
                {
                    outputStream = null;
                }
            }

            if (inputStream != null)
            {
                try
                {
                    inputStream.Dispose();
                    inputStream.Close();
                }
                catch { }
                finally
                {
                    inputStream = null;
                }
            }

            if (tcpClient != null)
            {
                try
                {
                    tcpClient.Close();
                }
                catch { }
                finally
                {
                    tcpClient = null;
                }
            }
        }
    }
}
