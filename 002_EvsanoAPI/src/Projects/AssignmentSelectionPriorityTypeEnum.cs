/*
 * Codes how a priority applies: Absolute (0), Add or Substract.
 */
namespace Evsano.API.Projects
{
	#region System

	#endregion

	#region Libraries

	#endregion

	#region Application

	#endregion

	public enum AssignmentSelectionPriorityTypeEnum
	{
		Absolute = 0,
		Add,
		Substract

	}
}
