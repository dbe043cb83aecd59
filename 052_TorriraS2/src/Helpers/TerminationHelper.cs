/*
 * Turns a survey engine exception into the Termination shown to the respondent, and chooses the
 * language for its messages. An InterruptedByTerminationException passes its own termination
 * through. An invalid-access exception is resolved by InvalidAccessHandler in the message
 * language. Any other exception displays the resource text named after its message code.
 */
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Settings;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Web.Handlers;
using Torrira.SurveyEngine.Web.Resources;

namespace Torrira.S2.Helpers
{
    /// <summary>
    /// The termination a refused or ended interview shows the respondent.
    /// </summary>
    public class TerminationHelper
    {
        /// <summary>
        /// The respondent's language, else the language the request asks for, else "en".
        /// </summary>
        public static string GetMessageLanguage()
        {
            if (RespondentContext.IsInitialized && RespondentContext.Current.Session != null)
            {
                IRespondent respondent = RespondentContext.Current.Session.Respondent;
                // Only a respondent with an Id above 0 and a non-empty language is used. Otherwise
                // the request's language applies, then "en".
                if (respondent != null && respondent.Id > 0 && !string.IsNullOrEmpty(respondent.Language))
                    return respondent.Language;
            }

            string language = new S2Request().Language;
            return string.IsNullOrEmpty(language) ? "en" : language;
        }

        public Termination GetExceptionTermination(SurveyEngineException exception)
        {
            var interrupted = exception as InterruptedByTerminationException;
            if (interrupted != null)
                return interrupted.Value;

            var invalidAccess = exception as InvalidSurveyAccessException;
            if (invalidAccess != null)
            {
                InvalidAccessHandler.Result result = InvalidAccessHandler.Handle(invalidAccess.Reason, GetMessageLanguage());
                // The action and value come from the handler, while MessageCode keeps the
                // exception's own code.
                return new Termination { Action = result.Action, Value = result.Value, MessageCode = exception.ErrorMessageCode };
            }

            // The resource is looked up by the enum member's name. ResourceManager.GetString
            // returns null when no resource has that name, which leaves Value null.
            return new Termination
            {
                Action = TerminationActions.DisplayMessage,
                Value = ErrorMessages.ResourceManager.GetString(exception.ErrorMessageCode.ToString()),
                MessageCode = exception.ErrorMessageCode
            };
        }
    }
}
