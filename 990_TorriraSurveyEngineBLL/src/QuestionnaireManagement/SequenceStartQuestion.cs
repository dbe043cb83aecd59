/*
 * A SequenceQuestion subtype that declares no members of its own.
 */
namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public class SequenceStartQuestion : SequenceQuestion
	{
	}
}
