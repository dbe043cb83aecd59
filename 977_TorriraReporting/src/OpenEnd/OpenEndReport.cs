/*
 * Builds and runs the SQL for an open-ended responses report: a count of matching response rows, a
 * count of distinct respondents, and one page of respondent ids. All three queries share one
 * filter stage. A project filter XML or the case filter is parsed into a respondent query, and the
 * result goes into a temp table. That table is narrowed to the open-ended questions, and
 * optionally to their recoded codes, in a second temp table, and is then counted or paged. The
 * page number and size live in two fields that GetRespondentPage sets and that LowerRange and
 * UpperRange read while the page query is built. Record holds one response row, and its key field
 * switch picks either the respondent or the question as the key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using VxCommonRenderer = Torrira.Reporting.ReportRenderer;
using Torrira.Common.DataAccessLayer;
using Torrira.Data.ReportGenerator.FilterLib;
using Torrira.Data;
using Torrira.Data.Reporting;
using Torrira.Parser;
using System.Web;
using Torrira.Reporting.GenericReportRequest.xml;

namespace Torrira.Reporting.OpenEnd
{
    /// <summary>
    /// Adds open-end counting and paging queries to GenericReport. The filter definition is stored
    /// in the instance's filterDefinition, so one query call can leave it set for the next one.
    /// </summary>
    [Serializable()]
    public class OpenEndHelper : GenericReport
    {
        /// <summary>
        /// Page number, 1-based as LowerRange reads it. GetRespondentPage sets it just before its
        /// query is built, and it keeps that value afterwards.
        /// </summary>
        int respondentPageIndex = 0;
        /// <summary>
        /// Rows per page. With both fields at their starting 0, LowerRange is 1 and UpperRange is
        /// 0, so a page query built then matches no rows.
        /// </summary>
        int respondentPageSize = 0;

        public OpenEndHelper(Torrira.Reporting.GenericReportRequest.xml.Report _config, string _language, int _projectIndex, bool _includeTitleAndDesc, int _timeZoneId)
            : base(_config, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId) { }

        /// <summary>
        /// Returns the number of matching open-ended response rows, not distinct respondents, read
        /// from the first cell of the first row. Returns 0 when the query gives no rows.
        /// </summary>
        public int RecordCount()
        {
            // With a zero grouping type and a non-blank index value, the case filter equation is
            // narrowed to that value before the query is built. The change is written into config
            // and stays there, so a second call wraps and appends the clause again.
            if ((int)(config.Layout.groupByType) == 0 && config.OpenEnds.indexValue.Trim().Length > 0)
            {
                if (String.IsNullOrEmpty(config.CaseFilter.equationFilter))
                {
                    config.CaseFilter.equationFilter = "$Q==" + config.OpenEnds.indexValue;
                }
                else
                {
                    // Example: an existing filter X with index value 5 becomes " ( X ) AND $Q==5
                    // ".
                    config.CaseFilter.equationFilter = String.Format(" ( {0} ) AND $Q=={1} ", config.CaseFilter.equationFilter, config.OpenEnds.indexValue);
                }
            }

            VxDbClient vxDbClient = DbConnection.CreateProjectDbClient(projectId);
            DataSet ds = vxDbClient.ExecuteQuery(this.GetRecordCountQuery());

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Unboxing cast: the count column must come back as a 32-bit integer, which is
                // what COUNT returns.
                return (int)ds.Tables[0].Rows[0][0];
            }
            return 0;
        }

        /// <summary>
        /// Counts distinct respondents with at least one matching open-ended response. It uses the
        /// same filter stage as RecordCount but does not add the index-value clause itself.
        /// </summary>
        public int GetRespondentCount()
        {
            VxDbClient vxDbClient = DbConnection.CreateProjectDbClient(projectId);
            DataSet ds = vxDbClient.ExecuteQuery(GetRespondentCountQuery());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return (int)ds.Tables[0].Rows[0][0];
            }
            return 0;
        }

        /// <summary>
        /// The page arguments are stored first because GetRespondentPageQuery reads them through
        /// LowerRange and UpperRange. In the opposite order the query would use the previous page.
        /// Returns column 0 of each row as a string.
        /// </summary>
        public List<string> GetRespondentPage(int _pageIndex, int _pageSize)
        {
            respondentPageIndex = _pageIndex;
            respondentPageSize = _pageSize;
            VxDbClient vxDbClient = DbConnection.CreateProjectDbClient(projectId);
            VxDataReader vxReader = vxDbClient.ExecuteReader(GetRespondentPageQuery());
            List<string> result = new List<string>();
            while (vxReader.Read())
            {
                result.Add(vxReader.GetString(0));
            }
            return result;
        }

        /// <summary>
        /// Example: page 3 with size 20 gives (2 * 20) + 1 = 41.
        /// </summary>
        private int LowerRange
        {
            get { return ((respondentPageIndex - 1) * respondentPageSize) + 1; }
        }

        /// <summary>
        /// Continuing the example, 41 + 20 - 1 = 60, so the page covers rows 41 to 60 inclusive.
        /// </summary>
        private int UpperRange
        {
            get { return LowerRange + respondentPageSize - 1; }
        }

        /// <summary>
        /// Returns the SQL text for the distinct-respondent count. It fills #TargetResp1 and
        /// #TargetResp2 and then counts distinct respondents over their type 0 responses.
        /// </summary>
        private string GetRespondentCountQuery()
        {
            #region Filter query
            string filter = this.GetProjectFilter();

            ParsingResult equation = null;
            // A non-blank project filter XML always replaces the current definition. A blank one
            // keeps any definition already on the instance and builds the case filter only if
            // there is none.
            if (filter != null && filter.Trim().Length > 0)
            {
                this.filterDefinition = new FilterDefinition();
                this.filterDefinition.SetFilterDefinitionFromXML(filter);
            }
            if (this.filterDefinition == null)
            {
                this.filterDefinition = this.BuildCaseFilter();
            }
            // The cast requires the definition to be a RespondentFilterParameters; it is needed to
            // pass the report time zone before parsing.
            if (this.filterDefinition != null)
            {
                EquationParser parser = this.GetNewParser();
                ((RespondentFilterParameters)this.filterDefinition).UserTimeZone = this.timeZoneId;
                equation = parser.ParseEquation(this.filterDefinition.Equation);
            }

            string condQuery;
            if (this.filterDefinition != null && equation != null)
            {
                ((RespondentFilterParameters)this.filterDefinition).UserTimeZone = this.timeZoneId;
                condQuery = this.GetFilterGenerator().buildRespondentsQuery("", equation, (RespondentFilterParameters)this.filterDefinition, false);
            }
            else
            {
                // Without a definition or a parsed equation, every respondent is taken.
                condQuery = "SELECT ResRespondent FROM Respondent";
            }
            #endregion

            StringBuilder query = new StringBuilder();

            // #TargetResp1 holds the filtered respondent ids. #TargetResp2 holds the distinct
            // respondent and question pairs among them that the open-end where clause keeps.
            query.AppendLine("SELECT ResRespondent INTO #TargetResp1  FROM ( " + condQuery + " ) resp ");
            query.AppendLine("SELECT distinct ResRespondent, RpsQuestion  INTO #TargetResp2 ");
            query.AppendLine("FROM #TargetResp1 res inner join response rps on res.Resrespondent = rps.RpsRespondent ");
            // The 1=1 lets BuildWhereClause return either nothing or a clause that starts with "
            // and ".
            query.AppendLine("WHERE  1=1 " + this.BuildWhereClause());


            query.AppendLine("SELECT count(distinct Rpsrespondent) as resCount FROM ");
            query.AppendLine("( ");
            query.AppendLine("   SELECT Rpsrespondent ");
            query.AppendLine("   FROM #TargetResp2 res inner join response rps on res.Resrespondent = rps.RpsRespondent AND res.RpsQuestion = rps.RpsQuestion ");
            // Joining back on both respondent and question brings in all response rows of each
            // kept pair; only RpsType 0 rows are used.
            query.AppendLine("   WHERE RpsType = 0  ");
            // Unless answers with no open-end text are wanted, LIKE '%_' keeps only rows whose
            // rpsOpened has at least one character. Empty and NULL values fail it.
            if (!config.Layout.DisplayAnswersWithNoOpenEnd)
            {
                query.Append("   AND rpsOpened like '%_' ");
            }
            query.AppendLine(") tbl ");

            return query.ToString();
        }
        /// <summary>
        /// Builds the same temp tables, numbers the matching response rows, and returns the
        /// distinct respondents of the rows whose number falls in the page range. Pages therefore
        /// cover response rows rather than respondents: 20 rows from one respondent yield a single
        /// id.
        /// </summary>
        private string GetRespondentPageQuery()
        {
            #region Filter query
            string filter = this.GetProjectFilter();

            ParsingResult equation = null;
            if (filter != null && filter.Trim().Length > 0)
            {
                this.filterDefinition = new FilterDefinition();
                this.filterDefinition.SetFilterDefinitionFromXML(filter);
            }
            if (this.filterDefinition == null)
            {
                this.filterDefinition = this.BuildCaseFilter();
            }
            if (this.filterDefinition != null)
            {
                EquationParser parser = this.GetNewParser();
                ((RespondentFilterParameters)this.filterDefinition).UserTimeZone = this.timeZoneId;
                equation = parser.ParseEquation(this.filterDefinition.Equation);
            }

            string condQuery;
            if (this.filterDefinition != null && equation != null)
            {
                ((RespondentFilterParameters)this.filterDefinition).UserTimeZone = this.timeZoneId;
                condQuery = this.GetFilterGenerator().buildRespondentsQuery("", equation, (RespondentFilterParameters)this.filterDefinition, false);
            }
            else
            {
                condQuery = "SELECT ResRespondent FROM Respondent";
            }
            #endregion

            // build grouping clause
            string groupField = "Rpsrespondent";
            // Rows are numbered by question when grouping by question and by respondent otherwise.
            // This ordering decides which respondents land on which page.
            if (config.Layout.groupByType == groupBy.Question)
            {
                groupField = "rpsQuestion";
            }

            StringBuilder query = new StringBuilder();

            query.AppendLine("SELECT ResRespondent INTO #TargetResp1  FROM ( " + condQuery + " ) resp ");
            query.AppendLine("SELECT distinct ResRespondent, RpsQuestion  INTO #TargetResp2 ");
            query.AppendLine("FROM #TargetResp1 res inner join response rps on res.Resrespondent = rps.RpsRespondent ");
            query.AppendLine("WHERE  1=1 " + this.BuildWhereClause());

            query.AppendLine("SELECT distinct Rpsrespondent FROM ");
            query.AppendLine("( ");
            query.AppendLine("   SELECT ROW_NUMBER() OVER (ORDER BY " + groupField + " ) AS RowId, ");
            query.AppendLine("   Rpsrespondent, rps.rpsQuestion, rpsMatrix, rpsMention, rpsContent, rpsOpened  ");
            query.AppendLine("   FROM #TargetResp2 res inner join response rps on res.Resrespondent = rps.RpsRespondent AND res.RpsQuestion = rps.RpsQuestion ");
            query.AppendLine("   WHERE RpsType = 0  ");                    
            if (!config.Layout.DisplayAnswersWithNoOpenEnd)
            {
                query.Append("   AND rpsOpened like '%_' ");
            }
            query.AppendLine(") tbl ");

            // Example: page 2 with size 10 gives "WHERE RowId between 11 AND 20".
            query.AppendLine("WHERE RowId between " + this.LowerRange.ToString() + " AND " + this.UpperRange.ToString());

            return query.ToString();
        }
        /// <summary>
        /// Uses the same filter stage and joins as the respondent count, but counts every matching
        /// response row, so the result is never smaller than the distinct-respondent count.
        /// </summary>
        private string GetRecordCountQuery()
        {
            #region Filter query
            string filter = this.GetProjectFilter();

            ParsingResult equation = null;
            if (filter != null && filter.Trim().Length > 0)
            {
                this.filterDefinition = new FilterDefinition();
                this.filterDefinition.SetFilterDefinitionFromXML(filter);
            }
            if (this.filterDefinition == null)
            {
                this.filterDefinition = this.BuildCaseFilter();
            }
            if (this.filterDefinition != null)
            {
                EquationParser parser = this.GetNewParser();
                ((RespondentFilterParameters)this.filterDefinition).UserTimeZone = this.timeZoneId;
                equation = parser.ParseEquation(this.filterDefinition.Equation);
            }

            string condQuery;
            if (this.filterDefinition != null && equation != null)
            {
                ((RespondentFilterParameters)this.filterDefinition).UserTimeZone = this.timeZoneId;
                condQuery = this.GetFilterGenerator().buildRespondentsQuery("", equation, (RespondentFilterParameters)this.filterDefinition, false);
            }
            else
            {
                condQuery = "SELECT ResRespondent FROM Respondent";
            }
            #endregion

            StringBuilder query = new StringBuilder();

            query.AppendLine("SELECT ResRespondent INTO #TargetResp1  FROM ( " + condQuery + " ) resp ");
            query.AppendLine("SELECT distinct ResRespondent, RpsQuestion  INTO #TargetResp2 ");
            query.AppendLine("FROM #TargetResp1 res inner join response rps on res.Resrespondent = rps.RpsRespondent ");
            query.AppendLine("WHERE  1=1 " + this.BuildWhereClause());


            query.AppendLine("SELECT count(Rpsrespondent) as resCount FROM ");
            query.AppendLine("( ");
            query.AppendLine("   SELECT Rpsrespondent ");
            query.AppendLine("   FROM #TargetResp2 res inner join response rps on res.Resrespondent = rps.RpsRespondent AND res.RpsQuestion = rps.RpsQuestion ");
            query.AppendLine("   WHERE RpsType = 0  ");
            if (!config.Layout.DisplayAnswersWithNoOpenEnd)
            {
                query.Append("   AND rpsOpened like '%_' ");
            }
            query.AppendLine(") tbl ");

            return query.ToString();
        }

        /// <summary>
        /// Example: questions Q1 and Q2 with no recode restriction give " and ( ( rpsQuestion =
        /// 'Q1'  ) OR ( rpsQuestion = 'Q2'  ) ) ". An empty question list gives an empty string.
        /// </summary>
        private string BuildWhereClause()
        {
            List<string> openQuestions = this.GetOpenEndedQuestion();

            string whereClause = "";
            foreach (string openQ in openQuestions)
            {
                whereClause += "( rpsQuestion = '" + EscapeSqlString(openQ) + "' " + this.BuildOpenChoice(openQ) + " ) OR ";
            }
            if (whereClause.EndsWith(" OR "))
            {
                // Drops the trailing " OR " of four characters left by the loop.
                whereClause = whereClause.Substring(0, whereClause.Length - 4);
            }
            if (whereClause.Length > 0)
            {
                whereClause = " and ( " + whereClause + " ) ";
            }

            // When grouping by question with a non-blank index value, the clause built from the
            // list is discarded and only that one question is kept.
            if (config.Layout.groupByType == groupBy.Question && config.OpenEnds.indexValue.Trim().Length > 0)
            {
                whereClause = " and ( rpsQuestion = '" + EscapeSqlString(config.OpenEnds.indexValue) + "' " + this.BuildOpenChoice(config.OpenEnds.indexValue) + " ) ";
            }
            return whereClause;
        }

        /// <summary>
        /// Returns an empty string unless ExcludeRecodedCases is set. Otherwise it restricts rows
        /// to a content equal to one of the question's open-choice codes. Example: codes A and B
        /// give " AND (  RpsContent = 'A' OR  RpsContent = 'B' ) ". A question with no codes also
        /// gives an empty string.
        /// </summary>
        private string BuildOpenChoice(string _question)
        {
            if (!config.Layout.ExcludeRecodedCases)
            {
                return "";
            }
            string result = "";
            DataTable dt = this.GetQuestion(_question).OpenChoicesCodes;
            int counter = 0;
            foreach (DataRow dr in dt.Rows)
            {
                if (counter == 0)
                {
                    result += " AND ( ";
                }
                else
                {
                    result += " OR ";
                }
                result += " RpsContent = '" + EscapeSqlString((string)dr["Code"]) + "'";
                counter++;
            }
            if (result.Length > 0)
            {
                result += " ) ";
            }
            return result;
        }

        /// <summary>
        /// Returns the codes of the open-ended questions the report covers.
        /// </summary>
        private List<string> GetOpenEndedQuestion()
        {
            List<string> openQuestions = new List<string>();

            // Questions listed in the request take priority. Only an empty list falls back to
            // every open-end question of the project's questionnaire, read from its Alias column.
            if (config.OpenEnds.OpenQuestionCollection.Count > 0)
            {
                foreach (OpenQuestion openQuestion in config.OpenEnds.OpenQuestionCollection)
                {
                    openQuestions.Add(openQuestion.code);
                }
            }
            else
            {
                int questionnaireId = Manager.GetQuestionnaireId(projectId);
                DataTable dt = Manager.Questionnaires.GetObject(questionnaireId).OpenEndQuestions;
                foreach (DataRow dr in dt.Rows)
                {
                    openQuestions.Add((string)dr["Alias"]);
                }
            }

            return openQuestions;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal. Null becomes an
        /// empty string.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return value.Replace("'", "''");
        }
    }

    /// <summary>
    /// Holds one response row. keyFieldIndex decides whether the respondent or the question is the
    /// key.
    /// </summary>
    class Record
    {
        string respondent;
        string question;
        long matrixIndex;
        int mentionIndex;
        string mention;
        string openend;
        /// <summary>
        /// 1 makes the respondent the key; any other value makes the question the key.
        /// </summary>
        int keyFieldIndex = 1;

        public Record(int _keyFieldIndex)
        {
            keyFieldIndex = _keyFieldIndex;
        }

        /// <summary>
        /// Returns the respondent for index 1 and the question otherwise.
        /// </summary>
        public string KeyField
        {
            get
            {
                switch (keyFieldIndex)
                {
                    case (1):
                        return respondent;
                    default:
                        return question;
                }
            }
        }

        /// <summary>
        /// Returns whichever of respondent and question is not the key field.
        /// </summary>
        public string SecondValue
        {
            get
            {
                switch (keyFieldIndex)
                {
                    case (1):
                        return question;
                    default:
                        return respondent;
                }
            }
        }

        /// <summary>
        /// This constructor leaves keyFieldIndex at 1, so its records key on the respondent. The
        /// int matrix index is widened into the long field.
        /// </summary>
        public Record(string _respondent, string _question, int _matrixIndex, int _mentionIndex, string _mention, string _openend)
        {
            respondent = _respondent;
            question = _question;
            matrixIndex = _matrixIndex;
            mentionIndex = _mentionIndex;
            mention = _mention;
            openend = _openend;
        }

        public string Respondent
        {
            get
            {
                return respondent;
            }
            set
            {
                respondent = value;
            }
        }

        public string Question
        {
            get
            {
                return question;
            }
            set
            {
                question = value;
            }
        }

        public long MatrixIndex
        {
            get
            {
                return matrixIndex;
            }
            set
            {
                matrixIndex = value;
            }
        }

        public int MentionIndex
        {
            get
            {
                return mentionIndex;
            }
            set
            {
                mentionIndex = value;
            }
        }

        public string Mention
        {
            get
            {
                return mention;
            }
            set
            {
                mention = value;
            }
        }

        public string Openend
        {
            get
            {
                return openend;
            }
            set
            {
                openend = value;
            }
        }
    }
}
