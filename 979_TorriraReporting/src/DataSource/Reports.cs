/*
 * Supplies report lists to data-bound pages. Get, GetFolderReports and GetPortalReports read
 * DataSets from Manager.Reports and add a translated ReportTypeLabel column. The portal list also
 * drops reports that a non-administrator may not use, and adds a ReportUrl column holding a
 * javascript call that opens the display page for each report type. Read methods log errors and
 * return null, while Update stores its error on the session instead of throwing.
 */
using System;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using Torrira.Data.Reporting;

namespace Torrira.Reporting.DataSource
{
    public class Reports
    {
        /// <summary>
        /// Get the datatable of all the reports
        /// </summary>
        /// <returns>A datatable of the reports</returns>
        public static DataSet Get()
        {
            try
            {
                DataSet ds = Manager.Reports.DataSet;

                AddReportTypeLabelColumn(ds.Tables[0]);
                Manager.PrintPerformanceLogs(true);
                return ds;
            }
            catch (Exception e)
            {
                ReportLog.Logger.ErrorException(e.Message, e);
                return null;
            }
        }

        ///<summary>
        ///  Get the reports of a folder.
        /// </summary>
        public static DataSet GetFolderReports(int _folderId)
        {
            try
            {
                // Loads only the reports of the given folder; the same label column is then added
                // as in Get.
                DataSet ds = Manager.Reports.GetReportsInFolder(_folderId);

                AddReportTypeLabelColumn(ds.Tables[0]);
                Manager.PrintPerformanceLogs(true);
                return ds;
            }
            catch (Exception e)
            {
                ReportLog.Logger.ErrorException(e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Get the datatable of all the reports
        /// </summary>
        /// <returns>A datatable of the reports</returns>
        public static DataSet GetPortalReports()
        {
            try
            {
                DataSet ds = Manager.Reports.GetPortalReports();

                //Verify permission of reports
                if (!Manager.IsAdministrator())
                {
                    // row.Delete marks each refused row, and ds.AcceptChanges below removes the
                    // marked rows from the table.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // The ReportType cell is cast to String, so a non-string value throws, and
                        // the whole method then returns null.
                        if (!Manager.HasPermission(Manager.GetReportObjectType((String)row["ReportType"]),
                                                    row["ReportId"].ToString(),
                                                    Manager.SecurityAction.Use))
                        {
                            row.Delete();
                        }
                    }

                    ds.AcceptChanges();
                }

                // The column is added and filled only when it is missing, so a DataSet that
                // already has it keeps its existing URLs.
                if (!ds.Tables[0].Columns.Contains("ReportUrl"))
                {
                    ds.Tables[0].Columns.Add("ReportUrl", System.Type.GetType("System.String"));

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Performance reports open DisplayReport.aspx, and question performance
                        // reports open the questionnaire print page. The eight types in the third
                        // branch share DisplayGenericReport.aspx. Any other type leaves ReportUrl
                        // as DBNull. For example, ReportId 42 of type CallResult gets
                        // "javascript:DisplayReport('./DisplayGenericReport.aspx?reportId=42&showloading=true');".
                        if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.ReportPerformance.ToString())
                        {
                            row["ReportUrl"] = string.Format("javascript:DisplayReport('./DisplayReport.aspx?reportId={0}&showloading=true');", row["ReportId"]);
                        }
                        else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.QuestionPerformance.ToString())
                        {
                            row["ReportUrl"] = string.Format("javascript:DisplayReport('../Questionnaire/QPrintDisplay.aspx?reportId={0}&showloading=true');", row["ReportId"]);
                        }
                        else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.CallResult.ToString() ||
                                     row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.Monitoring.ToString() ||
                                     row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.Quotas.ToString() ||
                                     row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.CrossTabulation.ToString() ||
                                     row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.OpenEnd.ToString() ||
                                     row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.CapiTracking.ToString() ||
                                     row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.PauseTimeReport.ToString() ||
                                     row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.CallInbound.ToString())
                        {
                            row["ReportUrl"] = string.Format("javascript:DisplayReport('./DisplayGenericReport.aspx?reportId={0}&showloading=true');", row["ReportId"]);
                        }
                    }
                }

