/*
 * Writes an AccessLog record to a separate audit database through the VX_sp_CreateAccessLog stored
 * procedure. Log wraps the record in an AccessLoggerQueueItem and runs it at once on the calling
 * thread. Execute reads the connection string from configuration and opens a connection. It then
 * passes every AccessLog field as a parameter and copies the generated row id back into the
 * record.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Torrira.Service;

namespace Torrira.Data.ReportGenerator
{
    public class AccessLogger
    {
        public static void Log(AccessLog log)
        {
            AccessLoggerQueueItem queueItem = new AccessLoggerQueueItem(log);
            queueItem.Execute();
        }
    }

    public class AccessLoggerQueueItem
    {
        internal AccessLog Log { get; set; }

        public AccessLoggerQueueItem(AccessLog log)
        {
            Log = log;
        }

        public void Execute()
        {
            // When no AccessLogConnectionString is configured, the call returns without writing
            // anything, so logging is turned off rather than failing.
            var connectionString = ((IConfiguration)ConfigService.Instance).GetString("AccessLogConnectionString", string.Empty);
            if (string.IsNullOrEmpty(connectionString))
                return;

            lock (this)
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    // Errors while opening the connection or running the procedure are not caught
                    // here and reach the caller of AccessLogger.Log.
                    connection.Open();

                    using (SqlCommand cmd = new SqlCommand(
                        "VX_sp_CreateAccessLog", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.AddWithValue("@clientId", Log.ClientId);
                        cmd.Parameters.AddWithValue("@userId", Log.UserId);
                        cmd.Parameters.AddWithValue("@userName", Log.UserName);
                        cmd.Parameters.AddWithValue("@surveyId", Log.SurveyId);
                        cmd.Parameters.AddWithValue("@canViewPII", Log.IsPersonalDataVisible);
                        cmd.Parameters.AddWithValue("@action", Log.Action);
                        cmd.Parameters.AddWithValue("@parameters", Log.Parameters);
                        cmd.Parameters.AddWithValue("@message", Log.Message);

                        // The procedure hands back the new row id through this output parameter;
                        // Log.Id keeps its previous value when the result is null or DBNull.
                        SqlParameter id = new SqlParameter("@id", SqlDbType.Int);
                        id.Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(id);
                        cmd.ExecuteNonQuery();
                        if (id.Value != null && id.Value != DBNull.Value)
                        {
                            Log.Id = (int)id.Value;
                        }
                    }
                }
            }
        }
    }
}
