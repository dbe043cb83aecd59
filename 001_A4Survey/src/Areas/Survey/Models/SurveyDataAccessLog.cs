using System;
using A4Survey.StateManagement;
using Evsano.Data;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// Access-log entry for survey data (the survey results pages log SurveyDataLog.ViewSurveyResult with it): the user,
    /// whether that user can read PII, the action and the survey id, and the respondent ids when given. Written from
    /// its callers, in the form of the project data log (ProjectDataAccessLog).
    /// </summary>
    public class SurveyDataAccessLog : Torrira.Diagnostic.AccessLog
    {
        public SurveyDataAccessLog(SurveyDataLog type, Session session, int surveyId, string respondentIds = "")
        {
            this.ClientId = session.ClientId;
            this.UserId = session.User.Id;
            this.UserName = session.User.Name;
            this.SurveyId = surveyId;
            this.IsPersonalDataVisible = DataContext.Current.Security.CanReadPII(session.User.Id);
            this.Action = type.GetDescription();
            this.Parameters = string.Format("SurveyId: {0}", surveyId);
            if (!string.IsNullOrEmpty(respondentIds))
            {
                this.Parameters += string.Format(" RespondentIds: {0}", respondentIds);
            }
            this.Message = string.Empty;
        }
    }
}
