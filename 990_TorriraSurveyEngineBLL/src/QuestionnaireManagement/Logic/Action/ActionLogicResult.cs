/*
 * Outcome of running question actions: none, resume or branching.
 */
namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
	public enum ActionLogicResult
	{
		None = 0,
		InterruptedByResume = 1,
		InterruptedByBranching = 2
	}
}
