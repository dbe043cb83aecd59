/*
 * Reports whether a folder has active surveys for one client by running the VX_sp_HasActiveSurveys
 * stored procedure over that client's own database connection.
 */
using System.Data.SqlClient;
using Evsano.API.Interfaces.Survey;

namespace Evsano.Data.Survey
{
    public class AdministratorHasActiveSurveysStrategy : IHasActiveSurveysStrategy
    {
        private readonly int _clientId;

        public AdministratorHasActiveSurveysStrategy(int clientId)
        {
            _clientId = clientId;
        }
        public bool HasActiveSurveys(int folderId)
        {
            using (SqlConnection conn = DataContext.Config.CreateNewConnection(_clientId))
            {
                using (SqlCommand cmd = new SqlCommand("VX_sp_HasActiveSurveys", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@folderId", folderId);
                    conn.Open();
                    // The scalar must come back as an int; only exactly 1 means true, so 0 or any
                    // other number gives false.
                    return ((int)cmd.ExecuteScalar() == 1);
                }
            }
        }
    }
}
