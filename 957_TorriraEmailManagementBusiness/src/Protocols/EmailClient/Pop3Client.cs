using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business.Exceptions;
using Torrira.EmailManagement.Business.Protocols.Mime;

namespace Torrira.EmailManagement.Business.Protocols.EmailClient
{
    /// <summary>
    /// POP3 client that logs in with USER/PASS and reads, counts and deletes messages by their
    /// mailbox sequence number over the streams of the base EmailClient.
    /// </summary>
    public class Pop3Client : EmailClient, IReadEmails, IConnectToServer, IDeleteEmails
    {
        #region constants

        protected const string POP3_OK_RESPONSE = "+OK";
        protected const string POP3_ERR_RESPONSE = "-ERR";
        protected const string POP3_USER_COMMAND = "USER";
        protected const string POP3_PASS_COMMAND = "PASS";
        protected const string POP3_QUIT_COMMAND = "QUIT";
        protected const string POP3_DEL_COMMAND = "DELE";
        protected const string POP3_COMMAND_EOL = "\r\n";
        protected const string POP3_COMMAND_SPACE = " ";
        protected const string POP3_STAT_COMMAND = "STAT";
        protected const string POP3_RETR_COMMAND = "RETR";
        protected const string POP3_END_OF_MESSAGE = ".";

        #endregion constants

        public Pop3Client(string serverAddress, int port, string user, string password, bool useSSL) : base(serverAddress, port, user, password, useSSL) { }

        bool IsPop3Connected
        {
            get; set;
        }

        #region IConnectToServer Members

        /// <summary>
        /// Connected means both an open transport and a completed login; a failed USER or PASS
        /// leaves this false even though the socket is open.
        /// </summary>
        public override bool IsConnected => base.IsConnected && IsPop3Connected;

        public override bool Connect()
        {
            if (!IsConnected)
            {
                // Order matters and short-circuits: if the transport fails, nothing is sent, and
                // if USER gets -ERR, PASS is never sent.
                IsPop3Connected = base.Connect() && SendCommand(Pop3Client.POP3_USER_COMMAND + POP3_COMMAND_SPACE + User) && SendCommand(Pop3Client.POP3_PASS_COMMAND + POP3_COMMAND_SPACE + Password);
            }

            return IsConnected;
        }

