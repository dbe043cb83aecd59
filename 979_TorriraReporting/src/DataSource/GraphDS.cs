/*
 * Supplies chart data for the report in the current session: row names, banner captions, breakdown
 * and banner codes, and cached graph grids. Every method reads
 * SessionInformation.CurrentGenericReportRequest.Report or the per-session cached builder, so a
 * report request must already be in session before any call. Codes come back as "variable=code"
 * strings, and special banner names for tendency, "$M" and "$R" are answered by GenericReport
 * queries instead of questionnaire choices. GetData, GetQuestion and GetQuestions read a builder
 * stored under a session-specific key and return null or an empty list when it is absent or of
 * another type.
 */
using System.Collections.Generic;
using System.Data;
using System.Web;
using Torrira.Data.Reporting;
using static Torrira.Data.Reporting.ReportLog;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Reporting.ReportRenderer;
using SDateFilterType = Torrira.Reporting.GenericReportRequest.xml.dateFilterType;
using ObjectGroup = Torrira.Reporting.GenericReportRequest.xml.ObjectGroup;
using Report = Torrira.Reporting.GenericReportRequest.xml.Report;
using ReportObject = Torrira.Reporting.GenericReportRequest.xml.ReportObject;

namespace Torrira.Reporting.DataSource
{
    /// <summary>
    /// All members are static and hold no state of their own, so the public constructor has nothing
    /// to set up.
    /// </summary>
    public class GraphDS
    {
        public GraphDS()
        { }


        /// <summary>
        /// Row names come back in the order of TableRowCollection, one entry per row, duplicates
        /// included.
        /// </summary>
        public static List<string> GetVariables()
        {
            List<string> items = new List<string>();
            foreach (TableRow thisCategory in SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection)
            {
                items.Add(thisCategory.name);
            }
            return items;
        }

        /// <summary>
        /// Keys run 0, 1, 2… in insertion order because each key is the dictionary's count at the
        /// time of the add.
        /// </summary>
        public static Dictionary<int, string> GetBanners()
        {
            Dictionary<int, string> dict = new Dictionary<int, string>();
            // With no banners and tendency on, a single tendency caption is the only banner.
            if ((SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.Count == 0) && (SessionInformation.CurrentGenericReportRequest.Report.CrossTable.useTendency))
            {
                dict.Add(0, "[ " + Manager.Translate("Tendency") + " ]");
            }
            else
            {
                // For a group with values A and B, the caption is "A x B", or "[ Tendency ] x A x
                // B" when tendency is on.
                foreach (ObjectGroup x in SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection)
                {
                    string sCaption = string.Empty;
                    if (SessionInformation.CurrentGenericReportRequest.Report.CrossTable.useTendency)
                        sCaption += "[ " + Manager.Translate("Tendency") + " ]";

                    foreach (ReportObject r in x.ReportObjects)
                    {
                        // The separator is added only once the caption already has text, so a
                        // caption never starts with " x ".
                        if (!string.IsNullOrEmpty(sCaption))
                            sCaption += " x ";

                        sCaption += r.value;
                    }
                    dict.Add(dict.Count, sCaption);
                }
            }
            return dict;
        }

