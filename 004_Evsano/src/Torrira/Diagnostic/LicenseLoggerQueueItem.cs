namespace Torrira.Diagnostic
{
    using System;
    using System.Data;
    using System.Data.SqlClient;


    /// <summary>
    /// Represents a queue item that can be executed by the queue manager
    /// </summary>
    class LicenseLoggerQueueItem : ILoggerQueueItem
    {
        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        internal int Id { get; set; }

        /// <summary>
        /// Gets or sets the client ID
        /// </summary>
        internal int ClientId { get; set; }

        /// <summary>
        /// Gets or sets the survey ID
        /// </summary>
        internal int SurveyId { get; set; }

        /// <summary>
        /// Gets or sets the counter type
        /// </summary>
        internal int CounterType { get; set; }

        /// <summary>
        /// Gets or sets the name of the counter type
        /// </summary>
        internal string CounterTypeName { get; set; }

        /// <summary>
        /// Gets or sets the remaining value
        /// </summary>
        internal int RemainingValue { get; set; }

        /// <summary>
        /// Gets or sets the needed value
        /// </summary>
        internal int NeededValue { get; set; }

        /// <summary>
        /// Gets the message for licence log
        /// Not used
        /// </summary>
        public string Message
        {
            get { return string.Empty; }
        }

        public Exception Exception { get { return null; } }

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
                    using (SqlCommand command = new SqlCommand("VX_sp_CreateLicenseLog", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@clientId", this.ClientId);
                        command.Parameters.AddWithValue("@surveyId", this.SurveyId);
                        command.Parameters.AddWithValue("@counterType", this.CounterType);
                        command.Parameters.AddWithValue("@counterTypeName", this.CounterTypeName);
                        command.Parameters.AddWithValue("@remainingValue", this.RemainingValue);
                        command.Parameters.AddWithValue("@neededValue", this.NeededValue);

                        SqlParameter idParam = new SqlParameter("@id", SqlDbType.Int);
                        idParam.Direction = ParameterDirection.Output;
                        command.Parameters.Add(idParam);
                        command.ExecuteNonQuery();

                        if (idParam.Value != null && idParam.Value != DBNull.Value)
                            this.Id = (int)idParam.Value;
                    }
                }
            }
        }

        public void Anonymize()
        {
        }
    }
}
