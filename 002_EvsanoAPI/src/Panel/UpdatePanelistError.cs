namespace Evsano.API.Panel
{
	#region Using

	#endregion

	/// <summary>
	/// Errors that can occur when updating a panelist.
	/// </summary>
	public enum UpdatePanelistError : byte
	{
		/// <summary>
		/// UnknownPanelist is 0; Error is the last, general value.
		/// </summary>
		UnknownPanelist = 0x0,
		MissingColumn,
		InvalidLanguage,
		InvalidTimeZone,
		InvalidValue,
		InvalidEmail,
		InvalidPhone,
		Error

	}
}
