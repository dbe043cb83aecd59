/*
 * Looks up interview-web sessions that are active, for a user, a context and a set of project ids.
 * The static Instance accessor returns whatever the service broker has registered under
 * ServiceName, cast to the interface. The default implementation builds its connection string
 * once, when constructed, and then runs a stored procedure. It patches the first result table so
 * that callers get non-null values.
 */
using System;
using System.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.Service
{
    public class ActiveIntWebSessionsService
    {
        public const string ServiceName = "ActiveIntWebSessionsService";

        /// <summary>
        /// The cast throws InvalidCastException if the registered object does not implement
        /// IActiveIntWebSessionsService.
        /// </summary>
        public static IActiveIntWebSessionsService Instance => (IActiveIntWebSessionsService)ServiceBroker.Instance.GetService(ServiceName);
        public ActiveIntWebSessionsService() { }
    }

    public interface IActiveIntWebSessionsService
    {
        DataSet GetActiveIntWebSessionsServiceDataSet(string _userName, string _context, int[] _moduleIds);
    }

    public class DefaultActiveIntWebSessionsService : BasicService, IActiveIntWebSessionsService
    {
        private string systemDatabase = "";

        public DefaultActiveIntWebSessionsService()
        {
            // The connection string is resolved only here, so every later call uses this one
            // database.
            var primarySQLServer = (DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetPrimarySqlServer());
            systemDatabase = (primarySQLServer.SqlServer.GetConnectionString(primarySQLServer.SystemDatabase, true));
        }

        public DataSet GetActiveIntWebSessionsServiceDataSet(string _userName, string _context, int[] _projectIds)
        {
            VxLogger.Instance.LogDebug($"SessionsDefinition.GetActiveSessionDataSetFromCache Starting for user {_context}/{_userName}");

            VxDbClient client = new VxDbClient(VxDbType.Sql, systemDatabase);

            // Joins the ids with commas and no trailing comma, so {3, 7, 12} becomes "3,7,12". A
            // null or empty array sends an empty string.
            string strModuleIds = "";
            if (_projectIds != null && _projectIds.Length > 0)
            {
                for (int i = 0; i < _projectIds.Length; i++)
                {
                    strModuleIds += _projectIds[i].ToString();
                    if (i < _projectIds.Length - 1)
                    {
                        strModuleIds += ",";
                    }
                }
            }

            VxLogger.Instance.LogDebug($"SessionsDefinition.GetActiveSessionDataSetFromCache Before calling sp_IntWeb_GetActiveSessions");

            var ds = client.ExecuteStoredProc("sp_IntWeb_GetActiveSessions", new[] { new VxDbParameter(VxDbType.Sql, "@UserName", _userName), new VxDbParameter(VxDbType.Sql, "@ContextName", _context), new VxDbParameter(VxDbType.Sql, "@ProjectIds", strModuleIds) });
            VxLogger.Instance.LogDebug($"SessionsDefinition.GetActiveSessionDataSetFromCache Starting for user {_context}/{_userName}");

            // Only Tables[0] is adjusted. A missing start time becomes DateTime.MinValue. A row
            // not in an interview gets false and "N/A" in place of its question and record values.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (dr["InterviewStartDateTime"] == DBNull.Value)
                    dr["InterviewStartDateTime"] = DateTime.MinValue;

                if (dr["InInterview"] == DBNull.Value || !(bool)dr["InInterview"])
                {
                    dr["InInterview"] = false;
                    dr["CurrentQuestionAlias"] = "N/A";
                    dr["CurrentRecord"] = "N/A";
                }
            }
            return ds;
        }
    }
}
