/*
 * Builds the DataSets that report pages bind to for result codes. These cover the full code list
 * for the session's projects, the codes the request's filter selects, the codes left over, a
 * code-to-text dictionary, and tree-view rows for result code groups and their statistics. Every
 * public method reads the current request from SessionInformation, with one variant for the plain
 * request and a Generic variant for the generic request. The GetAll methods fetch codes from
 * Questionnaires, and the Filtered and Available methods start from them and narrow the first
 * table with a DataTable expression through DataUtils.ApplyFilter, so that for one request their
 * expressions select complementary sets of codes. The tree methods fill a fresh SelectedSchema
 * table in which child rows point to their group through ParentNodeId, and most public methods log
 * any exception and return null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Torrira.Data.Reporting;
using static Torrira.Data.Reporting.ReportLog;
using System.Xml.Serialization;
using static Torrira.Data.Reporting.Manager;
using Torrira.Reporting.ReportRequest.xml;
using Torrira.Reporting.GenericReportRequest.xml;

namespace Torrira.Reporting.DataSource
{
    public class ResultCodes
    {
        #region constructor

        public ResultCodes()
        {
        }

        #endregion

        #region Schemas
        /// <summary>
        /// Builds a new, empty table on every get, so each tree method fills its own table and
        /// never shares rows with another call. Valid is the only boolean column; the rest hold
        /// strings, including numeric ids once they are turned into node ids.
        /// </summary>
        private static DataTable SelectedSchema
        {
            get
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("NodeId", System.Type.GetType("System.String"));
                dt.Columns.Add("NodeLabel", System.Type.GetType("System.String"));
                dt.Columns.Add("ParentNodeId", System.Type.GetType("System.String"));
                dt.Columns.Add("NodeType", System.Type.GetType("System.String"));
                dt.Columns.Add("Icon", System.Type.GetType("System.String"));
                dt.Columns.Add("Valid", System.Type.GetType("System.Boolean"));
                return dt;
            }
        }
        #endregion

        #region get result codes
        /// <summary>
        /// Get all result codes for the selected project(s).
        /// This call will return ALL result codes.
        /// </summary>
        public static DataSet GetAll()
        {
            // Collects the id of every project in the request and asks Questionnaires for their
            // result codes, in the language named by resultCodeLanguage when it is set and
            // otherwise through the call without a language. A null or table-less answer is
            // replaced by GenerateEmptyDataSet, so a caller that gets a non-null result can always
            // read Tables[0]; null comes back only when something throws.
            try
            {
                Logger.Trace("ResultCodeDS: GetAll started. ");
                List<int> listOfIds = new List<int>();
                DataSet allResultCodesDs;
                string _languageForResultCode = "";
                if (SessionInformation.CurrentReportRequest.Report.resultCodeLanguage != null)
                {
                    _languageForResultCode = SessionInformation.CurrentReportRequest.Report.resultCodeLanguage.ToString();
                }
                foreach (Torrira.Reporting.ReportRequest.xml.Project tempProject in SessionInformation.CurrentReportRequest.Report.Projects)
                {
                    listOfIds.Add(tempProject.id);
                }
                allResultCodesDs = null;
                if (!string.IsNullOrEmpty(_languageForResultCode))
                {
                    allResultCodesDs = Torrira.Data.Reporting.Manager.Questionnaires.GetResultCodesForProjectsWithLanguage(listOfIds, _languageForResultCode);
                }
                else
                {
                    allResultCodesDs = Torrira.Data.Reporting.Manager.Questionnaires.GetResultCodesForProjects(listOfIds);
                }
                if (allResultCodesDs == null || allResultCodesDs.Tables.Count == 0)
                {
                    Logger.Trace("ResultCodeDS: GetAll done. No result code returned.");
                    return GenerateEmptyDataSet();
                }
                Logger.Trace("ResultCodeDS: GetAll done. ");
                return allResultCodesDs;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }
        /// <summary>
        /// Get all result codes for the selected project(s) of the generic report.
        /// This call will return ALL result codes.
        /// </summary>
        public static DataSet GetGenericAll()
        {
            // Does the same lookup as GetAll for the generic request, reading the language from
            // its Layout and passing an extra true argument to both Questionnaires calls. On a
            // real answer it also makes sure the first table has a row whose Code is empty, placed
            // first, so lists built from it offer a translated NoResultCode entry. The fallback
            // from GenerateEmptyDataSet is returned without that row.
            try
            {
                string _languageForResultCode = "";
                if (SessionInformation.CurrentGenericReportRequest.Report.Layout.resultCodeLanguage != null)
                {
                    _languageForResultCode = SessionInformation.CurrentGenericReportRequest.Report.Layout.resultCodeLanguage.ToString();
                }
                List<int> listOfIds = new List<int>();
                foreach (Torrira.Reporting.GenericReportRequest.xml.Project tempProject in SessionInformation.CurrentGenericReportRequest.Report.Projects)
                {
                    listOfIds.Add(tempProject.id);
                }
                DataSet allResultCodesDs = null;
                if (!string.IsNullOrEmpty(_languageForResultCode))
                {
                    allResultCodesDs = Torrira.Data.Reporting.Manager.Questionnaires.GetResultCodesForProjectsWithLanguage(listOfIds, _languageForResultCode, true);
                }
                else
                {
                    allResultCodesDs = Torrira.Data.Reporting.Manager.Questionnaires.GetResultCodesForProjects(listOfIds, true);
                }
                if (allResultCodesDs == null || allResultCodesDs.Tables.Count == 0)
                {
                    return ResultCodes.GenerateEmptyDataSet();
                }

                // Select("Code = ''") counts the rows that already carry the empty code, so the
                // placeholder is added at most once. The new row is filled by position: column 0
                // gets the empty code and columns 1 and 2 both get the translated NoResultCode
                // text, which expects the first three columns to be the code and its two texts, in
                // the Code, CodeText, Label order used by GenerateEmptyDataSet.
                if (allResultCodesDs.Tables[0].Select("Code = ''").Length == 0)
                {
                    DataRow _dRow = allResultCodesDs.Tables[0].NewRow();
                    _dRow[0] = "";
                    _dRow[1] = SessionInformation.Translate("NoResultCode");
                    _dRow[2] = SessionInformation.Translate("NoResultCode");
                    // InsertAt with index 0 puts the placeholder before all fetched codes instead
                    // of at the end.
                    allResultCodesDs.Tables[0].Rows.InsertAt(_dRow, 0);
                }
                return allResultCodesDs;
            }

            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }
        /// <summary>
        /// Get available result codes to be used
        /// </summary>
        public static DataSet GetAvailable()
        {
            // Returns the GetAll codes that resultCodeFilter does not select, which is the
            // complement of GetFiltered. The filter string goes verbatim into a Code not in (...)
            // expression, so it must already be a list in DataTable expression syntax, such as
            // 'A','B'. With that filter and codes A, B and C, only C matches the expression.
            try
            {
                Logger.Trace("ResultCodeDS: GetAvailable started. ");
                DataSet allResultCodesDs = GetAll();
                if (allResultCodesDs == null || allResultCodesDs.Tables.Count == 0)
                {
                    Logger.Trace("ResultCodeDS: Get Available done. No result code returned.");
                    return GenerateEmptyDataSet();
                }
                // An empty filter makes GetFiltered keep every code, so here the table's rows are
                // cleared and nothing is left as available. The columns are kept, so the result
                // still has the usual shape.
                if (!string.IsNullOrEmpty(SessionInformation.CurrentReportRequest.Report.resultCodeFilter))
                {
                    string filterExpression = string.Format("Code not in ({0})", SessionInformation.CurrentReportRequest.Report.resultCodeFilter);
                    DataUtils.ApplyFilter(allResultCodesDs, filterExpression);
                }
                else
                {
                    // no filter, the filter is empty
                    allResultCodesDs.Tables[0].Rows.Clear();
                }
                Logger.Trace("ResultCodeDS: GetAvailable done. ");
                return allResultCodesDs;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;

        }
        /// <summary>
        /// Generic counterpart of GetAvailable, whose filter rules are the reverse of
        /// GetGenericFiltered's. If includeAll is set, nothing is available. A non-empty
        /// ResultCodeFilter keeps only the listed codes, and an empty one keeps every code, the
        /// placeholder included. Example with codes '', A, B, C and filter B: this returns B, while
        /// GetGenericFiltered returns '', A and C.
        /// </summary>
        public static DataSet GetGenericAvailable()
        {
            try
            {
                // includeAll returns before any lookup, giving an empty set with the standard
                // three columns.
                if (SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.includeAll)
                {
                    return ResultCodes.GenerateEmptyDataSet();
                }
                DataSet allResultCodesDs = GetGenericAll();
                if (allResultCodesDs == null || allResultCodesDs.Tables.Count == 0)
                {
                    return ResultCodes.GenerateEmptyDataSet();
                }
                // GetGenericAll adds this row itself except when it fell back to the empty data
                // set. That fallback still has one table, so it passes the check above. This
                // second check adds the row in that case and finds it already present otherwise.
                if (allResultCodesDs.Tables[0].Select("Code = ''").Length == 0)
                {
                    DataRow _dRow = allResultCodesDs.Tables[0].NewRow();
                    _dRow[0] = "";
                    _dRow[1] = SessionInformation.Translate("NoResultCode");
                    _dRow[2] = SessionInformation.Translate("NoResultCode");
                    allResultCodesDs.Tables[0].Rows.InsertAt(_dRow, 0);
                }
                if (SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.Count > 0)
                {
                    
                    string selectedCodes = string.Empty;
                    // Each code is wrapped in single quotes and joined with commas, so codes A and
                    // B give 'A','B' and the expression Code in ('A','B').
                    foreach(Torrira.Reporting.GenericReportRequest.xml.ResultCode code in SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.ResultCodeCollection)
                    {
                        if (!string.IsNullOrEmpty(selectedCodes))
                        {
                            selectedCodes += ",";
                        }
                        selectedCodes += string.Format("'{0}'", code.code);
                    }
                    string filterExpression = string.Format("Code in ({0})", selectedCodes);
                    DataUtils.ApplyFilter(allResultCodesDs, filterExpression);
                }
                return allResultCodesDs;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;

        }

        /// <summary>
        /// Get the filtered result codes as a code / text dictionary
        /// </summary>
        public static Dictionary<string, string> GetFilteredDictionnary()
        {
            // Turns GetFiltered into a map from Code to CodeText. When the same code appears on
            // several rows, the first row's text is kept and later rows are skipped, so Add never
            // meets a duplicate key. A null data set gives an empty dictionary.
            Logger.Trace("ResultCodeDS: GetFilteredDictionnary started. ");
            DataSet dsFilteredCodes = ResultCodes.GetFiltered();
            Dictionary<string, string> allFilteredCodes = new Dictionary<string, string>();
            if (dsFilteredCodes != null)
            {
                foreach (DataRow dRow in dsFilteredCodes.Tables[0].Rows)
                {
                    if (!allFilteredCodes.ContainsKey(dRow["Code"].ToString()))
                    {
                        allFilteredCodes.Add(dRow["Code"].ToString(), dRow["CodeText"].ToString());
                    }
                }
            }
            Logger.Trace("ResultCodeDS: GetFilteredDictionnary done. ");
            return allFilteredCodes;
        }
        /// <summary>
        /// Builds the same kind of map from GetGenericFiltered. It therefore includes the
        /// empty-code placeholder, mapped to its CodeText, whenever that row survives the filter.
        /// </summary>
        public static Dictionary<string, string> GetGenericFilteredDictionnary()
        {
            DataSet dsFilteredCodes = ResultCodes.GetGenericFiltered();
            Dictionary<string, string> allFilteredCodes = new Dictionary<string, string>();
            if (dsFilteredCodes != null)
            {

                foreach (DataRow dRow in dsFilteredCodes.Tables[0].Rows)
                {
                    if (!allFilteredCodes.ContainsKey(dRow["Code"].ToString()))
                    {
                        allFilteredCodes.Add(dRow["Code"].ToString(), dRow["CodeText"].ToString());
                    }

                }
            }
            return allFilteredCodes;
        }
        /// <summary>
        /// Get fltered result codes based on the list of filtered codes on the report request.
        /// </summary>
        public static DataSet GetFiltered()
        {
            // Keeps the GetAll codes that resultCodeFilter lists, through a Code in (...)
            // expression built from the raw filter string. An empty or missing filter applies no
            // expression, so every code counts as selected, which is why GetAvailable then returns
            // none.
            try
            {
                Logger.Trace("ResultCodeDS: GetFiltered started. ");
                DataSet allResultCodesDs = GetAll();
                if (allResultCodesDs == null || allResultCodesDs.Tables.Count == 0)
                {
                    return GenerateEmptyDataSet();
                }
                if (!string.IsNullOrEmpty(SessionInformation.CurrentReportRequest.Report.resultCodeFilter))
                {
                    string filterExpression = string.Format("Code in ({0})", SessionInformation.CurrentReportRequest.Report.resultCodeFilter);
                    DataUtils.ApplyFilter(allResultCodesDs, filterExpression);
                }

                Logger.Trace("ResultCodeDS: GetFiltered done. ");
                return allResultCodesDs;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }
        /// <summary>
        /// Starts from GetGenericAll plus the placeholder row. Unless includeAll is set, it drops
        /// the codes listed in ResultCodeFilter through Code not in (...), or clears the table when
        /// that list is empty. With includeAll every code stays, the placeholder included.
        /// </summary>
        public static DataSet GetGenericFiltered()
        {
            try
            {
                DataSet allResultCodesDs = GetGenericAll();

                if (allResultCodesDs == null || allResultCodesDs.Tables.Count == 0)
                {
                    return GenerateEmptyDataSet();
                }

                // Uses the same placeholder check as GetGenericAvailable, to cover the fallback
                // data set that GetGenericAll returns without the row.
                if (allResultCodesDs.Tables[0].Select("Code = ''").Length == 0)
                {
                    DataRow _dRow = allResultCodesDs.Tables[0].NewRow();
                    _dRow[0] = "";
                    _dRow[1] = SessionInformation.Translate("NoResultCode");
                    _dRow[2] = SessionInformation.Translate("NoResultCode");
                    allResultCodesDs.Tables[0].Rows.InsertAt(_dRow, 0);
                }
                if (!SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.includeAll)
                {
                    
                    if (SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.Count > 0)
                    {
                        string selectedCodes = string.Empty;
                        
                        // Quoting and joining match GetGenericAvailable, so the two methods split
                        // the same code list in opposite ways.
                        foreach (Torrira.Reporting.GenericReportRequest.xml.ResultCode code in SessionInformation.CurrentGenericReportRequest.Report.ResultCodeFilter.ResultCodeCollection)
                        {
                            if (!string.IsNullOrEmpty(selectedCodes))
                            {
                                selectedCodes += ",";
                            }
                            selectedCodes += string.Format("'{0}'", code.code);
                        }
                        string filterExpression = string.Format("Code not in ({0})", selectedCodes);
                        DataUtils.ApplyFilter(allResultCodesDs, filterExpression);
                    }
                    else
                    {
                        // When includeAll is off and no codes are listed, nothing is selected.
                        allResultCodesDs.Tables[0].Rows.Clear();
                    }

                }

                return allResultCodesDs;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }
        /// <summary>
        /// Get the selected result code groups and their objects and statistics
        /// as tree view rows.
        /// </summary>
        public static DataSet GetSelected()
        {

            // Flattens the request's result code groups into tree rows. Each non-deleted group
            // gets one parentless ObjectGroup row, followed by rows for its objects, statistics,
            // question statistics and custom statistics, each pointing back to the group through
            // ParentNodeId. A request without ResultCodeGroups yields an empty table inside the
            // returned data set.
            try
            {
                Logger.Trace("ResultCodeDS: GetSelected started. ");
                DataTable dt = ResultCodes.SelectedSchema;
                if (SessionInformation.CurrentReportRequest.Report.ResultCodeGroups != null)
                {
                    foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup group in SessionInformation.CurrentReportRequest.Report.ResultCodeGroups)
                    {
                        if (!group.deleted)
                        {
                            DataRow dr;
                            dr = dt.NewRow();
                            // A group node id is GroupNodePrefix plus the group number. The label
                            // falls back to the number when the name is empty, so an unnamed group
                            // 3 shows as 3.
                            dr["NodeId"] = (ReportCreationPage.GroupNodePrefix + group.number.ToString());
                            dr["NodeLabel"] = (group.name == "" ? group.number.ToString() : group.name);
                            dr["ParentNodeId"] = System.DBNull.Value;
                            dr["NodeType"] = "ObjectGroup";
                            dr["Icon"] = "~/icons/ico16_group.gif";
                            dt.Rows.Add(dr);
                            // The group row is added before its children, but its Valid value is
                            // set only after all of them are read, through this kept reference.
                            DataRow groupRow = dr;
                            // loop through the objects of current group
                            bool groupHasValidObject = true;
                            // A group starts valid and turns invalid when any object is invalid or
                            // any custom statistic has an invalid numerator or denominator. Plain
                            // statistics and question statistics never change it, so a group with
                            // no children stays valid.
                            foreach (Torrira.Reporting.ReportRequest.xml.ReportObject ro in group.ReportObjects)
                            {
                                dr = dt.NewRow();
                                // A child id joins the item's prefix and id with the group's node
                                // id, so the same object in two groups gets two distinct ids. For
                                // example, value 12 in group 3 gives ObjectNodePrefix, 12, an
                                // underscore, GroupNodePrefix and 3.
                                dr["NodeId"] = ReportCreationPage.ObjectNodePrefix + ro.value + "_" + ReportCreationPage.GroupNodePrefix + group.number.ToString();
                                dr["NodeLabel"] = ro.text;
                                dr["ParentNodeId"] = ReportCreationPage.GroupNodePrefix + group.number.ToString();
                                dr["NodeType"] = "Object";
                                dr["Icon"] = "~/icons/ico16_linesStates.gif";
                                dr["Valid"] = ro.valid;
                                dt.Rows.Add(dr);
                                if (!ro.valid)
                                {
                                    groupHasValidObject = false;
                                }
                            }
                            foreach (Torrira.Reporting.ReportRequest.xml.Statistic statistic in group.Statistics)
                            {
                                // The label comes from the statistic definition looked up by id,
                                // and plain statistic rows are always marked valid.
                                Torrira.Data.Reporting.Statistic termByTerm = Torrira.Data.Reporting.Manager.Statistics.GetStatistic(statistic.id);
                                dr = dt.NewRow();
                                dr["NodeId"] = ReportCreationPage.StatisticNodePrefix + statistic.id + "_" + ReportCreationPage.GroupNodePrefix + group.number.ToString();
                                dr["NodeLabel"] = termByTerm.StatisticName;
                                dr["ParentNodeId"] = ReportCreationPage.GroupNodePrefix + group.number.ToString();
                                dr["NodeType"] = "Statistic";
                                dr["Icon"] = "~/icons/ico16_AgentsStatistics.gif";
                                dr["Valid"] = true;
                                dt.Rows.Add(dr);
                            }
                            foreach (Torrira.Reporting.ReportRequest.xml.QuestionStatisticUse statisticQuestion in group.questionStatisticsUse)
                            {
                                dr = dt.NewRow();
                                dr["NodeId"] = ReportCreationPage.QuestionStatisticNodePrefix + statisticQuestion.id + "_" + ReportCreationPage.GroupNodePrefix + group.number.ToString();
                                dr["NodeLabel"] = statisticQuestion.name;
                                dr["ParentNodeId"] = ReportCreationPage.GroupNodePrefix + group.number.ToString();
                                dr["NodeType"] = "QuestionStatistic";
                                dr["Icon"] = "~/icons/ico16_AgentsStatistics.gif";
                                // A question statistic row is valid only when
                                // RequestContainsQuestionStat reports its id in the current
                                // request.
                                dr["Valid"] = ReportRequesteHelper.RequestContainsQuestionStat(SessionInformation.CurrentReportRequest.Report, statisticQuestion.id);
                                dt.Rows.Add(dr);
                            }
                            foreach (Torrira.Reporting.ReportRequest.xml.CustomStatistic cs in group.customStatistics)
                            {
                                bool statValid = true;
                                dr = dt.NewRow();
                                dr["NodeId"] = ReportCreationPage.CustomStatisticNodePrefix + cs.id + "_" + ReportCreationPage.GroupNodePrefix + group.number.ToString();
                                dr["NodeLabel"] = cs.name;
                                dr["ParentNodeId"] = ReportCreationPage.GroupNodePrefix + group.number.ToString();
                                dr["NodeType"] = "CustomStatistic";
                                dr["Icon"] = "~/icons/ico16_AgentsStatistics.gif";
                                // An invalid status on either the numerator or the denominator
                                // makes both this row and its group invalid.
                                if (cs.numeratorStatus == ReportRequesteHelper.StatisticStatus.invalid.ToString())
                                {
                                    groupHasValidObject = false;
                                    statValid = false;
                                }
                                if (cs.denominatorStatus == ReportRequesteHelper.StatisticStatus.invalid.ToString())
                                {
                                    groupHasValidObject = false;
                                    statValid = false;
                                }
                                dr["Valid"] = statValid;
                                dt.Rows.Add(dr);
                            }
                            groupRow["Valid"] = groupHasValidObject;
                        }
                    }
                }
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                Logger.Trace("ResultCodeDS: GetSelected done. ");
                return ds;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }
        /// <summary>
        /// Generic counterpart of GetSelected that builds only group rows and object rows, so group
        /// validity here depends on objects alone.
        /// </summary>
        public static DataSet GetGenericSelected()
        {
            try
            {
                DataTable dt = ResultCodes.SelectedSchema;
                if (SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups != null)
                {
                    foreach (Torrira.Reporting.GenericReportRequest.xml.ObjectGroup group in SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups)
                    {
                        if (!group.deleted)
                        {
                            DataRow dr;
                            dr = dt.NewRow();
                            dr["NodeId"] = (ReportCreationPage.GroupNodePrefix + group.number.ToString());
                            dr["NodeLabel"] = (group.name == "" ? group.number.ToString() : group.name);
                            dr["ParentNodeId"] = System.DBNull.Value;
                            dr["NodeType"] = "ObjectGroup";
                            dr["Icon"] = "~/icons/ico16_group.gif";
                            dt.Rows.Add(dr);
                            DataRow groupRow = dr;
                            // loop through the objects of current group
                            bool groupHasValidObject = true;
                            foreach (Torrira.Reporting.GenericReportRequest.xml.ReportObject ro in group.ReportObjects)
                            {
                                dr = dt.NewRow();
                                dr["NodeId"] = ReportCreationPage.ObjectNodePrefix + ro.value + "_" + ReportCreationPage.GroupNodePrefix + group.number.ToString();
                                dr["NodeLabel"] = ro.text;
                                dr["ParentNodeId"] = ReportCreationPage.GroupNodePrefix + group.number.ToString();
                                dr["NodeType"] = "Object";
                                dr["Icon"] = "~/icons/ico16_linesStates.gif";
                                dr["Valid"] = ro.valid;
                                dt.Rows.Add(dr);
                                if (!ro.valid)
                                {
                                    groupHasValidObject = false;
                                }
                            }
                            groupRow["Valid"] = groupHasValidObject;
                        }
                    }
                }
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                return ds;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }

        /// <summary>
        /// Get the number that should be assigned to the next group
        /// </summary>
        private static int GetNextGroupNumber()
        {
            // Returns one more than the highest number among non-deleted groups, or 1 when there
            // are none. Deleted groups are ignored, so groups 1 and 3 plus a deleted group 5 give
            // 4. GetSelectedStatistics calls it only after checking ResultCodeGroups for null, and
            // uses it so the extra horizontal group's node id differs from every live group's id.
            Logger.Trace("ResultCodeDS: GetNextGroupNumber started. ");
            int greatestNumber = 0;
            foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup group in SessionInformation.CurrentReportRequest.Report.ResultCodeGroups)
            {
                if (!group.deleted && group.number > greatestNumber)
                {
                    greatestNumber = group.number;
                }
            }
            Logger.Trace(string.Format("ResultCodeDS: GetNextGroupNumber done. Number: {0}", (greatestNumber + 1)));
            return greatestNumber + 1;
        }
        /// <summary>
        /// Get the statistics of the selected result code groups as tree view rows,
        /// followed by a horizontal group holding each distinct statistic.
        /// </summary>
        public static DataSet GetSelectedStatistics()
        {

            try
            {
                // Runs two passes over the groups. The first collects each distinct statistic by
                // id, leaving out CustomStatisticDefaultId. The second writes, for each
                // non-deleted group with at least one other statistic, its statistic and total
                // rows followed by the group row. A last group labelled Horizontal, with the next
                // free number, then holds one statistic and total pair per distinct statistic.
                // Example: groups 1 and 2 both using statistic 7 give 7 under group 1, group 1, 7
                // under group 2, group 2, then group 3 Horizontal with 7 once.
                Logger.Trace("ResultCodeDS: GetSelectedStatistics started. ");
                Dictionary<int, Torrira.Data.Reporting.Statistic> statIds = new Dictionary<int, Torrira.Data.Reporting.Statistic>();
                DataTable dt = ResultCodes.SelectedSchema;
                if (SessionInformation.CurrentReportRequest.Report.ResultCodeGroups != null)
                {
                    //building the list of statistics first not to have duplicate statistics in display horizontal
                    foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup group in SessionInformation.CurrentReportRequest.Report.ResultCodeGroups)
                    {
                        if (!group.deleted && group.Statistics != null && group.Statistics.Count > 0)
                        {
                            foreach (Torrira.Reporting.ReportRequest.xml.Statistic statistic in group.Statistics)
                            {
                                Torrira.Data.Reporting.Statistic statisticInfo = Torrira.Data.Reporting.Manager.Statistics.GetStatistic(statistic.id);
                                // Keying by the looked-up Id reduces a statistic used by several
                                // groups to one entry for the horizontal group.
                                if (!statIds.ContainsKey(statisticInfo.Id) && statisticInfo.Id != ReportRequesteHelper.CustomStatisticDefaultId)
                                {
                                    statIds.Add(statisticInfo.Id, statisticInfo);
                                }
                            }
                        }
                    }
                    foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup group in SessionInformation.CurrentReportRequest.Report.ResultCodeGroups)
                    {
                        if (!group.deleted && group.Statistics != null && group.Statistics.Count > 0)
                        {
                            bool groupHasValidStatistic = true;
                            bool groupHasRealStatistic = false;
                            foreach (Torrira.Reporting.ReportRequest.xml.Statistic stat in group.Statistics)
                            {
                                if (stat.id != ReportRequesteHelper.CustomStatisticDefaultId)
                                {
                                    groupHasRealStatistic = true;
                                    AddStatisticInDataSetTreeView(dt, stat.id, group.number, "ObjectGroup");
                                }
                            }
                            // A group whose only statistics are the custom default gets no rows at
                            // all, neither the group row nor any children.
                            if (groupHasRealStatistic)
                            {
                                // The group row is appended after its statistic rows, and it is
                                // passed true for Valid.
                                AddGroupInDataSetTreeView(dt, groupHasValidStatistic, group.number
                                    , (group.name == "" ? group.number.ToString() : group.name)
                                    , "ObjectGroup");
                            }
                        }
                    }
                    //adding the h display
                    int groupNumber = GetNextGroupNumber();
                    // The horizontal group is added only when some statistic was collected; with
                    // none collected, the loop below adds nothing either.
                    if (statIds.Values.Count > 0)
                    {
                        AddGroupInDataSetTreeView(dt, true, groupNumber, "Horizontal", "ObjectGroupHorizontal");
                    }
                    foreach (Torrira.Data.Reporting.Statistic stat in statIds.Values)
                    {
                        AddStatisticInDataSetTreeView(dt, stat.Id, groupNumber, "ObjectGroupHorizontal");
                    }
                }
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                Logger.Trace("ResultCodeDS: GetSelectedStatistics done. ");
                return ds;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }

        /// <summary>
        /// Adds a group to the datatable to be added to treeview
        /// </summary>
        private static void AddGroupInDataSetTreeView(DataTable _dt, bool _groupHasValidObject, int _groupNumber, string _nodeLabel, string _nodeType)
        {
            Logger.Trace("ResultCodeDS: AddGroupInDataSetTreeView started. ");
            // Adds a parentless group row whose id is GroupNodePrefix plus the number, so
            // statistic rows created with the same number attach to it. Valid is written after the
            // row is added, which is fine because edits to a row already in the table land in that
            // table.
            DataRow dr = _dt.NewRow();
            dr["NodeId"] = (ReportCreationPage.GroupNodePrefix + _groupNumber.ToString());
            dr["NodeLabel"] = _nodeLabel;
            dr["ParentNodeId"] = System.DBNull.Value;
            dr["NodeType"] = _nodeType;
            dr["Icon"] = "~/icons/ico16_group.gif";
            _dt.Rows.Add(dr);
            dr["Valid"] = _groupHasValidObject;
            Logger.Trace("ResultCodeDS: AddGroupInDataSetTreeView done. ");
        }

        /// <summary>
        /// Adds a stat and its total to the datatable to be added to treeview
        /// </summary>
        private static void AddStatisticInDataSetTreeView(DataTable _dt, int _statisticId, int _groupNumber, string _nodeType)
        {
            Logger.Trace("ResultCodeDS: AddStatisticInDataSetTreeView started. ");
            // Adds two rows under the given group: the statistic itself and its total. Their ids
            // are built from StatisticNodePrefix and StatisticTotalNodePrefix plus the statistic
            // id and the group node id. Rows under the horizontal group get the vertical and
            // verticaltotal types, and rows under any other group get the horizontal ones. The
            // total label is the statistic name followed by the translated type text.
            Torrira.Data.Reporting.Statistic statisticInfo = Torrira.Data.Reporting.Manager.Statistics.GetStatistic(_statisticId);
            DataRow dr;
            dr = _dt.NewRow();
            dr["NodeId"] = ReportCreationPage.StatisticNodePrefix + _statisticId.ToString() + "_" + ReportCreationPage.GroupNodePrefix + _groupNumber.ToString();
            dr["NodeLabel"] = statisticInfo.StatisticName;
            dr["ParentNodeId"] = ReportCreationPage.GroupNodePrefix + _groupNumber.ToString();
            if (_nodeType == "ObjectGroupHorizontal")
            {
                dr["NodeType"] = ReportRequesteHelper.StatisticStatus.vertical.ToString();
            }
            else
            {
                dr["NodeType"] = ReportRequesteHelper.StatisticStatus.horizontal.ToString();
            }
            dr["Icon"] = "~/icons/ico16_AgentsStatistics.gif";
            dr["Valid"] = true;
            _dt.Rows.Add(dr);
            dr = _dt.NewRow();
            dr["NodeId"] = ReportCreationPage.StatisticTotalNodePrefix + _statisticId.ToString() + "_" + ReportCreationPage.GroupNodePrefix + _groupNumber.ToString();
            if (_nodeType == "ObjectGroupHorizontal")
            {
                dr["NodeLabel"] = statisticInfo.StatisticName + SessionInformation.Translate(ReportRequesteHelper.StatisticStatus.verticaltotal.ToString());
                dr["NodeType"] = ReportRequesteHelper.StatisticStatus.verticaltotal.ToString();
            }
            else
            {
                dr["NodeLabel"] = statisticInfo.StatisticName + SessionInformation.Translate(ReportRequesteHelper.StatisticStatus.horizontaltotal.ToString());
                dr["NodeType"] = ReportRequesteHelper.StatisticStatus.horizontaltotal.ToString();
            }
            dr["ParentNodeId"] = ReportCreationPage.GroupNodePrefix + _groupNumber.ToString();
            dr["Icon"] = "~/icons/ico16_AgentsStatistics.gif";
            dr["Valid"] = true;
            _dt.Rows.Add(dr);
            Logger.Trace("ResultCodeDS: AddStatisticInDataSetTreeView done. ");
        }
        /// <summary>
        /// Generates an empty result code data set
        /// </summary>
        private static DataSet GenerateEmptyDataSet()
        {
            // Returned in place of a missing answer so callers can still read Tables[0] and its
            // Code, CodeText and Label columns. Columns.Add with only a name creates string
            // columns, and the table starts with no rows.
            DataSet emptyDS = new DataSet();
            emptyDS.Tables.Add("Table1");
            emptyDS.Tables[0].Columns.Add("Code");
            emptyDS.Tables[0].Columns.Add("CodeText");
            emptyDS.Tables[0].Columns.Add("Label");
            return emptyDS;
        }
        #endregion
    }
}
