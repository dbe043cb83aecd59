/*
 * Supplies interviewer data for report-building pages as DataSets, reading project lists and
 * filters from the current report request held in SessionInformation. There are two parallel
 * families of methods. The plain methods read CurrentReportRequest. The Generic ones read
 * CurrentGenericReportRequest and pass a paradata flag derived from the report type. GetAll and
 * GetGenericAll fetch interviewers through Manager.Interviewers and rewrite special Id values to
 * negative numbers; the Available, Filtered and Selected methods build on them by adding or
 * marking rows and passing Id IN / NOT IN expressions to DataUtils.ApplyFilter. Most public
 * methods catch exceptions, log them and return null, while empty fetches are usually replaced by
 * a fixed-schema empty DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torrira.Reporting.ReportRequest.xml;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Data.Reporting;
using Interviewer = Torrira.Reporting.GenericReportRequest.xml.Interviewer;
using Report = Torrira.Reporting.GenericReportRequest.xml.Report;

namespace Torrira.Reporting.DataSource
{
    /// <summary>
    /// Holder of static methods only; the constructor does nothing and all input comes from
    /// SessionInformation.
    /// </summary>
    public class Interviewers
    {


        /// <summary>
        /// Builds a new six-column node table on every read, so each caller gets its own DataTable.
        /// This matters because a DataTable can belong to only one DataSet, and both Selected
        /// methods place it in a new one. Rows are tree nodes linked through ParentNodeId, and
        /// Valid is the only boolean column.
        /// </summary>
        private static System.Data.DataTable SelectedSchema
        {
            get
            {
                return new System.Data.DataTable {
                    Columns = {
                        {"NodeId",System.Type.GetType("System.String")},
                        {"NodeLabel",System.Type.GetType("System.String")},
                        {"ParentNodeId",System.Type.GetType("System.String")},
                        {"NodeType",System.Type.GetType("System.String")},
                        {"Icon",System.Type.GetType("System.String")},
                        {"Valid",System.Type.GetType("System.Boolean")}
                    }
                };
            }
        }

        public Interviewers()
        {
        }

        /// <summary>
        /// Collects the project ids of the plain report request and returns their interviewers.
        /// Returns null when the request lists no projects or when any step throws.
        /// </summary>
        public static DataSet GetAll()
        {
            try
            {
                List<Int32> projects = new List<Int32>();
                foreach (ReportRequest.xml.Project p in SessionInformation.CurrentReportRequest.Report.Projects)
                {
                    projects.Add(p.id);
                }
                if (projects == null || projects.Count == 0)
                    return null;

                DataSet ds = Manager.Interviewers.GetInterviewers(projects);

                if (null != ds && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string id = row["Id"].ToString();
                        // Case-insensitive whole-string comparison, so "pd*" matches but "PD*1"
                        // does not; the matching row's Id becomes -1.
                        if (string.Compare("PD*", id, true) == 0)
                        {
                            row["Id"] = -1;
                        }
                    }
                }

                return ds;
            }

            catch (Exception ex)
            {
                // Logs the method name at trace level before the error itself.
                ReportLog.Logger.Trace("Error in InterviewerDS.GetAll");
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Generic counterpart of GetAll that normalises three special rows in the first table. The
        /// row with Id -3 carries the translated "NoInterviewer" label and heads the list. The
        /// "PD*" row becomes -1 and the "***" row becomes -2. The -3 and -2 rows are created when
        /// absent.
        /// </summary>
        public static DataSet GetGenericAll()
        {
            // ds contains all the interviewers related to the projects selected 
            //with -3 as the ID of the first record if no Interviewers are associated
            //with the paradata.

            try
            {
                Int32 nProjectID = 0;
                List<Int32> projects = new List<Int32>();
                foreach (GenericReportRequest.xml.Project p in SessionInformation.CurrentGenericReportRequest.Report.Projects)
                {
                    // For Von reports each request project id is mapped through
                    // Manager.GetProjectDBId before the lookup; all other report types pass the
                    // request ids unchanged.
                    if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Von.ToString())
                    {
                        nProjectID = Manager.GetProjectDBId(p.id);
                        projects.Add(nProjectID);
                    }
                    else
                        projects.Add(p.id);
                }

                if (projects == null || projects.Count == 0)
                    return null;

                // Paradata interviewers are hidden unless the report type is DQ or Von; the flag
                // goes straight to Manager.Interviewers.GetInterviewers.
                bool hideParadata = true;
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.DQ.ToString() || SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Von.ToString())
                    hideParadata = false;

                DataSet ds = Manager.Interviewers.GetInterviewers(projects, hideParadata);

                if (null != ds &&
                    ds.Tables.Count > 0)
                {
                    // A row with an empty Id or one already carrying -3 counts as the
                    // no-interviewer row. Only the first match is relabelled; any further matches
                    // are left as they are.
                    DataRow[] dr1 = ds.Tables[0].Select("Id='' OR Id='-3'");

                    if (dr1.Length == 0)
                    {
                        // When no such row exists, the new row is inserted at position 0 rather
                        // than appended, so it is the first row.
                        DataRow dr = ds.Tables[0].NewRow();
                        dr["Id"] = -3;
                        dr["Name"] = Manager.Translate("NoInterviewer");
                        dr["ParentId"] = 0;
                        ds.Tables[0].Rows.InsertAt(dr, 0);
                    }
                    else
                    {
                        dr1[0]["Name"] = Manager.Translate("NoInterviewer");
                        dr1[0]["Id"] = -3;
                    }


                    // With = the expression matches the literal text PD*, not a pattern. The Id is
                    // rewritten only when exactly one row matches, so zero or several matches
                    // leave the table unchanged.
                    dr1 = ds.Tables[0].Select("Id='PD*'");
                    if (dr1.Length == 1)
                    {
                        dr1[0]["Id"] = -1;
                    }

                    // If exactly one row has "***", it is rewritten to -2. With zero or several
                    // such rows, none is rewritten and a new -2 row is appended at the end, so a
                    // -2 row exists afterwards in every case.
                    dr1 = ds.Tables[0].Select("Id='***'");
                    if (dr1.Length == 1)
                    {
                        dr1[0]["Id"] = -2;
                    }
                    else
                    {
                        DataRow dr = ds.Tables[0].NewRow();
                        dr["Id"] = -2;
                        dr["Name"] = Manager.Translate("***");
                        dr["ParentId"] = 0;
                        ds.Tables[0].Rows.Add(dr);
                    }
                }

                return ds;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the plain request's interviewers after passing an "Id not in (...)" expression
        /// to DataUtils.ApplyFilter. GetFiltered builds the complementary "in" expression from the
        /// same list. The filter text from Report.interviewerFilter is inserted verbatim, so "3,7"
        /// gives "Id not in (3,7)".
        /// </summary>
        public static DataSet GetAvailable()
        {
            try
            {
                DataSet ds = GetAll(); ;
                // A null or table-less result from GetAll becomes the empty fixed-schema DataSet
                // rather than null.
                if (ds == null || ds.Tables.Count == 0)
                {
                    ds = GenerateEmptyDataSet();
                    return ds;
                }
                if (!string.IsNullOrEmpty((SessionInformation.CurrentReportRequest.Report.interviewerFilter)))
                {
                    // remove all except user list
                    string filterString = string.Format("Id not in ({0})", SessionInformation.CurrentReportRequest.Report.interviewerFilter);
                    DataUtils.ApplyFilter(ds, filterString);
                }
                else
                {
                    // With no filter set, every row is cleared but the table and its columns
                    // remain, so callers still receive a bindable empty table.
                    ds.Tables[0].Rows.Clear();
                }

                return ds;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            // Reached only after an exception has been logged.
            return null;
        }

        /// <summary>
        /// Returns the generic request's interviewers narrowed by an Id IN expression built from
        /// both the numeric and the alphanumeric interviewer filters. When includeAll is set, it
        /// returns the empty DataSet without querying. When both filter collections are empty, it
        /// returns the full GetGenericAll result.
        /// </summary>
        public static DataSet GetGenericAvailable()
        {
            try
            {
                // If no interviewer is selected Or include interviewers is true 
                //all interviewers will be available as per specification
                if (SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.includeAll == true)
                    return GenerateEmptyDataSet();

                DataSet ds = GetGenericAll();
                if (ds == null || ds.Tables.Count == 0)
                {
                    ds = GenerateEmptyDataSet();
                    return ds;
                }

                //getting the interviewers ids to remove from the availability list
                if (SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection.Count > 0 || SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.Count > 0)
                {
                    // Each id is quoted and comma-joined across both collections, numeric ones
                    // first. For example, ids 12 and AB7 give "'12','AB7'" and the expression "Id
                    // IN ('12','AB7')".
                    string filterString = string.Empty;

                    foreach (Interviewer interviewer in SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection)
                    {
                        if (!string.IsNullOrEmpty(filterString))
                            filterString += ",";

                        filterString += string.Format("'{0}'", interviewer.id);
                    }

                    foreach (InterviewerAlphanumeric interviewer in SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection)
                    {
                        if (!string.IsNullOrEmpty(filterString))
                            filterString += ",";

                        filterString += string.Format("'{0}'", interviewer.id);
                    }

                    //removing from the availability list
                    if (!string.IsNullOrEmpty(filterString))
                    {
                        // remove all except user list
                        string filterStr = string.Format("Id IN ({0})", filterString);
                        DataUtils.ApplyFilter(ds, filterStr);
                    }
                }

                return ds;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }

        /// <summary>
        /// Turns GetFiltered's first table into an Id-to-Name map keyed by the Id's string form.
        /// When an Id repeats, the first row's Name is kept. A null result from GetFiltered yields
        /// an empty dictionary, never null.
        /// </summary>
        public static Dictionary<string, string> GetFilteredDictionnary()
        {

            DataSet ds = GetFiltered();
            Dictionary<string, string> usersDic = new Dictionary<string, string>();
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (!usersDic.ContainsKey(dr["Id"].ToString()))
                    {
                        usersDic.Add(dr["Id"].ToString(), dr["Name"].ToString());
                    }
                }
            }
            return usersDic;
        }

        /// <summary>
        /// Behaves like GetAvailable, but when Report.interviewerFilter is empty it keeps the full
        /// GetAll result. Otherwise it passes "Id in (...)" with the same filter list to
        /// DataUtils.ApplyFilter.
        /// </summary>
        public static DataSet GetFiltered()
        {
            try
            {
                DataSet ds = GetAll(); ;
                if (ds == null || ds.Tables.Count == 0)
                    return GenerateEmptyDataSet();
                if (!string.IsNullOrEmpty(SessionInformation.CurrentReportRequest.Report.interviewerFilter))
                {
                    // we want to return the whole dsUsers
                    string filterString = string.Format("Id in ({0})", SessionInformation.CurrentReportRequest.Report.interviewerFilter);
                    DataUtils.ApplyFilter(ds, filterString);
                }

                return ds;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }

            return null;
        }

        /// <summary>
        /// Builds a two-level tree of the plain request's non-deleted interviewer groups and their
        /// report objects. Each group row has a null ParentNodeId. Each object row points to its
        /// group's NodeId and carries its own valid flag.
        /// </summary>
        public static DataSet GetSelected()
        {
            try
            {
                DataTable dt = SelectedSchema;

                if (SessionInformation.CurrentReportRequest.Report.InterviewerGroups != null)
                {
                    foreach (ReportRequest.xml.ObjectGroup interviewerGroup in SessionInformation.CurrentReportRequest.Report.InterviewerGroups)
                    {
                        if (interviewerGroup.deleted == false)
                        {
                            // insert grpup
                            DataRow group = dt.NewRow();
                            group["NodeId"] = (ReportCreationPage.GroupNodePrefix + interviewerGroup.number);
                            // A group with an empty name is labelled by its number instead.
                            group["NodeLabel"] = (interviewerGroup.name == "" ? interviewerGroup.number.ToString() : interviewerGroup.name);
                            group["ParentNodeId"] = DBNull.Value;
                            group["NodeType"] = "ObjectGroup";
                            group["Icon"] = "~/icons/ico16_interviewer.gif";

                            dt.Rows.Add(group);

                            bool groupValid = true;
                            List<DataRow> pendingRowsToAdd = new List<DataRow>();

                            // add objects
                            foreach (ReportRequest.xml.ReportObject reportObject in interviewerGroup.ReportObjects)
                            {
                                DataRow dr = dt.NewRow();
                                // Object NodeIds combine the object value with the group NodeId,
                                // so the same object in two groups gets distinct ids. For group 2
                                // and value 15 the id is ObjectNodePrefix + "15_" +
                                // GroupNodePrefix + "2".
                                dr["NodeId"] = (ReportCreationPage.ObjectNodePrefix + reportObject.value + "_" + ReportCreationPage.GroupNodePrefix + interviewerGroup.number);
                                dr["NodeLabel"] = reportObject.text;
                                dr["ParentNodeId"] = (ReportCreationPage.GroupNodePrefix + interviewerGroup.number);
                                dr["NodeType"] = "Object";
                                dr["Icon"] = "~/icons/ico16_interviewer.gif";
                                dr["Valid"] = reportObject.valid;

                                dt.Rows.Add(dr);
                                // Any invalid object makes its whole group invalid. The group's
                                // Valid cell is written only after all children are added, and a
                                // group with no objects stays valid.
                                if (!reportObject.valid)
                                {
                                    groupValid = false;
                                }
                            }
                            group["Valid"] = groupValid;

                        }
                    }
                }

                // The fresh table from SelectedSchema becomes the only table of a new DataSet.
                // With no groups, the DataSet holds an empty table rather than being null.
                DataSet ds = new DataSet {
                    Tables = { dt }
                };

                return ds;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }

            return null;
        }


        /// <summary>
        /// Returns the interviewers the generic request has selected, with an extra Int32 Invalid
        /// column. A selected id missing from GetGenericAll is appended as a row with Invalid 1 and
        /// its stored name, and its request entry is marked valid=false. If includeAll is set, or
        /// both selection lists are empty, nothing counts as selected and the empty DataSet is
        /// returned.
        /// </summary>
        public static DataSet GetGenericSelected()
        {
            try
            {
                DataSet allInterviewersds = null;
                // If no interviewer is selected Or include interviewers is true 
                //all interviewers will be available and no interviewer will be selected as per specification
                if (SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.includeAll == true ||
                    ((SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection.Count == 0) && (SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.Count == 0)))
                {
                    allInterviewersds = GenerateEmptyDataSet();
                    return allInterviewersds;
                }

                allInterviewersds = GetGenericAll();
                if (allInterviewersds == null || allInterviewersds.Tables.Count == 0)
                {
                    allInterviewersds = GenerateEmptyDataSet();
                    return allInterviewersds;
                }

                // The column is added before any rows are appended, so existing rows hold null in
                // Invalid and only appended rows carry 1.
                allInterviewersds.Tables[0].Columns.Add("Invalid", System.Type.GetType("System.Int32"));
                string filterString = string.Empty;

                foreach (Interviewer interviewer in SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection)
                {
                    bool bValueExist = false;
                    int num;
                    foreach (DataRow dr in allInterviewersds.Tables[0].Rows)
                    {
                        // Numeric ids are compared only with rows whose Id parses as an integer;
                        // the && keeps Convert.ToInt32 from running on text Ids. The first match
                        // ends the search.
                        if ((Int32.TryParse(dr["Id"].ToString(), out num))
                            && (Convert.ToInt32(dr["Id"]) == interviewer.id))
                        {
                            if (!string.IsNullOrEmpty(filterString))
                                filterString += ",";

                            filterString += string.Format("'{0}'", dr["Id"]);
                            bValueExist = true;
                            break;
                        }
                    }

                    if (bValueExist == false)
                    {
                        interviewer.valid = false;
                        DataRow dr = allInterviewersds.Tables[0].NewRow();
                        dr["Invalid"] = 1;
                        dr["Id"] = interviewer.id;
                        dr["Name"] = interviewer.name;
                        dr["ParentId"] = 0;
                        allInterviewersds.Tables[0].Rows.Add(dr);

                        if (!string.IsNullOrEmpty(filterString))
                            filterString += ",";

                        filterString += string.Format("'{0}'", dr["Id"]);
                    }
                }

                foreach (InterviewerAlphanumeric interviewer in SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection)
                {
                    bool bValueExist = false;
                    foreach (DataRow dr in allInterviewersds.Tables[0].Rows)
                    {
                        // Alphanumeric ids are matched by exact, case-sensitive comparison with
                        // the Id's string form.
                        if ((dr["Id"].ToString() == interviewer.id))
                        {
                            if (!string.IsNullOrEmpty(filterString))
                                filterString += ",";

                            filterString += string.Format("'{0}'", dr["Id"]);
                            bValueExist = true;
                            break;
                        }
                    }

                    if (bValueExist == false)
                    {
                        interviewer.valid = false;
                        DataRow dr = allInterviewersds.Tables[0].NewRow();
                        dr["Invalid"] = 1;
                        dr["Id"] = interviewer.id;
                        dr["Name"] = interviewer.name;
                        dr["ParentId"] = 0;
                        allInterviewersds.Tables[0].Rows.Add(dr);

                        if (!string.IsNullOrEmpty(filterString))
                            filterString += ",";

                        filterString += string.Format("'{0}'", dr["Id"]);
                    }
                }

                //removing other interviewers from the dataset
                if (!string.IsNullOrEmpty(filterString))
                {
                    // remove all except user list
                    string filterStr = string.Format("Id NOT IN ({0})", filterString);
                    // Every collected id is quoted, matched or newly appended alike, so selections
                    // 5 and AB7 give "Id NOT IN ('5','AB7')".
                    DataUtils.ApplyFilter(allInterviewersds, filterStr);
                }

                return allInterviewersds;

            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }

            return null;
        }

        /// <summary>
        /// Forwards every project id of the plain request to
        /// Manager.Interviewers.GetInterviewerLists; unlike GetAll, it does not return early on an
        /// empty project list.
        /// </summary>
        public static DataSet GetInterviewerLists()
        {
            try
            {
                List<Int32> projects = new List<Int32>();
                foreach (ReportRequest.xml.Project p in SessionInformation.CurrentReportRequest.Report.Projects)
                {
                    projects.Add(p.id);
                }
                return Manager.Interviewers.GetInterviewerLists(projects);
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Generic counterpart that applies the same Von id mapping and DQ/Von paradata rule as
        /// GetGenericAll, but returns the manager's result without rewriting any rows.
        /// </summary>
        public static DataSet GetGenericInterviewerLists()
        {
            try
            {
                Int32 nProjectID = 0;
                List<Int32> projects = new List<Int32>();
                foreach (GenericReportRequest.xml.Project p in SessionInformation.CurrentGenericReportRequest.Report.Projects)
                {
                    if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Von.ToString())
                    {
                        nProjectID = Manager.GetProjectDBId(p.id);
                        projects.Add(nProjectID);
                    }
                    else
                        projects.Add(p.id);
                }

                bool hideParadata = true;
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.DQ.ToString() || SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Von.ToString())
                    hideParadata = false;

                return Manager.Interviewers.GetInterviewerLists(projects, hideParadata);
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Builds the fallback DataSet: one table named Table1 holding Id, Name and ParentId as
        /// string columns, because Columns.Add(name) defaults to string. It also has an Int32
        /// Invalid column, the same column GetGenericSelected adds.
        /// </summary>
        private static DataSet GenerateEmptyDataSet()
        {
            var dataSet = new DataSet {
                Tables = { "Table1" }
            };

            dataSet.Tables[0].Columns.Add("Id");
            dataSet.Tables[0].Columns.Add("Name");
            dataSet.Tables[0].Columns.Add("ParentId");
            dataSet.Tables[0].Columns.Add("Invalid", System.Type.GetType("System.Int32"));

            return dataSet;
        }

        /// <summary>
        /// Returns GetGenericAll's interviewers after passing "Id NOT IN (...)" for every selected
        /// numeric and alphanumeric id to DataUtils.ApplyFilter. Unlike GetGenericAvailable, it
        /// ignores includeAll and returns the empty DataSet when nothing is selected.
        /// </summary>
        public static DataSet GetGenericInterviewerAvailable()
        {
            try
            {
                DataSet ds = GetGenericAll(); ;
                if (ds == null || ds.Tables.Count == 0)
                {
                    ds = GenerateEmptyDataSet();
                    return ds;
                }

                //getting the interviewers ids to remove from the availability list
                if (SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection.Count > 0 || SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.Count > 0)
                {
                    string filterString = string.Empty;

                    foreach (Interviewer interviewer in SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection)
                    {
                        if (!string.IsNullOrEmpty(filterString))
                            filterString += ",";

                        filterString += string.Format("'{0}'", interviewer.id);
                    }

                    foreach (InterviewerAlphanumeric interviewer in SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection)
                    {
                        if (!string.IsNullOrEmpty(filterString))
                            filterString += ",";

                        filterString += string.Format("'{0}'", interviewer.id);
                    }

                    //removing from the availability list
                    if (!string.IsNullOrEmpty(filterString))
                    {
                        // remove all except user list
                        string filterStr = string.Format("Id NOT IN ({0})", filterString);
                        DataUtils.ApplyFilter(ds, filterStr);
                    }
                    else
                    {
                        return GenerateEmptyDataSet();
                    }
                }
                else
                {
                    //no interviewers are selected so we will return empty dataset
                    return GenerateEmptyDataSet();
                }

                return ds;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }

        /// <summary>
        /// Uses the same id list and Id IN expression as GetGenericAvailable but does not check
        /// includeAll, so a request with includeAll set still gets the filtered or full
        /// GetGenericAll result.
        /// </summary>
        public static DataSet GetGenericFiltered()
        {
            try
            {
                DataSet ds = GetGenericAll(); ;
                if (ds == null || ds.Tables.Count == 0)
                    return GenerateEmptyDataSet();

                //getting the interviewers ids to remove from the availability list
                if (SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection.Count > 0 || SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.Count > 0)
                {
                    string filterString = string.Empty;

                    foreach (Interviewer interviewer in SessionInformation.CurrentGenericReportRequest.Report.InterviewersFilter.InterviewerCollection)
                    {
                        if (!string.IsNullOrEmpty(filterString))
                            filterString += ",";

                        filterString += string.Format("'{0}'", interviewer.id);
                    }

                    foreach (InterviewerAlphanumeric interviewer in SessionInformation.CurrentGenericReportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection)
                    {
                        if (!string.IsNullOrEmpty(filterString))
                            filterString += ",";

                        filterString += string.Format("'{0}'", interviewer.id);
                    }

                    //removing from the availability list
                    if (!string.IsNullOrEmpty(filterString))
                    {
                        // remove all except user list
                        string filterStr = string.Format("Id IN ({0})", filterString);
                        DataUtils.ApplyFilter(ds, filterStr);
                    }
                }

                return ds;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }

            return null;
        }

        /// <summary>
        /// Generic counterpart of GetSelected, with the same tree layout and validity roll-up. It
        /// reads InterviewersGroups from the generic request and uses ReportSettingBasePage's node
        /// prefixes instead of ReportCreationPage's.
        /// </summary>
        public static DataSet GetGenericInterviewerSelected()
        {
            try
            {
                DataTable dt = SelectedSchema;

                if (SessionInformation.CurrentGenericReportRequest.Report.InterviewersGroups != null)
                {
                    foreach (GenericReportRequest.xml.ObjectGroup interviewerGroup in SessionInformation.CurrentGenericReportRequest.Report.InterviewersGroups)
                    {
                        if (interviewerGroup.deleted == false)
                        {
                            // insert grpup
                            DataRow group = dt.NewRow();
                            group["NodeId"] = (ReportSettingBasePage.GroupNodePrefix + interviewerGroup.number);
                            group["NodeLabel"] = (interviewerGroup.name == "" ? interviewerGroup.number.ToString() : interviewerGroup.name);
                            group["ParentNodeId"] = DBNull.Value;
                            group["NodeType"] = "ObjectGroup";
                            group["Icon"] = "~/icons/ico16_interviewer.gif";

                            dt.Rows.Add(group);

                            bool groupValid = true;
                            List<DataRow> pendingRowsToAdd = new List<DataRow>();

                            // add objects
                            foreach (GenericReportRequest.xml.ReportObject reportObject in interviewerGroup.ReportObjects)
                            {
                                DataRow dr = dt.NewRow();
                                dr["NodeId"] = (ReportSettingBasePage.ObjectNodePrefix + reportObject.value + "_" + ReportSettingBasePage.GroupNodePrefix + interviewerGroup.number);
                                dr["NodeLabel"] = reportObject.text;
                                dr["ParentNodeId"] = (ReportSettingBasePage.GroupNodePrefix + interviewerGroup.number);
                                dr["NodeType"] = "Object";
                                dr["Icon"] = "~/icons/ico16_interviewer.gif";
                                dr["Valid"] = reportObject.valid;

                                dt.Rows.Add(dr);
                                if (!reportObject.valid)
                                {
                                    groupValid = false;
                                }
                            }
                            group["Valid"] = groupValid;

                        }
                    }
                }

                DataSet ds = new DataSet {
                    Tables = { dt }
                };

                return ds;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }

            return null;
        }


    }
}
