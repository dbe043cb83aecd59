namespace Evsano.API.DTO.Client
{
	/// <summary>
	/// Wraps details about settings individual clients.
	/// </summary>
	public class ClientSettingDTO
	{
		public int Id { get; set; }

		/// <summary>
		/// Key-value setting for a client.
		/// </summary>
		public string Key { get; set; }

		public string Value { get; set; }
	}
}
