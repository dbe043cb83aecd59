/*
 * Loads and saves a project's quota rows and quota settings through a database client built for
 * each call from the client and project ids. Quota rows with QtStratum above 0 are read by the two
 * FillStratum methods. The row with QtStratum 0 is loaded and saved by FillGlobalQuotas and
 * UpdateGlobalQuotas. Settings are Installation rows in the QUOTAS section. Each Fill method puts
 * query results into a named table of the caller's DataSet, and each Update method writes back the
 * table found under the same name in the same DataSet.
 */
using System;
using System.Data;
using Evsano.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.SAT.BLL;

namespace Torrira.Business.DataProcessing.Quotas
{
    public class QuotasDefinition
    {
        /// <summary>
        /// Selects the same strata as sqlSelectQuota but without QtQuotaId or ordering, and also
        /// reads QtInactive as QtInactiveCase; both queries expose QtAchievement under the name
        /// QtPerc.
        /// </summary>
        const string sql_InactiveCount =
            "SELECT QtStratum, QtCriterion, QtLabel, QtQuota, QtStatus, QtLastUpdate, " +
            " QtUnused, QtOnline, QtFrequence, QtToDo, QtAchievement AS QtPerc, QtInactive AS QtInactiveCase, " +
            " projectId, modifiedBy, modified,CreatedBy,OutOfSync,QtVariables" +
            " FROM Quota with(nolock)" +
            " WHERE (QtStratum > 0) ;";
        const string sqlSelectQuota =
            "SELECT QtQuotaId, QtStratum, QtCriterion, QtLabel, QtQuota, QtStatus, QtLastUpdate,  " +
            "   QtUnused, QtOnline, QtFrequence, QtToDo, QtAchievement AS QtPerc, " +
            "   projectId,modifiedBy,modified, CreatedBy,OutOfSync,QtVariables " +
            " FROM Quota with(nolock) " +
            " WHERE (QtStratum > 0) " +
            " ORDER BY QtStratum ;";
        /// <summary>
        /// Reads only the stratum 0 row, and unlike the other Quota queries it has no nolock hint.
        /// </summary>
        const string sqlCompletedInterviewsQuotas =
            "SELECT QtStratum, QtQuota FROM Quota WHERE QtStratum = 0;";
        /// <summary>
        /// Settings are key/value rows, where INSIDENT names a setting and INSVALUE holds its value
        /// as text.
        /// </summary>
        const string sqlInstallation =
            "SELECT INSSECTION, INSIDENT, INSVALUE,projectId,modifiedBy,modified" +
            " FROM Installation " +
            " WHERE (INSSECTION = 'QUOTAS')";

        public QuotasDefinition() { }

        /// <summary>
        /// Every public method creates its own client here, so the methods share no connection
        /// state.
        /// </summary>
        private static VxDbClient CreateProjectDbClient(int clientId, int projectId)
        {
            string connectionStr = DataContext.Config.GetProjectDatabaseConnectionString(clientId, projectId);
            return new VxDbClient(VxDbType.Sql, connectionStr);
        }

        public void FillStratum(int clientId, int projectId, DataSet dataset, string tablename)
        {
            var db = CreateProjectDbClient(clientId, projectId);
            // An existing table is filled in place with false as the last argument, while a
            // missing one is first created under tablename and filled with true.
            if (dataset.Tables.Contains(tablename))
            {
                db.ExecuteQuery(sqlSelectQuota, dataset.Tables[tablename], false);
            }
            else
            {
                db.ExecuteQuery(sqlSelectQuota, dataset.Tables.Add(tablename), true);
            }
        }

        public void FillStratum_GetInactive(int clientId, int projectID, DataSet dataset, string tablename)
        {
            var db = CreateProjectDbClient(clientId, projectID);
            if (dataset.Tables.Contains(tablename))
            {
                db.ExecuteQuery(sql_InactiveCount, dataset.Tables[tablename], false);
            }
            else
            {
                db.ExecuteQuery(sql_InactiveCount, dataset.Tables.Add(tablename), true);
            }
        }

