namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// Server statistics DTO
	/// </summary>
	public class ProjectStatisticsServerDTO
    {
        /// <summary>
        /// Gets or sets the server name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the project name.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets the response time.
        /// </summary>
        public int AvgResponseTime { get; set; }

        /// <summary>
        /// Gets or sets the max response time.
        /// </summary>
        public int MaxResponseTime { get; set; }

        /// <summary>
        /// Gets or sets the max concurrent connection.
        /// </summary>
        public int MaxConcurrentConnections { get; set; }

        /// <summary>
        /// Gets or sets the request count.
        /// </summary>
        public int RequestCount { get; set; }

        /// <summary>
        /// Gets or sets the connection count.
        /// </summary>
        public int ConnectionCount { get; set; }

        /// <summary>
        /// Gets or sets the abnormal disconnection count.
        /// </summary>
        public int AbnormalDisconnectionCount { get; set; }

        /// <summary>
        /// Gets or sets the rejected connection count.
        /// </summary>
        public int RejectedConnectionCount { get; set; }

        /// <summary>
        /// Gets or sets the error count.
        /// </summary>
        public int ErrorCount { get; set; }
    }
}
