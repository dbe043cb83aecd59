/*
 * Respondent navigation moves numbered 0 to 4, so Forward is the default.
 */
namespace Evsano.API.Enums
{
	public enum RespondentNavigationAction
	{
		Forward = 0,
		Backward = 1,
		Shortcut = 2,
		FirstPage = 3,
		Current = 4
	}
}
