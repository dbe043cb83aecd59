/*
 * Renders a data view as HTML by reading the view's CSS and its ordered section queries from the
 * system database. Each section query has its placeholder tokens filled in and runs against the
 * project database. Every returned table becomes an HTML table whose header rows come from
 * dot-separated column names. A one-row, one-column table named DataViewSectionTitle supplies a
 * section title instead of a grid. For Excel export the fragment is wrapped in a full HTML
 * document with number-format styles, and the CSS is moved inline with PreMailer.
 */
using CommandCenter.API.Definition.DataViews;
using DirectoryServer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;
using DataView = CommandCenter.API.Definition.DataViews.DataView;

namespace CommandCenter.WebAPI
{
    /// <summary>
    /// One header cell in the layout built by CreateColumns. Name is one dot-separated segment of a
    /// column name, and RowLevel is the 1-based header row counted from the top. Column is the
    /// 1-based position within that row, and ColumnSpan is how many cells of the row below it
    /// covers.
    /// </summary>
    internal class Columns
    {
        public string Name { get; set; }
        public int RowLevel { get; set; }
        public int Column { get; set; }
        public int ColumnSpan { get; set; }
    }

    /// <summary>
    /// Helper for the Data View Rendering process
    /// </summary>
    public static class DataViewHelper
    {
        #region Constants

        /// <summary>
        /// Tokens that may appear in a section's SqlQuery. ProcessParameters replaces them as plain
        /// text before the query runs.
        /// </summary>
        private const string PARAM_USERTIMEZONE = "##USERTIMEZONE##";
        private const string PARAM_USERID = "##USERID##";
        private const string PARAM_USERNAME = "##USERNAME##";
        private const string PARAM_PROJECTID = "##PROJECTID##";
        private const string PARAM_QUESTIONNAIREID = "##QUESTIONNAIREID##";
        private const string PARAM_CONTEXTID = "##CONTEXTID##";
        /// <summary>
        /// When this is the only column of a single-row result table, that table's value becomes a
        /// section title rather than a grid.
        /// </summary>
        private const string DataViewSectionTitleToOverideFieldName = "DataViewSectionTitle";

        //Section template
        private const string SectionTitle = "<div class='{0}'><p>{1}</p></div>";
        private const string SectionSqlErrorReport = "<div><p>{0}</p></div>";
        #endregion Constants

        #region Methods

