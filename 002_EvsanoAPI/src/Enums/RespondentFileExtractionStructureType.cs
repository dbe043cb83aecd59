/*
 * Extraction file layouts, either by variable (1) or by respondent (2).
 */
namespace Evsano.API.Enums
{
	public enum RespondentFileExtractionStructureType
	{
		Variable = 1,
		Respondent = 2,
	}
}
