namespace Evsano.API.Enums
{
	
	/// <summary>
	/// The status of personal data.
	/// </summary>
	public enum PersonalDataStatus
	{
		/// <summary>
		/// All is zero, so a default value applies no personal data filter.
		/// </summary>
		All = 0,
		Anonymized = 1,
		Available = 2,
		Anonymous = 3,
		NonAnonymous = 4,
	}
}
