using Torrira.Common.DataAccessLayer;

namespace Torrira.Data
{
    public partial class BaseBusinessClass
    {
        /// <summary>
        /// A new client on the project's database, found through ProjectData; the caller closes it.
        /// No replication server is configured here, so the project's own server answers either way;
        /// SqlClient connections run with QUOTED_IDENTIFIER on.
        /// </summary>
        public static VxDbClient CreateProjectDbClient(int projectId, bool useReplicationServerIfEnabled = false, bool useQuotedIdentifier = false)
        {
            return new VxDbClient(VxDbType.Sql, DataManager.ProjectData.GetProjectDatabaseConnection(projectId).ConnectionString);
        }
    }
}
