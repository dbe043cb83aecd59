/*
 * Reads and writes the messaging tables used by interviewers and admins. Stored procedures return
 * inbox, sent and outbox rows as DataSets or DataTables, and the soft deletes, read flags and
 * message inserts run as commands inside a per-call SqlTransaction. Each method builds its own
 * connection, either from DataManager directly or, in SetMessagingContacts, from its connection
 * string, so no connection or transaction is shared between calls. StoreMessage writes one message
 * through a procedure and then one MessageOutboxRecipient row per recipient. The
 * StoreReceivedMessages methods copy a message into MessageInbox for one recipient. Most write
 * methods roll back and swallow their failures, while the read methods let exceptions reach the
 * caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Torrira.Common.DataAccessLayer;
using NLog;

namespace Torrira.Data
{
    /// <summary>
    /// This class is used for all mail related operations  
    /// </summary>
    public class MailData
    {
        /// <summary>
        /// Protected, so instances come only from CreateInstance or from a subclass.
        /// </summary>
        protected MailData() { }

        /// <summary>
        /// Create a new instance of the mail data instance
        /// </summary>
        internal static MailData CreateInstance()
        {
            return new MailData();
        }

        #region Account messages

        /// <summary>
        /// Get the list of messages the interviewer received to display in his inbox (MessageInbox)
        /// </summary>
        /// <param name="_recipientId">Interviewer Id of the recipient</param>
        /// <param name="_sinceUTC">Get everything after this date (nullable), UTC</param>
        /// <returns>The resulting table</returns>
        public DataSet GetInterviewerMessages(int _recipientId, DateTime _sinceUTC)
        {
            // The connection is not opened here. SqlDataAdapter.Fill opens it if it is closed and
            // restores that state afterwards, and the finally block still hands it to DataManager.
            SqlConnection conn = DataManager.CreateNewConnection();
            DataSet result = null;
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetInterviewerMessages", conn);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);

                cmd.CommandType = CommandType.StoredProcedure;

                // The procedure filters by recipient and by the date. The DateTime is passed
                // unchanged with no conversion, so callers must already supply a UTC value.
                cmd.Parameters.Add(new SqlParameter("@recipientId", _recipientId));
                cmd.Parameters.Add(new SqlParameter("@sinceDateUTC", _sinceUTC));

                // Fill adds one DataTable to the DataSet for each result set the procedure
                // returns.
                result = new DataSet();
                adapter.Fill(result);
            }
            catch (Exception e)
            {
                // On any failure the partial result is discarded, and a new Exception is thrown
                // that carries the original as InnerException.
                result = null;
                // The fallback text marks a missing connection string. Otherwise the Password
                // keyword is removed from a builder copy before the string is embedded in the
                // message, so the live connection is untouched.
                string connStr = "IS EMPTY OR NULL";
                if (conn != null && conn.ConnectionString != null)
                {
                    SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder(conn.ConnectionString);
                    connBuilder.Remove("Password");
                    connStr = connBuilder.ConnectionString;
                }
                // The message joins the original text, the procedure name, the reduced connection
                // string and the original stack trace, separated by CRLF.
                throw new Exception(e.Message + "\r\nGetInterviewerMessages() ERROR: Calling VX_sp_GetInterviewerMessages with this connection string :" + connStr + "\r\nSTACKTRACE=" + e.StackTrace, e);
            }
            finally
            {
                // Runs on both the success path and the rethrow path, so the connection is
                // released either way.
                DataManager.CloseConnection(conn);
            }

            return result;
        }

        /// <summary>
        /// Get the list of messages the interviewer received to display in his OutBox (Sent Items)
        /// </summary>
        /// <param name="_recipientId">Interviewer Id of the recipient</param>
        /// <param name="_sinceUTC">Get everything after this date (nullable), UTC</param>
        /// <returns>The resulting table</returns>
        public DataSet GetInterviewerMessagesOutBox(int _recipientId, DateTime _sinceUTC)
        {
            SqlConnection conn = DataManager.CreateNewConnection();

            DataSet result = null;
            try
            {
                // Follows the same pattern as GetInterviewerMessages but calls the sent-items
                // procedure, and it adds no extra error wrapping.
                SqlCommand cmd = new SqlCommand("VX_sp_GetInterviewerMessagesSent", conn);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);

                cmd.CommandType = CommandType.StoredProcedure;

                // The id received as _recipientId is bound to @senderId, so the procedure treats
                // it as the sender of the listed messages.
                cmd.Parameters.Add(new SqlParameter("@senderId", _recipientId));
                cmd.Parameters.Add(new SqlParameter("@sinceDateUTC", _sinceUTC));

                result = new DataSet();
                adapter.Fill(result);
            }
            catch (Exception e)
            {
                // The result is cleared and the same exception object propagates to the caller.
                result = null;
                throw e;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }

            return result;
        }

        /// <summary>
        /// Get all information about the outbox messages.
        /// </summary>
        /// <param name="_senderId">Interviewer Id of the sender</param>
        /// <param name="_sinceUTC">Get everything after this date (nullable), UTC</param>
        /// <returns>The resulting table</returns>
        public DataTable GetOutboxMessages(int _senderId, DateTime _sinceUTC)
        {
            // Returns a single DataTable, and Fill(DataTable) loads only the first result set of
            // the procedure.
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                SqlCommand cmd = new SqlCommand("VX_sp_GetMessagesOutbox", conn);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);

                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(new SqlParameter("@senderId", _senderId));
                cmd.Parameters.Add(new SqlParameter("@sinceDateUTC", _sinceUTC));

                DataTable result = new DataTable();
                adapter.Fill(result);

                // Returning from inside try still runs the finally block, so the connection is
                // closed before the caller receives the table.
                return result;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Delete an entry of an outbox message
        /// </summary>
        /// <param name="_senderId">Sender ID</param>
        /// <param name="_msgId">The message id to deleteOutbox(MessageOutbox) entry. It doesn't delete the message the recipients have in their inbox.</param>
        public void DeleteOutboxMessage(int _senderId, Guid _msgId)
        {
            // This is a soft delete. The row is flagged Deleted=1 rather than removed, and only
            // when it belongs to this sender, so a wrong sender id updates zero rows without
            // raising an error.
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                // Opened explicitly because BeginTransaction needs an open connection and no
                // DataAdapter is involved here.
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        // The command is bound to trxn because SqlClient refuses to execute a
                        // command on a connection with a pending local transaction unless the
                        // command's Transaction is set.
                        SqlCommand command =
                            new SqlCommand("UPDATE MessageOutbox SET Deleted=1 Where MsgId = @iMsgId AND SenderId = @iSenderId",
                            conn, trxn);

                        command.Parameters.AddWithValue("@iSenderId", _senderId);

                        // The message id is typed explicitly as UniqueIdentifier, while the sender
                        // id uses AddWithValue, which infers int from the argument.
                        SqlParameter msgIdParam = new SqlParameter("@iMsgId", SqlDbType.UniqueIdentifier);
                        command.CommandType = CommandType.Text;
                        command.Parameters.Add(msgIdParam);

                        msgIdParam.Value = _msgId;
                        command.ExecuteNonQuery();
                        trxn.Commit();
                    }
                    catch (Exception e)
                    {
                        // Errors roll back and are only logged, so the caller gets no signal that
                        // nothing was flagged.
                        trxn.Rollback();
                        LogManager.GetLogger("Torrira.Framework").ErrorException("DeleteOutboxMessage exception", e);
                    }
                }
            }
        }

        /// <summary>
        /// Delete an entry of an outbox message
        /// </summary>
        /// <param name="_recipientId">Recipient ID</param>
        /// <param name="_msgId">The message id to deleteOutbox(MessageOutbox) entry. It doesn't delete the message the recipients have in their inbox.</param>
        public void DeleteOutboxMessageRecipient(int _recipientId, Guid _msgId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        // Unlike the outbox flag update, this physically deletes the recipient
                        // row. It does so only when SentDate is set, so rows still carrying the
                        // NULL SentDate written by StoreMessage are left in place.
                        SqlCommand command =
                            new SqlCommand("DELETE MessageOutboxRecipient Where [SentDate] IS NOT NULL AND MsgId = @iMsgId AND RecipientId = @iRecipientId", conn, trxn);

                        command.Parameters.AddWithValue("@iRecipientId", _recipientId);

                        SqlParameter msgIdParam = new SqlParameter("@iMsgId", SqlDbType.UniqueIdentifier);
                        command.CommandType = CommandType.Text;
                        command.Parameters.Add(msgIdParam);

                        msgIdParam.Value = _msgId;
                        command.ExecuteNonQuery();
                        trxn.Commit();
                    }
                    catch (Exception e)
                    {
                        trxn.Rollback();
                        LogManager.GetLogger("Torrira.Framework").ErrorException("DeleteOutboxMessageRecipient exception", e);
                    }
                }
            }
        }


        /// <summary>
        /// Delete an entry or multiple entries of multiple outbox message(s)
        /// </summary>
        /// <param name="_msgIds">A collection of message id to delete from [MessageOutbox]. It doesn't delete the message the recipients have in their inbox. </param>
        public void DeleteOutboxMessages(int _senderId, IEnumerable<Guid> _msgIds)
        {
            // A single command is reused for every id, and only the @iMsgId value changes on each
            // pass. All updates commit together or roll back together.
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        SqlCommand command =
                            new SqlCommand("UPDATE MessageOutbox SET Deleted=1 Where MsgId = @iMsgId AND SenderId = @iSenderId ", conn, trxn);

                        command.Parameters.AddWithValue("@iSenderId", _senderId);

                        SqlParameter msgIdParam = new SqlParameter("@iMsgId", SqlDbType.UniqueIdentifier);
                        command.CommandType = CommandType.Text;
                        command.Parameters.Add(msgIdParam);

                        // An empty collection executes nothing and commits an empty transaction.
                        // For example, with three ids where the second update throws, the first
                        // update is rolled back as well. A null collection throws inside try and
                        // is rolled back and logged the same way.
                        foreach (Guid msgid in _msgIds)
                        {
                            msgIdParam.Value = msgid;
                            command.ExecuteNonQuery();
                        }
                        trxn.Commit();
                    }
                    catch (Exception e)
                    {

                        trxn.Rollback();
                        LogManager.GetLogger("Torrira.Framework").ErrorException("DeleteOutboxMessages exception", e);
                    }
                }
            }
        }

        /// <summary>
        /// Delete an entry of an inbox received message
        /// </summary>
        /// <param name="_msgId">The message id to delete from [MessageInbox]</param>
        public void DeleteReceivedMessage(int _recipientId, Guid _msgId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        // This is the inbox counterpart of DeleteOutboxMessage. It sets Deleted=1
                        // only on the MessageInbox row that matches both the message and the
                        // recipient.
                        SqlCommand command =
                            new SqlCommand("UPDATE MessageInbox SET Deleted=1 Where MsgId = @iMsgId AND RecipientId = @iRecipientId ",
                             conn, trxn);

                        command.Parameters.AddWithValue("@iRecipientId", _recipientId);

                        SqlParameter msgIdParam = new SqlParameter("@iMsgId", SqlDbType.UniqueIdentifier);
                        command.CommandType = CommandType.Text;
                        command.Parameters.Add(msgIdParam);

                        msgIdParam.Value = _msgId;
                        command.ExecuteNonQuery();
                        trxn.Commit();
                    }
                    catch (Exception e)
                    {
                        trxn.Rollback();
                        LogManager.GetLogger("Torrira.Framework").ErrorException("DeleteInboxMessage exception", e);
                    }
                }
            }
        }

        /// <summary>
        /// Delete an entry or multiple entries of multiple inbox message(s)
        /// </summary>
        /// <param name="_msgIds">A collection of message id to delete from [MessageInbox]</param>
        public void DeleteReceivedMessages(int _recipientId, IEnumerable<Guid> _msgIds)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        // Batch form of DeleteReceivedMessage. It uses the same all-or-nothing
                        // transaction as DeleteOutboxMessages, scoped to one recipient.
                        SqlCommand command =
                           new SqlCommand("UPDATE MessageInbox SET Deleted=1 Where MsgId = @iMsgId AND RecipientId = @iRecipientId", conn, trxn);

                        command.Parameters.AddWithValue("@iRecipientId", _recipientId);

                        SqlParameter msgIdParam = new SqlParameter("@iMsgId", SqlDbType.UniqueIdentifier);
                        command.CommandType = CommandType.Text;
                        command.Parameters.Add(msgIdParam);

                        foreach (Guid msgid in _msgIds)
                        {
                            msgIdParam.Value = msgid;
                            command.ExecuteNonQuery();
                        }
                        trxn.Commit();
                    }
                    catch (Exception e)
                    {

                        trxn.Rollback();
                        LogManager.GetLogger("Torrira.Framework").ErrorException("DeleteOutboxMessages exception", e);
                    }
                }
            }
        }

        /// <summary>
        /// adds all new sent messages to MessageInbox if the message is NOT in the MessageInbox
        /// </summary>
        /// <param name="_contextId">Context Id</param>
        /// <param name="_recipientId">Recipient Id</param>
        /// <returns>The number of messages appended to the Message inbox for this interviewer</returns>
        public int AddAllNewSentMessagesToInbox(int _contextId, int _recipientId)
        {
            // Stays 0 when the procedure fails, so a return of 0 means either nothing new was
            // found or an error was logged.
            int result = 0;
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        // Runs inside a transaction, so whatever the procedure inserts is
                        // committed only if the call completes.
                        SqlCommand cmd = new SqlCommand("VX_sp_AddAllSentMessageToInbox", conn, trxn);
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add(new SqlParameter("@iContextId", _contextId));
                        cmd.Parameters.Add(new SqlParameter("@iInterviewerId", _recipientId));

                        // The affected-row count reported for the procedure call is taken as the
                        // number of messages appended.
                        result = cmd.ExecuteNonQuery();
                        trxn.Commit();
                    }
                    catch (Exception e)
                    {
                        trxn.Rollback();
                        LogManager.GetLogger("Torrira.Framework").ErrorException("AddAllNewSentMessagesToInbox exception", e);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Store a message where the ID field is a generated guid to be shared between multiple recipients. This basically stores the mail once in the database and just references the mail.
        /// </summary>
        /// <returns>The message id</returns>
        public Guid StoreMessage(int _contextId, int _senderId, string _subject, string _body, List<int> _listRecipientsIds, string _recipientsNames)
        {
            Guid msgId;
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        // The id is generated on the client so the same value can be written to
                        // the message row and to every recipient row before the commit.
                        msgId = Guid.NewGuid();

                        SqlCommand cmd = new SqlCommand("VX_sp_MessageCreate", conn, trxn);
                        cmd.CommandType = CommandType.StoredProcedure;

                        // The first step stores the message itself once through the procedure:
                        // sender, sender context, subject, body and the display string of
                        // recipient names.
                        cmd.Parameters.Add(new SqlParameter("@msgId", msgId));
                        cmd.Parameters.Add(new SqlParameter("@senderId", _senderId));
                        cmd.Parameters.Add(new SqlParameter("@senderContextId", _contextId));
                        cmd.Parameters.Add(new SqlParameter("@subject", _subject));
                        cmd.Parameters.Add(new SqlParameter("@body", _body));
                        cmd.Parameters.Add(new SqlParameter("@recipientsNames", _recipientsNames));

                        cmd.ExecuteNonQuery();
                        // A null list stores the message with no recipient rows. An empty list
                        // builds no SQL, so the second command is skipped.
                        if (_listRecipientsIds != null)
                        {
                            string strInsertMailRecipents = null;
                            for (int i = 0; i < _listRecipientsIds.Count; i++)
                            {
                                // Each recipient appends one INSERT to a single batch. The ids and
                                // the context id are formatted into the text, SentDate starts as
                                // NULL and RecipientName is computed in SQL by dbo.GetObjectName
                                // from the id cast to varchar. For example, recipients 12 and 40
                                // give two INSERT statements that run in one round trip.
                                strInsertMailRecipents += string.Format(@"INSERT INTO [MessageOutboxRecipient] ([MsgId],[RecipientId],[SentDate],[RecipientName],[RecipientContextId]) VALUES ('{0}',{1},NULL, dbo.GetObjectName(cast({1} as varchar(10))),{2})", msgId, _listRecipientsIds[i], _contextId);
                            }
                            if (!String.IsNullOrEmpty(strInsertMailRecipents))
                            {
                                // The same command object is reused and switched from
                                // StoredProcedure to Text. Its earlier parameters stay attached,
                                // but the batch references none of them.
                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = strInsertMailRecipents;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        trxn.Commit();
                    }
                    catch (Exception e)
                    {
                        // Any failure rolls back both the message and the recipient inserts, and
                        // Guid.Empty is returned, which is how callers can tell the store failed.
                        trxn.Rollback();
                        msgId = Guid.Empty;
                        LogManager.GetLogger("Torrira.Framework").ErrorException("StoreMessage exception", e);
                    }
                }
            }
            return msgId;
        }

        /// <summary>
        /// Store a message where the recipient is a client
        /// </summary>
        /// <param name="_contextId">Context Id</param>
        /// <param name="_senderId">Interviewer Id of the sender</param>
        /// <param name="_recipientId">Interviewer Id of the recipient</param>
        /// <param name="_subject">Subject</param>
        /// <param name="_body">Body</param>
        /// <param name="_dateRecv">Date received</param>
        public void StoreReceivedMessages(Guid _msgId, int _recipientId, int _senderId, string _displayName, int _contextId, string _subject, string _body, DateTime _dateRecv)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        string insertHistoryString = string.Empty;
                        // The IF NOT EXISTS guard keeps one inbox row per message and recipient.
                        // Calling twice with the same pair inserts only once.
                        insertHistoryString = string.Format("IF NOT EXISTS (SELECT * FROM [MessageInbox] WHERE [MsgId]='{0}' AND [RecipientId] ={1}) BEGIN", _msgId, _recipientId);

                        insertHistoryString += " INSERT INTO [MessageInbox] ([MsgId],[RecipientId],[SenderId],[Subject],[Body],[Deleted],[DateReceived],[MsgRead],[SenderName],[SenderContextId]) VALUES(";
                        // The message, recipient and sender ids are formatted into the text, while
                        // the subject and body go through the @subject and @body parameters.
                        insertHistoryString += string.Format("'{0}', {1}, {2}, @subject, @body,", _msgId, _recipientId, _senderId);
                        // Deleted and then MsgRead are both written as 0, so a new inbox row is
                        // visible and unread.
                        insertHistoryString += "0,";
                        // The "s" format yields yyyy-MM-ddTHH:mm:ss with no fractional seconds or
                        // offset, so milliseconds are dropped and the value is stored in whatever
                        // zone the caller used.
                        insertHistoryString += string.Format("'{0:s}',", _dateRecv);
                        insertHistoryString += "0,";
                        // A null or empty display name is written as a literal empty string, and
                        // otherwise the @senderName parameter is referenced. That parameter is
                        // added in both cases and goes unused in the first.
                        if (string.IsNullOrEmpty(_displayName))
                        {
                            insertHistoryString += "'',";
                        }
                        else
                        {
                            insertHistoryString += "@senderName,";
                        }
                        insertHistoryString += string.Format("{0}", _contextId);
                        insertHistoryString += ") END";

                        // The text is passed to the constructor and then assigned again to
                        // CommandText, which leaves it unchanged.
                        SqlCommand cmd = new SqlCommand(insertHistoryString, conn, trxn);
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = insertHistoryString;

                        // need to add the args in manually, else we get a format exception
                        SqlParameter subjectParam = new SqlParameter("@subject", _subject);
                        subjectParam.SqlDbType = SqlDbType.NVarChar;
                        cmd.Parameters.Add(subjectParam);

                        SqlParameter bodyParam = new SqlParameter("@body", _body);
                        subjectParam.SqlDbType = SqlDbType.NVarChar;
                        cmd.Parameters.Add(bodyParam);

                        // A null display name becomes an empty string, because a parameter whose
                        // Value is null is not sent.
                        SqlParameter senderNameParam = new SqlParameter("@senderName", SqlDbType.NVarChar);
                        senderNameParam.Value = _displayName ?? string.Empty;
                        cmd.Parameters.Add(senderNameParam);

                        // Affects zero rows when the pair already exists, which is not treated as
                        // an error.
                        cmd.ExecuteNonQuery();
                        trxn.Commit();
                    }
                    catch
                    {
                        // Any failure is rolled back silently, with nothing logged or rethrown.
                        trxn.Rollback();
                    }
                }
            }

        }

        /// <summary>
        /// Store a messages where the recipient is a client
        /// </summary>
        /// <param name="_contextId">Context Id</param>
        /// <param name="_senderId">Interviewer Id of the sender</param>
        /// <param name="_recipientId">Interviewer Id of the recipient</param>
        /// <param name="_subject">Subject</param>
        /// <param name="_body">Body</param>
        /// <param name="_dateRecv">Date received</param>
        public void StoreReceivedMessagesCapiClient(Guid _msgId, int _recipientId, int _senderId, string _displayName, int _contextId, string _subject, string _body, DateTime _dateRecv)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        string insertHistoryString = string.Empty;
                        // Builds the same guarded MessageInbox insert as StoreReceivedMessages,
                        // with identical SQL text and parameters.
                        insertHistoryString = string.Format("IF NOT EXISTS (SELECT * FROM [MessageInbox] WHERE [MsgId]='{0}' AND [RecipientId] ={1}) BEGIN", _msgId, _recipientId);

                        insertHistoryString += " INSERT INTO [MessageInbox] ([MsgId],[RecipientId],[SenderId],[Subject],[Body],[Deleted],[DateReceived],[MsgRead],[SenderName],[SenderContextId]) VALUES(";
                        insertHistoryString += string.Format("'{0}', {1}, {2}, @subject, @body,", _msgId, _recipientId, _senderId);
                        insertHistoryString += "0,";
                        insertHistoryString += string.Format("'{0:s}',", _dateRecv);
                        insertHistoryString += "0,";
                        if (string.IsNullOrEmpty(_displayName))
                        {
                            insertHistoryString += "'',";
                        }
                        else
                        {
                            insertHistoryString += "@senderName,";
                        }
                        insertHistoryString += string.Format("{0}", _contextId);
                        insertHistoryString += ") END";

                        SqlCommand cmd = new SqlCommand(insertHistoryString, conn, trxn);
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = insertHistoryString;

                        // need to add the args in manually, else we get a format exception
                        SqlParameter subjectParam = new SqlParameter("@subject", _subject);
                        subjectParam.SqlDbType = SqlDbType.NVarChar;
                        cmd.Parameters.Add(subjectParam);

                        SqlParameter bodyParam = new SqlParameter("@body", _body);
                        subjectParam.SqlDbType = SqlDbType.NVarChar;
                        cmd.Parameters.Add(bodyParam);

                        SqlParameter senderNameParam = new SqlParameter("@senderName", SqlDbType.NVarChar);
                        senderNameParam.Value = _displayName ?? string.Empty;
                        cmd.Parameters.Add(senderNameParam);

                        cmd.ExecuteNonQuery();
                        trxn.Commit();
                    }
                    catch
                    {
                        // As in StoreReceivedMessages, failures are swallowed without logging.
                        trxn.Rollback();
                    }
                }
            }

        }
        #endregion Account messages

        #region Admin Messaging
        /// <summary>
        /// Get all the agents that can be contacted through the messaging system
        /// </summary>
        /// <param name="_projectContainerId">Project Container Id </param>
        /// <returns>The corresponding interviewers</returns>
        public DataTable GetMessagingContacts(int _projectContainerId)
        {
            // The table is created before the connection, so callers get an empty
            // MessagingContacts table rather than null when nothing is loaded.
            DataTable results = new DataTable("MessagingContacts");
            using (SqlConnection _conn = DataManager.CreateNewConnection())
            {
                // If DataManager returns null, the empty table is returned. A using statement on a
                // null reference is allowed and simply skips Dispose.
                if (_conn != null)
                {
                    // Opened explicitly, so Fill leaves the connection open and the using block
                    // closes it.
                    _conn.Open();
                    SqlCommand cmd = new SqlCommand("VX_sp_GetMessagingContacts", _conn) { CommandType = CommandType.StoredProcedure };
                    cmd.Parameters.AddWithValue("@projectContainerId", _projectContainerId);
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    adapter.Fill(results);
                }
            }

            return results;
        }

        /// <summary>
        /// Set SetMessagingContacts
        /// </summary>
        /// <param name="_projectId">The project id</param>
        /// <param name="_contactList">List of Contact Ids</param>
        public void SetMessagingContacts(int _projectId, List<int> _contactList)
        {
            VxDbClient db = null;
            string sql = string.Empty;

            // Project ids below 1 return at once without touching the database.
            if (_projectId < 1)
            {
                return;
            }

            try
            {
                db = new VxDbClient(VxDbType.Sql, DataManager.CreateNewConnection().ConnectionString);
                db.BeginTransaction();

                // Replaces the project's whole contact list. Existing rows are deleted and one
                // INSERT per valid contact is appended to the same batch, all in one transaction.
                // For example, project 7 with contacts 3, 0 and 5 yields a DELETE plus INSERTs for
                // 3 and 5, because 0 fails the >= 1 check.
                sql = "DELETE FROM [MessagingContacts] WHERE [ProjectId]=" + _projectId.ToString() + ";";
                // An empty list leaves only the DELETE, which clears every contact for the
                // project.
                foreach (int ctId in _contactList)
                {
                    if (ctId >= 1)
                    {
                        sql += string.Format("INSERT INTO [MessagingContacts] ([ProjectId] ,[UserId]) VALUES({0},{1});", _projectId, ctId);
                    }
                }

                if (!string.IsNullOrEmpty(sql))
                {
                    db.ExecuteNonQuery(sql);
                }
                db.CommitTransaction();

            }
            catch (Exception e)
            {
                // Rolls back the delete and the inserts together, then rethrows the exception to
                // the caller.
                db.RollBackTransaction();
                throw e;
            }
            finally
            {
                // CloseConnection runs on both paths whenever the client was created.
                if (db != null)
                {
                    db.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Update Sent Messages
        /// </summary>
        /// <param name="_sQuery">The query</param>
        public void UpdateSentMessages(string _sQuery)
        {
            SqlConnection conn = null;
            SqlTransaction trxn = null;
            try
            {
                // A null or empty query returns before any connection is created. The finally
                // block still runs and passes the null conn to DataManager.CloseConnection.
                if (string.IsNullOrEmpty(_sQuery))
                {
                    return;
                }

                conn = DataManager.CreateNewConnection();
                conn.Open();
                trxn = conn.BeginTransaction();

                // Executes whatever SQL text the caller supplies, unchanged, as a single batch
                // inside the transaction.
                SqlCommand command = new SqlCommand(_sQuery, conn);
                command.Transaction = trxn;
                command.ExecuteNonQuery();
                if (trxn != null)
                {
                    trxn.Commit();
                }

            }
            catch (Exception e)
            {
                // trxn is still null when the failure happened before BeginTransaction completed,
                // for example when Open throws, so only a started transaction is rolled back.
                if (trxn != null)
                {
                    trxn.Rollback();
                }
                throw e;
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }

        /// <summary>
        /// Get all the unread messages since the last message was retrieved
        /// </summary>
        /// <param name="_contextId">Context Id</param>
        /// <param name="_interviewerId">Interviewer Id</param>
        /// <returns>The number of unread messages </returns>
        public int GetNewUnReadMessageCount(int _contextId, int _interviewerId)
        {
            SqlConnection conn = DataManager.CreateNewConnection();
            try
            {
                conn.Open();

                SqlCommand cmd = new SqlCommand("VX_sp_GetUnreadMessageCount", conn);

                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(new SqlParameter("@iContextId", _contextId));
                cmd.Parameters.Add(new SqlParameter("@iInterviewerId", _interviewerId));


                // ExecuteScalar returns the first column of the first row, and the unboxing cast
                // requires an int. No rows gives null and throws NullReferenceException, and a
                // NULL value gives DBNull and throws InvalidCastException.
                return (int)cmd.ExecuteScalar();
            }
            finally
            {
                DataManager.CloseConnection(conn);
            }
        }


        /// <summary>
        /// Set a message in the received list to read status 
        /// </summary>
        /// <param name="_msgId">Message to update</param>
        public void SetReceivedMessageReadStatus(Guid _msgId)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();

                // A single procedure call with no transaction or catch, so failures reach the
                // caller. Only the message id is passed, so the rows marked as read are decided by
                // the procedure.
                SqlCommand cmd = new SqlCommand("VX_sp_SetReceivedMessageReadStatus", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@iMsgId", _msgId));
                cmd.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Set several messages in the received list to read status
        /// </summary>
        /// <param name="_msgIds">Messages to update</param>
        public void SetReceivedMessageReadStatus(IEnumerable<Guid> _msgIds)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        // Creates a new command for each id, all bound to the one transaction, so
                        // the marks apply all-or-nothing. Failures are logged and swallowed.
                        foreach (Guid _msgId in _msgIds)
                        {
                            SqlCommand cmd = new SqlCommand("VX_sp_SetReceivedMessageReadStatus", conn, trxn);

                            cmd.CommandType = CommandType.StoredProcedure;


                            cmd.Parameters.Add(new SqlParameter("@iMsgId", _msgId));
                            cmd.ExecuteNonQuery();
                        }

                        trxn.Commit();
                    }
                    catch (Exception e)
                    {
                        trxn.Rollback();
                        LogManager.GetLogger("Torrira.Framework").ErrorException("SetReadStatusMessageInbox exception", e);
                    }
                }
            }
        }

        /// <summary>
        /// Delenet Send Messages
        /// </summary>
        /// <param name="_recipientId">The interviewer id</param>
        /// <param name="_msgIds">Colelction of message ids</param>
        public void DeleteSentMessages(int _recipientId, List<Guid> _msgIds)
        {
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                using (SqlTransaction trxn = conn.BeginTransaction())
                {
                    try
                    {
                        foreach (Guid _msgId in _msgIds)
                        {

                        }
                        trxn.Commit();
                    }
                    catch (Exception e)
                    {
                        trxn.Rollback();
                        LogManager.GetLogger("Torrira.Framework").ErrorException("DeleteSentMessages exception", e);
                    }
                }
            }
        }

        /// <summary>
        /// Verify Agent Messages
        /// </summary>
        /// <param name="_sessionUserId">The session user id </param>
        /// <returns>The unread message count </returns>
        public int VerifyAgentMessages(int _sessionUserId)
        {
            // Stays 0 when the query yields null, DBNull or text that does not parse as an int.
            int result = 0;
            using (SqlConnection conn = DataManager.CreateNewConnection())
            {
                conn.Open();
                // check if they messages pending in [AgentMessageRecipient]  for them
                using (SqlCommand cmdChkForMessages = new SqlCommand(string.Format("SELECT COUNT(*) FROM [AgentMessageRecipient] WHERE [DateRead] IS NULL AND [UserId] IN (0,{0})", _sessionUserId), conn))
                {
                    object objRet = cmdChkForMessages.ExecuteScalar();
                    // For example, user 15 with two unread rows of its own and one unread row for
                    // user 0 gets 3.
                    if (null != objRet && objRet != DBNull.Value)
                    {
                        int.TryParse(objRet.ToString(), out result);
                    }
                }
            }
            return result;
        }


        #endregion

    }//end class def
}
