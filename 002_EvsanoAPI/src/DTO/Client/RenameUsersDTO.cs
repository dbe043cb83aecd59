namespace Evsano.API.DTO.Client
{
	/// <summary>
	/// DTO class to exchange Rename User data with client
	/// </summary>
	public class RenameUsersDTO
	{
		/// <summary>
		/// Null id when matched only by old name.
		/// </summary>
		public int? Id { get; set; }
		public string OldUserName { get; set; }
		public string NewUserName { get; set; }
	}

}
