namespace Evsano.API.Projects
{
	#region using
	#endregion

	/// <summary>
	/// Donotcall list enum values
	/// </summary>
	public enum DoNotCallListType
	{
		/// <summary>
		/// Numbered from 0; EnforceWithExpiration is 2.
		/// </summary>
		DoNotUse = 0,
		Enforce,
		EnforceWithExpiration,
	}
}
