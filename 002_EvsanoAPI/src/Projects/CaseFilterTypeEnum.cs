namespace Evsano.API.Projects
{
	/// <summary>
	/// Browse is 0, OpenEnd 1, Callback 2, Max 3.
	/// </summary>
	public enum CaseFilterTypeEnum
	{
		Browse,
		OpenEnd,
		Callback,
		/// <summary>
		/// A filter held to the record limit that its validation gives back (MaxRecords), as the portal's case filter
		/// summary names the type; no member of this version means it.
		/// </summary>
		Max
	}
}
