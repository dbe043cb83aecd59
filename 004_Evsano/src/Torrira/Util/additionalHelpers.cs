/*
 * Tests mail server logins over a raw TCP connection, with or without SSL. ClientHelper opens the
 * socket, wraps it in a line reader and writer, and reads the server greeting through the virtual
 * IsConnected and CheckResponse methods. ImapHelper and Pop3Helper replace CheckResponse with
 * their protocol's reply parsing. Their TestConnection overrides run connect, login and logout in
 * order. Progress and errors are recorded in hasError, hasAuthenticationFailed,
 * LastCommandResponse and the accumulating serverAnswers text.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Web;
using System.Net.Sockets;
using System.IO;

namespace Torrira.Util
{
    /// <summary>
    /// Base class holding the connection settings and streams. Connect must run before SendCommand
    /// or GetResponse, because those use streams that only Connect creates and that Disconnect sets
    /// back to null.
    /// </summary>
    public class ClientHelper
    {
        protected int port;
        protected bool useSSL;
        protected bool hasError;
        protected bool hasAuthenticationFailed;
        protected TcpClient tcpClient;
        /// <summary>
        /// Named from the server's side: outputStream reads what the server sends, and inputStream
        /// writes the commands the server receives.
        /// </summary>
        protected StreamReader outputStream;
        protected StreamWriter inputStream;
        /// <summary>
        /// 2000 ms applies to reads on an SSL stream, and to both reads and writes on a plain
        /// network stream.
        /// </summary>
        protected const int CONNECTION_TIMEOUT = 2000; //ms
        public string LastCommandResponse { get; set; }

        protected string address=string.Empty;
        protected string user = string.Empty;
        protected string password=string.Empty;
        /// <summary>
        /// Within the shown code, text is only ever appended here, so one object collects the
        /// greeting and the replies to every command in order.
        /// </summary>
        protected string serverAnswers=string.Empty;
        public ClientHelper(string _address, int _port, string _user, string _password, bool _useSSL)
        {
            address = _address;
            port = _port;
            user = _user;
            password = _password;
            useSSL = _useSSL;
        }
        public ClientHelper(string _address, int _port)
            : this(_address, _port, "", "", false)
        {
        }
        public bool HasError
        {
            get { return hasError; }
        }
        public bool HasAuthenticationFailed
        {
            get { return hasAuthenticationFailed; }
        }
        /// <summary>
        /// Connects, reports whether the greeting was accepted, and always disconnects afterwards.
        /// Because the base CheckResponse returns false, this returns false unless a subclass
        /// overrides CheckResponse.
        /// </summary>
        public virtual bool TestConnection()
        {
            try
            {
                return Connect();
            }
            finally
            {
                Disconnect();
            }
        }
        /// <summary>
        /// Each member is set to null after it is closed, so calling this again, or before Connect,
        /// does nothing.
        /// </summary>
        public virtual void Disconnect()
        {
            if (outputStream != null)
            {
                outputStream.Close();
                outputStream.Dispose();
                outputStream = null;
            }
            if (inputStream != null)
            {
                inputStream.Dispose();
                inputStream.Close();
                inputStream = null;
            }
            if (tcpClient != null)
            {
                tcpClient.Close();
                tcpClient = null;
            }
        }
        /// <summary>
        /// Opens the TCP connection and streams and then reads the greeting. Returns false, with
        /// hasError set, if any step throws.
        /// </summary>
        protected bool Connect()
        {
            try
            {
                tcpClient = new TcpClient(address, port);
                if (useSSL)
                {
                    var sslstream = new SslStream(tcpClient.GetStream(), false, new RemoteCertificateValidationCallback(ValidateServerCertificate));
                    // The host name is checked against the server certificate, and
                    // ValidateServerCertificate decides whether to accept it. A rejected
                    // certificate makes this call throw, which the catch below handles.
                    sslstream.AuthenticateAsClient(address);
                    sslstream.ReadTimeout = CONNECTION_TIMEOUT;
                    outputStream = new StreamReader(sslstream);
                    inputStream = new StreamWriter(sslstream);
                    inputStream.AutoFlush = true;
                }
                else
                {
                    System.Net.Sockets.NetworkStream networkStream = tcpClient.GetStream();
                    networkStream.WriteTimeout = CONNECTION_TIMEOUT;
                    networkStream.ReadTimeout = CONNECTION_TIMEOUT;
                    // Reads with the system default code page, switching to another encoding if a
                    // byte order mark is found.
                    outputStream = new StreamReader(networkStream, System.Text.Encoding.Default, true);
                    inputStream = new StreamWriter(networkStream);
                    inputStream.AutoFlush = true;
                }
                // Connection success depends on the greeting that the overridden CheckResponse
                // reads, not only on the socket being open.
                return IsConnected();
            }
            catch (Exception er)
            {
                hasError = true;
                // After a certificate rejection this message replaces the certificate error in
                // LastCommandResponse, while serverAnswers keeps the certificate error.
                LastCommandResponse = string.Format("Cannot connect to server '{0}' using port {1}.\n{2}", address, port, er.Message);
                return false;
            }
        }
        protected virtual void SendCommand(string _cmd)
        {
            inputStream.WriteLine(_cmd);
        }
        protected virtual string GetResponse()
        {
            return outputStream.ReadLine();
        }
        protected virtual bool IsConnected()
        {
            return CheckResponse();
        }
        /// <summary>
        /// The base class treats no reply as successful; subclasses supply the protocol rules.
        /// </summary>
        protected virtual bool CheckResponse()
        {
            return false;
        }
        /// <summary>
        /// Logout replies are judged by the same rules as other replies unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual bool CheckExitResponse()
        {
            return CheckResponse();
        }
        /// <summary>
        /// Encodes as ASCII, so "user" becomes "dXNlcg==" and characters outside ASCII become "?".
        /// </summary>
        protected string EncodeToBase64(string _data)
        {
            return Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(_data.ToCharArray()));
        }
        /// <summary>
        /// Decodes as UTF-8 and passes a FormatException for invalid Base64 on to the caller.
        /// </summary>
        protected string DecodeFromBase64(string _encodedData)
        {
            try
            {
                byte[] encoded_bytes = Convert.FromBase64String(_encodedData);
                return System.Text.Encoding.UTF8.GetString(encoded_bytes);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Accepts only certificates with no policy errors. A rejection records the SslPolicyErrors
        /// flags in both LastCommandResponse and serverAnswers.
        /// </summary>
        public bool ValidateServerCertificate(object _sender, X509Certificate _certificate, X509Chain _chain, SslPolicyErrors _sslPolicyErrors)
        {
            if (_sslPolicyErrors == SslPolicyErrors.None)
                return true;
            hasError = true;
            LastCommandResponse = serverAnswers = string.Format("Certificate error: {0}", _sslPolicyErrors);
            return false;
        }
    }
    /// <summary>
    /// Tests an IMAP login with the fixed tag "torrira". CheckResponse reads reply lines until a
    /// tagged or untagged status line ends the reply.
    /// </summary>
    public class ImapHelper : ClientHelper
    {
        public ImapHelper(string _address, int _port, string _user, string _password, bool _useSSL)
            : base(_address, _port, _user, _password, _useSSL)
        {
            address = _address;
            port = _port;
            user = _user;
            password = _password;
            useSSL = _useSSL;
        }
        public ImapHelper(string _address, int _port)
            : this(_address, _port, "", "", false)
        {
        }
        /// <summary>
        /// Reads the greeting, sends LOGIN with quoted credentials, then sends LOGOUT. Only a
        /// failed LOGIN reply sets hasAuthenticationFailed. Exceptions are logged and reported as
        /// false.
        /// </summary>
        public override bool TestConnection()
        {
            try
            {
                if (!Connect() || HasError)
                    return false;
                SendCommand(string.Format("torrira LOGIN {0} {1}", QuoteString(user), QuoteString(password)));
                if (!CheckResponse())
                {
                    hasAuthenticationFailed = true;
                    return false;
                }
                SendCommand("torrira LOGOUT");
                if (!CheckExitResponse())
                    return false; // logout failed
                return true;
            }
            catch (Exception er)
            {
                LastCommandResponse = serverAnswers = er.Message;
                Torrira.Diagnostic.Logger.Error(er);
                return false;
            }
        }

        /// <summary>
        /// Builds an IMAP quoted string. CR and LF are removed so the command stays on one line.
        /// Backslashes are escaped before quotes so the added escape characters are not doubled.
        /// For example, a"b\c becomes "a\"b\\c", and null becomes "".
        /// </summary>
        private static string QuoteString(string value)
        {
            if (value == null)
                return "\"\"";
            var escaped = value.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
            return "\"" + escaped + "\"";
        }

        protected override bool IsConnected()
        {
            return CheckResponse();
        }
        /// <summary>
        /// Reads lines until one begins with "* OK", "torrira OK", "* BAD" or "torrira NO",
        /// appending each line to serverAnswers on its own line with any matched status prefix
        /// removed. Other lines, such as "* BYE" before a logout completion, are appended in full
        /// and reading continues. A read that throws, such as a timeout, ends the loop.
        /// </summary>
        protected override bool CheckResponse()
        {
            string response = string.Empty;
            bool ok = false;
            while (true)
            {
                try
                {
                    response = GetResponse();
                    LastCommandResponse = response;
                }
                catch
                {
                    break;
                }
                // Once a line begins with "* OK" or "torrira OK", ok stays true for the rest of
                // this call.
                if (!ok)
                    ok = (response.StartsWith("* OK") || response.StartsWith("torrira OK"));
                if (!string.IsNullOrEmpty(serverAnswers))
                    serverAnswers += "\n";
                // "* OK Ready" appends " Ready", keeping the space that follows the prefix.
                if (response.StartsWith("* OK"))
                {
                    serverAnswers += response.Substring(4);
                    break;
                }
                else if (response.StartsWith("torrira OK"))
                {
                    // Substring(8) leaves a leading space; "torrira " is nine characters.
                    serverAnswers += response.Substring(8);
                    break;
                }
                else if (response.StartsWith("* BAD"))
                {
                    // "* BAD" ends the reply with ok still false, unless an earlier line already
                    // set it.
                    serverAnswers += response.Substring(5);
                    break;
                }
                else if (response.StartsWith("torrira NO"))
                {
                    serverAnswers += response.Substring(8);
                    break;
                }
                // Untagged data lines do not end the reply.
                serverAnswers += response;
            }
            return ok;
        }
    }
    /// <summary>
    /// Tests a POP3 login by sending USER, PASS and QUIT, each judged by its "+OK" or "-ERR" reply.
    /// </summary>
    public class Pop3Helper : ClientHelper
    {
        public Pop3Helper(string _address, int _port, string _user, string _password, bool _useSSL)
            : base(_address, _port, _user, _password, _useSSL)
        {
            address = _address;
            port = _port;
            user = _user;
            password = _password;
            useSSL = _useSSL;
        }
        public Pop3Helper(string _address, int _port)
            : this(_address, _port, "", "", false)
        {
        }
        /// <summary>
        /// A failed USER or PASS reply sets hasAuthenticationFailed. A failed QUIT only returns
        /// false. Exceptions are logged and reported as false.
        /// </summary>
        public override bool TestConnection()
        {
            try
            {
                if (!Connect() || HasError)
                    return false;
                SendCommand("USER " + user);
                if (!CheckResponse())
                {
                    hasAuthenticationFailed = true;
                    return false;
                }
                SendCommand("PASS " + password);
                if (!CheckResponse())
                {
                    hasAuthenticationFailed = true;
                    return false;
                }
                SendCommand("QUIT");
                if (!CheckExitResponse())
                    return false; // logout failed
                return true;
            }
            catch (Exception er)
            {
                LastCommandResponse = serverAnswers = er.Message;
                Torrira.Diagnostic.Logger.Error(er);
                return false;
            }
        }

        protected override bool IsConnected()
        {
            return CheckResponse();
        }
        /// <summary>
        /// Reads at least one line and keeps reading while the socket reports more bytes waiting.
        /// The result comes from the last line read only.
        /// </summary>
        protected override bool CheckResponse()
        {
            string response = string.Empty;
            bool ok = false;
            do
            {
                response = GetResponse();
                LastCommandResponse = response;
                // "+OK Ready" appends " Ready". "-ERR Bad login" appends " Bad login" and leaves
                // ok false.
                ok = response.StartsWith("+OK");
                if (ok)
                    serverAnswers += response.Substring(3);
                else if (response.StartsWith("-ERR"))
                    serverAnswers += response.Substring(4);

            }
            while (tcpClient.Available > 0);
            return ok;
        }
    }
}
