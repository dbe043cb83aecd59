/*
 * Decides whether a question or block is skipped and runs a page's pre-load and post-answer
 * actions. The ActionLogicResult tells whether resume or branching interrupted those actions.
 */
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public interface IQuestionnaireLogic
	{
		bool IsSkipped(SequenceQuestion sequenceQuestion);
		bool IsSkipped(SequenceBlock sequenceBlock);

		ActionLogicResult ExecuteQuestionPreLoadAction(PageDefinition pageDefinition, IQuestionSequence questionSequence, int startOrResumeQuestionIndex);

		ActionLogicResult ExecuteQuestionPostAnswerActions(PageDefinition pageDefinition, IQuestionSequence questionSequence, int startOrResumeQuestionIndex);
	}
}
