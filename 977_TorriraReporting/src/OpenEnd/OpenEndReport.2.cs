/*
 * Produces one page of open-ended answers as a six-column grid. Execute may first narrow the case
 * filter to a single question. It then has GetReportQuery build a paged SQL batch: a respondent
 * filter, a restriction to open-ended questions from BuildWhereClause and BuildOpenChoice, and a
 * ROW_NUMBER window bounded by LowerRange and UpperRange. ReadResponse streams the rows into a
 * RecordGroup keyed by respondent or by question, and Execute lays out the groups with merged
 * group and sub-group cells, blanks unused rows and adds report information except in Excel mode.
 * HaveToWriteHeader and IsExcelMode must be set before Execute for them to take effect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Torrira.Common.DataAccessLayer;
using Torrira.Data.Reporting;
using Torrira.Parser;
using Torrira.Reporting;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Reporting.ReportRenderer;
using Report = Torrira.Reporting.GenericReportRequest.xml.Report;

namespace Torrira.Reporting.OpenEnd
{
    /// <summary>
    /// Implements the execution of the Report.
    /// </summary>
    [Serializable]
    public class OpenEndReport : GenericReport
    {
        /// <summary>
        /// When false, no header row is written and data starts at row 0, so the grid is exactly
        /// one page high.
        /// </summary>
        private bool haveToWriteHeader = true;

        /// <summary>
        /// When true, Execute skips AddInformationToGrid.
        /// </summary>
        private bool isExcelMode = false;

        /// <summary>
        /// Control writing the header of a Report.
        /// </summary>
        public bool HaveToWriteHeader
        {
            // Write-only; Execute reads the field, so set it before calling.
            set { haveToWriteHeader = value; }
        }

        /// <summary>
        /// Control if a Report is being excuted in Excel.
        /// </summary>
        /// <remarks>If request to export is not Excel then Reports are being export to HTML.</remarks>
        public bool IsExcelMode
        {
            set { isExcelMode = value; }
        }

        /// <summary>
        /// Implements the execution of the Report.
        /// </summary>
        /// <param name="_config">Configuration that sotres the settings for the report.</param>
        public OpenEndReport(Report _config, string _language, int _projectIndex, bool _includeTitleAndDesc, int _timeZoneId)
            : base(_config, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId)
        {
        }


        /// <summary>
        /// Generates the output of the Report.
        /// </summary>
        /// <returns>A list holding the report grid.</returns>
        public List<ReportGrid> Execute()
        {
            return Execute(0);
        }
        
        /// <summary>
        /// Generates the output of the Report.
        /// </summary>
        /// <param name="_projectIndex">The index of the project.</param>
        /// <returns>A list holding the report grid with the report data and formatting.</returns>
        public List<ReportGrid> Execute(int _projectIndex)
        {
            // With grouping by question and a question given in indexValue, the case filter on
            // config is rewritten in place before the query is built. An empty filter becomes
            // "$Q==" plus the question; an existing filter X with question Q5 becomes " ( X ) AND
            // $Q==Q5 ". Because config itself is changed, the added condition stays on the
            // configuration after this call.
            if (config.Layout.groupByType == groupBy.Question && config.OpenEnds.indexValue.Trim().Length > 0)
            {
                if (string.IsNullOrEmpty(config.CaseFilter.equationFilter))
                {
                    config.CaseFilter.equationFilter = "$Q==" + config.OpenEnds.indexValue;
                }
                else
                {
                    config.CaseFilter.equationFilter = string.Format(" ( {0} ) AND $Q=={1} ", config.CaseFilter.equationFilter, config.OpenEnds.indexValue);
                }
            }

            string reportSql = GetReportQuery();
            // One extra row is reserved for the header; the query's RowId window returns at most
            // pageSize rows, so pageSize plus this row holds every record.
            int pincrement = 1;

            if (!haveToWriteHeader)
            {
                pincrement = 0;
            }


            ReportGrid reportGrid = new ReportGrid();
            reportGrid.MatrixHeight = config.Layout.pageSize + pincrement;
            reportGrid.MatrixWidth = 6;


            if (haveToWriteHeader)
            {
                WriteHeader(reportGrid);
            }

            RecordGroup report = new RecordGroup();

            // Rows arrive in the SQL sort order and are appended to the group for their key.
            ReadResponse(reportSql, report);


            // Row 0 holds the header when one is written, so data then starts at row 1; otherwise
            // it starts at row 0.
            int recordNumber = 1;
            if (!haveToWriteHeader)
            {
                recordNumber = 0;
            }
            // For each group, column 0 gets one bold italic cell at the group's first row, merged
            // down over as many rows as the group has records.
            foreach (KeyValuePair<string, Records> grp in report)
            {
                ReportGrid.GridElement group = new ReportGrid.GridElement();
                group.ContentType = ReportGrid.GridElement.DataType.Text;
                group.ElementTypes.Add(ReportGrid.GridElement.ElementType.MergeCells);
                group.ElementTypes.Add(ReportGrid.GridElement.ElementType.Bold);
                reportGrid.Matrix[0, recordNumber] = group;
                reportGrid.Matrix[0, recordNumber].Alignment = ReportGrid.GridElement.TextAlignment.Left;
                reportGrid.Matrix[0, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.Italic);

                // Text and Height are set after the element was stored in the matrix; it is the
                // same object, so the stored cell picks them up.
                group.Text = grp.Key;
                group.Height = grp.Value.Count;

                // temp tracks the current column 1 cell: consecutive records with the same
                // SecondValue extend its Height instead of adding a cell. E.g. values A, A, B give
                // a cell of height 2 at the first row and one of height 1 at the third. temp is
                // renewed for each group, so a run never crosses a group boundary.
                ReportGrid.GridElement temp = new ReportGrid.GridElement();
                foreach (Record rec in grp.Value)
                {



                    //if we have the same first column value
                    if (temp.Text == rec.SecondValue)
                    {
                        temp.Height++;
                    }
                    else
                    {
                        //create new element and set properties
                        temp = new ReportGrid.GridElement();
                        temp.ContentType = ReportGrid.GridElement.DataType.Text;
                        temp.ElementTypes.Add(ReportGrid.GridElement.ElementType.Wrap);
                        temp.ElementTypes.Add(ReportGrid.GridElement.ElementType.MergeCells);
                        temp.ElementTypes.Add(ReportGrid.GridElement.ElementType.Italic);
                        temp.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                        temp.Text = rec.SecondValue;
                        reportGrid.Matrix[1, recordNumber] = temp;
                    }

                    //main
                    reportGrid.Matrix[2, recordNumber] = new ReportGrid.GridElement();
                    reportGrid.Matrix[2, recordNumber].ContentType = ReportGrid.GridElement.DataType.Text;
                    reportGrid.Matrix[2, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.Wrap);
                    reportGrid.Matrix[2, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.MergeCells);
                    reportGrid.Matrix[2, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.Separator);
                    reportGrid.Matrix[2, recordNumber].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                    reportGrid.Matrix[2, recordNumber].Text = rec.MatrixIndex.ToString();

                    reportGrid.Matrix[3, recordNumber] = new ReportGrid.GridElement();
                    reportGrid.Matrix[3, recordNumber].ContentType = ReportGrid.GridElement.DataType.Text;
                    reportGrid.Matrix[3, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.Wrap);
                    reportGrid.Matrix[3, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.MergeCells);
                    reportGrid.Matrix[3, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.Separator);
                    reportGrid.Matrix[3, recordNumber].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                    reportGrid.Matrix[3, recordNumber].Text = rec.MentionIndex.ToString();

                    reportGrid.Matrix[4, recordNumber] = new ReportGrid.GridElement();
                    reportGrid.Matrix[4, recordNumber].ContentType = ReportGrid.GridElement.DataType.Text;
                    reportGrid.Matrix[4, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.Wrap);
                    reportGrid.Matrix[4, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.MergeCells);
                    reportGrid.Matrix[4, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.Separator);
                    reportGrid.Matrix[4, recordNumber].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                    reportGrid.Matrix[4, recordNumber].Text = rec.Mention;

                    reportGrid.Matrix[5, recordNumber] = new ReportGrid.GridElement();
                    reportGrid.Matrix[5, recordNumber].ContentType = ReportGrid.GridElement.DataType.Text;
                    reportGrid.Matrix[5, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.MergeCells);
                    reportGrid.Matrix[5, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.Wrap);
                    reportGrid.Matrix[5, recordNumber].ElementTypes.Add(ReportGrid.GridElement.ElementType.Italic);
                    reportGrid.Matrix[5, recordNumber].Alignment = ReportGrid.GridElement.TextAlignment.Left;
                    reportGrid.Matrix[5, recordNumber].Text = rec.Openend;

                    recordNumber++;
                }
            }


            //clean up grid
            for (int i = recordNumber; i < reportGrid.MatrixHeight; i++)
            {
                reportGrid.Matrix[0, i] = new ReportGrid.GridElement();
                reportGrid.Matrix[0, i].ElementTypes.Add(ReportGrid.GridElement.ElementType.EmptyElement);
                reportGrid.Matrix[0, i].Width = reportGrid.MatrixWidth;
            }

            //Write Report Information
            if (!isExcelMode)
            {
                // Report information is left out in Excel mode.
                AddInformationToGrid(reportGrid);
            }

            if (reportGrid != null)
            {
                reportGrid.IncludeTitleAndDesc = includeTitleAndDesc;
            }

            return new List<ReportGrid> { reportGrid };
        }

        /// <summary>
        /// Reads the paged query and groups its rows. The key column is 1 (respondent), or 2
        /// (question) when grouping by question, matching the column order RowId, respondent,
        /// question, matrix, mention, content, opened selected by GetReportQuery. A key seen again
        /// adds to the same Records list, so records within a group keep the query order.
        /// </summary>
        private void ReadResponse(string _responseQuery, RecordGroup _recordGroup)
        {
            //Retrieve Data from Response Table.
            int resultColumnNumber = 1;
            if (config.Layout.groupByType == groupBy.Question)
            {
                resultColumnNumber = 2;
            }
            
            // Columns are read by position, so any change to the SELECT list in GetReportQuery has
            // to keep this order.
            VxDataReader reader = DbConnection.CreateProjectDbClient(projectId).ExecuteReader(_responseQuery);

            //Read Data.
            while (reader.Read())
            {
                string key = reader.GetString(resultColumnNumber);

                if (!_recordGroup.ContainsKey(key))
                {
                    _recordGroup.Add(key, new Records());
                }
                Record record = new Record(resultColumnNumber);
                //Fill respondent/question values
                if (reader.IsDBNull(1))
                {
                    // Null text columns become empty strings and null indexes become 1, so every
                    // Record field is set.
                    record.Respondent = "";
                }
                else
                {
                    record.Respondent = reader.GetString(1);
                }

                if (reader.IsDBNull(2))
                {
                    record.Question = "";
                }
                else
                {
                    record.Question = reader.GetString(2);
                }

                if (reader.IsDBNull(3))
                {
                    record.MatrixIndex = 1;
                }
                else
                {
                    record.MatrixIndex = reader.GetInt64(3);
                }

                if (reader.IsDBNull(4))
                {
                    record.MentionIndex = 1;
                }
                else
                {
                    record.MentionIndex = reader.GetInt32(4);
                }

                if (reader.IsDBNull(5))
                {
                    record.Mention = "";
                }
                else
                {
                    record.Mention = reader.GetString(5);
                }

                if (reader.IsDBNull(6))
                {
                    record.Openend = "";
                }
                else
                {
                    record.Openend = reader.GetString(6);
                }

                _recordGroup[key].Add(record);

            }
        }

        /// <summary>
        /// Fills row 0. The first two labels swap with the grouping: grouping by question gives
        /// Question then Respondent, otherwise Respondent then Question, matching the group and
        /// sub-group columns Execute fills. The two index columns also get AutoFit.
        /// </summary>
        private void WriteHeader(ReportGrid _reportGrid)
        {
            //First column
            _reportGrid.Matrix[0, 0] = new ReportGrid.GridElement();
            if (config.Layout.groupByType == groupBy.Question)
            {
                _reportGrid.Matrix[0, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "Question", "Question");
            }
            else
            {
                _reportGrid.Matrix[0, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "Respondent", "Respondent");
            }
            
            _reportGrid.Matrix[0, 0].ContentType = ReportGrid.GridElement.DataType.Text;
            _reportGrid.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.Header);
            _reportGrid.Matrix[0, 0].Alignment = ReportGrid.GridElement.TextAlignment.Left;

            //Second Column
            _reportGrid.Matrix[1, 0] = new ReportGrid.GridElement();
            if (config.Layout.groupByType == groupBy.Question)
            {
                _reportGrid.Matrix[1, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "Respondent", "Respondent");
            }
            else
            {
                _reportGrid.Matrix[1, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "Question", "Question");
            }
            _reportGrid.Matrix[1, 0].ContentType = ReportGrid.GridElement.DataType.Text;
            _reportGrid.Matrix[1, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.Header);

            _reportGrid.Matrix[1, 0].Alignment = ReportGrid.GridElement.TextAlignment.Left;

            //Third Column
            _reportGrid.Matrix[2, 0] = new ReportGrid.GridElement();
            _reportGrid.Matrix[2, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "MatrixIndex", "Matrix index");
            _reportGrid.Matrix[2, 0].ContentType = ReportGrid.GridElement.DataType.Text;
            _reportGrid.Matrix[2, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.Header);

            _reportGrid.Matrix[2, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.AutoFit);
            _reportGrid.Matrix[2, 0].Alignment = ReportGrid.GridElement.TextAlignment.Left;

            //Fourth Column
            _reportGrid.Matrix[3, 0] = new ReportGrid.GridElement();
            _reportGrid.Matrix[3, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "MentionIndex", "Mention index");
            _reportGrid.Matrix[3, 0].ContentType = ReportGrid.GridElement.DataType.Text;
            _reportGrid.Matrix[3, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.Header);

            _reportGrid.Matrix[3, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.AutoFit);
            _reportGrid.Matrix[3, 0].Alignment = ReportGrid.GridElement.TextAlignment.Left;

            //Fifth Column
            _reportGrid.Matrix[4, 0] = new ReportGrid.GridElement();
            _reportGrid.Matrix[4, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "Mention", "Mention");
            _reportGrid.Matrix[4, 0].ContentType = ReportGrid.GridElement.DataType.Text;
            _reportGrid.Matrix[4, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.Header);
            _reportGrid.Matrix[4, 0].Alignment = ReportGrid.GridElement.TextAlignment.Left;

            //Sixth Column
            _reportGrid.Matrix[5, 0] = new ReportGrid.GridElement();
            _reportGrid.Matrix[5, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "Openend", "Open end");
            _reportGrid.Matrix[5, 0].ContentType = ReportGrid.GridElement.DataType.Text;
            _reportGrid.Matrix[5, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.Header);
            _reportGrid.Matrix[5, 0].Alignment = ReportGrid.GridElement.TextAlignment.Left;

        }

       
        /// <summary>
        /// First row number of the requested page, 1-based; e.g. pageIndex 3 with pageSize 50 gives
        /// 101.
        /// </summary>
        private int LowerRange
        {
            get { return (config.OpenEnds.pageIndex - 1) * config.Layout.pageSize + 1; }
        }

        /// <summary>
        /// Last row of the page, inclusive: 150 in the same example, so the BETWEEN in
        /// GetReportQuery returns at most pageSize rows.
        /// </summary>
        private int UpperRange
        {
            get { return LowerRange + config.Layout.pageSize - 1; }
        }

        /// <summary>
        /// Builds a three-statement batch: filtered respondents go into #TargetResp1, their
        /// distinct respondent-question pairs limited by BuildWhereClause go into #TargetResp2, and
        /// the numbered responses for those pairs are then cut to the current page.
        /// </summary>
        private string GetReportQuery()
        {
            //Get Filter from Project Properties
            string filter = GetProjectFilter();
            ParsingResult pr = null;

            // filterDefinition is not cleared here, so a value already set before this call causes
            // the BuildCaseFilter fallback to be skipped.
            if (filter != null && filter.Trim().Length > 0)
            {
                this.filterDefinition = new Torrira.Data.ReportGenerator.FilterLib.FilterDefinition();
                this.filterDefinition.SetFilterDefinitionFromXML(filter);
            }

            //otherwise, from CaseFilter.
            if (this.filterDefinition == null)
            {
                this.filterDefinition = BuildCaseFilter();
            }

            if (filterDefinition != null)
            {
                EquationParser parser = GetNewParser();
                filterDefinition.UserTimeZone = timeZoneId;
                pr = parser.ParseEquation(this.filterDefinition.Equation);
            }

            string respFilter;
            //Generate filter
            if (this.filterDefinition != null && pr != null)
            {
                filterDefinition.UserTimeZone = timeZoneId;
                respFilter = GetFilterGenerator().buildRespondentsQuery("", pr, this.filterDefinition, false);
            }
            else
            {
                // Without a parsed filter all respondents are included.
                respFilter = "SELECT ResRespondent FROM Respondent";
            }

            // The sort follows the grouping, so the rows of one group come together and ROW_NUMBER
            // pages in that order.
            string orderBy = "Rpsrespondent ASC, rps.rpsQuestion ASC";
            if (config.Layout.groupByType == groupBy.Question)
            {
                orderBy = "rps.rpsQuestion ASC, ResRespondent ASC";
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("SELECT ResRespondent INTO #TargetResp1  FROM ( " + respFilter + " ) resp ");
            sb.AppendLine("SELECT distinct ResRespondent, RpsQuestion  INTO #TargetResp2 ");
            sb.AppendLine("FROM #TargetResp1 res inner join response rps on res.Resrespondent = rps.RpsRespondent ");
            sb.AppendLine("WHERE  1=1 " + BuildWhereClause());

            sb.AppendLine("SELECT * FROM ");
            sb.AppendLine("( ");
            sb.AppendLine("   SELECT ROW_NUMBER() OVER (ORDER BY " + orderBy + " ) AS RowId, ");
            sb.AppendLine("   Rpsrespondent, rps.rpsQuestion, rpsMatrix, rpsMention, rpsContent, rpsOpened  ");
            sb.AppendLine("   FROM #TargetResp2 res inner join response rps on res.Resrespondent = rps.RpsRespondent AND res.RpsQuestion = rps.RpsQuestion ");
            sb.AppendLine("   WHERE RpsType = 0  ");
            if (!config.Layout.DisplayAnswersWithNoOpenEnd)
            {
                // LIKE '%_' needs at least one character, so answers with an empty open-ended text
                // are left out unless DisplayAnswersWithNoOpenEnd is set.
                sb.Append("   AND rpsOpened like '%_' ");
            }
            sb.AppendLine(") tbl ");
            // Keeps only the rows of the current page as computed by LowerRange and UpperRange.
            sb.AppendLine("WHERE RowId between " + LowerRange.ToString() + " AND " + UpperRange.ToString());

            return sb.ToString();
        }

        /// <summary>
        /// E.g. questions Q1 and Q2 with no recoded exclusion give " and ( ( rpsQuestion = 'Q1'  )
        /// OR ( rpsQuestion = 'Q2'  ) ) ". An empty list gives an empty string, so WHERE 1=1 then
        /// keeps all questions.
        /// </summary>
        private string BuildWhereClause()
        {
            List<string> questionList = GetOpenEndedQuestion();


            string result = "";
            foreach (string question in questionList)
            {
                result = result + "( rpsQuestion = '" + EscapeSqlLiteral(question) + "' " + BuildOpenChoice(question) + " ) OR ";
            }

            // Drops the trailing " OR " (four characters) left by the loop.
            if (result.EndsWith(" OR "))
            {
                result = result.Substring(0, result.Length - 4);
            }
            if (result.Length > 0)
            {
                result = " and ( " + result + " ) ";
            }

            // With grouping by question and a chosen question, the list-based clause is replaced
            // entirely by a clause for that single question.
            if (config.Layout.groupByType == groupBy.Question && config.OpenEnds.indexValue.Trim().Length > 0)
            {
                result = " and ( rpsQuestion = '" + EscapeSqlLiteral(config.OpenEnds.indexValue) + "' " + BuildOpenChoice(config.OpenEnds.indexValue) + " ) ";
            }
            return result;
        }

        /// <summary>
        /// Returns "" unless ExcludeRecodedCases is set. Otherwise each open-choice code of the
        /// question becomes an OR-ed RpsContent equality inside " AND ( ... ) "; e.g. codes 7 and 9
        /// give " AND (  RpsContent = '7' OR  RpsContent = '9' ) ". A question with no codes also
        /// yields "".
        /// </summary>
        private string BuildOpenChoice(string _question)
        {
            if (!config.Layout.ExcludeRecodedCases)
            {
                return "";
            }

            string result = "";

           
            DataTable openEndCodes = this.GetQuestion(_question).OpenChoicesCodes;

            int i = 0;
            foreach (DataRow dr in openEndCodes.Rows)
            {
                if (i == 0)
                {
                    result = result + " AND ( ";
                }
                else
                {
                    result = result + " OR ";
                }
                // The Code column is cast to string, so a non-string value there throws an
                // InvalidCastException.
                result = result + " RpsContent = '" + EscapeSqlLiteral((string)dr["Code"]) + "'";
                i = i + 1;
            }
            if (result.Length > 0)
            {
                result = result + " ) ";
            }

            return result;
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string _value)
        {
            return _value == null ? null : _value.Replace("'", "''");
        }

        /// <summary>
        /// Questions listed in the report configuration take precedence; only when none are listed
        /// does it fall back to every open-ended question alias of the project's questionnaire.
        /// </summary>
        private List<string> GetOpenEndedQuestion()
        {
            List<string> result = new List<string>();

            if (config.OpenEnds.OpenQuestionCollection.Count > 0)
            {
                foreach (OpenQuestion oq in config.OpenEnds.OpenQuestionCollection)
                {
                    result.Add(oq.code);
                }
            }
            else
            {

                DataTable question = Manager.Questionnaires.GetObject(Manager.GetQuestionnaireId(this.projectId)).OpenEndQuestions;
                foreach (DataRow dr in question.Rows)
                {
                    result.Add((string)dr["Alias"]);
                }

            }
            return result;
        }
    }

    /// <summary>
    /// Maps a group key (respondent or question text, depending on the grouping) to its records;
    /// Execute enumerates it to lay out the groups.
    /// </summary>
    internal class RecordGroup : Dictionary<string, Records>
    {
        public RecordGroup()
        { }
    }

    /// <summary>
    /// Holds the records of one group in the order ReadResponse read them.
    /// </summary>
    internal class Records : List<Record>
    {
        public Records()
        { }
    }
}
