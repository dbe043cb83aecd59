using System;
using System.Web.Security;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine
{
    /// <summary>
    /// ~/Session.aspx: ends the current respondent's session. Its compiled view (192 session_aspx)
    /// has no markup and asks for session state; the steps are those of this version's session
    /// terminate action (SessionController.Terminate).
    /// </summary>
    public class TerminateSession : System.Web.UI.Page
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            RespondentContext context = RespondentContext.Current;
            if (context == null || context.Session == null || context.Project == null || context.Session.Respondent == null)
            {
                return;
            }

            Logger.Info($"Session being forcely terminated for respondent id : {context.Session.RespondentId} (project : {context.Session.SurveyId}, client : {context.Session.ClientId})");

            context.Project.Respondents.CloseRespondentSession(context.Session);
            context.Session.Clear(false);
            if (User.Identity.IsAuthenticated)
                FormsAuthentication.SignOut();
            Session.Abandon();
        }
    }
}