        public void FillGlobalQuotas(int clientId, int projectID, DataSet dataset, string tablename)
        {
            var db = CreateProjectDbClient(clientId, projectID);
            // DataTableCollection.Add throws when the DataSet already has a table with this name,
            // so the name must be new; FillQuotasSettings has the same requirement.
            db.ExecuteQuery(sqlCompletedInterviewsQuotas, dataset.Tables.Add(tablename), false);
            // With no stratum 0 row, the stored procedure is called for this project and the query
            // runs again into the same table, so a row created by the procedure is loaded.
            if (dataset.Tables[tablename].Rows.Count == 0)
            {
                db.ExecuteNonQueryStoredProc("VX_sp_CreateGlobalQuota", new[] { new VxDbParameter(VxDbType.StoredProcedure, "@iSurveyId", projectID) });
                db.ExecuteQuery(sqlCompletedInterviewsQuotas, dataset.Tables[tablename], false);
            }
        }

        public void FillQuotasSettings(int clientId, int projectID, DataSet dataset, string tablename)
        {
            var db = CreateProjectDbClient(clientId, projectID);
            db.ExecuteQuery(sqlInstallation, dataset.Tables.Add(tablename), false);
            // When the project has no QUOTAS settings, four rows with value "0" are added and
            // saved at once, so later loads find them in the database.
            if (dataset.Tables[tablename].Rows.Count == 0)
            {
                DataRow row = dataset.Tables[tablename].NewRow();
                row["INSSECTION"] = "QUOTAS";
                row["INSIDENT"] = "QUOTASACTIFS";
                row["INSVALUE"] = "0";
                dataset.Tables[tablename].Rows.Add(row);
                row = dataset.Tables[tablename].NewRow();
                row["INSSECTION"] = "QUOTAS";
                row["INSIDENT"] = "QUOTASSMOOTH";
                row["INSVALUE"] = "0";
                dataset.Tables[tablename].Rows.Add(row);
                row = dataset.Tables[tablename].NewRow();
                row["INSSECTION"] = "QUOTAS";
                row["INSIDENT"] = "QUOTASMODEREPLICATE";
                row["INSVALUE"] = "0";
                dataset.Tables[tablename].Rows.Add(row);
                row = dataset.Tables[tablename].NewRow();
                row["INSSECTION"] = "QUOTAS";
                row["INSIDENT"] = "QUOTASINPURCENT";
                row["INSVALUE"] = "0";
                dataset.Tables[tablename].Rows.Add(row);
                UpdateQuotasSettings(clientId, projectID, 8, dataset, tablename);
            }
        }

        public int UpdateGlobalQuotas(int clientId, int projectID, DataSet dataset, string tablename)
        {
            var db = CreateProjectDbClient(clientId, projectID);
            // The parameters take each changed row's QtQuota and QtStratum columns, so the quota
            // value is written to the Quota row with the matching stratum.
            string stmt = "UPDATE Quota SET QtQuota = @QtQuota WHERE QtStratum = @QtStratum;";
            var cmd = new VxDbCommand(VxDbType.StoredProcedure, stmt);
            cmd.Parameters.Add("@QtQuota", (int)SqlDbType.Float, 0, "QtQuota");
            cmd.Parameters.Add("@QtStratum", (int)SqlDbType.Int, 0, "QtStratum");
            return db.UpdateFromSelectWithTable(dataset, tablename, sqlCompletedInterviewsQuotas, cmd);
        }

        public int UpdateQuotasSettings(int clientId, int projectID, int userID, DataSet dataset, string tablename)
        {
            var db = CreateProjectDbClient(clientId, projectID);
            // Stamping runs before the update, so whatever it sets on inserted and modified rows
            // is saved with them.
            VxDataTools.StampInsertedAndModifiedRows(projectID, userID, dataset.Tables[tablename]);
            return db.UpdateFromSelectWithTable(dataset, tablename, sqlInstallation);
        }
    }
}
