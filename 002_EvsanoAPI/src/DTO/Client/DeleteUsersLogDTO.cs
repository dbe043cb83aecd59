using Evsano.API.Enums.Client;
using System;

namespace Evsano.API.DTO.Client
{
	/// <summary>
	/// DTO class to exchange delete log data with client
	/// </summary>
	public class DeleteUsersLogDTO
	{
		public int Id { get; set; }

		public int TaskId { get; set; }
		/// <summary>
		/// Null when the user could not be resolved.
		/// </summary>
		public int? UserId { get; set; }

		public string UserName { get; set; }

		/// <summary>
		/// Outcome with an error message on failure.
		/// </summary>
		public DeleteUsersStatus Status { get; set; }

		public string ErrorMessage { get; set; }

		public DateTime Date { get; set; }
	}
}
