/*
 * Ends the respondent's survey with a configured disposition code, optionally redirecting first to
 * a recall-expanded URL. The disposition is written only if the respondent is not already
 * completed. A completed code goes through the project's completion path instead of a plain code
 * update.
 */
using System;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.SurveyEngine;
using System.Web;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    public class ActionExitSurvey : QuestionAction
    {
        #region Constructor

        public ActionExitSurvey(IQuestionAction questionAction)
            : base(questionAction, typeof(ExitSurveyProperties))
        { }

        #endregion

        #region QuestionAction implementation

        public override QuestionActionType GetActionType()
        {
            return QuestionActionType.ExitSurvey;
        }

        public override void Execute(ActionExecutionSource source)
        {
            #region Getting the properties

            byte dispositionCode;
            // The code must parse as a byte (0 to 255) and is then cast to DispositionCode with no
            // further range check.
            if (!byte.TryParse(GetProperty(ExitSurveyProperties.DispositionCode), out dispositionCode))
            {
                throw new InvalidActionPropertyException(
                    ExitSurveyProperties.DispositionCode.ToString(),
                    GetProperty(ExitSurveyProperties.DispositionCode));
            }

            // A respondent already marked Completed keeps that code, whatever code this action
            // carries.
            if (source.RespondentSession.Respondent.DispositionCode != DispositionCode.Completed)
            {
                if (dispositionCode == (byte)DispositionCode.Completed)
                {
                    source.Project.MarkRespondentAsCompleted();  // mark disposition to complete
                }
                else
                {
                    source.Project.Respondents.UpdateRespondentDispositionCode(source.RespondentSession.Respondent, (DispositionCode)dispositionCode);
                }
            }

            // Recalls in the URL are expanded; a missing or blank result skips the redirect.
            string redirectUrl = TryGetProperty(ExitSurveyProperties.RedirectURL, source.RecallEvaluator);

            if (!string.IsNullOrWhiteSpace(redirectUrl))
            {
                // The URL may be stored HTML-encoded, e.g. with &amp; for &, so it is decoded
                // before use.
                RespondentContext.Current.SurveyContext.Redirect(HttpUtility.HtmlDecode(redirectUrl), true);
            }

            // ExitSurvey receives the configured code even when the stored disposition was left as
            // Completed.
            RespondentContext.Current.SurveyContext.ExitSurvey((DispositionCode)dispositionCode);

            #endregion
        }

        #endregion

        #region ActionLogic implementation

        public override bool IsInterruptingActionExecution
        {
            get { return true; }
        }

        #endregion
    }
}
