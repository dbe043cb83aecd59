/*
 * Holds one audit record for a report access, built from the acting user and the report's id and
 * name, for AccessLogger to write out.
 */
using Torrira.Data.Reporting;

namespace Torrira.Data.ReportGenerator
{
    public class AccessLog
    {
        public int Id { get; set; }
        public int ClientId { get; private set; }
        public int UserId { get; private set; }
        public int SurveyId { get; private set; }
        public bool IsPersonalDataVisible { get; private set; }
        public string Action { get; private set; }
        public string Parameters { get; private set; }
        public string Message { get; private set; }

        public string UserName { get; set; }

        public AccessLog(string action, int userId, string userName, int reportId, string reportName)
        {
            // Client and survey ids are fixed at 0 for records built by this constructor.
            ClientId = 0;
            SurveyId = 0;
            UserId = userId;
            UserName = userName; 
            // The permission is checked when the record is built, so it reflects the user's rights
            // at the moment of access.
            IsPersonalDataVisible = Manager.HasPermissionOnFeature("CAN_READ_PII");
            Action = action;
            // Packs the report into one text field; for example id 12 and name Sales give
            // "ReportId: 12, ReportName: Sales".
            Parameters = string.Format("ReportId: {0}, ReportName: {1}", reportId.ToString(), reportName);
            this.Message = string.Empty;
        }
    }
}
