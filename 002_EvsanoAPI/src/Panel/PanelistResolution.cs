namespace Evsano.API.Panel
{
	#region System

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion

	/// <summary>
	/// Resolution of a panelist import record.
	/// </summary>
	public enum PanelistResolution : byte
	{
		/// <summary>
		/// None is 0; a record in NeedAction waits for one of the accepted states or Ignored.
		/// </summary>
		None = 0x0,
		NeedAction,
		Accepted,
		AcceptedAsNew,
		AcceptedAsMerge,
		Ignored,
		Add = 6,
		Create = 7,
		Merge = 8,
		NotChecked = 9,
	}
}
