/*
 * Reads synchronization log rows, by user or by project, using ad hoc SQL sent through a
 * VxDbClient created on DataManager.DBConnectionString. Instances come from CreateInstance, which
 * DataManager.SynchronizationData calls; the protected constructor and virtual methods leave room
 * for a subclass. Both queries catch every exception, write it to Trace and return null, so
 * callers check the result for null instead of catching.
 */
using System;
using System.Data;
using Torrira.Common.DataAccessLayer;
using System.Diagnostics;
using System.Data.SqlClient;

namespace Torrira.Data {
    public class SynchronizationData {

        #region --- Constructors ---
        protected SynchronizationData() {
        }

        internal static SynchronizationData CreateInstance() {
            return new SynchronizationData();
        }
        #endregion

        #region --- Synchro Log ---

        /// <summary>
        /// The user id is inserted as digits. With _withDetails a second statement is appended to
        /// the same batch, and only that second statement limits rows to the current
        /// DataManager.ApplicationName.
        /// </summary>
        public virtual DataSet GetAgentSynchroLogs(int _userId, bool _withDetails) {
            DataSet ds = null;
            string sqlQuery = null;
            VxDbClient client = null;

            try {
                client = new VxDbClient(VxDbType.Sql, DataManager.DBConnectionString);
                sqlQuery = "SELECT * FROM [SynchroLog] WHERE [UserId]=" + _userId.ToString();
                if (_withDetails) {
                    sqlQuery += ";SELECT DISTINCT d.* FROM [SynchroLog] AS m INNER JOIN [SynchroLogDetails] AS d ON d.[LogId]=m.[LogId] WHERE m.[UserId]=" + _userId.ToString() + " AND m.[ApplicationName]=" + SqlFormatString(DataManager.ApplicationName);
                }

                ds = client.ExecuteQuery(sqlQuery);
            } catch (Exception ex) {
                Trace.WriteLine("DataXferLog.GetAgentSynchroLogs (" + _userId.ToString() + ") exception: " + ex.ToString());
                ds = null;
            } finally {
                if (client != null) {
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }

        /// <summary>
        /// Starts from the project's detail rows and joins each to its log. When only log columns
        /// are selected, DISTINCT keeps one row per log. With _withDetails, each distinct object
        /// type, key and status adds its own row.
        /// </summary>
        public virtual DataSet GetProjectSynchroLogs(int _projectId, bool _withDetails) {
            DataSet ds = null;
            string sqlQuery = null;
            VxDbClient client = null;

            try {
                client = new VxDbClient(VxDbType.Sql, DataManager.DBConnectionString);
                sqlQuery = "SELECT DISTINCT m.*";
                if (_withDetails) {
                    sqlQuery += ",d.[ObjectType],d.[ObjectKey],d.[Status]";
                }
                sqlQuery += " FROM [SynchroLogDetails] AS d INNER JOIN [SynchroLog] AS m ON m.[LogId]=d.[LogId] WHERE d.[ProjectId]=" + _projectId.ToString() + " AND m.[ApplicationName]=" + SqlFormatString(DataManager.ApplicationName);

                ds = client.ExecuteQuery(sqlQuery);
            } catch (Exception ex) {
                Trace.WriteLine("DataXferLog.GetProjectSynchroLogs (" + _projectId.ToString() + ") exception: " + ex.ToString());
                ds = null;
            } finally {
                if (client != null) {
                    client.Dispose();
                    client = null;
                }
            }
            return ds;
        }
        #endregion

        /// <summary>
        /// Turns a value into a quoted SQL literal. Null becomes an unquoted NULL, single quotes
        /// are doubled and "--" becomes "__". For example, O'Neil gives 'O''Neil'.
        /// </summary>
        static private string SqlFormatString(string _input) {
            if (_input == null) {
                return "NULL";
            }

            _input = _input.Replace("'", "''");
            _input = _input.Replace("--", "__");
            return "'" + _input + "'";
        }
    }
}
