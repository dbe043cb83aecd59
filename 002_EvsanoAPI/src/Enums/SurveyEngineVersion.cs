/*
 * Survey engine choices; Legacy is 0, so an unset value means Legacy.
 */
namespace Evsano.API.Enums
{
	public enum SurveyEngineVersion
	{
		Legacy = 0,
		New = 1,
		Simulation = 2
	}
}
