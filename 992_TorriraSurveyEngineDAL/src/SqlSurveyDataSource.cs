/*
 * Loads error messages for one survey and version from the client's A4S database and keeps them in
 * a ConcurrentDictionary keyed by language. The dictionary belongs to this instance, so each
 * instance starts empty and fills one language at a time on first request.
 */
using Evsano.API.SurveyEngine;
using Evsano.Data;
using static Evsano.Data.DataContext;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;

namespace Torrira.SurveyEngine.DAL
{
    public class SqlSurveyDataSource : BaseSQLDataSource, ISurveyDataSource
    {
        private readonly int surveyId;
        private readonly int version;
        /// <summary>
        /// Entries are never removed; a language's messages last as long as this object.
        /// </summary>
        private readonly ConcurrentDictionary<string, ErrorMessageCollection> errorMessagesCache;

        public SqlSurveyDataSource(int clientId, int surveyId, int version)
        {
            SetConnectionString(Config.GetClientDBConnectionString(clientId, AcuityDbTypes.A4S));
            this.surveyId = surveyId;
            this.version = version;
            this.errorMessagesCache = new ConcurrentDictionary<string, ErrorMessageCollection>();
        }

        public ErrorMessageCollection GetDefaultErrorMessages(string language)
        {
            // When several threads ask for the same missing language at once, GetOrAdd may run
            // LoadErrorMessages more than once. Only one result is stored, and every caller gets
            // that stored collection.
            return errorMessagesCache.GetOrAdd(language, LoadErrorMessages);
        }

        /// <summary>
        /// Survey id, version and language together select the rows; column 0, cast to
        /// MessageCodeType, maps to the message text.
        /// </summary>
        private ErrorMessageCollection LoadErrorMessages(string language)
        {
            var errorMessages = new ErrorMessageCollection();

            using (SqlConnection conn = GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_GetSurveyErrorMessages", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@surveyId", surveyId));
                    cmd.Parameters.Add(new SqlParameter("@version", version));
                    cmd.Parameters.Add(new SqlParameter("@language", language));

                    conn.Open();
                    using (SqlDataReader reader = CommandExecutor.ExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            errorMessages.Add((Evsano.API.Enums.MessageCodeType)reader.GetInt32(0), reader.GetString(1));
                        }
                    }
                }
            }

            return errorMessages;
        }
    }
}
