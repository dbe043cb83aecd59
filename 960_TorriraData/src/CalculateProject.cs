using System;
using System.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Monitoring;

namespace Torrira.Data
{
    /// <summary>
    /// The statistics of a project or of one of its modules: its cases, its completed cases and
    /// its open interviewer web sessions, kept a row an item in ProjectStatistics of the system
    /// database. NeedsUpdate marks an item whose data changed since it was calculated (the survey
    /// authoring data service sets it); the respondents of a module carry its id in ProjectId.
    /// </summary>
    public class CalculateProject
    {
        private const string CountCasesSQL = "SELECT COUNT(*) AS TotalCases, " +
            "ISNULL(SUM(CASE WHEN resCompleted = 1 THEN 1 ELSE 0 END), 0) AS CompletedCases FROM respondent";

        private const string SaveStatisticsSQL =
            "UPDATE ProjectStatistics SET TotalCases = @totalCases, CompletedCases = @completedCases, " +
            "ActiveSessions = @activeSessions, LastUpdate = GETUTCDATE(), NeedsUpdate = 0 WHERE ProjectId = @itemId; " +
            "IF @@ROWCOUNT = 0 INSERT INTO ProjectStatistics (ProjectId, TotalCases, CompletedCases, ActiveSessions, LastUpdate, NeedsUpdate) " +
            "VALUES (@itemId, @totalCases, @completedCases, @activeSessions, GETUTCDATE(), 0);";

        /// <summary>
        /// Calculates the statistics of the item (a project when _isProject, else a module). Unless
        /// _forceUpdate, an item already calculated and not marked NeedsUpdate is left as it is.
        /// </summary>
        public void Start(int _itemId, SessionsDefinition _sessions, bool _forceUpdate, bool _isProject)
        {
            VxDbClient systemDb = BaseBusinessClass.CreateSystemDbClient();
            VxDbParameter[] item = { new VxDbParameter(VxDbType.Sql, "@itemId", (object)_itemId) };
            if (!_forceUpdate)
            {
                object needsUpdate = systemDb.RetrieveScalar("SELECT NeedsUpdate FROM ProjectStatistics WHERE ProjectId = @itemId", item);
                if (needsUpdate != null && needsUpdate != DBNull.Value && !Convert.ToBoolean(needsUpdate))
                    return;
            }

            int projectId = _isProject ? _itemId : DataManager.ProjectData.GetProjectIdByModuleId(_itemId);
            VxDbClient projectDb = BaseBusinessClass.CreateProjectDbClient(projectId);
            DataSet counts = _isProject
                ? projectDb.ExecuteQuery(CountCasesSQL)
                : projectDb.ExecuteQuery(CountCasesSQL + " WHERE ProjectId = @itemId", new[] { new VxDbParameter(VxDbType.Sql, "@itemId", (object)_itemId) });
            DataRow row = counts.Tables[0].Rows[0];
            int activeSessions = _sessions == null ? 0 : _sessions.GetActiveIntWebSessionCountForProject((uint)_itemId);

            systemDb.ExecuteNonQuery(SaveStatisticsSQL, new[]
            {
                new VxDbParameter(VxDbType.Sql, "@itemId", (object)_itemId),
                new VxDbParameter(VxDbType.Sql, "@totalCases", (object)Convert.ToInt32(row["TotalCases"])),
                new VxDbParameter(VxDbType.Sql, "@completedCases", (object)Convert.ToInt32(row["CompletedCases"])),
                new VxDbParameter(VxDbType.Sql, "@activeSessions", (object)activeSessions)
            });
        }

        /// <summary>
        /// Deletes the statistics of the project or module.
        /// </summary>
        public void Remove(int _itemId)
        {
            BaseBusinessClass.CreateSystemDbClient().ExecuteNonQuery("DELETE FROM ProjectStatistics WHERE ProjectId = @itemId",
                new[] { new VxDbParameter(VxDbType.Sql, "@itemId", (object)_itemId) });
        }
    }
}
