/*
 * Questionnaire edition states, where no member is 0, the default value.
 */
namespace Evsano.API.Enums
{
    public enum QuestionnaireEditionStatus
    {
		// Special
		Publishing = 1,
		
		// Edition
		Editing = 2
	}
}
