/*
 * Origins of a response in a byte, numbered 0 to 7 with SurveyEngine first.
 */
namespace Evsano.API.Enums
{
	public enum ResponseSourceType : byte
	{
		SurveyEngine = 0,
		SampleImport = 1,
		Responses = 2,
		WebAPI = 3,
		Panel = 4,
		Simulation = 5,
		Other = 6,
		Offline = 7,
	}
}
