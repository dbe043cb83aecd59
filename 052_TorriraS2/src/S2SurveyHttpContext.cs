/*
 * Survey engine HTTP context for this application. Redirects and survey exits are never performed
 * directly here; they are thrown as InterruptedByTerminationException carrying a Termination, and
 * SAML authentication is signalled by throwing, so the caller up the stack decides how the
 * response is produced.
 */
using Evsano.API.SurveyEngine;
using Evsano.API;
using Torrira.SurveyEngine;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Web.Handlers;
using Torrira.S2.Helpers;
using Evsano.API.Settings;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.S2
{
    public class S2SurveyHttpContext : SurveyHttpContext 
    {
        public S2SurveyHttpContext(IRespondentDataProvider respondentDataProvider) : base(respondentDataProvider) { }

        public override SurveyEngineVersion Version => SurveyEngineVersion.New;

        /// <summary>
        /// A redirect with terminateSession set becomes a termination that carries the URL as its
        /// value with the completed-message code; when terminateSession is false, nothing happens
        /// here.
        /// </summary>
        protected override void ExecuteRedirect(string url, bool terminateSession)
        {
            if (terminateSession)
            {
                // Redirect is only supported via termination
                throw new InterruptedByTerminationException(new Termination
                {
                    Action = TerminationActions.RedirectToUrl,
                    Value = url,
                    MessageCode = MessageCodeType.CompletedTerminationMessage
                });
            }
        }

        /// <summary>
        /// Authenticate or redirect to SAML IDP.
        /// </summary>
        public override void SAMLAuthenticate()
        {
            // Authentication is not performed in this method; the exception tells the caller that
            // SAML sign-in is needed.
            throw new SAMLRequiredException();
        }

        /// <summary>
        /// Exit the survey completely, terminating the session
        /// </summary>
        public override void ExitSurvey(DispositionCode? dispositionCode = null)
        {
            // The session is written back to the respondent record only when a project is loaded;
            // after that the method always throws, so it never returns normally.
            if (RespondentContext.Current.Project != null)
            {
                RespondentContext.Current.Project.Respondents.UpdateRespondent(RespondentContext.Current.Session);
            }

            throw new InterruptedByTerminationException(ExitSurveyHandler.Exit(new S2Request(), TerminationHelper.GetMessageLanguage()));
        }
    }
}
