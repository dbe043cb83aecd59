using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web.Resources;

namespace Torrira.SurveyEngine.Web.Handlers
{
    /// <summary>
    /// Ends the respondent's survey when the exit page is reached (ExitSurvey.aspx, or S2's exit):
    /// the disposition the request carries is set on the respondent, and the termination (message
    /// or redirect) that the project gives for it is returned.
    /// </summary>
    public static class ExitSurveyHandler
    {
        /// <summary>
        /// A timer question named by the request (tqid) gives its own termination and disposition;
        /// else the request's disposition (dc), once set on the respondent, decides the termination.
        /// </summary>
        public static Termination Exit(SurveyEngineRequest request, string language)
        {
            var context = RespondentContext.Current;
            var terminationFacade = context.Project.Settings.Termination;
            Termination termination = null;
            DispositionCode? dispositionCode = request.DispositionCode;

            if (request.TerminationQuestionId.HasValue)
            {
                DispositionCode? questionDisposition;
                termination = terminationFacade.GetTerminationByQuestion(request.TerminationQuestionId.Value, language, out questionDisposition);
                dispositionCode = questionDisposition ?? dispositionCode;
            }

            var respondent = context.Session.Respondent;
            if (dispositionCode.HasValue && respondent != null)
            {
                UpdateDisposition(dispositionCode.Value);
            }

            if (termination == null)
            {
                termination = terminationFacade.GetTermination(respondent != null ? respondent.DispositionCode : dispositionCode ?? DispositionCode.Empty, language);
            }

            return termination;
        }

        /// <summary>Sets the disposition on the current respondent (a completed, licensed respondent keeps its own).</summary>
        public static void UpdateDisposition(DispositionCode dispositionCode)
        {
            var context = RespondentContext.Current;
            context.Project.Respondents.UpdateRespondentDispositionCode(context.Session.Respondent, dispositionCode);
        }

        /// <summary>The short title of a termination message (Completed, Screened out ...), or null for other messages.</summary>
        public static string GetMessageTitleFromMessageCode(MessageCodeType messageCode)
        {
            switch (messageCode)
            {
                case MessageCodeType.CompletedTerminationMessage:
                    return Labels.Completed;
                case MessageCodeType.ScreenedOutTerminationMessage:
                    return Labels.ScreenedOut;
                case MessageCodeType.InterruptedTerminationMessage:
                    return Labels.Interrupted;
                case MessageCodeType.QuotaMetClosedMessage:
                    return Labels.Closed;
                case MessageCodeType.InactiveSurveyMessage:
                    return Labels.Inactive;
                default:
                    return null;
            }
        }
    }
}
