/*
 * Ends the previous respondent's session before a new one starts. In Preview or Manage mode with a
 * stored respondent, that respondent is marked OutOfQuota, its session closed and an authenticated
 * user signed out; the respondent session is then cleared in every case.
 */
using System.Security.Principal;
using Evsano;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Enums;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;
using System.Web.Security;

namespace Torrira.SurveyEngine.Web
{
    public static class SessionUtility
    {
        public static void CleanPrevious(IPrincipal user, bool respondentOnly = false)
        {
            var respondentContext = RespondentContext.Current;
            if (respondentContext.Project != null)
            {
                // Other modes skip straight to clearing the session.
                if (respondentContext.Project.Settings.Mode == ProjectMode.Preview || respondentContext.Project.Settings.Mode == ProjectMode.Manage)
                {
                    if (respondentContext.Session != null && respondentContext.Session.RespondentId > 0)
                    {
                        try
                        {
                            respondentContext.Project.Respondents.UpdateRespondentDispositionCode(respondentContext.Session.Respondent, DispositionCode.OutOfQuota);
                            respondentContext.Project.Respondents.CloseRespondentSession(respondentContext.Session);

                            if (user.Identity.IsAuthenticated)
                            {
                                FormsAuthentication.SignOut();
                            }
                        }
                        catch (RespondentNotFoundException e)//Previous test data deleted so Cookie remains
                        {
                            // A respondent that no longer exists is only logged, so sign-out is
                            // skipped but clearing below still runs.
                            Logger.Error(e, $"Respondent (ID : {respondentContext.Session.RespondentId}) was not found in expected Survey (ID : {respondentContext.Project.Settings.Id})");
                        }
                    }

                }
            }
            // Runs even when no project is loaded; respondentOnly is passed through to Clear.
            RespondentContext.Current.Session.Clear(respondentOnly);
        }
    }
}
