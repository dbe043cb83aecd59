/*
 * Speaks IMAP over the EmailClient connection: Connect resets the command counter, reads the
 * greeting, logs in with quoted credentials and selects INBOX. Every later command is tagged VX
 * plus the counter, and ReceiveResponse reads lines until the tagged completion line, which
 * IsResponseValid checks. GetMessages takes the message count from the SELECT response and fetches
 * each message by sequence number through GetMessage, which extracts the raw text and hands it to
 * MimeMessageParser. CommandIndex, IsImapConnected and HasSelectedFolder are shared state read by
 * all of these methods.
 */
using Torrira.EmailManagement.Business.Protocols.Mime;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Torrira.EmailManagement.Business.Protocols.EmailClient
{
    public class ImapClient : EmailClient, IReadEmails, IConnectToServer, IDeleteEmails, IDisposable
    {
        protected const string INBOX_FOLDER_NAME = "INBOX";

        protected const string IMAP_MSG_FLAG_SEEN = @"\seen";
        protected const string IMAP_MSG_FLAG_ANSWERED = @"\answered";
        protected const string IMAP_MSG_FLAG_FLAGGED = @"\flagged";
        protected const string IMAP_MSG_FLAG_DRAFT = @"\draft";
        protected const string IMAP_MSG_FLAG_DELETED = @"\deleted";
        protected const ushort IMAP_MAX_MSG_FLAGS = 10;
        protected const string IMAP_OK_RESPONSE = "OK";
        protected const string IMAP_NO_RESPONSE = "NO";
        protected const string IMAP_BAD_RESPONSE = "BAD";
        protected const string IMAP_BAD_SERVER_RESPONSE = "* BAD";
        protected const string IMAP_OK_SERVER_RESPONSE = "* OK";
        protected const string IMAP_CONNECT_COMMAND = "CONNECT";
        protected const string IMAP_LOGIN_COMMAND = "LOGIN";
        protected const string IMAP_LOGOUT_COMMAND = "LOGOUT";
        protected const string IMAP_SELECT_COMMAND = "SELECT";
        protected const string IMAP_STORE_COMMAND = "STORE";
        protected const string IMAP_FETCH_COMMAND = "FETCH";
        protected const string IMAP_FLAGS_COMMAND = "FLAGS";
        protected const string IMAP_MSG_BODYTEXT_COMMAND = @"BODY[TEXT]";
        protected const string IMAP_MSG_BODY_COMMAND = @"BODY[]";
        protected const string IMAP_CLOSE_COMMAND = "CLOSE";
        protected const string IMAP_INBOX_MSGCOUNT_COMMAND = "STATUS INBOX (MESSAGES)";
        protected const string IMAP_INBOX_MSGCOUNT_KEY = " (MESSAGES ";

        private int CommandIndex { get; set; }
        /// <summary>
        /// Padded to at least three digits: 7 gives VX007, 1234 gives VX1234.
        /// </summary>
        private string CurrentCommandIdentifier { get { return string.Format("VX{0:000}", CommandIndex); } }

        private bool IsImapConnected { get; set; }
        private bool HasSelectedFolder { get; set; }

        public ImapClient(string _serverAddress, int port, string user, string password, bool useSSL)
            : base(_serverAddress, port, user, password, useSSL)
        {

        }

        public override bool Connect()
        {
            if (!IsImapConnected)
            {
                try
                {
                    // Zero makes ReceiveResponse and IsResponseValid treat the reply read inside
                    // base.Connect as the one-line greeting starting with "* OK".
                    CommandIndex = 0;
                    if (base.Connect())
                    {
                        string command = string.Format("{0} {1} {2}", IMAP_LOGIN_COMMAND, QuoteString(User), QuoteString(Password));
                        // LOGIN is sent while IsImapConnected is still false, passes SendCommand
                        // by its prefix and gets tag VX001; the return value reflects this login
                        // only, as the INBOX selection result is not checked.
                        IsImapConnected = SendCommand(command);
                        SelectMailboxFolder(INBOX_FOLDER_NAME);
                    }
                }
                catch (Exception ex)
                {
                    // The connection is torn down before the exception is rethrown, so no
                    // half-open socket remains.
                    LogException(ex, "\n\nException in ImapClient::Connect:\n\n");
                    Disconnect();
                    throw;
                }
            }

            return IsImapConnected;
        }

        /// <summary>
        /// Requires a successful login on top of open streams, so SendCommand refuses every command
        /// but LOGIN until login succeeds.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                return base.IsConnected && IsImapConnected;
            }
        }

        /// <summary>
        /// Builds an IMAP quoted string: CR and LF are removed since they would end the command
        /// line, then backslashes are doubled before quotes are escaped so the added backslashes
        /// are not doubled again; a"b\c becomes "a\"b\\c" and null becomes "".
        /// </summary>
        private static string QuoteString(string value)
        {
            if (value == null)
                return "\"\"";

            string cleaned = value.Replace("\r", string.Empty).Replace("\n", string.Empty);
            return "\"" + cleaned.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private void CloseCurrentFolder()
        {
            // CLOSE is sent only when a folder is selected, and the flag is cleared whatever the
            // server answers.
            if (HasSelectedFolder)
            {
                SendCommand(IMAP_CLOSE_COMMAND);
                HasSelectedFolder = false;
            }
        }

        public override void Disconnect()
        {
            if (IsImapConnected)
            {
                CloseCurrentFolder();

                // Sent before IsImapConnected is cleared, because SendCommand refuses non-LOGIN
                // commands once IsConnected turns false.
                SendCommand(IMAP_LOGOUT_COMMAND);
                IsImapConnected = false;
            }

            base.Disconnect();
        }

        public override void CloseConnection()
        {
        }

        private bool SelectMailboxFolder(string folderName)
        {
            string response;
            return SelectMailboxFolder(folderName, out response);
        }

        private bool SelectMailboxFolder(string folderName, out string response)
        {
            try
            {
                CloseCurrentFolder();

                // The name is uppercased, so "inbox" selects INBOX; the response keeps untagged
                // lines such as "* 12 EXISTS", which GetMessages reads.
                HasSelectedFolder = SendCommand(IMAP_SELECT_COMMAND + " " + QuoteString(folderName.ToUpper()), out response);
                return HasSelectedFolder;
            }
            catch (Exception ex)
            {
                LogException(ex, "\n\nException in ImapClient::SelectMailboxFolder:\n\n");
                throw;
            }
        }

        protected bool SendCommand(string cmd)
        {
            string response;
            return SendCommand(cmd, out response);
        }

        protected bool SendCommand(string cmd, out string response)
        {
            return SendCommand(cmd, IsResponseValid, out response);
        }

        protected bool SendCommand(string cmd, Func<string, bool> validation, out string response)
        {
            response = null;

            // Returns false with a null response when not connected, except for LOGIN, which has
            // to pass before any login state exists.
            if (!cmd.StartsWith(IMAP_LOGIN_COMMAND) && !IsConnected)
                return false;

            // Incremented before the tag is built so that ReceiveResponse and the validation,
            // which both read CurrentCommandIdentifier, expect this command's tag.
            CommandIndex++;
            string command = string.Format("{0} {1}", CurrentCommandIdentifier, cmd);
            try
            {
                inputStream.WriteLine(command);
                response = ReceiveResponse();

                return validation(response);
            }
            catch (Exception ex)
            {
                LogException(ex, "\n\nException in ImapClient::SendCommand:\n\n");
                throw;
            }
        }

        protected override string ReceiveResponse()
        {
            // Before any command has been tagged, only the one-line server greeting is expected.
            if (CommandIndex == 0)
                return outputStream.ReadLine();

            string doneIdentifierOK = CurrentCommandIdentifier + " " + IMAP_OK_RESPONSE;
            string doneIdentifierBAD = CurrentCommandIdentifier + " " + IMAP_NO_RESPONSE;
            string doneIdentifierIncomplete = CurrentCommandIdentifier + " " + IMAP_BAD_RESPONSE;

            bool commandComplete = false;
            List<string> lines = new List<string>();
            // Reads until a line starts with this command's tag followed by OK, NO or BAD, keeping
            // the untagged lines in between; the lines are joined with Environment.NewLine, which
            // GetMessage and IsResponseValid split on.
            do
            {
                var line = outputStream.ReadLine();
                lines.Add(line);
                commandComplete = line.StartsWith(doneIdentifierOK) || line.StartsWith(doneIdentifierBAD) || line.StartsWith(doneIdentifierIncomplete);
            }
            while (!commandComplete);

            return string.Join(Environment.NewLine, lines);
        }

        protected override bool IsResponseValid(string response)
        {
            if (CommandIndex == 0)
                return response.StartsWith(IMAP_OK_SERVER_RESPONSE);

            string doneIdentifierOK = CurrentCommandIdentifier + " " + IMAP_OK_RESPONSE;
            var lines = response.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // Only the final line decides: with tag VX004, a response ending in "VX004 OK SELECT
            // completed" is valid, one ending in "VX004 NO" is not.
            return lines.Last().StartsWith(doneIdentifierOK);
        }

        public IEnumerable<MimeMessage> GetMessages()
        {
            return GetMessages(INBOX_FOLDER_NAME);
        }

        /// <summary>
        /// An iterator: nothing runs, not even SELECT, until enumeration starts, and each step
        /// fetches one message, which is null if GetMessage failed; more than 200 messages only
        /// logs a warning and all are still fetched.
        /// </summary>
        public IEnumerable<MimeMessage> GetMessages(string folder)
        {
            string response;
            Match match = null;
            if (SelectMailboxFolder(folder, out response))
            {
                // Multiline makes the anchors work per line, and \r? allows for the carriage
                // return left by joining with Environment.NewLine; "* 12 EXISTS" yields messages 1
                // to 12.
                if ((match = Regex.Match(response, @"^\*\s+(\d+)\s+EXISTS\r?$", RegexOptions.Multiline)).Success)
                {
                    int messageCount = int.Parse(match.Groups[1].Value);
                    if (messageCount > 200)
                    {
                        LogWarning(string.Format("There are over 200 messages that cannot be processed in {0}:{1}", User, folder));
                    }
                    for (int messageId = 1; messageId <= messageCount; messageId++)
                    {
                        yield return GetMessage(messageId);
                    }
                }
            }
        }

        public MimeMessage GetMessage(int messageId)
        {
            try
            {
                string response;
                string command = string.Format("{0} {1} {2}", IMAP_FETCH_COMMAND, messageId, IMAP_MSG_BODY_COMMAND);
                if (SendCommand(command, out response))
                {
                    List<string> lines = null;
                    var reader = new StringReader(response);
                    // The first line normally announces a literal, as in "* 1 FETCH (BODY[]
                    // {3456}"; that many characters are then read from the text after the first
                    // line and split into lines.
                    var match = Regex.Match(reader.ReadLine(), @"\{(\d+)\}");
                    if (match.Success)
                    {
                        int charactersToRead = int.Parse(match.Groups[1].Value);
                        var buffer = new char[charactersToRead];
                        reader.Read(buffer, 0, charactersToRead);
                        lines = new string(buffer).Split(new[] { Environment.NewLine }, StringSplitOptions.None).ToList();
                    }
                    else
                    {
                        // Without a literal count the whole response is used, unfolding header
                        // lines until the first empty line: a line starting with whitespace is
                        // joined to the previous one with its first character replaced by a space,
                        // so "Subject: a" and " b" become "Subject: a b". Such a line with nothing
                        // before it is dropped; lines after the empty line are kept unchanged.
                        var ls = response.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                        bool firstLine = true;
                        lines = new List<string>();
                        foreach (var line in ls)
                        {
                            bool addLine = true;
                            if (firstLine)
                            {
                                if (line.Length == 0)
                                {
                                    firstLine = false;
                                }
                                else if (char.IsWhiteSpace(line[0]))
                                {
                                    addLine = false;
                                    if (lines.Count > 0)
                                    {
                                        lines[lines.Count - 1] += " " + line.Substring(1);
                                    }
                                }
                            }
                            if (addLine)
                            {
                                lines.Add(line);
                            }
                        }
                    }

                    if (lines != null && lines.Count > 0)
                    {
                        var parser = new MimeMessageParser(lines);
                        var mailMessage = parser.GetMimeMessage();
                        // The sequence number is kept as the client id, the same form
                        // DeleteMessage puts into its STORE command.
                        mailMessage.MailClientId = messageId.ToString();
                        return mailMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and recorded in hasError and ErrorMessage instead of thrown,
                // so one failing message yields null and GetMessages moves on.
                LogException(ex, "\n\nException in ImapClient::GetMessage:\n\n");
                hasError = true;
                ErrorMessage = ex.Message;
            }

            return null;
        }

        public bool DeleteMessage(string _msgId) // Marks a message as deleted.
        {
            // Actual message deletion occurs when the user performs a graceful disconnect with a CLOSE command
            string command = string.Format("{0} {1} {2} {3}", IMAP_STORE_COMMAND, _msgId, IMAP_FLAGS_COMMAND, IMAP_MSG_FLAG_DELETED);
            // For message 5 this sends "STORE 5 FLAGS \deleted", replacing the message's flags
            // with \deleted alone.
            return SendCommand(command);
        }

        /// <summary>
        /// Explicit interface implementation, so disposal in a using block runs the full
        /// Disconnect, including CLOSE and LOGOUT when logged in.
        /// </summary>
        void IDisposable.Dispose()
        {
            Disconnect();
        }
    }
}
