/*
 * Codes a strata filter as All (0) or OpenOnly (1).
 */
namespace Evsano.API.Projects
{
	#region System

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion

	public enum StrataEnum
	{
		All = 0,
		OpenOnly
	}
}
