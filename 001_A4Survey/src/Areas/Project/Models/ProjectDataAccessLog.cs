/*
 * Fills an access-log record for an action on project data. The client and user come from the
 * session, and the action text comes from the enum value's description.
 */
using System;
using Evsano.API.MultiMode;
using A4Survey.StateManagement;

namespace A4Survey.Areas.Project.Models
{
  public class ProjectDataAccessLog : Torrira.Diagnostic.AccessLog
  {
    public ProjectDataAccessLog(DataLogTypes type, Session session, int projectId, string caseIds = "", string message = "")
    {
      this.ClientId = session.ClientId;
      this.UserId = session.User.Id;
      this.UserName = session.User.Name;
      this.SurveyId = 0;
      // Records whether the current security context may read personal data at the moment of
      // logging.
      this.IsPersonalDataVisible = Evsano.Data.MultiModeContext.Current.Security.CanReadPII();
      this.Action = type.GetDescription();
      // For project 7 with caseIds "3,4", Parameters reads "ProjectId: 7 RespondentIds: 3,4"; an
      // empty caseIds leaves only the project part.
      this.Parameters = string.Format("ProjectId: {0}", projectId.ToString());
      if (!string.IsNullOrEmpty(caseIds))
      {
        this.Parameters += string.Format(" RespondentIds: {0}", caseIds);
      }
      this.Message = message;
    }
  }
}