                // Labels are added after the permission filter, so only the remaining rows are
                // labelled.
                AddReportTypeLabelColumn(ds.Tables[0]);
                return ds;
            }
            catch (Exception e)
            {
                ReportLog.Logger.ErrorException(e.Message, e);
                return null;
            }
        }

        private static void AddReportTypeLabelColumn(DataTable _dt)
        {
            // Adding the column only when it is missing means repeated calls on the same table do
            // not relabel rows. Each type is matched by comparing the cell text with the enum
            // name, and each known type maps to its own translation key.
            if (!_dt.Columns.Contains("ReportTypeLabel"))
            {
                _dt.Columns.Add("ReportTypeLabel", System.Type.GetType("System.String"));

                foreach (DataRow row in _dt.Rows)
                {
                    if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.ReportPerformance.ToString())
                    {
                        row["ReportTypeLabel"] = SessionInformation.Translate("ReportTypeProductivity");
                    }
                    else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.QuestionPerformance.ToString())
                    {
                        row["ReportTypeLabel"] = SessionInformation.Translate("ReportTypeQPrint");
                    }
                    else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.CallResult.ToString())
                    {
                        row["ReportTypeLabel"] = SessionInformation.Translate("ReportTypeCallResult");
                    }
                    else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.CrossTabulation.ToString())
                    {
                        row["ReportTypeLabel"] = SessionInformation.Translate("ReportTypeCrossTab");
                    }
                    else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.Monitoring.ToString())
                    {
                        row["ReportTypeLabel"] = SessionInformation.Translate("ReportTypeMonitoring");
                    }
                    else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
                    {
                        row["ReportTypeLabel"] = SessionInformation.Translate("ReportTypeOpenEnd");
                    }
                    else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.Quotas.ToString())
                    {
                        row["ReportTypeLabel"] = SessionInformation.Translate("ReportTypeQuotas");
                    }
                    else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.CapiTracking.ToString())
                    {
                        row["ReportTypeLabel"] = SessionInformation.Translate("ReportTypeCapiTracking");
                    }
                    else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.PauseTimeReport.ToString())
                    {
                        row["ReportTypeLabel"] = SessionInformation.Translate("ReportTypePauseTime");
                    }
                    else if (row["ReportType"].ToString() == Torrira.Data.Reporting.Report.ReportTypes.CallInbound.ToString())
                    {
                        row["ReportTypeLabel"] = SessionInformation.Translate("ReportTypeCallInbound");
                    }
                    else
                    {
                        // Types without a key get an empty label, unlike ReportUrl, which is left
                        // as DBNull for unlisted types.
                        row["ReportTypeLabel"] = string.Empty;
                    }
                }
            }

        }

        /// <summary>
        /// Update the report
        /// </summary>
        /// <param name="ReportId">The id of the report</param>
        /// <param name="ReportName">The name of the report</param>
        /// <param name="ReportDescription">The description of the report</param>
        public void Update(Int32 ReportId, String ReportName, String ReportDescription)
        {
            try
            {
                // Unlike the other members, this is an instance method. A report that is not found
                // is ignored without any error.
                Report report = Manager.Reports.GetReport(ReportId);

                if (ReportDescription == null)
                {
                    // A null description is stored as an empty string.
                    ReportDescription = "";
                }

                if (report != null)
                {
                    // Title and Request are passed back unchanged, so only the name and the
                    // description change.
                    report.Update(ReportName, report.Title, ReportDescription, SessionInformation.CurrentUser, report.Request);
                }
            }
            catch (Exception e)
            {
                // The exception is stored on the session's current error rather than thrown, so
                // callers must check it there.
                SessionInformation.CurrentError.ErrorException = e;
            }
        }
    }
}
