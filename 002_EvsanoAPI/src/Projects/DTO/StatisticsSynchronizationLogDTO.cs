using Evsano.Resources;
using System;

namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// Synchronization Log DTO
	/// </summary>
	public class StatisticsSynchronizationLogDTO
	{
		/// <summary>
		/// Gets or sets the log identifier.
		/// </summary>
		/// <value>The log id.</value>
		public string LogId { get; set; }

		/// <summary>
		/// Gets or sets the name of the application.
		/// </summary>
		/// <value>The name of the application.</value>
		public string ApplicationName { get; set; }

		/// <summary>
		/// Gets or sets the user identifier.
		/// </summary>
		/// <value>The user id.</value>
		public int UserId { get; set; }

		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>The name of the user.</value>
		public string UserName { get; set; }

		/// <summary>
		/// Gets or sets the name of the work station.
		/// </summary>
		/// <value>The name of the work station.</value>
		public string WorkStation { get; set; }

		/// <summary>
		/// Gets or sets the server.
		/// </summary>
		/// <value>The server.</value>
		public string Server { get; set; }

		/// <summary>
		/// Gets or sets the date start.
		/// </summary>
		/// <value>The date start.</value>
		public DateTime? DateStart { get; set; }

		/// <summary>
		/// Gets or sets the date end.
		/// </summary>
		/// <value>The date end.</value>
		public DateTime? DateEnd { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="StatisticsSynchronizationLogDTO"/> is success.
		/// </summary>
		/// <value><c>true</c> if success; otherwise, <c>false</c>.</value>
		public bool? Success { get; set; }

		/// <summary>
		/// Gets the success label.
		/// </summary>
		/// <value>The success label.</value>
		public string SucessLabel => Success != true ? Labels.Error : Labels.Success;

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		/// <value>The version.</value>
		public string ApplicationVersion { get; set; }

		/// <summary>
		/// Gets or sets the remote ip addr.
		/// </summary>
		/// <value>The remote ip addr.</value>
		public string RemoteIPAddr { get; set; }

		/// <summary>
		/// Gets or sets the total bytes sent.
		/// </summary>
		/// <value>The total bytes sent.</value>
		public int? TotalBytesSent { get; set; }

		/// <summary>
		/// Gets or sets the total bytes received.
		/// </summary>
		/// <value>The total bytes received.</value>
		public int? TotalBytesReceived { get; set; }

		/// <summary>
		/// Gets or sets the context id.
		/// </summary>
		/// <value>The context id.</value>
		public int ContextId { get; set; }

		/// <summary>
		/// Gets or sets the duration.
		/// </summary>
		/// <value>The duration.</value>
		public string Duration { get; set; }
	}
}
