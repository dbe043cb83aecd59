namespace Evsano.API.DTO.Client
{
	/// <summary>
	/// DTO class to exchange delete User data with client
	/// </summary>
	public class DeleteUsersDTO
	{
		/// <summary>
		/// Null id when the user is known only by name.
		/// </summary>
		public int? Id { get; set; }

		public string UserName { get; set; }
	}

}
