/*
 * Checks for a sequence element by id and returns it typed.
 */
namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public interface ISearchableQuestionSequence
	{
		bool HasElement(int elementId);
		T GetElementById<T>(int elementId) where T : SequenceElement;
	}
}
