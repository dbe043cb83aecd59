/*
 * Stores and reloads report definitions as XML through RequestHelper. SaveReport first checks the
 * report type. It then serializes the request and either creates a new report, after checking that
 * the name is unique, or updates the existing one. Last, it links the first project. LoadReport
 * turns the stored XML back into a request and restores the id.
 */
using System;

using Torrira.Data.Reporting;
using Report = Torrira.Data.Reporting.Report;
using ReportRequest = Torrira.Reporting.GenericReportRequest.xml.ReportRequest;


namespace Torrira.Reporting
{
    public class QPrintRequestHelper
    {
        /// <summary>
        /// The private constructor means the class is only used through its static members.
        /// </summary>
        private QPrintRequestHelper() { }

        public static string SerializeRequest(object _request)
        {
            return RequestHelper.SerializeRequest(_request);
        }

        public static object DeserializeRequest(string _requestXml, Type _requestType)
        {
            return RequestHelper.DeserializeRequest(_requestXml, _requestType);
        }
        
        /// <summary>
        /// The out flag tells the caller whether an existing report was updated. A bad type or a
        /// duplicate name throws a translated exception.
        /// </summary>
        public static void SaveReport(GenericReportRequest.xml.ReportRequest _request, out bool _updatingExistingReport, int _currentGroupId, int _portalUserId, int _portalId)
        {
            _updatingExistingReport = false;

            // Enum.IsDefined with a string checks for an exact, case-sensitive member name.
            if (!Enum.IsDefined(typeof(Report.ReportTypes), _request.Report.reportType))
            {
                // The rejected value is left HTML-encoded on the request object when the exception
                // is thrown.
                _request.Report.reportType = System.Web.HttpUtility.HtmlEncode(_request.Report.reportType);
                throw new Exception(Manager.SessionInformationProvider.Translate("SaveErrorReportInvalidReportType"));
            }

            string requestXml = SerializeRequest(_request);
            // A null result means no report has this id, so a new one is created.
            Report report = Manager.Reports.GetReport(_request.Report.id);
            if (report == null)
            {
                // Quotes are doubled, so O'Brien becomes 'O''Brien' and a null name becomes an
                // empty one. ReportId<> leaves out this report. A clash counts within the current
                // group, or among ungrouped reports (group 0) owned by this user.
                string whereClause = string.Format("ReportName='{0}' AND ReportId<>{1} AND (ReportGroupId={2} OR (ReportGroupId=0 AND ReportPortalUserOwnerId={3}))",
                (_request.Report.name ?? "").Replace("'", "''"), _request.Report.id, _currentGroupId, _portalUserId);
                var rows = Manager.Reports.DataSet.Tables[0].Select(whereClause);
                if (rows.Length > 0)
                {
                    // The duplicate name is cleared on the request before the exception is thrown.
                    _request.Report.name = "";
                    throw new Exception(Manager.SessionInformationProvider.Translate("SaveErrorReportNameAlreadyExists"));
                }

                report = Manager.Reports.CreateQPrint(_currentGroupId, _request.Report.name, requestXml, _portalUserId, _portalId);
                // The new id is written back, so a later save of the same request updates the
                // report instead of creating another.
                _request.Report.id = report.Id;
            }
            else
            {
                report.UpdateQPrint(_request.Report.name, requestXml);
                // The old project links are removed, so only the project assigned below stays
                // linked.
                report.ClearProjects();
                _updatingExistingReport = true;
            }

            // Only the first project is linked, and the collection must hold at least one.
            report.AssignProject(_request.Report.Projects.ProjectCollection[0].id);
        }
        
        public static GenericReportRequest.xml.ReportRequest LoadReport(Report _report)
        {
            // The id in the XML is overwritten by the stored report's Id, so the database id is
            // the one that counts.
            GenericReportRequest.xml.ReportRequest request = QPrintRequestHelper.DeserializeRequest(_report.Request, typeof(GenericReportRequest.xml.ReportRequest)) as GenericReportRequest.xml.ReportRequest;
            request.Report.id = _report.Id;
            return request;
        }
    }
}
