using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Torrira.Data.Reporting;
using static Torrira.Data.Reporting.Manager;
using Torrira.Reporting.GenericReportRequest.xml;
using ObjectGroup = Torrira.Reporting.GenericReportRequest.xml.ObjectGroup;
using Project = Torrira.Reporting.GenericReportRequest.xml.Project;
using ReportObject = Torrira.Reporting.GenericReportRequest.xml.ReportObject;


namespace Torrira.Reporting.DataSource
{
    /// <summary>
    /// Every member is static and reads the current request anew on each call, so results follow
    /// the request as it stands at call time.
    /// </summary>
    public class QuestionsDS
    {
        public QuestionsDS()
        {
        }

        /// <summary>
        /// Loads the question alias table for the request's first project. The project id selects a
        /// directory-server project, whose questionnaire id selects the Questionnaires entry. Its
        /// QuestionsAlias table becomes the only table of a new DataSet. A null table or any
        /// exception yields the empty shape instead, and elapsed time is logged on every path.
        /// </summary>
        public static DataSet Get()
        {
            ReportLog.Logger.Trace("QuestionsDS Get Started! ");
            var dt = DateTime.Now;
            try
            {
                var ds = new DataSet();
                // With no projects in the request the id stays 0, and 0 is still passed to
                // GetProject.
                var pid = 0;
                // The collection is cast to ArrayList only to read its Count.
                if (((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection).Count > 0)
                {

                    pid = SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id;
                }
                var questionsDT = Questionnaires.GetObject(
                                        (int)DirectoryServerClient.GetProject((uint)pid).Questionnaire().ID
                                        ).QuestionsAlias;
                if (questionsDT == null)
                {
                    ReportLog.Logger.Trace("QuestionsDS Get duration: " + Manager.GetEllapsedTimeString(dt));
                    return GenerateEmptyDataSet();
                }
                ds.Tables.Add(questionsDT);
                ReportLog.Logger.Trace("QuestionsDS Get duration: " + Manager.GetEllapsedTimeString(dt));
                return ds;
            }
            catch (Exception ex)
            {
                // The exception is logged, not rethrown, so to callers a failed lookup looks like
                // a questionnaire with no questions.
                ReportLog.Logger.ErrorException(ex.Message, ex);
                ReportLog.Logger.Trace("QuestionsDS Get duration: " + Manager.GetEllapsedTimeString(dt));
                return GenerateEmptyDataSet();
            }
        }

        /// <summary>
        /// Numbers the rows of Get's table in their current order, then puts a blank entry on top.
        /// With rows A and B, A gets position "1" and B "2". A new row with an empty first column
        /// and "-1" in the second is then inserted at index 0, and its position is left unset. Get
        /// never returns null, so only the table count is checked.
        /// </summary>
        public static DataSet GetAllQuestionsWithPosition()
        {

            var blank = string.Empty;
            var ds = Get();

            if (ds != null
                && ds.Tables.Count > 0)
            {
                // dt and ds.Tables[0] are the same table; both names are used below.
                var dt = ds.Tables[0];

                // The new column is text and stays empty until the loop below fills it, counting
                // from 1.
                ds.Tables[0].Columns.Add("position", System.Type.GetType("System.String"));
                var i = 1;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    dr["position"] = i.ToString();
                    i++;
                }
                var dr1 = dt.NewRow();
                dr1[0] = blank;
                dr1[1] = "-1";
                // Inserted after numbering, so the blank row does not shift the positions given to
                // the real rows.
                dt.Rows.InsertAt(dr1, 0);
            }

            return ds;
        }

