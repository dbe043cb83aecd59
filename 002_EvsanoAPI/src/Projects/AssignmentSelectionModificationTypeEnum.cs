/*
 * Codes whether a change targets all cases (0), one case, or several.
 */
namespace Evsano.API.Projects
{
	#region System
	#endregion

	#region Libraries
	#endregion

	#region Application
	#endregion

	public enum AssignmentSelectionModificationTypeEnum
	{
		All	= 0,
		SingleCase,
		MultipleCases
	}
}