        /// <summary>
        /// Each choice of the breakdown variable becomes "variable=code". For variable Age with
        /// codes 1 and 2, the result is "Age=1" and "Age=2".
        /// </summary>
        public static List<string> GetBreakdownValues()
        {
            System.DateTime dStart = System.DateTime.Now;
            Logger.Trace("GraphDS GetBreakdownValues Started! ");
            List<string> retCodes = new List<string>();
            Report thisReport = SessionInformation.CurrentGenericReportRequest.Report;
            // The questionnaire is resolved through the first project only, and the variable name
            // is wrapped in single quotes before it is passed to GetChoices.
            DataTable dt = Manager.Questionnaires.GetObject((int)Manager.DirectoryServerClient.GetProject((uint)thisReport.Projects[0].id).Questionnaire().ID).GetChoices(thisReport.Projects[0].id, thisReport.Layout.dataLanguage, "'" + thisReport.CrossTable.breakdownVariable + "'");
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Formatting through string.Format accepts a Code column of any type. The
                    // banner method below casts the same column to string instead.
                    retCodes.Add(string.Format("{0}={1}", thisReport.CrossTable.breakdownVariable, dr["Code"]));
                }
            }
            Logger.Trace("GraphDS GetBreakdownValues duration: " + Manager.GetEllapsedTimeString(dStart));
            return retCodes;
        }

        /// <summary>
        /// The three special names are checked before any logging or questionnaire lookup, so they
        /// never reach GetChoices. The tendency name depends on the current translation of
        /// "Tendency".
        /// </summary>
        public static Dictionary<string, string> GetBannerVariableValues(string _bannerVariable)
        {
            if (_bannerVariable == "[ " + Manager.Translate("Tendency") + " ]")
                return GetTendencyCodes();
            else if (_bannerVariable == "$M")
                return GetCollectModeCodes();
            else if (_bannerVariable == "$R")
                return GetResultCodeCodes();

            Logger.Trace("GraphDS GetBannerVariableValues Started! ");
            System.DateTime dStart = System.DateTime.Now;

            Dictionary<string, string> retCodes = new Dictionary<string, string>();

            Report thisReport = SessionInformation.CurrentGenericReportRequest.Report;


            DataTable dt = Manager.Questionnaires.GetObject((int)Manager.DirectoryServerClient.GetProject((uint)thisReport.Projects[0].id).Questionnaire().ID).GetChoices(thisReport.Projects[0].id, thisReport.Layout.dataLanguage, "'" + _bannerVariable + "'");
            if (dt != null && dt.Rows.Count > 0)
            {
                int ItemCount = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    // Keys are row positions as strings ("0", "1", …), so they cannot collide even
                    // if codes repeat. The cast requires the Code column to hold strings.
                    retCodes.Add(ItemCount.ToString(), _bannerVariable + "=" + (string)dr["Code"]);
                    ItemCount++;
                }
            }
            Logger.Trace("GraphDS GetBannerVariableValues duration: " + Manager.GetEllapsedTimeString(dStart));
            return retCodes;
        }

        private static Dictionary<string, string> GetTendencyCodes()
        {
            Dictionary<string, string> retCodes = new Dictionary<string, string>();
            // The session report is copied so that the date filter rewrite below does not change
            // the user's report.
            Report copy = GenericReportRequestHelper.CopyReport(SessionInformation.CurrentGenericReportRequest.Report);
            GenericReport genericReport = new GenericReport(copy, SessionInformation.ApplicationLanguage, 0, false, SessionInformation.CurrentTimeZoneId);
            // A last-call filter of type FilterDone is turned into explicit start and end dates
            // from GetLastCallDateRange. The report is then rebuilt so the tendency query runs on
            // that fixed range.
            if (copy.CrossTable.useTendency && copy.CaseFilter.LastCallFilter.dateFilterType == SDateFilterType.FilterDone)
            {
                System.Collections.Generic.KeyValuePair<System.DateTime, System.DateTime> myDateRange = genericReport.GetLastCallDateRange();

                SplitDateFilter newStartDate = new SplitDateFilter();
                newStartDate.isStartDate = true;
                // The "s" format gives sortable ISO-style text, such as 2000-01-31T00:00:00. The
                // time part is left empty.
                newStartDate.SplitDateTime.date = myDateRange.Key.ToString("s");
                newStartDate.SplitDateTime.time = "";
                copy.CaseFilter.LastCallFilter.DateFilterCollection.Add(newStartDate);

                SplitDateFilter newEndDate = new SplitDateFilter();
                newEndDate.isStartDate = false;
                newEndDate.SplitDateTime.date = myDateRange.Value.ToString("s");
                newEndDate.SplitDateTime.time = "";
                copy.CaseFilter.LastCallFilter.DateFilterCollection.Add(newEndDate);
                // The filter type is reset to 0 so the added date filters, not the done-filter
                // type, decide the range.
                copy.CaseFilter.LastCallFilter.dateFilterType = 0;
                genericReport = new GenericReport(copy, SessionInformation.ApplicationLanguage, 0, false, SessionInformation.CurrentTimeZoneId);
            }

            DataSet ds = genericReport.GetTendencyCodes();
            if (ds != null && ds.Tables.Count > 0)
            {
                int ItemCount = 0;
                // Only the number of rows matters here. Three rows give "[ Tendency ]=0", "=1" and
                // "=2"; row contents are not read.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    retCodes.Add(ItemCount.ToString(), "[ " + Manager.Translate("Tendency") + " ]=" + ItemCount.ToString());
                    ItemCount++;
                }
            }
            return retCodes;
        }



        private static Dictionary<string, string> GetCollectModeCodes()
        {
            Dictionary<string, string> retCodes = new Dictionary<string, string>();
            GenericReport genericReport = new GenericReport(SessionInformation.CurrentGenericReportRequest.Report, SessionInformation.ApplicationLanguage, 0, false, SessionInformation.CurrentTimeZoneId);
            DataSet ds = genericReport.GetCollectModeCodes();
            if (ds != null && ds.Tables.Count > 0)
            {
                int ItemCount = 0;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Each entry is "$M=" plus the row's Code, keyed by row position.
                    retCodes.Add(ItemCount.ToString(), "$M=" + (string)dr["Code"]);
                    ItemCount++;
                }
            }
            return retCodes;
        }

        private static Dictionary<string, string> GetResultCodeCodes()
        {
            Report thisReport = SessionInformation.CurrentGenericReportRequest.Report;
            Dictionary<string, string> retCodes = new Dictionary<string, string>();
            GenericReport genericReport = new GenericReport(thisReport, SessionInformation.ApplicationLanguage, 0, false, SessionInformation.CurrentTimeZoneId);
            DataSet ds = genericReport.GetCollectModeCodes();
            if (ds != null && ds.Tables.Count > 0)
            {
                int ItemCount = 0;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // An empty or null code is replaced by two single quotes, so the entry reads
                    // "$R=''" rather than ending at the equals sign.
                    string sCode = (string)dr["Code"];
                    if (string.IsNullOrEmpty(sCode))
                        sCode = "''";
                    retCodes.Add(ItemCount.ToString(), "$R=" + sCode);
                    ItemCount++;
                }
            }
            return retCodes;
        }

        /// <summary>
        /// This builds the composite key used by the cached builder's DataGraphics. For example,
        /// row Q1, banner 0 and breakdown Age=2 give "Q1:0:Age=2".
        /// </summary>
        public static ReportGraphGrid GetData(string _row, string _banner, string _breakdown)
        {
            return GetData(string.Format("{0}:{1}:{2}", _row, _banner, _breakdown));
        }

        /// <summary>
        /// The session ID makes the key unique per user, so reading it needs an active HTTP request
        /// with session state.
        /// </summary>
        private static string CachedReportBuilderKey { get { return "ReportBuilder_" + HttpContext.Current.Session.SessionID.ToString(); } }

        private static object CachedReportBuilder
        {
            get
            {
                var o = HttpContext.Current.Cache[CachedReportBuilderKey];
                // The application cache is checked first, and session state is used only when the
                // cache has no entry.
                return o ?? HttpContext.Current.Session[CachedReportBuilderKey];
            }
        }

        public static ReportGraphGrid GetData(string _key)
        {
            // This returns null when no builder is cached, when the cached object is not a
            // GenericReportBuilder, when it has no DataGraphics, or when the key is missing.
            return ((CachedReportBuilder as GenericReportBuilder)?.DataGraphics != null && (CachedReportBuilder as GenericReportBuilder).DataGraphics.ContainsKey(_key)) ? (CachedReportBuilder as GenericReportBuilder).DataGraphics[_key] : null;
        }

        public static ReportGraphGrid GetQuestion(string _key)
        {
            if ((CachedReportBuilder as QuestionnaireReport)?.DataGraphics != null)
            {
                // The dictionary keys are objects that carry a Key property, so the lookup scans
                // them one by one and returns the first match.
                foreach (var k in (CachedReportBuilder as QuestionnaireReport).DataGraphics.Keys)
                {
                    if (k.Key.Equals(_key)) { return (CachedReportBuilder as QuestionnaireReport).DataGraphics[k]; }
                }
            }
            return null;
        }

        public static List<string> GetQuestions()
        {
            List<string> questionNames = new List<string>();
            if ((CachedReportBuilder as QuestionnaireReport)?.DataGraphics != null)
            {
                // Names follow the enumeration order of DataGraphics.Values. An empty list means
                // no QuestionnaireReport is cached.
                foreach (var k in (CachedReportBuilder as QuestionnaireReport).DataGraphics.Values)
                {
                    questionNames.Add(k.Name);
                }
            }
            return questionNames;
        }
    }
}
