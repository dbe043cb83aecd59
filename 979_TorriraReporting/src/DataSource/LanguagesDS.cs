/*
 * Produces questionnaire language tables for report pages from the projects in the current report
 * request held in SessionInformation. Get and GetQuestionnaireLanguages resolve the first
 * project's questionnaire through Manager.DirectoryServerClient and Manager.Questionnaires and
 * wrap its QuestionnaireLanguages table in a new DataSet. The two differ only in reading the
 * generic or the plain request. GetGenericAll intersects the languages of several projects and
 * then marks the languages the user selected. Every method traces its elapsed time on each exit,
 * and exceptions are logged and turned into null.
 */
using Torrira.Data.Reporting;
using System.Data;
using System;
using Torrira.Resources;

namespace Torrira.Reporting.DataSource
{
    public class LanguagesDS
    {
        public static DataSet Get()
        {
            DateTime stime = DateTime.Now;
            ReportLog.Logger.Trace("LanguageDS Get Started! ");
            try
            {
                DataSet ds = new DataSet();
                int projectID = 0;
                // With no projects, projectID stays 0 and is still passed to GetProject.
                if (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count > 0)
                {
                    projectID = SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id;
                }
                DataTable dt = Manager.Questionnaires.GetObject((int)Manager.DirectoryServerClient.GetProject((UInt32)projectID).Questionnaire().ID).QuestionnaireLanguages;

                // A questionnaire without a language table yields null, not an empty DataSet.
                if (dt == null)
                {
                    ReportLog.Logger.Trace("LanguageDS Get duration: " + Manager.GetEllapsedTimeString(stime));
                    return null;
                }

                ds.Tables.Add(dt);
                ReportLog.Logger.Trace("LanguageDS Get duration: " + Manager.GetEllapsedTimeString(stime));
                return ds;

            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                ReportLog.Logger.Trace("LanguageDS Get duration: " + Manager.GetEllapsedTimeString(stime));
                return null;
            }
        }

