/*
 * Exposes two actions on the current respondent session, both guarded by GetRespondentSession,
 * which returns null unless the context, its session, its project and its respondent all exist.
 * Refresh only writes a log line. Terminate logs, then closes the respondent session through the
 * project, clears the session state, signs out forms authentication when the user is
 * authenticated, and abandons the ASP.NET session.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.Controllers
{
    /// <summary>
    /// Session Controller
    /// </summary>
    public class SessionController : Controller
    {
        /// <summary>
        /// Refreshes the session to mainatin its health.
        /// </summary>
        public void Refresh()
        {
            var respondentSession = GetRespondentSession();
            // Apart from this log line the action has no effect, and with no usable session it
            // does nothing at all.
            if (respondentSession != null)
            {
                Logger.Info($"Session being forcely extended for respondent id : {respondentSession.RespondentId} (project : {respondentSession.SurveyId}, client : {respondentSession.ClientId})");
            }
        }

        /// <summary>
        /// Force terminate the current user session
        /// </summary>
        public void Terminate()
        {
            var respondentSession = GetRespondentSession();
            // If any part of the context is missing, nothing is closed or signed out and the call
            // returns without error.
            if (respondentSession != null)
            {
                Logger.Info($"Session being forcely terminated for respondent id : {respondentSession.RespondentId} (project : {respondentSession.SurveyId}, client : {respondentSession.ClientId})");

                //Close the session
                RespondentContext.Current.Project.Respondents.CloseRespondentSession(RespondentContext.Current.Session);
                //Clear the session state manager
                RespondentContext.Current.Session.Clear(false);
                //Signout the externalAuthentication
                if (User.Identity.IsAuthenticated)
                    FormsAuthentication.SignOut();
                //Signout the asp.net session
                Session.Abandon();
            }
        }

        /// <summary>
        /// Checks each object that Terminate later reaches through RespondentContext.Current, so
        /// those calls run only when the project, session and respondent are present.
        /// </summary>
        private IRespondentSession GetRespondentSession()
        {
            if (RespondentContext.Current == null ||
                RespondentContext.Current.Session == null ||
                RespondentContext.Current.Project == null ||
                RespondentContext.Current.Session.Respondent == null)
            {
                return null;
            }

            return RespondentContext.Current.Session;
        }
    }
}