        public override void Disconnect()
        {
            try
            {
                if (IsConnected)
                {
                    // QUIT is only sent after a successful login, and its failure is only logged,
                    // so the transport below is always closed.
                    SendCommand(POP3_QUIT_COMMAND);
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(ex.Message);
            }

            if (base.IsConnected)
                base.Disconnect();
        }
        #endregion

        /// <summary>
        /// Does nothing; Disconnect sends QUIT and closes the transport.
        /// </summary>
        public override void CloseConnection()
        {

        }
        #region Manage Email

        /// <summary>
        /// A STAT reply such as "+OK 2 320" splits into three parts, and the second gives 2
        /// messages. Any other shape, an -ERR reply or an exception gives 0.
        /// </summary>
        public int GetMessageCount()
        {
            int cnt = 0;

            try
            {
                string response = string.Empty;

                if (SendCommand(Pop3Client.POP3_STAT_COMMAND, out response))
                {
                    string separator = Pop3Client.POP3_COMMAND_SPACE;
                    string[] parts = response.Split(separator.ToCharArray());

                    if (parts.Length == 3)
                        cnt = int.Parse(parts[1]);
                }
            }
            catch (Exception) { cnt = 0; }

            return cnt;
        }

        protected bool SendCommand(string cmd)
        {
            string response;

            return SendCommand(cmd, out response);
        }

        /// <summary>
        /// Send the POP3 command 
        /// If an exception occurs, the error state is set and the exception is rethrown
        /// </summary>
        /// <param name="cmd">command to send</param>
        /// <param name="response">response line from the pop3 server</param>
        /// <returns>true if the command executed as expected</returns>
        protected bool SendCommand(string cmd, out string response)
        {
            response = null;

            // USER and PASS are let through while not connected because IsConnected only turns
            // true after both have succeeded.
            if (!cmd.StartsWith(Pop3Client.POP3_USER_COMMAND) && !cmd.StartsWith(Pop3Client.POP3_PASS_COMMAND) &&
                !IsConnected)
                return false;

            try
            {
                inputStream.WriteLine(cmd);
                response = ReceiveResponse();

                return IsResponseValid(response);
            }
            catch (Exception ex)
            {
                hasError = true;
                ErrorMessage = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// Reads a single response line from the pop3 server.
        /// </summary>
        /// <returns>response line</returns>
        protected override string ReceiveResponse()
        {
            return outputStream.ReadLine();
        }

        /// <summary>
        /// Checks if the command is executed as expected.
        /// The evaluation is based on the existence of constants in the response:
        ///     * POP3_OK_RESPONSE: command executed successfully
        ///     * POP3_ERR_RESPONSE: command failed
        /// </summary>
        /// <param name="response">response from the pop3 server</param>
        /// <returns>true if command executed as expected</returns>
        protected override bool IsResponseValid(string response)
        {
            // A reply that starts with neither +OK nor -ERR throws, which SendCommand records in
            // hasError/ErrorMessage and rethrows.
            if (response.StartsWith(POP3_OK_RESPONSE))
            {
                return true;
            }
            else if (response.StartsWith(POP3_ERR_RESPONSE))
            {
                return false;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Reads line by line until the predicate holds for the line just read; that terminating
        /// line is kept in the result.
        /// </summary>
        protected virtual IEnumerable<string> ReceiveResponses(Func<string, bool> stopReveiving)
        {
            List<string> responses = new List<string>();

            try
            {
                string response;
                do
                {
                    response = outputStream.ReadLine();
                    responses.Add(response);
                }
                while (!stopReveiving(responses.Last()));
            }
            catch (Exception ex)
            {
                hasError = true;
                ErrorMessage = ex.Message;
                throw;
            }

            return responses;
        }

        /// <summary>
        /// Lazy: the count is taken once when enumeration starts, POP3 numbers run from 1 to count,
        /// and an entry is null when its retrieval failed.
        /// </summary>
        public IEnumerable<MimeMessage> GetMessages()
        {
            int cnt = GetMessageCount();

            foreach (int messageId in Enumerable.Range(1, cnt))
                yield return GetMessage(messageId);
        }

        /// <summary>
        /// Retrieves the message with messageId from the server and parses it into a MimeMessage
        /// </summary>
        /// <param name="messageId"></param>
        /// <returns></returns>
        public MimeMessage GetMessage(int messageId)
        {
            try
            {
                List<string> response = null;

                if (SendCommand(Pop3Client.POP3_RETR_COMMAND + POP3_COMMAND_SPACE + messageId.ToString()))
                {
                    // A multi-line RETR reply ends with a line holding a single dot.
                    var allresponses = ReceiveResponses(line => string.Equals(line, Pop3Client.POP3_END_OF_MESSAGE));

                    // most servers add a precursing line for some time email was received or question (see rfc 1939 page 5 / point 5)
                    // in both cases (extra line => index 1)
                    // in some parsing of the obsolete header group Received is required. In case if the server does not add this
                    // information the first line belongs already to the header
                    bool addFirstLineProcessed = true;
                    response = new List<string>();
                    foreach (string r in allresponses)
                    {
                        bool addLine = true;

                        // Header unfolding only runs until the first empty line. A line starting
                        // with a tab or space is joined to the previous one with one space, e.g.
                        // "Subject: a" and "\tb" become "Subject: a b".
                        if (addFirstLineProcessed)
                        {
                            // empty lines means that we are finished with the pop stuff and going over to the message info
                            if (r.Length == 0)
                                addFirstLineProcessed = false;
                            else
                            {
                                // check if the line belongs to the previous one => extra continued line
                                if ('\t' == r[0] || ' ' == r[0])
                                {
                                    addLine = false;
                                    response[response.Count - 1] = response.Last() + POP3_COMMAND_SPACE + r.Substring(1);
                                }
                            }
                        }

                        if (addLine)
                        {
                            response.Add(r);
                        }
                    }
                }

                if (response != null && response.Count() > 0)
                {
                    // Drops the terminating dot line before parsing.
                    int offset = string.Equals(Pop3Client.POP3_END_OF_MESSAGE, response.Last()) ? 1 : 0;

                    MimeMessageParser mailParser = new MimeMessageParser(response.Take(response.Count - offset));
                    var mimeMessage = mailParser.GetMimeMessage();

                    // append the messageid
                    mimeMessage.MailClientId = messageId.ToString();

                    return mimeMessage;
                }
            }
            catch (Exception ex)
            {

                // Failures are logged and recorded rather than thrown; this and an -ERR reply to
                // RETR both yield null.
                LogException(ex, "\n\nException in Pop3Client::GetMessage:\n\n");
                hasError = true;
                ErrorMessage = ex.Message;
            }

            return null;
        }

        /// <summary>
        /// The id is the POP3 message number, as stored in MailClientId. Under POP3 the server
        /// removes marked messages only once QUIT is sent.
        /// </summary>
        public bool DeleteMessage(string messageId)
        {
            return SendCommand(Pop3Client.POP3_DEL_COMMAND + POP3_COMMAND_SPACE + messageId);
        }

        #endregion  manage email
    }
}