        /// <summary>
        /// Rendering a DataView Html from ViewId
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="viewId"></param>
        /// <param name="userTimeZone"></param>
        /// <param name="userId"></param>
        /// <param name="exportToExcel"></param>
        /// <param name="dirSrv"></param>
        /// <param name="contextId"></param>
        /// <returns></returns>
        public static DataView ExecuteRenderer(int projectId, int viewId, int userTimeZone, int userId, bool exportToExcel, DirectoryServerClient dirSrv, int contextId)
        {
            StringBuilder sbHtml = new StringBuilder();
            List<object> _listoftextfiles = null;
            if (exportToExcel)
            {
                _listoftextfiles = new List<object>();
            }

            // Create a temporary database client
            VxDbClient tmpProjectDb = BaseBusinessClass.CreateProjectDbClient(projectId);

            // Create a temorary Survey Server database client
            VxDbClient tmpSystemDb = BaseBusinessClass.CreateSystemDbClient();


            #region Create Header Variables Section

            string sql = @"SELECT [ViewCSS] FROM DataView WHERE ViewId =" + viewId.ToString();

            var dsHeader = tmpSystemDb.ExecuteQuery(sql);
            string viewCss = "";
            // If the view row or the ViewCSS column is missing, viewCss stays empty.
            if (dsHeader != null && dsHeader.Tables.Count > 0 && dsHeader.Tables[0].Rows.Count > 0)
            {

                if (dsHeader.Tables[0].Columns.Contains("ViewCSS"))
                {
                    viewCss = (string)dsHeader.Tables[0].Rows[0]["ViewCSS"];
                }

            }
            #endregion


            #region Section Rendering
            // gets the sections of the view from the Survey Server db table
            /////////////////////////////////////////////////////////
            sql = @"SELECT  [SectionID]
                        ,[ViewID]
                        ,[PresentationOrder]
                        ,[SqlQuery]
                        ,[SectionName]
                        FROM [DataViewSection]
                        WHERE ViewId=" + viewId.ToString() + " ORDER BY PresentationOrder ASC";

            // The reader yields one row per section in PresentationOrder. Its SectionID, SqlQuery
            // and SectionName columns are read inside the loop.
            VxDataReader dr = tmpSystemDb.ExecuteReader(sql);
            // Counts grid tables across the whole view, not sections, and feeds the DV_Table{n}
            // class. Title-only tables do not advance it.
            int sectionCounter = 1;

            // userId is a trusted parameter; it is not coming from the user;
            // even though the process is running in the Survey Server, it is using the Project tables
            // there are no user permissions in this renderer process

            DirectoryServer.IVxUser user = dirSrv.GetUser((uint)userId);
            // Needed by ProcessParameters to find the questionnaire that fills
            // ##QUESTIONNAIREID##.
            var interviewerProjectId = (int)dirSrv.GetInterviewerProjectId(projectId);

            while (dr.Read())
            {
                // gets the sql query and replaces its parameters
                sql = ProcessParameters(dr.GetString(dr.GetOrdinal("SqlQuery")), userTimeZone, userId, user.Name, projectId, interviewerProjectId, contextId);

                DataSet ds = null;
                // A failing query in any section aborts the whole render. The thrown message
                // carries only the ViewId and SectionID.
                try
                {
                    ds = tmpProjectDb.ExecuteQuery(sql);
                }
                catch (Exception)
                {
                    int sectionId = dr.GetInt32(dr.GetOrdinal("SectionID"));
                    throw new Exception("A view Section generated an Sql error! Please verify the query of the Data View Section. ViewId=" + viewId.ToString() + " SectionID=" + sectionId.ToString());
                }

                // Reset for each section. SectionName is written before the section's first grid
                // table only if no title table came before it. A title table always writes its own
                // title, wherever it appears.
                bool renderTitle = true;
                // each dataset can have multiple tables
                foreach (DataTable dt in ds.Tables)
                {
                    // Example: a result set from "SELECT 'Totals' AS DataViewSectionTitle" is 1×1,
                    // so it renders the HTML-encoded title "Totals" instead of a table.
                    if (dt.Rows.Count == 1 && dt.Columns.Count == 1 && dt.Columns.Contains(DataViewSectionTitleToOverideFieldName))
                    {
                        string section_title;
                        var data = (string)dt.Rows[0][DataViewSectionTitleToOverideFieldName];
                        if (_listoftextfiles != null && exportToExcel)
                        {
                            _listoftextfiles.Add(data);
                        }
                        section_title = string.Format(SectionTitle, DVCSS_SectionName, WebUtility.HtmlEncode(data));
                        sbHtml.AppendLine(section_title);
                        renderTitle = false;

                    }
                    else
                    {
                        // if it's the first table in the dataset, render the dataset title
                        if (renderTitle)
                        {
                            renderTitle = false;
                            string section_title;
                            var sectionname = dr.GetString(dr.GetOrdinal("SectionName"));
                            if (_listoftextfiles != null && exportToExcel)
                            {
                                _listoftextfiles.Add(sectionname);
                            }
                            section_title = string.Format(SectionTitle, DVCSS_SectionName, WebUtility.HtmlEncode(sectionname));
                            sbHtml.AppendLine(section_title);
                        }
                        // Each grid gets both a shared and a numbered class. For example, the
                        // third grid in the view gets "DV_Table DV_Table3".
                        sbHtml.AppendLine("<div>");
                        // table wrapper
                        sbHtml.AppendLine(string.Format(@"<table class=""{0} {1}"" style=""border-collapse: collapse; "" border=""1"" rules=""all"" cellspacing=""0"">", DVCSS_Table, string.Format(DVCSS_TableIndex, sectionCounter)));
                        sbHtml.AppendLine("<tbody>");

                        // datagrid
                        sbHtml.Append(DatatableToHtml(dt));
                        sbHtml.AppendLine("</tbody>");
                        sbHtml.AppendLine("</table>");
                        sbHtml.AppendLine("</div>");

                        sectionCounter++;
                    }
                }
            }
            #endregion

            // The normal render returns the HTML fragment and the CSS separately, so the caller
            // applies the styles.
            if (!exportToExcel)
            {
               
                return new DataView
                {
                    Id = viewId,
                    Css = viewCss,
                    Html =sbHtml.ToString()
                };

            }
            else
            {
                return ExportToExcel(viewId, viewCss, sbHtml.ToString());
            }
        }
        /// <summary>
        /// Builds one HTML document with three mso-number-format classes, then the view CSS in the
        /// same style block, then the fragment. MoveCssInline then copies the matched rules into
        /// style attributes so Excel sees per-cell formatting. The original CSS is still returned
        /// in Css.
        /// </summary>
        private static DataView ExportToExcel(int viewId,string css,string html)
        {
            var sb = new StringBuilder();

            // styles added for the export to excel - by adding a class to a cell
            // you force excel to treat it as a number, a date or text
            sb.AppendLine("<html>");
            sb.AppendLine("<head>");
            sb.AppendLine("<style type='text/css'> .textmode { mso-number-format:\\@; } ");
            sb.AppendLine(".num { mso-number-format:0; } ");
            sb.AppendLine(" .dt { mso-number-format: ’Short Date’; } " + css + " </style>");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");
            sb.AppendLine(html);
            sb.AppendLine("</body>");
            sb.AppendLine("</html>");
            html = sb.ToString();

            // inline the css so the resulting element tags contain inline styles
            html = PreMailer.Net.PreMailer.MoveCssInline(html, false).Html;

            return new DataView
            {
                Id = viewId,
                Css = css,
                Html =html
            };
        }