        public static DataSet GetGenericAllQuestions()
        {
            var blank = string.Empty;
            var ds = GetGenericAll();

            if (ds != null
                && ds.Tables.Count > 0)
            {
                var dt = ds.Tables[0];
                // DataTable.Select returns an empty array, not null, when nothing matches, so the
                // Length checks decide; only the first match of each alias is removed.
                var r = dt.Select("Alias = '$R'");
                var m = dt.Select("Alias = '$M'");
                var i = dt.Select("Alias = '$I'");

                if (r != null && r.Length != 0)
                {
                    dt.Rows.Remove(r[0]);
                }

                if (m != null && m.Length != 0)
                {
                    dt.Rows.Remove(m[0]);
                }

                if (i != null && i.Length != 0)
                {
                    dt.Rows.Remove(i[0]);
                }

                // Inserted after the removals, so it stays the first row of the result.
                var dr1 = dt.NewRow();
                dr1[0] = blank;
                dr1[1] = "0";
                dr1[2] = "-1";
                dt.Rows.InsertAt(dr1, 0);
            }
            return ds;
        }

        private static DataSet GetGenericAll()
        {
            ReportLog.Logger.Trace("QuestionsDS GetGenericAll Started! ");
            var dt = DateTime.Now;
            try
            {
                // Zero or several projects skip the lookup and fall through to the empty result at
                // the end.
                if (SessionInformation.CurrentGenericReportRequest.Report.Projects.Count == 1)
                {
                    var ds = new DataSet();
                    var pid = SessionInformation.CurrentGenericReportRequest.Report.Projects[0].id;
                    var discreteDT = Questionnaires.GetObject(
                                                                (int)DirectoryServerClient.GetProject((uint)pid).Questionnaire().ID
                                                                ).DiscreteQuestions;
                    if (discreteDT == null)
                    {
                        ReportLog.Logger.Trace("QuestionsDS GetGenericAll duration: " + Manager.GetEllapsedTimeString(dt));
                        return GenerateEmptyDataSet();
                    }
                    // Each Select check keeps a pseudo-alias from being added twice when the
                    // questionnaire already defines it.
                    if (HasResultCodes() && discreteDT.Select("Alias = '$R'").Length == 0)
                    {
                        var drr = discreteDT.NewRow();
                        drr[0] = "$R";
                        drr[1] = "0";
                        // Every pseudo-row goes in at index 1, so later inserts push earlier ones
                        // down: starting from [X, Y] with result codes, the table ends as [X, $I,
                        // $M, $R, Y]. On an empty table index 1 is past the end, and
                        // DataRowCollection.InsertAt appends instead.
                        discreteDT.Rows.InsertAt(drr, 1);
                    }
                    if (discreteDT.Select("Alias = '$M'").Length == 0)
                    {
                        var drm = discreteDT.NewRow();
                        drm[0] = "$M";
                        drm[1] = "0";
                        discreteDT.Rows.InsertAt(drm, 1);
                    }
                    if (discreteDT.Select("Alias = '$I'").Length == 0)
                    {
                        var dri = discreteDT.NewRow();
                        dri[0] = "$I";
                        dri[1] = "0";
                        discreteDT.Rows.InsertAt(dri, 1);
                    }
                    ds.Tables.Add(discreteDT);

                    ReportLog.Logger.Trace("QuestionsDS GetGenericAll duration: " + Manager.GetEllapsedTimeString(dt));
                    return ds;
                }
            }
            catch (Exception ex)
            {
                // Only logged; control falls through to the shared empty-result path below.
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            ReportLog.Logger.Trace("QuestionsDS GetGenericAll duration: " + Manager.GetEllapsedTimeString(dt));
            return GenerateEmptyDataSet();
        }

        /// <summary>
        /// Uses the same one-project lookup as GetGenericAll but returns the questionnaire's
        /// open-ended question table untouched, with no pseudo-rows added. A request without
        /// exactly one project, or an exception, ends at the empty shape.
        /// </summary>
        private static DataSet GetGenericOpenAll()
        {
            ReportLog.Logger.Trace("QuestionsDS GetGenericOpenAll Started! ");
            var dt = DateTime.Now;
            try
            {
                if (SessionInformation.CurrentGenericReportRequest.Report.Projects.Count == 1)
                {
                    var ds = new DataSet();
                    var pid = SessionInformation.CurrentGenericReportRequest.Report.Projects[0].id;
                    var openEndDT = Questionnaires.GetObject(
                                                                (int)DirectoryServerClient.GetProject((uint)pid).Questionnaire().ID
                                                                ).OpenEndQuestions;
                    // A null table is replaced by the empty shape but still returns through the
                    // logged success path.
                    if (openEndDT != null)
                    {
                        ds.Tables.Add(openEndDT);
                    }
                    else
                    {
                        ds = GenerateEmptyDataSet();
                    }
                    ReportLog.Logger.Trace("QuestionsDS GetGenericOpenAll duration: " + Manager.GetEllapsedTimeString(dt));
                    return ds;
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            ReportLog.Logger.Trace("QuestionsDS GetGenericOpenAll duration: " + Manager.GetEllapsedTimeString(dt));
            return GenerateEmptyDataSet();
        }

        /// <summary>
        /// Open-ended questions for the available list. The codes of the open ends already in the
        /// request are joined into a quoted list; codes Q1 and Q2, for example, give Alias IN
        /// ('Q1','Q2'). That expression is passed to DataUtils.ApplyFilter, and a non-empty
        /// FindVariable session value then adds a second filter. A project count other than one
        /// gives the empty shape, and a table with no rows is returned unfiltered.
        /// </summary>
        public static DataSet GetGenericAvailableOpen()
        {
            try
            {
                if (SessionInformation.CurrentGenericReportRequest.Report.Projects.Count == 1)
                {
                    var ds = GetGenericOpenAll();

                    if (ds != null
                        && ds.Tables.Count > 0
                        && ds.Tables[0].Rows.Count > 0)
                    {
                        var items = string.Empty;

                        foreach (OpenQuestion qtype in ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection))
                        {
                            // A comma goes before every code except the first.
                            if (!string.IsNullOrEmpty(items))
                            {
                                items += ",";
                            }

                            items += string.Format("'{0}'", qtype.code);
                        }
                        // With no chosen open ends the list filter is skipped entirely.
                        if (!string.IsNullOrEmpty(items))
                        {

                            var strExpr = string.Format("Alias IN ({0})", items);
                            DataUtils.ApplyFilter(ds, strExpr);
                        }
                        // Session access is guarded so the method also runs outside a web request;
                        // the value is read as a string, and null or empty skips this step.
                        if (HttpContext.Current != null && HttpContext.Current.Session != null && !string.IsNullOrEmpty((string)HttpContext.Current.Session["FindVariable"]))
                        {
                            var filterBy = (string)HttpContext.Current.Session["FindVariable"];
                            // A term containing * becomes a LIKE pattern, e.g. Q* gives Alias NOT
                            // Like 'Q*'; any other term is compared exactly, e.g. Q5 gives Alias
                            // <> 'Q5'.
                            if (filterBy.IndexOf("*") != -1)
                            {
                                filterBy = string.Format("Alias NOT Like '{0}'", filterBy);
                            }
                            else
                            {
                                filterBy = string.Format("Alias <> '{0}'", filterBy);
                            }
                            DataUtils.ApplyFilter(ds, filterBy);
                        }
                    }

                    return ds;
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            return GenerateEmptyDataSet();
        }

        /// <summary>
        /// Open-ended questions for the selected list, built only when the request has at least one
        /// chosen open end and the open-ended table has rows; otherwise the empty shape comes back.
        /// The table is filtered with Alias NOT IN over the chosen codes. Each chosen code missing
        /// from the remaining rows is then added as a row with Invalid = 1, and the
        /// FindSelectedVariable term is applied last.
        /// </summary>
        public static DataSet GetGenericSelectedOpen()
        {
            try
            {
                // The chosen open ends are counted before any questionnaire lookup, so an empty
                // selection costs no directory-server call.
                if (((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection).Count > 0)
                {
                    var ds = GetGenericOpenAll();
                    if (ds != null
                        && ds.Tables.Count > 0
                        && ds.Tables[0].Rows.Count > 0)
                    {
                        var items = string.Empty;

                        foreach (OpenQuestion qtype in ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection))
                        {
                            if (!string.IsNullOrEmpty(items))
                            {
                                items += ",";
                            }

                            items += string.Format("'{0}'", qtype.code);
                        }
                        if (!string.IsNullOrEmpty(items))
                        {

                            var strExpr = string.Format("Alias NOT IN ({0})", items);
                            DataUtils.ApplyFilter(ds, strExpr);
                            if (ds.Tables.Count > 0)
                            {
                                // Invalid is DBNull on the rows kept by the filter; only the
                                // placeholder rows added below set it.
                                ds.Tables[0].Columns.Add("Invalid", Type.GetType("System.Int32"));
                                foreach (OpenQuestion qtype in ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection))
                                {
                                    // A linear scan per chosen code, so the cost grows with chosen
                                    // codes times remaining rows.
                                    var found = false;
                                    foreach (DataRow dr in ds.Tables[0].Rows)
                                    {
                                        if ((string)dr["Alias"] == qtype.code)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        // Sets the flag on the OpenQuestion object held by the
                                        // current request, so later readers of the request see it
                                        // as invalid.
                                        qtype.valid = false;
                                        var dr = ds.Tables[0].NewRow();
                                        // Placeholder rows fill only Alias and Invalid; every
                                        // other column stays DBNull.
                                        dr["Alias"] = qtype.code;
                                        dr["Invalid"] = 1;
                                        ds.Tables[0].Rows.Add(dr);
                                    }
                                }
                            }
                            if (HttpContext.Current != null && HttpContext.Current.Session != null && !string.IsNullOrEmpty((string)HttpContext.Current.Session["FindSelectedVariable"]))
                            {
                                var filterBy = (string)HttpContext.Current.Session["FindSelectedVariable"];
                                if (filterBy.IndexOf("*") != -1)
                                {
                                    filterBy = string.Format("Alias NOT Like '{0}'", filterBy);
                                }
                                else
                                {
                                    filterBy = string.Format("Alias <> '{0}'", filterBy);
                                }
                                DataUtils.ApplyFilter(ds, filterBy);
                            }
                        }
                        else
                        {
                            ds = GenerateEmptyDataSet();
                        }

                        return ds;
                    }
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            return GenerateEmptyDataSet();
        }

        /// <summary>
        /// Discrete questions for the available list. The names of the request's cross-table rows
        /// form an Alias IN list passed to DataUtils.ApplyFilter, followed by the optional
        /// FindVariable term. If GetGenericAll yields no rows, the empty shape is returned.
        /// </summary>
        public static DataSet GetGenericAvailable()
        {
            try
            {
                var ds = GetGenericAll();

                if (ds != null
                    && ds.Tables.Count > 0
                    && ds.Tables[0].Rows.Count > 0)
                {
                    // A List joined with string.Join gives the same quoted, comma-separated text
                    // the other methods build by hand.
                    var items = new List<string>();

                    foreach (TableRow row in ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection))
                    {
                        items.Add(string.Format("'{0}'", row.name));
                    }
                    if (items.Count > 0)
                    {

                        var strExpr = string.Format("Alias IN ({0})", string.Join(",", items.ToArray()));
                        DataUtils.ApplyFilter(ds, strExpr);
                    }

                    // Same search-term handling as the other available lists: * selects a LIKE
                    // pattern, anything else an exact comparison.
                    if (HttpContext.Current != null && HttpContext.Current.Session != null && !string.IsNullOrEmpty((string)HttpContext.Current.Session["FindVariable"]))
                    {
                        var filterBy = (string)HttpContext.Current.Session["FindVariable"];

                        if (filterBy.IndexOf("*") != -1)
                        {
                            filterBy = string.Format("Alias NOT Like '{0}'", filterBy);
                        }
                        else
                        {
                            filterBy = string.Format("Alias <> '{0}'", filterBy);
                        }

                        DataUtils.ApplyFilter(ds, filterBy);
                    }

                    return ds;
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            return GenerateEmptyDataSet();
        }

        public static DataSet GetGenericUnused()
        {
            try
            {
                var ds = GetGenericAll();

                if (ds != null
                    && ds.Tables.Count > 0
                    && ds.Tables[0].Rows.Count > 0)
                {
                    var items = new List<string>(new[] { "'$M'" });
                    if (HasResultCodes())
                    {
                        items.Add("'$R'");
                    }

                    foreach (TableRow row in ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection))
                    {
                        items.Add(string.Format("'{0}'", row.name));
                    }

                    foreach (ObjectGroup object_group in ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners.TableBannerCollection))
                    {
                        foreach (ReportObject report_object in (ArrayList)(object_group).ReportObjects.ReportObjectCollection)
                        {
                            // Contains checks the whole list, so a banner text equal to a row
                            // name, a pseudo-alias or an earlier banner text is listed only once;
                            // row names themselves are not de-duplicated.
                            if (!items.Contains(string.Format("'{0}'", report_object.text)))
                            {
                                items.Add(string.Format("'{0}'", report_object.text));
                            }
                        }
                    }
                    // The list always holds '$M', so this check always passes.
                    if (items.Count > 0)
                    {

                        var strExpr = string.Format("Alias IN ({0})", string.Join(",", items.ToArray()));
                        DataUtils.ApplyFilter(ds, strExpr);
                    }

                    return ds;
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            return GenerateEmptyDataSet();
        }

        /// <summary>
        /// Discrete questions for the selected cross-table rows. It needs at least one chosen row
        /// and a non-empty table from GetGenericAll; otherwise it returns the empty shape. The
        /// table is filtered with Alias NOT IN over the row names. Each chosen row whose name is
        /// not among the remaining aliases is then flagged invalid in the request and appended with
        /// ChoiceCount 1, Position 1 and Invalid 1. No session search term is applied.
        /// </summary>
        public static DataSet GetRowsGeneric()
        {
            try
            {
                // Checked before any lookup, so a request with no cross-table rows never loads the
                // questionnaire.
                if (((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection).Count > 0)
                {
                    var ds = GetGenericAll();
                    if (ds != null
                        && ds.Tables.Count > 0
                        && ds.Tables[0].Rows.Count > 0)
                    {
                        var items = string.Empty;

                        foreach (TableRow row in ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection))
                        {
                            if (!string.IsNullOrEmpty(items))
                            {
                                items += ",";
                            }

                            items += string.Format("'{0}'", row.name);
                        }
                        if (!string.IsNullOrEmpty(items))
                        {

                            var strExpr = string.Format("Alias NOT IN ({0})", items);
                            DataUtils.ApplyFilter(ds, strExpr);
                            if (ds.Tables.Count > 0)
                            {
                                ds.Tables[0].Columns.Add("Invalid", Type.GetType("System.Int32"));
                                foreach (TableRow tr in ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableRowCollection))
                                {
                                    var found = false;
                                    foreach (DataRow dr in ds.Tables[0].Rows)
                                    {
                                        if ((string)dr["Alias"] == tr.name)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        // Changes the TableRow object in the current request, so
                                        // the invalid flag outlives this call.
                                        tr.valid = false;
                                        var dr = ds.Tables[0].NewRow();
                                        dr["Alias"] = tr.name;
                                        // These writes name columns of the discrete-question
                                        // table; the empty shape lacks them, but it has no rows
                                        // and so never gets past the row-count guard above.
                                        dr["ChoiceCount"] = 1;
                                        dr["Position"] = 1;
                                        dr["Invalid"] = 1;
                                        ds.Tables[0].Rows.Add(dr);
                                    }
                                }
                            }

                        }
                        else
                        {
                            ds = GenerateEmptyDataSet();
                        }

                        return ds;
                    }
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            return GenerateEmptyDataSet();
        }

        /// <summary>
        /// Available list for the question-print request. It works on Get's alias table rather than
        /// the discrete-question one, filtering with Alias IN over the print questions' aliases and
        /// then by the FindVariable term.
        /// </summary>
        public static DataSet GetQPrintAvailable()
        {
            try
            {
                var ds = Get();

                if (ds != null
                    && ds.Tables.Count > 0
                    && ds.Tables[0].Rows.Count > 0)
                {
                    var items = new List<string>();

                    foreach (QPQuestion row in ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection))
                    {
                        items.Add(string.Format("'{0}'", row.alias));
                    }
                    if (items.Count > 0)
                    {

                        var strExpr = string.Format("Alias IN ({0})", string.Join(",", items.ToArray()));
                        DataUtils.ApplyFilter(ds, strExpr);
                    }
                    if (HttpContext.Current != null && HttpContext.Current.Session != null && !string.IsNullOrEmpty((string)HttpContext.Current.Session["FindVariable"]))
                    {
                        var filterBy = (string)HttpContext.Current.Session["FindVariable"];
                        if (filterBy.IndexOf("*") != -1)
                        {
                            filterBy = string.Format("Alias NOT Like '{0}'", filterBy);
                        }
                        else
                        {
                            filterBy = string.Format("Alias <> '{0}'", filterBy);
                        }
                        DataUtils.ApplyFilter(ds, filterBy);
                    }

                    return ds;
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            return GenerateEmptyDataSet();
        }

        /// <summary>
        /// Selected list for the question-print request. It requires at least one print question
        /// and rows from Get, filters with Alias NOT IN over their aliases, then applies the
        /// FindSelectedVariable term. Unlike the open-end and cross-table selected lists, missing
        /// aliases are not added back as invalid rows.
        /// </summary>
        public static DataSet GetQPrintRows()
        {
            try
            {
                if (((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection).Count > 0)
                {
                    var ds = Get();
                    if (ds != null
                        && ds.Tables.Count > 0
                        && ds.Tables[0].Rows.Count > 0)
                    {
                        var items = string.Empty;

                        foreach (QPQuestion row in ((ArrayList)SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection))
                        {
                            if (!string.IsNullOrEmpty(items))
                            {
                                items += ",";
                            }

                            items += string.Format("'{0}'", row.alias);
                        }
                        if (!string.IsNullOrEmpty(items))
                        {

                            var strExpr = string.Format("Alias NOT IN ({0})", items);
                            DataUtils.ApplyFilter(ds, strExpr);
                        }
                        else
                        {
                            ds = GenerateEmptyDataSet();
                        }

                        // Applied to whichever DataSet ds holds at this point, including the empty
                        // shape from the branch above.
                        if (HttpContext.Current != null && HttpContext.Current.Session != null && !string.IsNullOrEmpty((string)HttpContext.Current.Session["FindSelectedVariable"]))
                        {
                            var filterBy = (string)HttpContext.Current.Session["FindSelectedVariable"];
                            if (filterBy.IndexOf("*") != -1)
                            {
                                filterBy = string.Format("Alias NOT Like '{0}'", filterBy);
                            }
                            else
                            {
                                filterBy = string.Format("Alias <> '{0}'", filterBy);
                            }
                            DataUtils.ApplyFilter(ds, filterBy);
                        }
                        return ds;
                    }
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            return GenerateEmptyDataSet();
        }

        /// <summary>
        /// Flattens the request's banner groups into a parent/child node table in the
        /// SelectedSchema layout. Each group gets an ObjectGroup row, followed by one Object row
        /// for each of its report objects. Deleted groups are left out together with their objects.
        /// With no banners the table has its columns but no rows.
        /// </summary>
        public static DataSet GetBannersGeneric()
        {
            try
            {
                // Each read of SelectedSchema builds a new table, so this DataSet shares no rows
                // with earlier calls.
                var selectedSchemaDataTable = SelectedSchema;

                if (SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners != null)
                {
                    foreach (ObjectGroup object_group in SessionInformation.CurrentGenericReportRequest.Report.CrossTable.TableBanners)
                    {
                        if (!((object_group).deleted))
                        {
                            var dr = selectedSchemaDataTable.NewRow();
                            // A group's id is GroupNodePrefix plus its number; its children use
                            // the same text as their ParentNodeId.
                            dr["NodeId"] = ReportCreationPage.GroupNodePrefix + (object_group).number;
                            // An empty name falls back to the group number as the label, e.g. an
                            // unnamed group 3 is shown as 3.
                            dr["NodeLabel"] = (object_group).name == "" ? (object_group).number.ToString() : (object_group).name;
                            dr["ParentNodeId"] = DBNull.Value;
                            dr["NodeType"] = "ObjectGroup";
                            dr["Icon"] = "~/icons/table.png";

                            selectedSchemaDataTable.Rows.Add(dr);

                            var have_all_valid = true;
                            foreach (ReportObject report_object in (object_group).ReportObjects)
                            {
                                var dr1 = selectedSchemaDataTable.NewRow();
                                // The object id carries its group's id as a suffix: value 7 in
                                // group 3 gives ObjectNodePrefix + 7_ + GroupNodePrefix + 3. One
                                // object placed under two groups therefore gets two distinct ids.
                                dr1["NodeId"] = ReportCreationPage.ObjectNodePrefix + (report_object).value + "_" + ReportCreationPage.GroupNodePrefix + (object_group).number;
                                dr1["NodeLabel"] = (report_object).text;
                                dr1["ParentNodeId"] = ReportCreationPage.GroupNodePrefix + (object_group).number;
                                dr1["NodeType"] = "Object";
                                dr1["Icon"] = "~/icons/to-column.png";
                                dr1["Valid"] = (report_object).valid;

                                selectedSchemaDataTable.Rows.Add(dr1);
                                if (!(report_object).valid)
                                {
                                    have_all_valid = false;
                                }
                            }
                            // Set after the loop on a row already added. A group counts as valid
                            // only if its own flag is set and every object under it is valid; a
                            // group with no objects takes its own flag alone.
                            dr["Valid"] = have_all_valid && (object_group).valid;
                        }

                    }
                }

                var ds = new DataSet();
                ds.Tables.Add(selectedSchemaDataTable);

                return ds;
            }
            catch (Exception ex)
            {
                // Any failure here discards the partly built tree and returns the Alias/Invalid
                // empty shape, not the node layout.
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }
            return GenerateEmptyDataSet();
        }

        /// <summary>
        /// Fallback result: one table named Table1 with a text Alias column, an Int32 Invalid
        /// column and no rows.
        /// </summary>
        private static DataSet GenerateEmptyDataSet()
        {
            var ds = new DataSet();
            ds.Tables.Add("Table1");
            ds.Tables[0].Columns.Add("Alias");
            ds.Tables[0].Columns.Add("Invalid", Type.GetType("System.Int32"));
            return ds;
        }

        /// <summary>
        /// Asks Questionnaires for the result codes of every project in the request. It returns
        /// true only when the first table has more than one row, so a single row counts as no
        /// codes. Errors are logged and give false, which keeps $R out of GetGenericAll and
        /// GetGenericUnused.
        /// </summary>
        private static Boolean HasResultCodes()
        {
            try
            {
                var projectNos = new List<int>();
                foreach (Project project in SessionInformation.CurrentGenericReportRequest.Report.Projects)
                {
                    projectNos.Add(project.id);
                }
                var resultCodesDs = Questionnaires.GetResultCodesForProjects(projectNos, false);

                if (resultCodesDs != null && resultCodesDs.Tables.Count > 0 && resultCodesDs.Tables[0].Rows.Count > 1)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
            }

            return false;
        }

        /// <summary>
        /// Column layout for the banner tree: five string columns (NodeId, NodeLabel, ParentNodeId,
        /// NodeType, Icon) and a Boolean Valid. Group rows leave ParentNodeId as DBNull, while
        /// object rows point it at their group's NodeId.
        /// </summary>
        private static DataTable SelectedSchema
        {
            get
            {
                var selectedSchemaDataTable = new DataTable();
                selectedSchemaDataTable.Columns.Add("NodeId", Type.GetType("System.String"));
                selectedSchemaDataTable.Columns.Add("NodeLabel", Type.GetType("System.String"));
                selectedSchemaDataTable.Columns.Add("ParentNodeId", Type.GetType("System.String"));
                selectedSchemaDataTable.Columns.Add("NodeType", Type.GetType("System.String"));
                selectedSchemaDataTable.Columns.Add("Icon", Type.GetType("System.String"));
                selectedSchemaDataTable.Columns.Add("Valid", Type.GetType("System.Boolean"));
                return selectedSchemaDataTable;
            }
        }
    }
}