        public static DataSet GetQuestionnaireLanguages()
        {
            ReportLog.Logger.Trace("LanguageDS GetQuestionnaireLanguages Started! ");
            DateTime stime = DateTime.Now;
            try
            {
                DataSet ds = new DataSet();
                int projectID = 0;
                if (SessionInformation.CurrentReportRequest.Report.Projects.ProjectCollection.Count > 0)
                {
                    projectID = SessionInformation.CurrentReportRequest.Report.Projects.ProjectCollection[0].id;
                }

                DataTable dt = Manager.Questionnaires.GetObject((int)Manager.DirectoryServerClient.GetProject((UInt32)projectID).Questionnaire().ID).QuestionnaireLanguages;

                if (dt == null)
                {
                    ReportLog.Logger.Trace("LanguageDS GetQuestionnaireLanguages duration: " + Manager.GetEllapsedTimeString(stime));
                    return null;
                }

                ds.Tables.Add(dt);
                ReportLog.Logger.Trace("LanguageDS GetQuestionnaireLanguages duration: " + Manager.GetEllapsedTimeString(stime));
                return ds;

            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                ReportLog.Logger.Trace("LanguageDS GetQuestionnaireLanguages duration: " + Manager.GetEllapsedTimeString(stime));
                return null;
            }
        }
        /// <summary>
        /// Returns a DataTable with added Int32 Invalid and IsSelected columns. Returns the empty
        /// fallback table when the request has no projects or the combined query returned nothing.
        /// </summary>
        public static DataTable GetGenericAll()
        {

            ReportLog.Logger.Trace("LanguageDS GetGenericAll Started! ");
            DateTime stime = DateTime.Now;
            try
            {
                DataTable dt = null;
                Questionnaire qreObj = null;

                // With one project, its questionnaire's language table is used directly, with no
                // database query.
                if (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count == 1)
                {
                    int projectID = 0;
                    projectID = SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id;
                    qreObj = Manager.Questionnaires.GetObject((int)Manager.DirectoryServerClient.GetProject((UInt32)projectID).Questionnaire().ID);
                    dt = qreObj.QuestionnaireLanguages;
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count > 1)
                {
                    //if more than one project is selected
                    //than we need to take only common languages for all the selected projects
                    //so will have to use "INTERSECT" key word in sql select

                    string langQuery = string.Empty;
                    // Each questionnaire contributes its own language query text. The texts are
                    // joined with INTERSECT so that one query returns only the languages common to
                    // all projects; for example, projects offering EN,FR and EN,DE yield only EN.
                    foreach (GenericReportRequest.xml.Project proj in SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection)
                    {
                        if (!string.IsNullOrEmpty(langQuery))
                            langQuery += "\r\n INTERSECT \r\n";

                        qreObj = Manager.Questionnaires.GetObject((int)Manager.DirectoryServerClient.GetProject((uint)proj.id).Questionnaire().ID);
                        langQuery += qreObj.QuestionnaireLanguagesQuery;
                    }

                    if (!string.IsNullOrEmpty(langQuery))
                    {
                        // The client is disposed once the query ends; Copy gives a table detached
                        // from the result DataSet.
                        using (var client = DbConnection.CreateTorriraSystemDbClient())
                        {
                            DataSet result = client.ExecuteQuery(langQuery);
                            if (result != null && result.Tables.Count > 0)
                                dt = result.Tables[0].Copy();
                        }
                    }
                }

                if (dt != null)
                {
                    // The new columns start as null on existing rows, so a valid language the user
                    // did not select has null in both.
                    dt.Columns.Add("Invalid", System.Type.GetType("System.Int32"));
                    dt.Columns.Add("IsSelected", System.Type.GetType("System.Int32"));

                    //code to select only those languages that r selected by the user
                    foreach (GenericReportRequest.xml.Language language in SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.Languages)
                    {
                        // Each language selected in the request's CaseFilter is looked up by
                        // LanguageCode, and a match gets IsSelected 1. A selected code absent from
                        // the table, such as FR in the example above, is appended with Invalid 1
                        // and IsSelected 1, and its request entry is marked valid=false.
                        bool bValueExist = false;
                        foreach (DataRow dr in dt.Rows)
                        {
                            if ((string)dr["LanguageCode"] == language.code)
                            {
                                bValueExist = true;
                                dr["IsSelected"] = 1;
                                break;
                            }
                        }

                        if (bValueExist == false)
                        {
                            language.valid = false;
                            DataRow dr = dt.NewRow();
                            dr["Invalid"] = 1;
                            dr["IsSelected"] = 1;
                            dr["LanguageCode"] = language.code;
                            dr["LanguageLabel"] = language.name;
                            dt.Rows.Add(dr);
                        }
                    }

                    ReportLog.Logger.Trace("LanguageDS GetGenericAll duration: " + Manager.GetEllapsedTimeString(stime));
                    return dt;
                }
                else
                {
                    dt = GenerateEmptyDataTable();
                }


                ReportLog.Logger.Trace("LanguageDS GetGenericAll duration: " + Manager.GetEllapsedTimeString(stime));
                return dt;

            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                ReportLog.Logger.Trace("LanguageDS GetGenericAll duration: " + Manager.GetEllapsedTimeString(stime));
                return null;
            }
        }

        /// <summary>
        /// Fallback with the same column names as GetGenericAll's output. LanguageCode,
        /// LanguageLabel and IsSelected are string columns here, while Invalid is Int32.
        /// </summary>
        private static DataTable GenerateEmptyDataTable()
        {
            var dataTable = new DataTable {
                Columns = {
                    "LanguageCode",
                    "LanguageLabel",
                    "IsSelected",
                    {"Invalid", System.Type.GetType("System.Int32")}
                }
            };
            return dataTable;
        }
    }
}
