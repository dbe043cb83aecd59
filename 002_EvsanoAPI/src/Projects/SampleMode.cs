namespace Evsano.API.Projects
{
	#region Using

	#endregion

	/// <summary>
	/// Represents the possible editing sample modes:
	/// </summary>
	public enum SampleMode
	{
		/// <summary>
		/// Starts at 1, so 0 is not a valid mode.
		/// </summary>
		UseSample = 1,
		Test,
		NewRecord,
		RestrictedPinAccess
	}
}
