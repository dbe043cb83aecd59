/*
 * Extends the shared reporting data class with a delete of a portal user's private report. The
 * delete runs on the VIC database connection, and the reporting database's name is passed as an
 * argument.
 */
using System.Data;
using System.Data.SqlClient;
using Torrira.Data;
using NLog;
namespace Torrira.InformationCenter.Data
{
    /// <summary>
    /// Only code in this assembly can create instances, through the internal constructor.
    /// </summary>
    public class ReportingData : Torrira.Data.ReportingData
    {
        
        internal ReportingData() { }
        //VIC_sp_DeletePortalUserPrivateReport
        public void DeletePortalUserPrivateReport(int _externalReportId)
        {
            LogManager.GetLogger("Torrira.InformationCenter").Trace("DeletePortalUserPrivateReport _externalReportId={0}", _externalReportId);
            SqlConnection conn = Torrira.Data.DataManager.CreateNewConnection(Torrira.Data.DataManager.VICDBConnectionString);
            try
            {
                // The reporting connection string is parsed only to read its InitialCatalog, which
                // is sent as @vcReportingDBName while the command itself runs over the VIC
                // connection.
                SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(Torrira.Data.DataManager.ReportingDBConnectionString);

                conn.Open();
                SqlCommand cmd = new SqlCommand("VIC_sp_DeletePortalUserPrivateReport", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@vcReportingDBName", SqlDbType.VarChar).Value = sb.InitialCatalog;
                cmd.Parameters.Add("@iExternalId", SqlDbType.Int).Value = _externalReportId;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }
    }
}
