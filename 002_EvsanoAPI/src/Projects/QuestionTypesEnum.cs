/*
 * Codes a question filter: All 0, Pin 1, FieldMapping 2.
 */
namespace Evsano.API.Projects
{
	#region System

	#endregion

	#region Application

	#endregion

	public enum QuestionTypesEnum
	{
		All = 0,
		Pin = 1,
		FieldMapping = 2
	}
}
