/*
 * Reads the DataXML text of one filter for a project from the system database. The lookup uses a
 * parameterized scalar query and returns an empty string when nothing is found or an error occurs.
 */
using System;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    public class ProjectFilters
    {
        /// <summary>
        /// Null, DBNull and any exception all give string.Empty; exceptions are logged first. The
        /// client is disposed in finally on every path.
        /// </summary>
        public static string GetDataXML(int _projectId, int _filterId)
        {
            VxDbClient db = null;
            string query = "SELECT [DataXML] FROM FiltersDefinition left join tblObjects on tblObjects.[k_Id] = FiltersDefinition.[ProjectID] WHERE ProjectID=@ProjectID AND FilterID=@FilterID;";

            try
            {
                db = DbConnection.CreateTorriraSystemDbClient();
                object oRes = db.RetrieveScalar(query, new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@ProjectID", _projectId), new VxDbParameter(VxDbType.Sql, "@FilterID", _filterId)});
                if (oRes != null && oRes != DBNull.Value)
                {
                    return oRes.ToString();
                }
            }
            catch (System.Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return string.Empty;
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                    db = null;
                }
            }
            return string.Empty;
        }
    }
}
