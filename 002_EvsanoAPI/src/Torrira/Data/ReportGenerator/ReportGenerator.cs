/*
 * Defines two access-log entries, one for displaying a report and one for exporting it. Each
 * constructor fixes the action text, marks personal data as visible, leaves parameters and message
 * empty, sets the survey id to zero, and records the given client id, user id and user name.
 */
using System;
using System.Web;
using System.Web.SessionState;
using Torrira.Diagnostic;

namespace Torrira.Data.ReportGenerator
{
    public class DisplayReportLog : AccessLog
    {
        public DisplayReportLog(int clientId, int userId, string userName)
        {
            Action = "Display report";
            ClientId = clientId;
            IsPersonalDataVisible = true;
            Message = "";
            Parameters = "";
            SurveyId = 0;
            UserId = userId;
            UserName = userName;
        }
    }

    public class ExcelExportReportLog : AccessLog
    {
        public ExcelExportReportLog(int clientId, int userId, string userName)
        {
            Action = "Export report";
            ClientId = clientId;
            IsPersonalDataVisible = true;
            Message = "";
            Parameters = "";
            SurveyId = 0;
            UserId = userId;
            UserName = userName;
        }
    }    
}
