namespace Torrira.Diagnostic
{
    using System;
    using System.Data;
    using System.Data.SqlClient;


    /// <summary>
    /// Represents a logger queue item that can be executed by the queue manager
    /// </summary>
    class AccessLoggerQueueItem : ILoggerQueueItem
    {
        /// <summary>
        /// Gets the log
        /// </summary>
        internal AccessLog Log { get; set; }

        /// <summary>
        /// Gets the message for this logger instance
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Initializes a new instance of the AccessLoggerQueueItem class
        /// </summary>
        /// <param name="log">The access log to be stored</param>
        public AccessLoggerQueueItem( AccessLog log )
        {
            this.Log = log;
        }

        /// <summary>
        /// Executes the logger controler to proper track logging data
        /// </summary>
        public void Execute()
        {
            lock (this)
            {
                using (SqlConnection connection = new SqlConnection(Logger.ConnectionString))
                {
                    connection.Open();
                    using (SqlCommand command = new SqlCommand("VX_sp_CreateAccessLog", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@clientId", this.Log.ClientId);
                        command.Parameters.AddWithValue("@userId", this.Log.UserId);
                        command.Parameters.AddWithValue("@userName", this.Log.UserName);
                        command.Parameters.AddWithValue("@surveyId", this.Log.SurveyId);
                        command.Parameters.AddWithValue("@canViewPII", this.Log.IsPersonalDataVisible);
                        command.Parameters.AddWithValue("@action",this.Log.Action ?? string.Empty);
                        command.Parameters.AddWithValue("@parameters", this.Log.Parameters ?? string.Empty);
                        command.Parameters.AddWithValue("@message", this.Log.Message ?? string.Empty);

                        SqlParameter idParam = new SqlParameter("@id", SqlDbType.Int);
                        idParam.Direction = ParameterDirection.Output;
                        command.Parameters.Add(idParam);
                        command.ExecuteNonQuery();

                        if (idParam.Value != null && idParam.Value != DBNull.Value)
                            this.Log.Id = (int)idParam.Value;
                    }
                }
            }
        }

        public Exception Exception { get { return null; } }

        public void Anonymize()
        {
        }
    }
}
