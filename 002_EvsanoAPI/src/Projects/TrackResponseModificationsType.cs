/*
 * Codes which response changes are tracked: None 0, All 1 or Selected 2.
 */
namespace Evsano.API.Projects
{
	#region System

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion
	public enum TrackResponseModificationsType
	{
		None=0,
		All=1,
		Selected=2
	}
}
