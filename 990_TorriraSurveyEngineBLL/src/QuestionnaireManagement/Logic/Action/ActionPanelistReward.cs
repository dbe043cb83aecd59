/*
 * Credits reward points to the current respondent when that respondent is a panelist. The Points
 * property is recall-transformed and parsed as an integer. The panel's GivePanelistReward then
 * records it as a credit from a reward action, tagged with the question id and a text key built
 * from the question and project names. A panelist missing from the panel is logged at info level
 * instead of failing the action.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Exceptions;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Panel;
using Evsano.API.SurveyEngine;


namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action {
    public class ActionPanelistReward : QuestionAction {
        public ActionPanelistReward(IQuestionAction questionAction) : base(questionAction, typeof(PanelistRewardProperties)) { }

        public override QuestionActionType GetActionType() {
            return QuestionActionType.PanelistReward;
        }

        public override void Execute(ActionExecutionSource source) {
            // Respondents that are not panelists are left untouched and no property is read.
            if (source.RespondentSession.Respondent is IPanelist) {
                int points;
                // A value that is not an integer after recalls, e.g. "ten" or empty, throws with
                // the raw property text.
                if (!int.TryParse(source.RecallEvaluator.TransformRecalls(GetProperty<PanelistRewardProperties>(PanelistRewardProperties.Points)), out points)) {
                    throw new InvalidActionPropertyException(PanelistRewardProperties.Points.ToString(), GetProperty<PanelistRewardProperties>(PanelistRewardProperties.Points));
                }

                try {
                    IPanelist panelist = source.RespondentSession.Respondent as IPanelist;
                    if (panelist != null) {
                        source.Project.Panel.GivePanelistReward(panelist, source.RespondentSession.RespondentId, points, PointsSource.RewardAction, source.Question.Id, PointsOperation.Credit, $"##PanelistPoints_RewardAction:{source.Question.Name};{source.Project.Settings.Name}##");
                    }
                } catch (ItemNotFoundException) {
                    Torrira.Diagnostic.Logger.Info($"Panelist could not be found for panelist reward: {((IPanelist)source.RespondentSession.Respondent).PanelistId}");
                }
            }
        }
    }
}
