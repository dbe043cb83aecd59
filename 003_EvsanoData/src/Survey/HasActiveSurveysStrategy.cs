/*
 * Checks whether a folder holds an active survey the user may see, in one client's database. The
 * user's allowed survey ids are read once by one stored procedure and kept as records. Each check
 * sends them, with the folder id, as a table-valued parameter to a second procedure.
 */
using Evsano.API.Interfaces.Survey;
using Evsano.Framework;
using Evsano.Model;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Evsano.Data.Survey
{
    public class HasActiveSurveysStrategy : IHasActiveSurveysStrategy
    {
        private readonly int clientId;
        private readonly int userId;
        /// <summary>
        /// Filled on the first HasActiveSurveys call and reused afterwards, so this instance never
        /// sees later changes to the user's allowed surveys.
        /// </summary>
        private IEnumerable<Microsoft.SqlServer.Server.SqlDataRecord> allowedSurveys;

        public HasActiveSurveysStrategy(int clientId, int userId)
        {
            this.clientId = clientId;
            this.userId = userId;
        }

        public bool HasActiveSurveys(int folderId)
        {
            if (allowedSurveys == null)
            {
                allowedSurveys = GetAllowedSurveys();
            }

            using (var conn = DataContext.Config.CreateNewConnection(clientId))
            using (var cmd = new SqlCommand("VX_sp_HasAllowedActiveSurveys", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@folderId", folderId);
                // The cached records are sent as a structured parameter of the database table type
                // dbo.IdList.
                var allowedSurveysParams = cmd.Parameters.AddWithValue("@allowedSurveys", allowedSurveys);
                allowedSurveysParams.SqlDbType = SqlDbType.Structured;
                allowedSurveysParams.TypeName = "dbo.IdList";
                conn.Open();

                var count = (int) cmd.ExecuteScalar();

                // Only a scalar of exactly 1 gives true; 0 or any other count gives false.
                return count == 1;
            }
        }

        private IEnumerable<Microsoft.SqlServer.Server.SqlDataRecord> GetAllowedSurveys()
        {
            using (var conn = DataContext.Config.CreateNewConnection(clientId))
            using (var cmd = new SqlCommand("VX_sp_GetAllowedSurveys", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@userId", userId);
                conn.Open();

                using (var reader = cmd.ExecuteReader(CommandBehavior.SingleResult))
                {
                    var list = new List<Microsoft.SqlServer.Server.SqlDataRecord>();
                    // A single Int column named Id, shared by every record built below.
                    var record = new Microsoft.SqlServer.Server.SqlMetaData("Id", SqlDbType.Int);

                    while (reader.Read())
                    {
                        // Null ids are skipped, so only non-null values from the first column
                        // reach the list.
                        if (!reader.IsDBNull(0))
                        {
                            var rec = new Microsoft.SqlServer.Server.SqlDataRecord(new[] { record });
                            rec.SetInt32(0, reader.GetInt32(0));
                            list.Add(rec);
                        }
                    }

                    return list;
                }
            }
        }
    }

}
