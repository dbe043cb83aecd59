/*
 * Codes a respondent filter: All 0, Active 1, Inactive 2.
 */
namespace Evsano.API.Projects
{
	#region System
	#endregion

	#region Libraries
	#endregion

	#region Application
	#endregion

	public enum RespondentStateEnum
	{
		All = 0,
		Active,
		Inactive,
	}
}