        /// <summary>
        /// Lays out header cells from dot-separated column names. Trace with columns "A.X", "A.Y",
        /// "B": the deepest name has 2 parts. "A.X" adds A(row 1, col 1) and X(row 2, col 1). "A.Y"
        /// finds A on row 1 and widens it to span 2, then adds Y(row 2, col 2). "B" is padded to "
        /// ", B, adding " "(row 1, col 2) and B(row 2, col 3).
        /// </summary>
        private static List<Columns> CreateColumns(DataTable dt)
        {
            var columnList = new List<Columns>();
            var columns = dt.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
            // Max needs at least one column in the table. Shorter names are padded at the front so
            // their last segment lines up with the bottom header row.
            int longestColumn = columns.Select(x => x.Split('.').Count()).Max();

            foreach (var column in columns)
            {
                int rowLevel = 1;
                var parts = column.Split('.').ToList();

                if (parts.Count() < longestColumn)
                {
                    for (int i = parts.Count(); i < longestColumn; i++)
                    {
                        parts.Insert(0, " ");
                    }
                }
                foreach (var split in parts)
                {


                    //No duplicated split for an row index so we can increment the max column for added values
                    var maxColumnCount = columnList.Where(x => x.RowLevel == rowLevel).Count();

                    // Merging happens only on row level 1, and only for non-blank names. Any
                    // earlier top-level cell with the same name absorbs the segment. Lower levels
                    // and blank padding cells always get a cell of their own.
                    if (!columnList.Exists(x => x.Name == split && x.RowLevel == rowLevel && rowLevel == 1 && !string.IsNullOrWhiteSpace(x.Name)))
                    {
                        columnList.Add(new Columns()
                        {
                            Name = split,
                            RowLevel = rowLevel,
                            Column = ++maxColumnCount,
                            ColumnSpan = 1
                        });

                    }
                    else
                    {
                        //Values were added by a previous column split so for the current split we need to modify the column span.

                        var cols = columnList.Where(x => x.Name == split && x.RowLevel == rowLevel).ToList();
                        // At row level 1 only one cell can match because of the check above, so
                        // exactly one span grows.
                        cols.ForEach(x => x.ColumnSpan = x.ColumnSpan + 1);
                    }
                    rowLevel++;
                }
            }

            return columnList;
        }
        /// <summary>
        /// Writes the header rows from CreateColumns first, then one row per data row. Every cell
        /// text is HTML-encoded.
        /// </summary>
        private static string DatatableToHtml(DataTable dt)
        {
            //Main string builder
            StringBuilder report_template = new StringBuilder();

            var columnInfo = CreateColumns(dt);
            var headerBulder = new StringBuilder();
            // Counts down so header classes are numbered from the bottom. With two header levels,
            // the top row gets DV_Header2 and the row above the data gets DV_Header1.
            int headerRowIndex = columnInfo.Max(x => x.RowLevel);
            for (int rowIndex = 1; rowIndex <= columnInfo.Max(x => x.RowLevel); rowIndex++)
            {
                headerBulder.AppendLine(string.Format("<tr class= \" {0}\">", DVCSS_Header + " " + string.Format(DVCSS_HeaderIndex, headerRowIndex--)));
                // Columns at each level are numbered 1..count, so this loop visits every cell at
                // this level. A missing cell would render as a blank with span 1.
                int maxColumn = columnInfo.Where(x => x.RowLevel == rowIndex).Count();
                for (int columnIndex = 1; columnIndex <= maxColumn; columnIndex++)
                {

                    var column = columnInfo.Where(x => x.RowLevel == rowIndex && x.Column == columnIndex).FirstOrDefault();
                    string value = column == null ? " " : column.Name;
                    int span = column == null ? 1 : column.ColumnSpan;
                    // DV_Col{n} here uses the cell's position within its header row, not the data
                    // column it sits over. In the "A.X, A.Y, B" example the blank top cell is
                    // DV_Col2 although it sits above data column 3.
                    headerBulder.AppendLine(string.Format("<th class=\"{0}\" colspan=\"{1}\">", string.Format(DVCSS_ColumnIndex, columnIndex), span));
                    headerBulder.AppendLine(WebUtility.HtmlEncode(value ?? " "));
                    headerBulder.AppendLine("</th>");
                }
                headerBulder.AppendLine("</tr>");
                headerBulder.AppendLine("");
            }
            report_template.Append(headerBulder);

            ////// Template with all data unformatted /////////////////
            ///////////////////////////////////////////////////////////
            var rowBuilder = new StringBuilder();
            // Data rows are numbered from 1, and even rows also get DV_AltRow. For example, the
            // second row is "DV_Row2 DV_AltRow".
            int rowIndexInc = 1;
            int maxColInc = dt.Columns.Count;

            foreach (DataRow dr in dt.Rows)
            {
                rowBuilder.AppendLine(string.Format("<tr class= \" {0} {1}\">", string.Format(DVCSS_RowIndex, rowIndexInc), (rowIndexInc++) % 2 == 0 ? DVCSS_Alternate_Row : ""));
                for (int j = 1; j <= maxColInc; j++)
                {
                    rowBuilder.AppendLine(string.Format("<td class= \" {0} {1}\">", string.Format(DVCSS_ColumnIndex, j), (j + 1) == 0 ? DVCSS_Alternate_Column : ""));
                    // A database null (DBNull) prints as an empty string.
                    rowBuilder.AppendLine(WebUtility.HtmlEncode(dr.ItemArray[j - 1].ToString()));
                    rowBuilder.AppendLine("</td>");
                }
                rowBuilder.AppendLine("</tr>");
            }
            report_template.Append(rowBuilder);


            return report_template.ToString();
        }
        /// <summary>
        /// Replaces parameters on the execution of a Data View Section sql query
        /// </summary>
        /// <param name="originalQuery"></param>
        /// <param name="userTimeZone"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <param name="projectId"></param>
        /// <returns></returns>
        private static string ProcessParameters(string originalQuery, int userTimeZone, int userId, string userName, int projectId, int interviewerProjectId, int contextId)
        {
            // Single quotes in the user name are doubled so the name can sit inside a SQL string
            // literal. For example, O'Neil becomes O''Neil.
            string sql = originalQuery.Replace(DataViewHelper.PARAM_USERTIMEZONE, userTimeZone.ToString()).Replace(DataViewHelper.PARAM_USERID, userId.ToString())
                                                        .Replace(DataViewHelper.PARAM_USERNAME, userName?.Replace("'", "''"))
                                                        .Replace(DataViewHelper.PARAM_PROJECTID, projectId.ToString());

            // Looked up on each call, that is once per section, from the interviewer project id.
            var questionnaire = QuestionnaireManager.GetQuestionnaireForProject(interviewerProjectId);

            return sql.Replace(PARAM_QUESTIONNAIREID, questionnaire.ID.ToString()).Replace(PARAM_CONTEXTID, contextId.ToString());
        }


        #endregion Methods


        /* CSS Classes for the Data view section */
        private const string DVCSS_SectionName = "DV_SectionName";

        /* CSS Classes for the Data view sections */
        private const string DVCSS_Table = "DV_Table";
        /// <summary>
        /// Indexed classes take a 1-based number in {0}, for example DV_Table1, DV_Header2, DV_Col3
        /// or DV_Row4.
        /// </summary>
        private const string DVCSS_TableIndex = "DV_Table{0}";
        private const string DVCSS_Header = "DV_Header";
        private const string DVCSS_HeaderIndex = "DV_Header{0}";
        private const string DVCSS_Alternate_Row = "DV_AltRow";
        private const string DVCSS_ColumnIndex = "DV_Col{0}";
        private const string DVCSS_Alternate_Column = "DV_AltCol";
        private const string DVCSS_RowIndex = "DV_Row{0}";
    }

}
