namespace Evsano.API.Multimedia
{
	#region System

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion
	/// <summary>
	/// Starts at 1, so a default value of 0 is no media type; HTML is 4.
	/// </summary>
	public enum MediaType : byte
	{
		Image = 1,
		Video,
		Audio,
		/// <summary>
		/// media type html can be added for future (A4S video player) for embed iframe code
		/// </summary>
		HTML,
	}
}
