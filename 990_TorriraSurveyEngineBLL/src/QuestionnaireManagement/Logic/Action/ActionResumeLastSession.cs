/*
 * Resumes the respondent's earlier question flow when the action runs while the start or resume
 * page is current. The action always reports itself as interrupting, with result
 * InterruptedByResume.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.SessionManagement;


namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action {
    public class ActionResumeLastSession : QuestionAction {
        public ActionResumeLastSession(IQuestionAction questionAction) : base(questionAction, null) { }

        public override QuestionActionType GetActionType() {
            return QuestionActionType.ResumeLastSession;
        }

        public override bool IsInterruptingActionExecution { get { return true; } }

        public override ActionLogicResult GetActionResult() {
            return ActionLogicResult.InterruptedByResume;
        }

        /// <summary>
        /// On any other page Execute does nothing, but IsInterruptingActionExecution still returns
        /// true.
        /// </summary>
        public override void Execute(ActionExecutionSource source) {
            // Verify if it's current execution is started on start or resume
            if (RespondentContext.Current.CurrentPage is RespondentStartPage
                        || RespondentContext.Current.CurrentPage is RespondentResumePage) {
                // The sequence is cast with as, so a sequence of another type is passed on as
                // null.
                RespondentContext.Current.Project.Respondents.ResumeRespondentQuestionFlow(source.CurrentRespondentQuestionSequence as RespondentQuestionSequence);
            }
        }
    }
}
