/*
 * Records each data-exchange run in two SQL Server tables and turns a stored run back into a
 * plain-text report. SynchroLog holds one header row per run and SynchroLogDetails holds one row
 * per object handled. The instance methods follow a fixed order: set the descriptive properties,
 * call BeginTransfertLog to create or reuse a database client and insert the header, call
 * AddLogDetail for each object, then call EndTransfertLog to close the run and release a client
 * the instance created itself. The static methods and the byte-count and merge methods each open
 * and dispose their own VxDbClient for every call. All values reach the database as literals built
 * into SQL text by SqlFormatString. ProcessDetailLog reads a four-table DataSet and builds a list
 * of column-aligned lines through AddString and NewLine.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data
{
    /// <summary>
    /// Log DataExchange Execution
    /// </summary>
    public class DataXferLog : IDisposable
    {
        #region const

        /// <summary>
        /// Each member's name is written as text into [ObjectType] through ToString in
        /// AddLogDetail. ProcessDetailLog filters on the same literals ('CASE', 'FILE', 'MODULE',
        /// 'MAIL', 'DOSCMD', 'AGENTQUOTA', 'QUESTIONNAIRE'), so renaming a member changes the
        /// stored value and the report stops finding those rows.
        /// </summary>
        public enum LogObjectType
        {
            OTHER,
            QUOTA,
            QUESTIONNAIRE,
            CASE,
            FILE,
            APPOINTMENT,
            MODULE,
            MAIL,
            DOSCMD,
            CALLBACK,
            CONFIG,
            MSGCONTACT,
            AGENTQUOTA,
            RESET
        }

        /// <summary>
        /// Stored as its name text in [Status]. SetLogDetailStatus compares against the literal
        /// 'WARNING' and the report compares against 'OK', so these names are part of the stored
        /// data.
        /// </summary>
        public enum LogStatus
        {
            ERROR, OK, WARNING
        }
        #endregion

        #region private members
        /// <summary>
        /// Identifies the SynchroLog row. Guid.Empty means no run has been begun, and AddLogDetail
        /// rejects that state.
        /// </summary>
        private System.Guid logId = System.Guid.Empty;
        private string userName = String.Empty;
        /// <summary>
        /// A value of 0 is written as SQL NULL in the UserId column by BeginTransfertLog.
        /// </summary>
        private int userId = 0;

        private string workStation = String.Empty;
        private string serverName = String.Empty;
        private string applicationVersion = String.Empty;

        private string remoteIPAddress = String.Empty;

        /// <summary>
        /// Set to true in the finally block of EndTransfertLog(bool) and never reset in this class.
        /// Once it is set, BeginTransfertLog and AddLogDetail throw for this instance.
        /// </summary>
        private bool completedLog = false;
        /// <summary>
        /// True only when BeginTransfertLog constructed the client itself. Dispose and
        /// EndTransfertLog dispose the client only in that case, so a client supplied through
        /// DbClient is left for its caller to release.
        /// </summary>
        private bool ownDbClient = false;

        /// <summary>
        /// BeginTransfertLog always inserts 0 for both database totals, whatever these properties
        /// hold. The stored totals grow only through UpdateLogBytesCount.
        /// </summary>
        private uint bytesReceived = 0;
        private uint bytesSent = 0;

        /// <summary>
        /// The connection used by BeginTransfertLog and AddLogDetail. The other database methods
        /// ignore it and open their own client.
        /// </summary>
        private VxDbClient dbClient = null;

        #endregion

        #region public properties
        public string RemoteIPAddress
        {
            set { remoteIPAddress = value; }
            get { return remoteIPAddress; }
        }
        public uint BytesSent { set { bytesSent = value; } get { return bytesSent; } }
        public uint BytesReceived { set { bytesReceived = value; } get { return bytesReceived; } }
        public String ApplicationVersion {
            set { applicationVersion = value; }
            get { return applicationVersion; }
        }
        public bool IsLogCompleted { get { return completedLog; } }
        /// <summary>
        /// Write-only property. Setting it before BeginTransfertLog makes the run use this client
        /// without taking ownership, so EndTransfertLog and Dispose will not dispose it.
        /// </summary>
        public VxDbClient DbClient {
            set { dbClient = value; }
        }        //We will use it to log (this is the object that talks to the database)

        public string ServerName { set { serverName = value; } get { return serverName; } }
        public string WorkStation { set { workStation = value; } get { return workStation; } }
        public Guid LogId { set { logId = value; } get { return logId; } }
        public int UserId { set { userId = value; } get { return userId; } }
        public string UserName { set { userName = value; } get { return userName; } }
        #endregion

        #region constructor/destructor
        public DataXferLog()
        {
        }
        /// <summary>
        /// Releases only an owned client. After EndTransfertLog has run, dbClient is already null,
        /// so this does nothing.
        /// </summary>
        public void Dispose()
        {
            if (ownDbClient && dbClient != null)
            {
                dbClient.Dispose();
                dbClient = null;
            }
        }
        #endregion

        #region Database Transaction Tracing
        /// <summary>
        /// Turns a string into a quoted T-SQL literal. Null becomes the unquoted word NULL, single
        /// quotes are doubled, and "--" becomes "__". Example: O'Brien--x becomes 'O''Brien__x'.
        /// Because of the replacement, any value containing "--" is stored with underscores
        /// instead.
        /// </summary>
        private static string SqlFormatString(string _input)
        {
            if (_input == null)
                return "NULL";
            // Quotes are doubled before the outer quotes are added, so the wrapping quotes
            // themselves are not doubled.
            _input = _input.Replace("'", "''");
            _input = _input.Replace("--", "__"); //The only inline SQL comment is “--”.
            return "'" + _input + "'";
        }

        /// <summary>
        /// Inserts the header row inside an IF NOT EXISTS on LogId plus ApplicationName. Calling it
        /// again with an id that already exists for this application leaves the first row
        /// unchanged, including its DateStart. The start time comes from the server through
        /// GETUTCDATE, not from this machine's clock.
        /// </summary>
        public void BeginTransfertLog(Guid _logId, int _contextId)
        {
            // The field is assigned before the Empty check, so even a rejected Guid.Empty argument
            // overwrites the stored id.
            logId = _logId;
            if (logId == System.Guid.Empty)
                throw new Exception("You must pass a log id");

            string query = null;

            try
            {
                // Ensure that the log is not completed completed
                if (IsLogCompleted)
                    throw new Exception("Cannot create an existing completed log");

                // Are we started
                if (dbClient == null)
                {
                    // The ownership flag is set before the constructor runs. Dispose and
                    // EndTransfertLog test dbClient for null as well as checking the flag.
                    ownDbClient = true;
                    dbClient = new VxDbClient(VxDbType.Sql, DataManager.DBConnectionString);
                }

                // Check if a log already exist
                query = "IF NOT EXISTS (SELECT * FROM [SynchroLog] WHERE [LogId]=" + SqlFormatString(logId.ToString());
                query += " AND [ApplicationName]=" + SqlFormatString(DataManager.ApplicationName) + ") ";
                query += "INSERT INTO [SynchroLog] ([LogId], [ApplicationName],[UserId],[UserName],[WorkStation],[Server],[DateStart],[ApplicationVersion],[RemoteIPAddr],[TotalBytesSent],[TotalBytesReceived],[ContextId]) ";
                // The values go into the SQL text in order: the id and application name, UserId (0
                // becomes NULL), the quoted strings, then literal 0 for both byte totals and the
                // context id as a number.
                query += String.Format("VALUES ({0},{1},{2},{3},{4},{5},GETUTCDATE(),{6},{7},{8},{9},{10})",
                    SqlFormatString(logId.ToString()),
                    SqlFormatString(DataManager.ApplicationName),
                    userId == 0 ? "NULL" : userId.ToString(),
                    SqlFormatString(UserName),
                    SqlFormatString(WorkStation),
                    SqlFormatString(ServerName),
                    SqlFormatString(ApplicationVersion),
                    SqlFormatString(RemoteIPAddress),
                    0, 0, _contextId);

                dbClient.ExecuteNonQuery(query);
            }
            catch (Exception e)
            {
                // Only the message is logged, then the same exception is rethrown so the caller
                // still sees the original failure.
                NLog.LogManager.GetLogger("Torrira.Framework").Warn(e.Message);
                throw;
            }
        }
        /// <summary>
        /// Closes the run by passing the stored logId to the static overload. The finally block
        /// marks the instance completed and releases an owned client even if that update fails, so
        /// no further details can be added afterwards.
        /// </summary>
        public void EndTransfertLog(bool _isSuccess)
        {
            try
            {
                EndTransfertLog(logId, _isSuccess);

            }
            finally
            {
                completedLog = true;

                // Ce rassurer que le db client est release
                if (ownDbClient && dbClient != null)
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
        }
        /// <summary>
        /// Opens its own client and sets DateEnd and Success. The WHERE clause matches only rows
        /// whose Success is NULL or 1, so a run already marked failed keeps Success=0 and its
        /// DateEnd. Example: after AddLogDetail with ERROR sets Success=0, a later
        /// EndTransfertLog(true) updates nothing. Failures here are logged but not rethrown.
        /// </summary>
        public static void EndTransfertLog(Guid _logId, bool _isSuccess)
        {
            NLog.LogManager.GetLogger("Torrira.Framework").Trace("EndTransfertLog");
            VxDbClient dbClient = null;
            String query = null;
            try
            {
                dbClient = new VxDbClient(VxDbType.Sql, DataManager.DBConnectionString);
                query = string.Format("UPDATE [SynchroLog] SET [DateEnd]=GETUTCDATE(),[Success]={0} WHERE [LogId]={1} AND ( [Success] IS NULL OR [Success] = 1)", _isSuccess ? 1 : 0, SqlFormatString(_logId.ToString()));
                dbClient.ExecuteNonQuery(query);
            }
            catch (Exception e)
            {
                // The exception is swallowed, so callers get no signal that the closing update
                // failed.
                NLog.LogManager.GetLogger("Torrira.Framework").Warn(e.ToString());
            }
            finally
            {
                if (dbClient != null) dbClient.Dispose();
            }
        }

        /// <summary>
        /// Adds the two deltas to the stored totals instead of replacing them. Example: stored
        /// totals of 1000 sent and 500 received, after a call with 200 and 50, become 1200 and 550.
        /// The IF EXISTS makes an unknown _logId a silent no-op. The method uses the _logId
        /// argument, not the instance field, and opens its own client.
        /// </summary>
        public void UpdateLogBytesCount(Guid _logId, uint _sent, uint _received)
        {
            VxDbClient dbClient = null;
            String query = null;
            try
            {
                dbClient = new VxDbClient(VxDbType.Sql, DataManager.DBConnectionString);
                query = string.Format("IF EXISTS (SELECT * FROM [SynchroLog] WHERE [LogId]={2}) UPDATE [SynchroLog] SET [TotalBytesSent]=[TotalBytesSent]+{0},[TotalBytesReceived]=[TotalBytesReceived]+{1} WHERE [LogId]={2}", _sent, _received, SqlFormatString(_logId.ToString()));
                dbClient.ExecuteNonQuery(query);
            }
            catch (Exception e)
            {
                NLog.LogManager.GetLogger("Torrira.Framework").Warn(e.ToString());
                throw;
            }
            finally
            {
                if (dbClient != null) dbClient.Dispose();
            }
        }

        /// <summary>
        /// Merges rows from a DataTable into SynchroLogDetails as one SQL batch. Each row becomes
        /// an update-or-insert keyed on LogDetailId, ProjectId, ObjectType and ObjectKey. Every row
        /// is tagged with the same _logDetailId and _logId. The table must have the columns
        /// ProjectId, ObjectType, ObjectKey, Status, Sent and Comment, or the row indexer throws. A
        /// null table returns before any connection is opened.
        /// </summary>
        public void OverWriteWithOtherSideLogs(Guid _logId, Guid _logDetailId, DataTable _dt)
        {
            VxDbClient _dbClient = null;
            String query = "";
            string logIdStr, objectKey, status, comment, sent, objectType, projId;
            try
            {
                if (_dt == null)
                    return;
                _dbClient = new VxDbClient(VxDbType.Sql, DataManager.DBConnectionString);

                foreach (DataRow dr in _dt.Rows)
                {
                    // The variable named comment holds the quoted LogDetailId, not a comment. The
                    // same literal is used in both the match and the insert.
                    logIdStr = SqlFormatString(_logId.ToString());
                    comment = SqlFormatString(_logDetailId.ToString());
                    // The number is formatted with the invariant culture, so the SQL text never
                    // gains culture-specific digits or separators.
                    projId = (dr["ProjectId"] == DBNull.Value) ? "NULL" : Convert.ToInt32(dr["ProjectId"]).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    objectType = (dr["ObjectType"] == DBNull.Value) ? "NULL" : SqlFormatString(dr["ObjectType"].ToString());
                    objectKey = (dr["ObjectKey"] == DBNull.Value) ? "NULL" : SqlFormatString(dr["ObjectKey"].ToString());
                    status = (dr["Status"] == DBNull.Value) ? "NULL" : SqlFormatString(dr["Status"].ToString());
                    // The stored Sent flag is the inverse of the incoming one. A row the table
                    // marks as sent (true) is written as 0, and one marked false is written as 1.
                    sent = null;
                    if (dr["Sent"] != DBNull.Value)
                        sent = !Convert.ToBoolean(dr["Sent"]) ? "1" : "0";
                    query += "IF EXISTS (SELECT * FROM [SynchroLogDetails] WHERE [LogDetailId]=" + comment + " AND [ProjectId]=" + projId + " AND [ObjectType]=" + objectType + " AND [ObjectKey]=" + objectKey + ") BEGIN ";
                    query += " UPDATE [SynchroLogDetails] SET [Status]=" + status + ",[Sent]=" + sent;
                    // The update changes Comment only when the incoming text is non-empty, so an
                    // existing comment survives an empty one. The insert branch still writes
                    // whatever is present.
                    if (dr["Comment"] != DBNull.Value && dr["Comment"].ToString().Length > 0)
                        query += string.Format(",[Comment]={0}", SqlFormatString(dr["Comment"].ToString()));
                    query += string.Format(" WHERE [LogDetailId]={0} AND [ProjectId]={1} AND [ObjectType]={2} AND [ObjectKey]={3} END ELSE BEGIN ", comment, projId, objectType, objectKey);
                    query += " INSERT INTO [SynchroLogDetails] ([LogDetailId],[LogId],[ProjectId],[ObjectType],[ObjectKey],[Status],[Sent],[Comment]) VALUES (";
                    query += string.Format("{0},{1},{2},{3},{4},{5},{6},{7}) END;", comment, logIdStr,
                        projId, objectType, objectKey, status, sent,
                        (dr["Comment"] == DBNull.Value) ? "NULL" : SqlFormatString(dr["Comment"].ToString()));

                }
                // All per-row statements run in one ExecuteNonQuery call. A table with no rows
                // leaves the query empty, so nothing is executed.
                if (!string.IsNullOrEmpty(query))
                    _dbClient.ExecuteNonQuery(query);
            }
            catch (Exception e)
            {
                NLog.LogManager.GetLogger("Torrira.Framework").Warn(e.ToString());
                throw;
            }
            finally
            {
                if (_dbClient != null) _dbClient.Dispose();
            }
        }

        /// <summary>
        /// Updates one detail's status through its own connection. For ERROR it first marks the
        /// parent SynchroLog failed and sets DateEnd. Detail rows whose status is already 'WARNING'
        /// are never overwritten. Comment is changed only when the argument is non-empty.
        /// </summary>
        public static void SetLogDetailStatus(Guid _logDetailId, LogStatus _status, string _comment)
        {
            NLog.LogManager.GetLogger("Torrira.Framework").Trace("SetLogDetailStatus");
            VxDbClient dbClient = null;

            try
            {
                dbClient = new VxDbClient(VxDbType.Sql, DataManager.DBConnectionString);
                System.Text.StringBuilder query = new System.Text.StringBuilder();

                if (_status == LogStatus.ERROR)
                {
                    query.AppendLine("DECLARE @LogID  nvarchar(50);");
                    // The Guid is placed in quotes using its default hyphenated format, the same
                    // text SqlFormatString(_logDetailId.ToString()) would produce. TOP 1 takes the
                    // parent from the first matching detail row.
                    query.AppendLine(string.Format("SET @LogID = (SELECT TOP 1 LogId FROM SynchroLogDetails WHERE LogDetailId = '{0}' ) ", _logDetailId));
                    // If no detail row carries this id, @LogID stays NULL and the parent update is
                    // skipped, while the detail UPDATE below still runs and matches nothing.
                    query.AppendLine("IF(@LogID IS NOT NULL) ");
                    query.AppendLine("BEGIN");
                    // Unlike the static EndTransfertLog, this update ignores the current Success
                    // value, so it also turns a run that succeeded back into a failure.
                    query.AppendLine("     UPDATE SynchroLog SET Success = 0,  DateEnd=GETUTCDATE() WHERE LogId = @LogID; ");
                    query.AppendLine("END");
                    query.AppendLine("");
                }

                if (!string.IsNullOrEmpty(_comment))
                {
                    query.AppendLine(string.Format("UPDATE [SynchroLogDetails] SET [Status]={0},[Comment]={1} WHERE [LogDetailId]={2} AND [Status] != 'WARNING'",
                        SqlFormatString(_status.ToString()), SqlFormatString(_comment), SqlFormatString(_logDetailId.ToString())));
                }
                else
                {
                    query.AppendLine(string.Format("UPDATE [SynchroLogDetails] SET [Status]={0} WHERE [LogDetailId]={1}  AND [Status] != 'WARNING'",
                        SqlFormatString(_status.ToString()), SqlFormatString(_logDetailId.ToString())));
                }
                dbClient.ExecuteNonQuery(query.ToString());

            }
            catch (Exception e)
            {
                NLog.LogManager.GetLogger("Torrira.Framework").Warn(e.ToString());
                throw;
            }
            finally
            {
                if (dbClient != null) dbClient.Dispose();
            }
        }

        /// <summary>
        /// Requires a begun, uncompleted run with a client, otherwise it throws before touching the
        /// database. Each call also rewrites the parent row's Success and DateEnd, so the parent
        /// reflects the status of the latest detail, not the worst one. Example: an ERROR detail
        /// followed by an OK detail leaves Success=1.
        /// </summary>
        public void AddLogDetail(int _projectId, LogObjectType _objectType, string _objectKey, string _comment, LogStatus _status, bool _sending, Guid _logDetailId)
        {
            NLog.LogManager.GetLogger("Torrira.Framework").Trace("AddLogDetail");

            // Ensure that the log is not completed completed
            if (IsLogCompleted || System.Guid.Empty == logId || dbClient == null)
                throw new Exception("DataXferLog.AddLogDetail: The log entry has been closed or is not valid.");

            try
            {
                bool isError = _status == LogStatus.ERROR;
                System.Text.StringBuilder query = new System.Text.StringBuilder();
                // Because DateEnd is rewritten on every call, it tracks the time of the latest
                // detail until EndTransfertLog sets it one last time.
                query.AppendLine(string.Format("UPDATE SynchroLog SET Success = {0},  DateEnd=GETUTCDATE() WHERE LogId = {1}; ", isError ? 0 : 1, SqlFormatString(logId.ToString())));
                query.AppendLine();
                query.AppendLine("INSERT INTO [SynchroLogDetails]([LogId],[ProjectId],[ObjectType],[ObjectKey],[Status],[Sent],[LogDetailId],[Comment]) VALUES( ");
                // Several inputs are adjusted before insertion: a project id below 1 is stored as
                // 0, Sent becomes 1 or 0, Guid.Empty for the detail id becomes NULL, and a null
                // key or comment becomes NULL through SqlFormatString.
                query.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7})",
                        SqlFormatString(logId.ToString()),
                        _projectId < 1 ? 0 : _projectId,
                        SqlFormatString(_objectType.ToString()),
                        SqlFormatString(_objectKey),
                        SqlFormatString(_status.ToString()),
                        _sending ? 1 : 0,
                        string.Format("{0}", System.Guid.Empty == _logDetailId ? "NULL" : SqlFormatString(_logDetailId.ToString())),
                        SqlFormatString(_comment)
                        ));
                dbClient.ExecuteNonQuery(query.ToString());

            }
            catch (Exception e)
            {
                NLog.LogManager.GetLogger("Torrira.Framework").Warn(e.ToString());
                throw;
            }
        }

        #region Log details document

        /// <summary>
        /// Starts a new empty line. AddString always writes to the last line, so this call is what
        /// ends a report row.
        /// </summary>
        static void NewLine(ref List<string> _retList)
        {
            _retList.Add("");
        }
        /// <summary>
        /// Pads the last line with spaces up to the column's start and then appends the text.
        /// Column 1 starts at 4, column 2 at 35, column 3 at 55 and column 4 at 65; any other
        /// number means 0. If the line is already past that start, the text is appended directly
        /// with no padding. Example: "    Interviewer:" is 16 characters, so a column 2 value is
        /// preceded by 19 more spaces.
        /// </summary>
        static void AddString(string _s, int _column, ref List<string> _retList)
        {
            // An empty list gets its first line here, so the index of the last element is never
            // -1.
            if (_retList.Count == 0)
                _retList.Add("");
            string tmpStr = _retList[_retList.Count - 1];
            int pos;
            switch (_column)
            {
                case 1:
                    pos = 4;
                    break;
                case 2:
                    pos = 35;
                    break;
                case 3:
                    pos = 55;
                    break;
                case 4:
                    pos = 65;
                    break;
                default:
                    pos = 0;
                    break;
            }
            while (tmpStr.Length < pos)
                tmpStr += " ";
            tmpStr += _s;
            // Strings are immutable, so the padded text replaces the last entry.
            _retList.RemoveAt(_retList.Count - 1);
            _retList.Add(tmpStr);
        }

        /// <summary>
        /// Returns null unless the DataSet has exactly four tables and exactly one summary row.
        /// Table 0 is the summary, 1 the details, 2 the local projects and 3 the opposite side's
        /// projects. _isServer swaps which project table each section reads and which Sent value it
        /// counts. Sections are written in a fixed order: summary, pre-sync commands, sample
        /// upload, file transfer, project synchronization, messaging, post-sync commands.
        /// </summary>
        static List<string> ProcessDetailLog(DataSet _ds, bool _isServer)
        {
            List<string> _retList = null;
            string tmpStr = null;
            DataRow drSummary = null;
            DataTable dtDetails = null;
            DataTable dtClientProjects = null;
            DataTable dtSyncrchProjects = null;
            int prevId = 0;
            DataRow[] drs = null;
            DataRow[] projectDrs = null;
            try
            {
                if (_ds == null || _ds.Tables.Count != 4 || _ds.Tables[0].Rows.Count != 1)
                    return null;

                _retList = new List<string>();
                drSummary = _ds.Tables[0].Rows[0];
                dtDetails = _ds.Tables[1];
                dtClientProjects = _ds.Tables[2];
                dtSyncrchProjects = _ds.Tables[3];

                // Summary
                AddString("Summary", 0, ref _retList); NewLine(ref _retList);
                AddString("Interviewer:", 1, ref _retList);
                // tmpStr starts as null. With no UserName but a UserId, it becomes " (Id. n)".
                // With neither, it stays null, and appending null adds nothing, so the value
                // column is left blank.
                if (drSummary["UserName"] != DBNull.Value)
                    tmpStr = drSummary["UserName"].ToString();
                if (drSummary["UserId"] != DBNull.Value)
                    tmpStr += string.Format(" (Id. {0})", drSummary["UserId"]);
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // Start time
                AddString("Start Time:", 1, ref _retList);
                if (drSummary["DateStart"] != DBNull.Value)
                {
                    DateTime d = (DateTime)drSummary["DateStart"];
                    // The "s" format is sortable date-time text, and Substring(11) keeps what
                    // follows the 'T', such as 14:05:09. The long date part follows the current
                    // culture.
                    tmpStr = d.ToLongDateString() + " " + d.ToString("s").Substring(11);
                }
                else
                    tmpStr = "N/A";
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // End time
                AddString("End Time:", 1, ref _retList);
                if (drSummary["DateEnd"] != DBNull.Value)
                {
                    DateTime d = (DateTime)drSummary["DateEnd"];
                    tmpStr = d.ToLongDateString() + " " + d.ToString("s").Substring(11);
                }
                else
                    tmpStr = "N/A";
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // Success
                AddString("Result:", 1, ref _retList);
                if (drSummary["Success"] != DBNull.Value)
                {
                    // Only the exact text "0" reads as ERROR. Any other non-null text reads as
                    // SUCCESS.
                    if ("0" == drSummary["Success"].ToString())
                        tmpStr = "ERROR";
                    else
                        tmpStr = "SUCCESS";
                }
                else
                    tmpStr = "N/A";
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // Duration
                AddString("Duration:", 1, ref _retList);
                if (drSummary["DateStart"] != DBNull.Value && drSummary["DateEnd"] != DBNull.Value)
                {
                    TimeSpan ts = ((DateTime)drSummary["DateEnd"]) - ((DateTime)drSummary["DateStart"]);
                    // Total hours are floored instead of using the Hours component, so runs longer
                    // than a day do not wrap. Example: 1 day, 2 hours, 3 minutes and 7 seconds
                    // gives TotalHours of about 26.05 and prints "26:03:07".
                    tmpStr = string.Format("{0:D2}:{1:D2}:{2:D2}",(int)Math.Floor(ts.TotalHours),ts.Minutes,ts.Seconds);
                }
                else
                    tmpStr = "N/A";
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // Bytes
                AddString("Total Bytes Sent:", 1, ref _retList);
                if (drSummary["TotalBytesSent"] != DBNull.Value && drSummary["TotalBytesSent"].ToString().Length > 0)
                {
                    uint totalBytesSent = 0;
                    if (uint.TryParse(drSummary["TotalBytesSent"].ToString(), out totalBytesSent))
                    {
                        // Bytes are divided by 1000 and rounded with Math.Round's default to-even
                        // rule. Examples: 1499 gives 1 K, 1500 gives 2 K, and 2500 also gives 2 K.
                        totalBytesSent = (uint)Math.Round((double)totalBytesSent / 1000);
                        tmpStr = string.Format("{0} K", totalBytesSent);
                    }
                    else
                        tmpStr = "N/A";
                }
                else
                    tmpStr = "N/A";
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // Bytes
                AddString("Total Bytes Received:", 1, ref _retList);
                // Mirrors the sent block. Text that is empty or not a valid uint prints N/A.
                if (drSummary["TotalBytesReceived"] != DBNull.Value && drSummary["TotalBytesReceived"].ToString().Length > 0)
                {
                    uint totalRec = 0;
                    if (uint.TryParse(drSummary["TotalBytesReceived"].ToString(), out totalRec))
                    {
                        totalRec = (uint)Math.Round((double)totalRec / 1000);
                        tmpStr = string.Format("{0} K", totalRec);
                    }
                    else
                        tmpStr = "N/A";
                }
                else
                    tmpStr = "N/A";
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // Server Name
                AddString("Server:", 1, ref _retList);
                if (drSummary["Server"] != DBNull.Value)
                {
                    tmpStr = drSummary["Server"].ToString();
                }
                else
                    tmpStr = "N/A";
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // WorkStation
                AddString("WorkStation:", 1, ref _retList);
                if (drSummary["WorkStation"] != DBNull.Value)
                {
                    tmpStr = drSummary["WorkStation"].ToString();
                }
                else
                    tmpStr = "N/A";
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // WorkStation IP
                if (drSummary["RemoteIPAddr"] != DBNull.Value && drSummary["RemoteIPAddr"].ToString().Length > 0)
                {
                    AddString("WorkStation IP:", 1, ref _retList);
                    tmpStr = drSummary["RemoteIPAddr"].ToString();
                    AddString(tmpStr, 2, ref _retList);
                    NewLine(ref _retList);
                }

                // Nr of cases
                AddString("Total Cases Received:", 1, ref _retList);
                // Received cases are OK CASE rows with Sent=0, split by whether the Comment is
                // exactly 'Backup'. The total is printed first, then a line for each non-zero
                // part.
                drs = dtDetails.Select("[Sent]=0 AND [ObjectType]='CASE' AND [Status]='OK' AND [Comment]<>'Backup'");
                int recReturned = drs.Length;
                drs = dtDetails.Select("[Sent]=0 AND [ObjectType]='CASE' AND [Status]='OK' AND [Comment]='Backup'");
                int recBackup = drs.Length;

                if ((recReturned + recBackup) > 0 )
                {
                    tmpStr = string.Format("{0}", recReturned + recBackup);
                    AddString(tmpStr, 2, ref _retList);
                    NewLine(ref _retList);

                    if (recReturned > 0)
                    {
                        tmpStr = string.Format(". {0} returned to server", recReturned);
                        AddString(tmpStr, 2, ref _retList);
                        NewLine(ref _retList);
                    }
                    if (recBackup > 0)
                    {
                        tmpStr = string.Format(". {0} as a backup for the interviewer", recBackup);
                        AddString(tmpStr, 2, ref _retList);
                        NewLine(ref _retList);
                    }
                }
                else
                {
                    tmpStr = "0";
                    AddString(tmpStr, 2, ref _retList);
                    NewLine(ref _retList);
                }

                // Nr of cases Sent
                AddString("Total Cases Sent:", 1, ref _retList);
                // Only rows with Status 'OK' count, so failed outgoing cases are left out of this
                // total.
                drs = dtDetails.Select("[Sent]=1 AND [ObjectType]='CASE' AND [Status]='OK'");
                int countOK = drs.Length;         
                tmpStr = countOK.ToString();
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // Client Version
                AddString("Client Version:", 1, ref _retList);
                if (drSummary["ApplicationVersion"] != DBNull.Value)
                {
                    tmpStr = drSummary["ApplicationVersion"].ToString();
                }
                else
                    tmpStr = "N/A";
                AddString(tmpStr, 2, ref _retList);
                NewLine(ref _retList);

                // Before Command Line
                drs = dtDetails.Select("[ObjectType]='DOSCMD' AND [Comment] LIKE 'BEFORE%' AND [Status]='OK'");
                projectDrs = dtDetails.Select("[ObjectType]='DOSCMD' AND [Comment] LIKE 'BEFORE%' AND [Status]<>'OK'");
                if (drs.Length > 0 || projectDrs.Length > 0)
                {
                    NewLine(ref _retList);
                    AddString("Pre Synch. Commands Execution", 0, ref _retList);
                    NewLine(ref _retList);
                    AddString("Status:", 1, ref _retList);
                    if (projectDrs.Length > 0)
                        tmpStr = "ERROR";
                    else
                        tmpStr = "OK";
                    AddString(tmpStr, 2, ref _retList);
                    NewLine(ref _retList);
                    AddString("Commands:", 1, ref _retList);
                    for (int i = 0; i < projectDrs.Length; i++)
                    {
                        tmpStr = projectDrs[i]["ObjectKey"].ToString() + " : ERROR";
                        AddString(tmpStr, 2, ref _retList);
                        NewLine(ref _retList);
                    }
                    for (int i = 0; i < drs.Length; i++)
                    {
                        tmpStr = drs[i]["ObjectKey"].ToString();
                        AddString(tmpStr, 2, ref _retList);
                        NewLine(ref _retList);
                    }
                }

                // This section is really specific
                // It depends on if the synch was started from the server machine or from the client machine
                // The table dtClientProjects contains the project(s) available on the machine where the log file ahs been process (ie: unzip, file system) for this synch CLIENT->SERVER
                // The table dtSyncrchProjects contains the project(s) on the opposite machine CLIENT->SERVER

                DataTable dt = _isServer ? dtClientProjects : dtSyncrchProjects;

                // In server mode this section reads the local project table and agent-quota rows
                // with Sent=0; in client mode it reads the opposite table with Sent=1. The "Sample
                // Upload from client" title is printed once for all projects. The project label is
                // printed only when quota rows exist.
                if (dt.Rows.Count > 0)
                {
                    bool bIsAgentQuotaTitlePrinted = false;
                    foreach (DataRow dr in dt.Rows)
                    {
                        bool isProjectProcessed = false;
                        string localStr = null;
                        // A direct cast, so ProjectId must be a non-null Int32. Anything else
                        // throws, and the catch below nulls the list and rethrows.
                        prevId = (Int32)dr["ProjectId"];

                        // A blank line is added for every project, even one that ends up printing
                        // nothing.
                        NewLine(ref _retList);
                        localStr = "Project";
                        if (dr["ProjectName"] != DBNull.Value)
                            localStr += " '" + dr["ProjectName"].ToString() + "'";
                        localStr += string.Format(" (Id. {0})", prevId);

                        // Agent quota
                        drs = dtDetails.Select(string.Format("[ProjectId]={0} AND [ObjectType]='AGENTQUOTA' AND [Sent]={1}", prevId, _isServer ? 0 : 1));
                        if (drs.Length > 0)
                        {
                            if (!bIsAgentQuotaTitlePrinted)
                            {
                                bIsAgentQuotaTitlePrinted = true;
                                NewLine(ref _retList);
                                AddString("Sample Upload from client", 0, ref _retList);
                                NewLine(ref _retList);
                            }
                            if (!isProjectProcessed)
                            {
                                isProjectProcessed = true;
                                AddString(localStr, 1, ref _retList);
                            }
                            tmpStr = "Quotas updated";
                            AddString(tmpStr, 2, ref _retList);
                            NewLine(ref _retList);
                        }

                        // Cases
                        drs = dtDetails.Select("[ProjectId]=" + prevId.ToString() + " AND [Sent]=0 AND [ObjectType]='CASE' AND [Comment]<>'Backup'");
                        if (drs.Length > 0)
                        {
                            // The count goes in column 2 and the "Case ID" header in column 3 on
                            // the same line. The header lands at position 55 only while the count
                            // text stays under 20 characters.
                            tmpStr = string.Format("{0} case(s) updated", drs.Length);
                            AddString(tmpStr, 2, ref _retList);
                            AddString("Case ID", 3, ref _retList);
                            NewLine(ref _retList);
                            for (int j = 0; j < drs.Length; j++)
                            {
                                tmpStr = string.Format("{0}", drs[j]["ObjectKey"]);
                                if (drs[j]["Status"].ToString() != "OK")
                                    tmpStr += " (ERROR)";
                                AddString(tmpStr, 3, ref _retList);
                                NewLine(ref _retList);
                            }
                        }
                    }
                }


                // FileTransfer

                drs = dtDetails.Select("[ObjectType]='FILE'");
                // The file section appears only when FILE rows exist. It then prints both
                // directions, even if one of the counts is 0.
                if (drs.Length > 0)
                {
                    NewLine(ref _retList);
                    AddString("External File Transfer", 0, ref _retList); NewLine(ref _retList);

                    // File Sent
                    drs = dtDetails.Select("[ObjectType]='FILE' AND [Sent]=1");
                    tmpStr = string.Format("{0} File(s) sent to client", drs.Length);
                    AddString(tmpStr, 1, ref _retList); NewLine(ref _retList);

                    // File Received
                    drs = dtDetails.Select("[ObjectType]='FILE' AND [Sent]=0");
                    tmpStr = string.Format("{0} File(s) received from client", drs.Length);
                    AddString(tmpStr, 1, ref _retList); NewLine(ref _retList);
                }


                // Project
                dt = _isServer ? dtSyncrchProjects : dtClientProjects;

                // This section reads the project table not used above, with one row per module (it
                // carries ModuleId and ModuleName). _isSent is 1 in server mode and 0 in client
                // mode.
                if (dt.Rows.Count > 0)
                {
                    NewLine(ref _retList);NewLine(ref _retList);
                    AddString("Project Synchronization", 0, ref _retList); NewLine(ref _retList);
                    int _isSent = _isServer ? 1 : 0;
                    prevId = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        // prevId deduplicates consecutive rows with the same ProjectId, so each
                        // project is handled once only if its rows are adjacent. Because prevId
                        // starts at 0, leading rows with ProjectId 0 are skipped.
                        if ((Int32)dr["ProjectId"] != prevId)
                        {
                            prevId = (Int32)dr["ProjectId"];

                            // Module
                            drs = dtDetails.Select("[ProjectId] = " + prevId.ToString() + " AND [ObjectType]='MODULE' AND [Sent]=" + _isSent.ToString());
                            // The project header and the questionnaire, quota and case subsections
                            // are all inside this block, so nothing is reported for a project with
                            // no MODULE rows.
                            if (drs.Length > 0)
                            {
                                NewLine(ref _retList);
                                tmpStr = "Project";
                                if (dr["ProjectName"] != DBNull.Value)
                                    tmpStr += " '" + dr["ProjectName"].ToString() + "'";
                                tmpStr += string.Format(" (Id. {0})", prevId);
                                AddString(tmpStr, 1, ref _retList);
                                NewLine(ref _retList);
                                for (int j = 0; j < drs.Length; j++)
                                {
                                    int moduleId = 0;
                                    // ObjectKey must parse as an int module id. Keys that do not
                                    // parse, and ids with no matching ModuleId row in the same
                                    // table, are skipped without output. The first match supplies
                                    // the module name.
                                    if (Int32.TryParse(drs[j]["ObjectKey"].ToString(), out moduleId) == true)
                                    {
                                        projectDrs = dt.Select("[ModuleId]=" + moduleId.ToString());
                                        if (projectDrs.Length > 0)
                                        {
                                            tmpStr = string.Format("Module '{0}' (Id. {1})", projectDrs[0]["ModuleName"], moduleId);
                                            if (drs[j]["Comment"] != DBNull.Value)
                                            {
                                                string strStatus = drs[j]["Comment"].ToString();
                                                if (strStatus.Length > 0)
                                                {
                                                    // The first character of Comment gives the action:
                                                    // '+' means Added, '-' Deleted and '*' Updated. Any
                                                    // other character adds no suffix.
                                                    if ('+' == strStatus[0])
                                                        tmpStr += " Added";
                                                    else if ('-' == strStatus[0])
                                                        tmpStr += " Deleted";
                                                    else if ('*' == strStatus[0])
                                                        tmpStr += " Updated";
                                                }
                                            }
                                            AddString(tmpStr, 2, ref _retList); NewLine(ref _retList);
                                        }
                                    }
                                }


                                // Questionnaire
                                drs = dtDetails.Select("[ProjectId] = " + prevId.ToString() + " AND [ObjectType]='QUESTIONNAIRE' AND [Sent]=" + _isSent.ToString());
                                if (drs.Length > 0)
                                {
                                    AddString("Questionnaire Update", 2, ref _retList);
                                    // Only the first matching row's status and comment are
                                    // reported, even if several rows exist.
                                    if (drs[0]["Status"].ToString() != "OK")
                                        AddString(":ERROR " + drs[0]["Comment"], 3, ref _retList);
                                    else
                                        AddString(":SUCCESS", 3, ref _retList);
                                    NewLine(ref _retList);
                                }

                                // Agent quota
                                drs = dtDetails.Select("[ProjectId] = " + prevId.ToString() + " AND [ObjectType]='AGENTQUOTA' AND [Sent]=" + _isSent.ToString());
                                if (drs.Length > 0)
                                {
                                    AddString("Interviewer Quotas Update", 2, ref _retList);
                                    if (drs[0]["Status"].ToString() != "OK")
                                        AddString(":ERROR " + drs[0]["Comment"], 3, ref _retList);
                                    else
                                        AddString(":SUCCESS", 3, ref _retList);
                                    NewLine(ref _retList);
                                }

                                // Nr of cases
                                drs = dtDetails.Select("[ProjectId] = " + prevId.ToString() + " AND [ObjectType]='CASE' AND [Sent]=" + _isSent.ToString());
                                if (drs.Length > 0)
                                {
                                    // The overall "Sample Update" status comes from the first case
                                    // row only, while every case below is listed with its own
                                    // "(ERROR)" marker.
                                    if (drs[0]["Status"].ToString() != "OK")
                                        AddString("Sample Update: ERROR " + drs[0]["Comment"], 2, ref _retList);
                                    else
                                        AddString("Sample Update: SUCCESS", 2, ref _retList);
                                    NewLine(ref _retList); 
                                    AddString("Case ID", 3, ref _retList);

                                    NewLine(ref _retList);
                                    for (int j = 0; j < drs.Length; j++)
                                    {
                                        tmpStr = string.Format("{0}", drs[j]["ObjectKey"]);
                                        if (drs[j]["Status"].ToString() != "OK")
                                            tmpStr += " (ERROR)";
                                        AddString(tmpStr, 3, ref _retList); NewLine(ref _retList);
                                    }
                                }
                            }
                        }
                    }
                }

                // Messages
                drs = dtDetails.Select("[ObjectType]='MAIL'");
                // Messaging lists sent and received MAIL rows separately. Comment fills the From
                // or To column and ObjectKey the Subject column, and DBNull prints as empty text.
                if (drs.Length > 0)
                {
                    NewLine(ref _retList);
                    AddString("Messaging", 0, ref _retList); NewLine(ref _retList);

                    // Msg Sent
                    drs = dtDetails.Select("[ObjectType]='MAIL' AND [Sent]=1");
                    if (drs.Length > 0)
                    {
                        tmpStr = string.Format("{0} message(s) sent", drs.Length);
                        AddString(tmpStr, 2, ref _retList); NewLine(ref _retList);
                        AddString("From", 3, ref _retList);
                        AddString("Subject", 3, ref _retList);
                        NewLine(ref _retList);
                        for (int j = 0; j < drs.Length; j++)
                        {
                            AddString((DBNull.Value == drs[j]["Comment"]) ? "" : drs[j]["Comment"].ToString(), 3, ref _retList);
                            AddString((DBNull.Value == drs[j]["ObjectKey"]) ? "" : drs[j]["ObjectKey"].ToString(), 3, ref _retList);
                            NewLine(ref _retList);
                        }
                    }

                    // Msg Received
                    drs = dtDetails.Select("[ObjectType]='MAIL' AND [Sent]=0");
                    if (drs.Length > 0)
                    {
                        tmpStr = string.Format("{0} message(s) received", drs.Length);
                        AddString(tmpStr, 2, ref _retList); NewLine(ref _retList);
                        AddString("To", 3, ref _retList);
                        AddString("Subject", 3, ref _retList);
                        NewLine(ref _retList);
                        for (int j = 0; j < drs.Length; j++)
                        {
                            AddString((DBNull.Value == drs[j]["Comment"]) ? "" : drs[j]["Comment"].ToString(), 3, ref _retList);
                            AddString((DBNull.Value == drs[j]["ObjectKey"]) ? "" : drs[j]["ObjectKey"].ToString(), 3, ref _retList);
                            NewLine(ref _retList);
                        }
                    }
                }
                // Post-sync commands work like the pre-sync block but select Comments starting
                // with AFTER.
                drs = dtDetails.Select("[ObjectType]='DOSCMD' AND [Comment] LIKE 'AFTER%' AND [Status]='OK'");
                projectDrs = dtDetails.Select("[ObjectType]='DOSCMD' AND [Comment] LIKE 'AFTER%' AND [Status]<>'OK'");
                if (drs.Length > 0 || projectDrs.Length > 0)
                {
                    NewLine(ref _retList);
                    AddString("Post Synch. Commands Execution", 0, ref _retList);
                    NewLine(ref _retList);
                    AddString("Status:", 1, ref _retList);
                    if (projectDrs.Length > 0)
                        tmpStr = "ERROR";
                    else
                        tmpStr = "OK";
                    AddString(tmpStr, 2, ref _retList);
                    NewLine(ref _retList);
                    AddString("Commands:", 1, ref _retList);
                    for (int i = 0; i < projectDrs.Length; i++)
                    {
                        tmpStr = projectDrs[i]["ObjectKey"].ToString() + " : ERROR";
                        AddString(tmpStr, 2, ref _retList);
                        NewLine(ref _retList);
                    }
                    for (int i = 0; i < drs.Length; i++)
                    {
                        tmpStr = drs[i]["ObjectKey"].ToString();
                        AddString(tmpStr, 2, ref _retList);
                        NewLine(ref _retList);
                    }
                }
            }
            catch (Exception e)
            {
                // The list is discarded and the message is written to the console. The rethrow
                // means the caller never receives a partial report.
                _retList = null;
                Console.WriteLine("ProcessDetailLog Exception: " + e.Message);
                throw;
            }
            return _retList;
        }

        #endregion
        #endregion
    }
}
