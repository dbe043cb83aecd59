using System.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;

namespace Torrira.Common.Monitoring
{
    /// <summary>
    /// The live interviewer web (IntWeb) sessions, read from the system database through
    /// sp_IntWeb_GetActiveSessions, the procedure the active-session service (983) runs:
    /// one row a session, @ProjectIds a comma-separated list of project ids.
    /// </summary>
    public class SessionsDefinition
    {
        /// <summary>
        /// The number of interviewer web sessions open on the project.
        /// </summary>
        public int GetActiveIntWebSessionCountForProject(uint _projectId)
        {
            VxDbClient client = BaseBusinessClass.CreateSystemDbClient();
            DataSet ds = client.ExecuteStoredProc("sp_IntWeb_GetActiveSessions", new[]
            {
                new VxDbParameter(VxDbType.Sql, "@UserName", string.Empty),
                new VxDbParameter(VxDbType.Sql, "@ContextName", string.Empty),
                new VxDbParameter(VxDbType.Sql, "@ProjectIds", _projectId.ToString())
            });
            return ds == null || ds.Tables.Count == 0 ? 0 : ds.Tables[0].Rows.Count;
        }
    }
}
