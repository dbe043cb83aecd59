using Evsano.API.Enums.Client;
using System;

namespace Evsano.API.DTO.Client
{
	/// <summary>
	/// DTO class to exchange log Rename User data with client
	/// </summary>
	public class RenameUsersLogDTO
	{
		public int Id { get; set; }

		public int TaskId { get; set; }
		/// <summary>
		/// Null when the user could not be resolved.
		/// </summary>
		public int? UserId { get; set; }

		public string OldUserName { get; set; }
		public string NewUserName { get; set; }

		/// <summary>
		/// Outcome of each rename, with an error message on failure.
		/// </summary>
		public RenameUsersStatus Status { get; set; }

		public string ErrorMessage { get; set; }

		public DateTime Date { get; set; }
	}

}
