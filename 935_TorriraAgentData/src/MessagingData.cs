/*
 * Handles agent messaging against a SQL database: it sends messages through stored procedures,
 * lists sent items from MessageInbox by sender, lists received items from MessageOutBox joined to
 * per-recipient rows, counts unread items, deletes items, and builds a contact list. Every method
 * opens a fresh VxDbClient from the static connection string and disposes it in finally, so
 * Initialize must run before any instance method is called. Failures are logged and then returned
 * as false, null or 0 rather than thrown. The contact list passes through GetUserProjects,
 * GetProjectIdsForUser and GetProjectNameByIDs, then GetSupervisorByProjetctIds, which keeps only
 * contacts whose context matches the caller's.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.ReadOnly;

namespace Torrira.Agent.Data
{
    /// <summary>
    /// MessagingData class
    /// </summary>
    public class MessagingData
    {
        #region Static Members
        /// <summary>
        /// Because the constructor is internal, instances can only be created inside this assembly;
        /// DataManager holds the one it exposes.
        /// </summary>
        internal MessagingData() { }

        /// <summary>
        /// Factory method to create a new connection.
        /// </summary>
        /// <returns></returns>
        private static VxDbClient CreateNewConnection()
        {
            // Builds a new client on each call from whatever ConnectionString holds at that
            // moment, which is the empty string until Initialize runs. Each caller owns the client
            // and disposes it in its finally block.
            return new VxDbClient(VxDbType.Sql, ConnectionString);
        }

        /// <summary>
        /// Escapes a value placed inside a quoted SQL string literal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private static string EscapeSqlString(string value)
        {
            // Doubles every single quote so the value can sit inside a '...' literal in the built
            // SQL; for example O'Neil becomes O''Neil. Null is returned unchanged, and
            // string.Format renders it as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        /// <summary>
        /// Initializes the specified connection string.
        /// </summary>
        /// <param name="_cnxString">The connection string.</param>
        public static void Initialize(string _cnxString)
        {
            // Sets the one static string shared by all instances. Clients are created per call, so
            // the new value applies from the next CreateNewConnection onward.
            _connectionString = _cnxString;
        }

        static string applicationName = "Torrira.Agent";

        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <value>
        /// The name of the application.
        /// </value>
        public static string ApplicationName
        {
            get { return applicationName; }
        }

        /// <summary>
        /// The _connection string
        /// </summary>
        static string _connectionString = "";

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public static string ConnectionString
        {
            get { return _connectionString; }
        }

        #region public

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="_senderId">The sender id.</param>
        /// <param name="_catiModuleId">The cati module id.</param>
        /// <param name="_toId">To id.</param>
        /// <param name="_subject">The subject.</param>
        /// <param name="_body">The body.</param>
        /// <returns></returns>
        public bool SendMessage(int _senderId, uint _catiModuleId, uint _toId, string _subject, string _body)
        {
            // Stays false unless the stored procedure call returns without throwing; the
            // procedure's own return value is not checked.
            bool bResult = false;
            VxDbClient dbConnection = null;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // The uint ids are cast to int in an unchecked context, so values above
                    // int.MaxValue wrap to negative numbers; for example 4294967295 becomes -1.
                    // The permission name is a fixed string passed on every call.
                    dbConnection.ExecuteNonQueryStoredProc("sp_SendMessageFromAgent", new[] {
                                                new VxDbParameter(VxDbType.Sql, "@subject", _subject),
                                                new VxDbParameter(VxDbType.Sql, "@msg", _body),
                                                new VxDbParameter(VxDbType.Sql, "@fromId", _senderId),
                                                new VxDbParameter(VxDbType.Sql, "@toId", (int)_toId),
                                                new VxDbParameter(VxDbType.Sql, "@ModuleId", (int)_catiModuleId),
                                                new VxDbParameter(VxDbType.Sql, "@Permission", "USM_CC_ADD_USERS_TO_PROJECT") });
                    bResult = true;
                }
                else
                    VxLogger.Instance.LogError(string.Format("[Agent Id.'{0}'] MessagingData.SendMessage - Can't connect to the database", _senderId));
            }
            catch (Exception e)
            {
                // Any database or parameter error is logged with the sender id and reported as
                // false instead of being thrown.
                VxLogger.Instance.LogError(string.Format("[Agent Id.'{0}'] MessagingData.SendMessage - Got exception: {1}", _senderId, e));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return bResult;
        }

        #endregion

        #region Contact List

        /// <summary>
        /// Gets the project ids for user.
        /// </summary>
        /// <param name="_contextName">Name of the context.</param>
        /// <param name="_userName">Name of the user.</param>
        /// <param name="_language">The language.</param>
        /// <returns></returns>
        List<int> GetProjectIdsForUser(string _contextName, string _userName, string _language)
        {
            // The result is never null. It is empty when nothing is found or when an error happens
            // before the first id is added.
            List<int> projectIds = new List<int>();
            try
            {
                // Gets the modules assigned to this user, one row per module, and reads each row's
                // project id from column k_Id.
                DataSet modules = Projects.GetModulesPerAgent(ConnectionString, _language, _contextName, _userName, false, -1, -1); 
                if (modules != null)
                {
                    foreach (DataRow row in modules.Tables[0].Rows)
                    {
                        // If a k_Id value does not parse, the exception ends the loop, and the
                        // catch returns the ids collected up to that row.
                        int projectId = int.Parse(row["k_Id"].ToString());
                        // Several modules can share a project, so repeated ids are skipped.
                        // Contains is a linear scan on each row.
                        if (!projectIds.Contains(projectId))
                            projectIds.Add(projectId);
                    }
                }
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetProjectIdsForUser - Got exception: {0}", exp));
            }
            return projectIds;
        }


        /// <summary>
        /// Gets the user contact list.
        /// </summary>
        /// <param name="_contextName">Name of the context.</param>
        /// <param name="_userId">The user id.</param>
        /// <param name="_userName">Name of the user.</param>
        /// <param name="_language">The language.</param>
        /// <returns></returns>
        public DataTable GetUserContactList(string _contextName, uint _userId, string _userName, string _language)
        {
            VxDbClient dbConnection = null;
            DataTable dtResult = null;
            try
            {
                // A table of ProjectId and ProjectName rows for the user's projects. It is null
                // when the user has no projects or a lookup failed.
                DataTable dtUserProj = GetUserProjects(_contextName, _userName, _language);

                // With no projects, no supervisor query runs and the method returns null.
                if (dtUserProj != null && dtUserProj.Rows.Count > 0)
                {
                    // Maps each project id, as text, to its name. When an id appears more than
                    // once, the first name is kept.
                    Dictionary<string, string> dicProj = new Dictionary<string, string>();
                    foreach (DataRow dr in dtUserProj.Rows)
                    {
                        string projectId = dr["ProjectId"].ToString();
                        if (!dicProj.ContainsKey(projectId))
                            dicProj.Add(projectId, dr["ProjectName"].ToString());
                    }
                    List<string> pIds = new List<string>(dicProj.Keys);

                    // The caller's context id. It is 0 if the lookup failed, which then keeps only
                    // contacts whose own lookup also gives 0.
                    int userContextId = GetUserContextID((int)_userId);
                    // pIds is never empty here, so the WHERE filter on project ids is always
                    // applied.
                    dtResult = this.GetSupervisorByProjetctIds(userContextId, pIds);

                    if (dtResult != null)
                    {
                        // Fills the ProjectName column, which GetSupervisorByProjetctIds adds
                        // empty. Rows whose project id is not in the dictionary keep a null name.
                        foreach (DataRow dr in dtResult.Rows)
                        {
                            string projectId = dr["ProjectId"].ToString();
                            if (dicProj.ContainsKey(projectId))
                                dr["ProjectName"] = dicProj[projectId];

                        }
                    }
                }
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetUserContactList - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        /// <summary>
        /// Gets the supervisor by projetct ids.
        /// </summary>
        /// <param name="_contextId">The context id.</param>
        /// <param name="_projectIds">The project ids.</param>
        /// <returns></returns>
        public DataTable GetSupervisorByProjetctIds(int _contextId, List<string> _projectIds)
        {
            VxDbClient dbConnection = null;
            DataTable dtResult = null;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Joins MessagingContacts to tblAgents for first and last names and to
                    // tblObjects for the login name, on the contact's UserId.
                    string sQuery = "select MessagingContacts.ProjectId, MessagingContacts.UserId, tblAgents.FirstName, tblAgents.LastName,";
                    sQuery += string.Format(" tblObjects.Name as UserName from MessagingContacts ");
                    sQuery += string.Format(" INNER JOIN tblAgents ON tblAgents.k_id =MessagingContacts.UserId");
                    sQuery += string.Format(" INNER JOIN  tblObjects ON (MessagingContacts.UserId = tblObjects.k_Id) ");

                    // With an empty list, no WHERE clause is added, so every contact in the table
                    // is read and then filtered only by context.
                    if (_projectIds.Count > 0)
                    {
                        // Each id is parsed to int and printed again before being joined, so
                        // ["12","7"] becomes "12,7". A non-numeric id throws FormatException,
                        // which is logged and gives a null result.
                        string projectIds = string.Join(",", _projectIds.ConvertAll<string>(id => int.Parse(id).ToString()).ToArray());
                        sQuery += string.Format(" WHERE MessagingContacts.ProjectId in ({0})", projectIds);
                    }
                    DataSet ds = dbConnection.ExecuteQuery(sQuery);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        // Rows are collected first and removed after the loop, because removing
                        // rows from a DataRowCollection while enumerating it throws.
                        List<DataRow> invalideRows = new List<DataRow>();
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Assumes UserId comes back as int; any other type throws
                            // InvalidCastException and the whole method returns null.
                            int userId = (int)dr["UserId"];
                            // GetUserContextID opens its own connection, so this costs one extra
                            // database round trip per returned contact.
                            if (GetUserContextID(userId) != _contextId)
                                invalideRows.Add(dr);
                        }

                        foreach (DataRow dr in invalideRows)
                        {
                            ds.Tables[0].Rows.Remove(dr);
                            ds.Tables[0].AcceptChanges();
                        }

                        // Adds an empty ProjectName column, which GetUserContactList fills from
                        // its project dictionary.
                        ds.Tables[0].Columns.Add(new DataColumn("ProjectName", typeof(string)));
                        ds.Tables[0].AcceptChanges();

                        dtResult = ds.Tables[0];
                    }
                }
                else
                    VxLogger.Instance.LogError("MessagingData.GetSupervisorByProjetctIds - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetSupervisorByProjetctIds - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        /// <summary>
        /// Gets the name of the project by ids.
        /// </summary>
        /// <param name="_projectIds">The project ids.</param>
        /// <returns></returns>
        public DataTable GetProjectNameByIDs(List<int> _projectIds)
        {
            VxDbClient dbConnection = null;
            DataTable dtResult = null;
            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Ids are joined with commas, so [3, 5] gives "3,5" and the filter becomes
                    // tblObjects.k_Id IN (3,5). An empty list gives IN (), which SQL Server
                    // rejects; the error is logged and null is returned. GetUserProjects only
                    // calls this with a non-empty list.
                    string sProjectIds = String.Join(",", _projectIds.ConvertAll<string>(i => i.ToString()).ToArray());
                    string sTables = string.Format(" tblObjects.k_Id IN ({0}) ", sProjectIds);

                    string sQuery = string.Format("select tblObjects.k_Id as ProjectId,  tblObjects.Name as ProjectName from tblObjects where ({0})", sTables);

                    DataSet ds = dbConnection.ExecuteQuery(sQuery);
                    if (ds.Tables.Count > 0)
                        dtResult = ds.Tables[0];
                }
                else
                    VxLogger.Instance.LogError("MessagingData.GetProjectNameByIDs - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetProjectNameByIDs - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        /// <summary>
        /// Gets the user context ID.
        /// </summary>
        /// <param name="_userId">The user id.</param>
        /// <returns></returns>
        private int GetUserContextID(int _userId)
        {
            VxDbClient dbConnection = null;
            int contextID = 0;
            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Asks the stored procedure for the context of the given object id and reads
                    // back a single value.
                    object contextIDResult = dbConnection.RetrieveScalarStoredProc("VX_sp_GetObjectContext", new[] {
                                                                      new VxDbParameter(VxDbType.Sql, "@objectId", _userId) });

                    // The unboxing cast needs a boxed int. DBNull or any other type throws, is
                    // logged, and leaves the result at 0, as does a missing connection.
                    if (contextIDResult != null)
                        contextID = (int)contextIDResult;
                }
                else
                    VxLogger.Instance.LogError("MessagingData.GetUserContextID - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetUserContextID - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return contextID;
        }

        #endregion

        #region Messages
        /// <summary>
        /// Gets the sent messages.
        /// </summary>
        /// <param name="_userId">The user id.</param>
        /// <returns></returns>
        public DataTable GetSentMessages(uint _userId)
        {
            DataTable dtResult = null;
            VxDbClient dbConnection = null;
            string sQuery = string.Empty;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Sent items come from MessageInbox rows where this user is SenderId. DISTINCT
                    // drops duplicate rows that the joins can produce.
                    sQuery = "select DISTINCT MessageInbox.MsgId,MessageInbox.SenderId, MessageInbox.Subject, MessageInbox.Body, MessageInbox.DateReceived,MessageInbox.RecipientId,";
                    sQuery += string.Format(" USM_User.UserName as RecipientName, tblAgents.FirstName+' '+ tblAgents.LastName as FullName from MessageInbox ");
                    sQuery += string.Format(" INNER JOIN tblAgents on tblAgents.k_id = MessageInbox.RecipientId ");
                    sQuery += string.Format(" INNER JOIN tblPages on tblPages.k_Id = MessageInbox.RecipientId ");
                    // tblPages.StaticValue holds the user id as text. STR pads the number to a
                    // fixed width and LTRIM strips the padding, so UserId 42 matches "42".
                    sQuery += string.Format(" INNER JOIN USM_User on LTRIM(STR(USM_User.UserId)) = tblPages.StaticValue ");
                    // This inner join adds no columns. It only drops rows whose user has no
                    // matching USM_Context entry.
                    sQuery += string.Format(" INNER JOIN USM_Context on USM_Context.ContextId= USM_User.ContextId ");
                    // Rows soft-deleted by DeleteSentMessageByID have Deleted set and are left out
                    // here.
                    sQuery += string.Format(" WHERE ((MessageInbox.SenderId = '{0}') and (MessageInbox.Deleted='false'))", _userId);

                    DataSet ds = dbConnection.ExecuteQuery(sQuery);
                    if (ds.Tables.Count > 0)
                        dtResult = ds.Tables[0];
                }
                else
                    VxLogger.Instance.LogError("MessagingData.GetSentMessages - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetSentMessages - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        /// <summary>
        /// Gets the sent message by ID.
        /// </summary>
        /// <param name="_msgId">The MSG id.</param>
        /// <param name="_senderId">The sender id.</param>
        /// <returns></returns>
        public DataTable GetSentMessageByID(string _msgId, uint _senderId)
        {
            DataTable dtResult = null;
            VxDbClient dbConnection = null;

            try
            {

                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    string sQuery = "select DISTINCT MessageInbox.MsgId,MessageInbox.SenderId, MessageInbox.Subject, MessageInbox.Body, MessageInbox.DateReceived,MessageInbox.RecipientId,";
                    sQuery += string.Format(" USM_User.UserName as RecipientName, tblAgents.FirstName+' '+ tblAgents.LastName as FullName from MessageInbox ");
                    sQuery += string.Format(" INNER JOIN tblAgents on tblAgents.k_id = MessageInbox.RecipientId ");
                    sQuery += string.Format(" INNER JOIN tblPages on tblPages.k_Id = MessageInbox.RecipientId ");
                    sQuery += string.Format(" INNER JOIN USM_User on LTRIM(STR(USM_User.UserId)) = tblPages.StaticValue ");
                    sQuery += string.Format(" INNER JOIN USM_Context on USM_Context.ContextId= USM_User.ContextId ");
                    // Same shape as GetSentMessages, but it selects by message id and has no
                    // Deleted filter, so a soft-deleted message can still be read by its id.
                    sQuery += string.Format(" WHERE ((MessageInbox.SenderId = '{0}') AND MsgId='{1}')", _senderId, EscapeSqlString(_msgId));

                    DataSet ds = dbConnection.ExecuteQuery(sQuery);
                    if (ds.Tables.Count > 0)
                        dtResult = ds.Tables[0];
                }
                else
                    VxLogger.Instance.LogError("MessagingData.GetSentMessageByID - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetSentMessageByID - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        /// <summary>
        /// Gets the received messages.
        /// </summary>
        /// <param name="_forUserId">For user id.</param>
        /// <returns></returns>
        public DataTable GetReceivedMessages(uint _forUserId)
        {
            DataTable dtResult = null;
            VxDbClient dbConnection = null;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Received items come from MessageOutBox joined to one MessageOutBoxRecipient
                    // row per recipient. SentDate on that row stays null until the message is
                    // opened through GetReceivedMessageByID.
                    string sQuery = "select DISTINCT MessageOutBox.MsgId, MessageOutBox.Subject, MessageOutBox.Body, MessageOutBox.CreationDate, MessageOutBoxRecipient.SentDate,";
                    sQuery += string.Format(" MessageOutBox.SenderId, MessageOutBox.SenderName, tblAgents.FirstName +' '+ tblAgents.LastName as FullName from MessageOutBox ");
                    sQuery += string.Format(" INNER JOIN MessageOutBoxRecipient ON MessageOutBox.MsgId = MessageOutBoxRecipient.MsgId ");
                    sQuery += string.Format(" INNER JOIN tblAgents on tblAgents.k_id = MessageOutBox.SenderId ");
                    // Only messages whose sender exists in tblAgents are returned, because of the
                    // inner join on SenderId.
                    sQuery += string.Format(" WHERE (MessageOutBoxRecipient.RecipientId = {0})", _forUserId);

                    DataSet ds = dbConnection.ExecuteQuery(sQuery);
                    if (ds.Tables.Count > 0)
                        dtResult = ds.Tables[0];
                }
                else
                    VxLogger.Instance.LogError("MessagingData.GetReceivedMessages - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetReceivedMessages - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        /// <summary>
        /// Gets the received message by ID.
        /// </summary>
        /// <param name="_msgId">The MSG id.</param>
        /// <param name="_senderId">The sender id.</param>
        /// <param name="_recipientId">The recipient id.</param>
        /// <returns></returns>
        public DataTable GetReceivedMessageByID(string _msgId, uint _senderId, uint _recipientId)
        {
            DataTable dtResult = null;
            VxDbClient dbConnection = null;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    string sQuery = "select DISTINCT MessageOutBox.MsgId, MessageOutBox.Subject, MessageOutBox.Body, MessageOutBox.CreationDate,";
                    sQuery += string.Format(" MessageOutBox.SenderId, MessageOutBox.SenderName, tblAgents.FirstName +' '+ tblAgents.LastName as FullName from MessageOutBox ");
                    sQuery += string.Format(" INNER JOIN MessageOutBoxRecipient ON MessageOutBox.MsgId = MessageOutBoxRecipient.MsgId ");
                    sQuery += string.Format(" INNER JOIN tblAgents on tblAgents.k_id = MessageOutBox.SenderId ");
                    // Matches recipient, message id and sender together; the message id is escaped
                    // before it goes into the quoted literal.
                    sQuery += string.Format(" WHERE (MessageOutBoxRecipient.RecipientId = {0}) and (MessageOutBoxRecipient.MsgId = '{1}' and (MessageOutbox.SenderId={2}))", _recipientId, EscapeSqlString(_msgId), _senderId);
                    // The batch then stamps SentDate with the current UTC time, which marks the
                    // message as read, so GetAgentNewMessagesCount stops counting it. The UPDATE
                    // runs even if the SELECT found no row, and it does not check the sender.
                    sQuery += string.Format(";UPDATE [MessageOutBoxRecipient] SET [SentDate]=GETUTCDATE() WHERE [RecipientId]={0} AND [MsgId]='{1}'", _recipientId, EscapeSqlString(_msgId));

                    DataSet ds = dbConnection.ExecuteQuery(sQuery);
                    // Tables[0] is the SELECT result; the UPDATE returns no rows.
                    if (ds.Tables.Count > 0)
                        dtResult = ds.Tables[0];
                }
                else
                    VxLogger.Instance.LogError("MessagingData.GetReceivedMessageByID - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetReceivedMessageByID - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        /// <summary>
        /// Gets the agent new messages count.
        /// </summary>
        /// <param name="_agentId">The agent id.</param>
        /// <returns></returns>
        public int GetAgentNewMessagesCount(uint _agentId)
        {
            int result = 0;
            VxDbClient dbConnection = null;
            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Counts recipient rows for this agent whose SentDate is still null, meaning
                    // messages not yet opened, and only those whose sender is in tblAgents.
                    string sQuery = "SELECT COUNT(*) FROM [MessageOutBox] ";
                    sQuery += string.Format(" INNER JOIN MessageOutBoxRecipient ON ((MessageOutBox.MsgId = MessageOutBoxRecipient.MsgId) and (MessageOutBoxRecipient.SentDate is null))");
                    sQuery += string.Format(" INNER JOIN tblAgents on tblAgents.k_id = MessageOutBox.SenderId ");
                    sQuery += string.Format(" WHERE (MessageOutBoxRecipient.SentDate is null) and (MessageOutBoxRecipient.RecipientId = '{0}')", _agentId);

                    object count = dbConnection.RetrieveScalar(sQuery);
                    // A null or DBNull scalar, or text that does not parse, leaves the count at 0.
                    if (count != null && count != DBNull.Value)
                        int.TryParse(count.ToString(), out result);
                }
                else
                    VxLogger.Instance.LogError("MessagingData.GetAgentNewMessagesCount - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetAgentNewMessagesCount - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes the received message by ID.
        /// </summary>
        /// <param name="_recipientId">The recipient id.</param>
        /// <param name="_msgId">The MSG id.</param>
        /// <returns></returns>
        public bool DeleteReceivedMessageByID(uint _recipientId, string _msgId)
        {
            bool result = false;
            VxDbClient dbConnection = null;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // Hard-deletes only this recipient's row. The MessageOutBox message and other
                    // recipients' rows stay in place.
                    string sQuery = string.Format("DELETE From MessageOutBoxRecipient WHERE ((RecipientId = {0}) and (MsgId='{1}'))", _recipientId, EscapeSqlString(_msgId));
                    // Returns the client's own boolean result for the statement, or false after an
                    // exception.
                    result = dbConnection.ExecuteNonQuery(sQuery);
                }
                else
                    VxLogger.Instance.LogError("MessagingData.DeleteReceivedMessageByID - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.DeleteReceivedMessageByID - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes the sent message by ID.
        /// </summary>
        /// <param name="_senderId">The sender id.</param>
        /// <param name="_msgId">The MSG id.</param>
        /// <returns></returns>
        public bool DeleteSentMessageByID(uint _senderId, string _msgId)
        {
            bool result = false;
            VxDbClient dbConnection = null;

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // A soft delete: the MessageInbox row stays in the table with Deleted set, and
                    // GetSentMessages then hides it.
                    string sQuery = string.Format("UPDATE MessageInBox set Deleted = 'True'  WHERE ((SenderId = {0}) and (MsgId='{1}'))", _senderId, EscapeSqlString(_msgId));
                    result = dbConnection.ExecuteNonQuery(sQuery);
                }
                else
                    VxLogger.Instance.LogError("MessagingData.DeleteSentMessageByID - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.DeleteSentMessageByID - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets the user projects.
        /// </summary>
        /// <param name="_contextName">Name of the context.</param>
        /// <param name="_userName">Name of the user.</param>
        /// <param name="_language">The language.</param>
        /// <returns></returns>
        private DataTable GetUserProjects(string _contextName, string _userName, string _language)
        {
            VxDbClient dbConnection = null;
            DataTable dtResult = null;

            try
            {
                // Never null. An empty list means the user has no modules or the module lookup
                // failed.
                List<int> projectIds = GetProjectIdsForUser(_contextName, _userName, _language);

                if (projectIds.Count > 0)
                    dtResult = GetProjectNameByIDs(projectIds);
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.GetUserProjects - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return dtResult;
        }

        #endregion

        /// <summary>
        /// Sends the agent message.
        /// </summary>
        /// <param name="_senderId">The sender id.</param>
        /// <param name="_senderName">Name of the sender.</param>
        /// <param name="_recipientIdList">The recipient id list.</param>
        /// <param name="_subject">The subject.</param>
        /// <param name="_body">The body.</param>
        /// <returns></returns>
        public bool SendAgentMessage(uint _senderId, string _senderName, List<uint> _recipientIdList, string _subject, string _body)
        {
            bool result = false;
            VxDbClient dbConnection = null;
            // Looked up once, before the try block and on its own connection. GetUserContextID
            // catches its own errors, so a failed lookup only means the messages are sent with
            // context 0.
            int senderContextID = GetUserContextID((int)_senderId);
            List<uint> notSentToList = new List<uint>();

            try
            {
                dbConnection = CreateNewConnection();
                if (dbConnection != null)
                {
                    // These parameter objects are built once and passed to every call in the loop.
                    // Only @recipientId is created fresh for each recipient.
                    VxDbParameter senderId = new VxDbParameter(VxDbType.Sql, "@senderId", (int)_senderId);
                    VxDbParameter subject = new VxDbParameter(VxDbType.Sql, "@subject", _subject);
                    VxDbParameter body = new VxDbParameter(VxDbType.Sql, "@msgBody", _body);
                    VxDbParameter senderName = new VxDbParameter(VxDbType.Sql, "@senderName", _senderName);
                    VxDbParameter contextId = new VxDbParameter(VxDbType.Sql, "@contextId", senderContextID);

                    foreach (uint recipientId in _recipientIdList)
                    {
                        int resultCode = dbConnection.ExecuteNonQueryStoredProc("sp_SendAgentMessage", new[] {
                                                                  new VxDbParameter(VxDbType.Sql, "@recipientId", (int)recipientId),
                                                                  senderId,
                                                                  subject,
                                                                  body,
                                                                  senderName,
                                                                  contextId });
                        // A procedure result of -1 is recorded for that recipient, and the loop
                        // continues with the next one.
                        if (resultCode == -1)
                            notSentToList.Add(recipientId);
                    }
                    // True once the loop finishes, even if some recipients returned -1. An empty
                    // list gives true with no calls made. An exception part way through leaves
                    // earlier recipients' messages sent and returns false.
                    result = true;
                }
                else
                    VxLogger.Instance.LogError("MessagingData.SendAgentMessage - Can't connect to the database");
            }
            catch (Exception exp)
            {
                VxLogger.Instance.LogError(string.Format("MessagingData.SendAgentMessage - Got exception: {0}", exp));
            }
            finally
            {
                if (dbConnection != null)
                {
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            return result;
        }
    }
}
