/*
 * Turns a parsed filter expression and optional respondent-level parameters into SQL Server query
 * text over a project's respondent and response tables, and wraps that text in count, highest-id
 * and stratum-insert scripts. Every public builder goes through one of two private cores,
 * buildRespondentsOrIdQuery or its CAPI twin. Each core builds a dynamic where clause from the
 * parse tree, a static where clause from the parameters, per-mention response joins and column
 * lists, then fills one of the body templates. The shared FilterSectionsGenerator gets the parse
 * result's alias lists on each build and raises resolution requests, which this class forwards
 * through its own events. When a parameters object is given, the built text is also stored back on
 * it.
 */
using System.Collections;

namespace Torrira.Parser
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;

    using Torrira.Common;
    using Torrira.Common.Collections;
    using Torrira.Common.DateAndTime;

    using Tools = Torrira.Common.Sql.Tools;

    /// <summary>
    /// The respondent filter generator.
    /// </summary>
    [Guid("9205F21F-4046-4d5c-A549-6A8A94A77C0B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComSourceInterfaces("Torrira.Parser.IRespondentFilterGeneratorEvents")]
    public class RespondentFilterGenerator
    {
        /// <summary>
        /// The _options.
        /// </summary>
        private readonly RespondentFilterGeneratorOptions _options;

        /// <summary>
        /// Max Number of Results to bring back from the query.
        /// A value of 0 will give you all results, other values will limit the results to that value
        /// </summary>
        private int maxResults;

        /// <summary>
        /// The filter body without equation.
        /// </summary>
        private const string FILTER_BODY_WITHOUT_EQUATION = "select {1}\r\nfrom respondent{0} resps  WITH(NOLOCK) {5} {2}{3}{4}\r\n";

        /// <summary>
        /// The filter body without equation top.
        /// </summary>
        private const string FILTER_BODY_WITHOUT_EQUATION_TOP = "select top ({5}) {1}\r\nfrom respondent{0} resps  WITH(NOLOCK) {6} {2}{3}{4}\r\n";

        /// <summary>
        /// Fitler Body with Equation
        /// </summary>
        private const string FILTER_BODY_WITH_EQUATION = "select distinct {1} from\r\n(\r\nselect {2} from respondent{0} resps  WITH(NOLOCK) {8} {3}{4}{5}\r\n) a{6}{7}\r\n";

        /// <summary>
        /// The filter body with equation top.
        /// </summary>
        private const string FILTER_BODY_WITH_EQUATION_TOP = "select distinct top ({8}) {1} from\r\n(\r\nselect {2} from respondent{0} resps  WITH(NOLOCK) {9} {3}{4}{5}\r\n) a{6}{7}\r\n";

        /// <summary>
        /// The filter sort.
        /// </summary>
        private const string FILTER_SORT = "\r\norder by resseed";

        /// <summary>
        /// The filter fields.
        /// </summary>
        private const string FILTER_FIELDS = "case when t{0}.rpscontent is null then '' else t{0}.rpscontent end as {1}";

        /// <summary>
        /// The filter float fields.
        /// </summary>
        private const string FILTER_FLOAT_FIELDS = "case when t{1}.rpscontent = '' then null when t{1}.rpscontent is null then null else dbo.ConvertToFloat{0}(t{1}.rpscontent) end as {2}";

        /// <summary>
        /// The filter join mention.
        /// </summary>
        private const string FILTER_JOIN_MENTION = "\r\nleft outer join response{0} t{1}  WITH(NOLOCK) \r\non t{1}.rpsquestion='{2}' and t{1}.rpsrespondent=resrespondent and t{1}.rpstype=0 and t{1}.rpsmention={3}";

        /// <summary>
        /// The filter join.
        /// </summary>
        private const string FILTER_JOIN = "\r\nleft outer join response{0} t{1}  WITH(NOLOCK) \r\non t{1}.rpsquestion='{2}' and t{1}.rpsrespondent=resrespondent and t{1}.rpstype=0";

        /// <summary>
        /// The filter join open end.
        /// </summary>
        private const string FILTER_JOIN_OPEN_END = "\r\ninner join response{0} openEnd  WITH(NOLOCK) \r\n on  openEnd.rpsquestion='{1}' and openEnd.rpsrespondent=resrespondent and openEnd.rpsOpened LIKE '_%'";

        /// <summary>
        /// Inner join that keeps only respondents listed in the session temp table
        /// #PrecompiledRespondent. That table must already exist with a PcResRespondent column when
        /// the query runs. Only BuildPrecompiledRespondentIdsQuery passes this text in as the extra
        /// join.
        /// </summary>
        private const string FILTER_JOIN_PRECOMPILED = "\r\ninner join #PrecompiledRespondent \r\n on resps.ResRespondent = #PrecompiledRespondent.PcResRespondent";

        /// <summary>
        /// The resolve range values event.
        /// </summary>
        public event ResolveRangeValuesDelegate OnResolveRangeValues;

        /// <summary>
        /// The question choices resolved.
        /// </summary>
        public event ResolveQuestionChoicesDelegate OnResolveQuestionChoices;

        /// <summary>
        /// Uses the default options and a result limit of 0, so queries carry no TOP clause.
        /// </summary>
        public RespondentFilterGenerator() : this(RespondentFilterGeneratorOptions.Default)
        {

        }

        /// <summary>
        /// Same as the full constructor with a limit of 0, so every non-CAPI query returns all
        /// matching rows.
        /// </summary>
        public RespondentFilterGenerator(RespondentFilterGeneratorOptions options) : this(options,0)
        {

        }

        /// <summary>
        /// The sections generator.
        /// </summary>
        private FilterSectionsGenerator sectionsGenerator = new FilterSectionsGenerator();

        /// <summary>
        /// Stores the options and the row limit. Any limit above zero makes the non-CAPI builders
        /// use the TOP templates; zero or a negative value leaves results unbounded.
        /// </summary>
        public RespondentFilterGenerator(RespondentFilterGeneratorOptions options, int _maxResults)
        {
            this._options = options;
            this.maxResults = _maxResults;
            // The sections generator comes from a field initializer, so it exists before this body
            // runs. Hooking its two events here means every resolution it needs while generating a
            // where clause is raised again through OnResolveRangeValues and
            // OnResolveQuestionChoices on this instance.
            this.sectionsGenerator.OnResolveRangeValues += this.ResolveRangeValues;
            this.sectionsGenerator.OnResolveQuestionChoices += this.ResolveQuestionChoices;
        }

        /// <summary>
        /// Gets or sets a value indicating whether enable a4 s.
        /// </summary>
        public bool EnableA4S { get; set; }
        /// <summary>
        /// The resolve range values.
        /// </summary>
        /// <param name="_questionAlias">
        /// The question alias.
        /// </param>
        /// <param name="_range">
        /// The range.
        /// </param>
        /// <param name="_resultList">
        /// The result list.
        /// </param>
        protected void ResolveRangeValues(string _questionAlias, string _range, ISortedListEx _resultList)
        {
            // Passes the request on unchanged and returns nothing, so a handler must fill
            // _resultList in place. The event is invoked directly, so a handler has to be attached
            // before building a filter that asks for range values.
            this.OnResolveRangeValues(_questionAlias, _range, _resultList);
        }

        /// <summary>
        /// The resolve question choices.
        /// </summary>
        /// <param name="_questionAlias">
        /// The question alias.
        /// </param>
        /// <param name="_codelist">
        /// The codelist.
        /// </param>
        protected void ResolveQuestionChoices(string _questionAlias, ArrayList _codelist)
        {
            // Passes the request on unchanged, so a handler must fill _codelist in place. As with
            // range values, a handler has to be attached before a build that needs question
            // choices.
            this.OnResolveQuestionChoices(_questionAlias, _codelist);
        }

        /// <summary>
        /// Escapes a value that is written inside a quoted SQL literal.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The escaped value.
        /// </returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal; for
            // example it's becomes it''s. Null stays null, and string.Format then writes it as an
            // empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The build respondents query.
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing result.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="sortByResSeed">
        /// The sort by res seed.
        /// </param>
        /// <returns>
        /// The build respondents query.
        /// </returns>
        public string buildRespondentsQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool sortByResSeed)
        {
            // Full respondent rows: idOnly is false, there is no importation wave restriction, and
            // the container id is 0. That id is what the active-session exclusion compares
            // projectId against.
            return this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, parameters, false, sortByResSeed);
        }

        /// <summary>
        /// The build respondent ids query.
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing result.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="sortByResSeed">
        /// The sort by res seed.
        /// </param>
        /// <returns>
        /// The build respondent ids query.
        /// </returns>
        public string buildRespondentIdsQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool sortByResSeed)
        {
            // Same path as buildRespondentsQuery with idOnly true, so only respondent ids (and
            // ResSeed when sorting on the two-level path) are selected.
            return this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, parameters, true, sortByResSeed);
        }

        /// <summary>
        /// The build respondent count query.
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing result.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <returns>
        /// The build respondent count query.
        /// </returns>
        public string buildRespondentCountQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters)
        {
            // Wraps the id-only query as a derived table and counts its rows. Sorting is forced
            // off because SQL Server rejects ORDER BY inside a derived table that has no TOP, and
            // row order does not change a count.
            return string.Format("SELECT COUNT(*) FROM (\r\n{0}) Respondent", this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, parameters, true, false));
        }

        /// <summary>
        /// Returns a query that selects the highest respondent id from the current precomputed respondent collection.
        /// </summary>
        /// <param name="parsingResult"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string buildRespondentHighestQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters)
        {
            // Takes the largest ResRespondent from the id-only query. ISNULL turns the NULL of an
            // empty result into 0, and the cast returns it as bigint; for example, when no
            // respondent matches the query returns 0.
            return string.Format("SELECT cast(isnull(max(ResRespondent),0)as bigint) FROM (\r\n{0}) Respondent", this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, parameters, true, false));
        }


        /// <summary>
        /// Inserts every respondent id that matches the filter into Stratum{project}, with the
        /// given quota id and stratum number. Parameters are passed as null, so only the parsed
        /// expression restricts rows and none of the respondent-level filters apply.
        /// </summary>
        public string buildStrataQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, int stratum, int _quotaId, string incrementQuestion)
        {
            // A blank or whitespace-only increment question selects the template without an
            // IncrementValue column.
            if (string.IsNullOrWhiteSpace(incrementQuestion))
            {
                // Values go in as quota id, stratum, respondent. Nothing is deleted first, so rows
                // already stored for this stratum remain.
                return string.Format("\r\nINSERT INTO Stratum{0} (StrQuotaId,StrStratum,StrRespondent) SELECT {1},{2},ResRespondent FROM (\r\n{3}) Respondent", ProjectNameWithUnderscore, _quotaId, stratum, this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, null, true, false));
            }
            // Left-joins each respondent's matrix 1, mention 1, type 0 answer to the increment
            // question from Response. Text that ISNUMERIC accepts has its commas replaced with
            // dots, then goes through float and is truncated to int, so 3,7 becomes 3. A missing
            // or non-numeric answer gives 0.
            return string.Format("\r\nINSERT INTO Stratum{0} (StrQuotaId,StrStratum,StrRespondent,IncrementValue) SELECT {1},{2},ResRespondent,CASE WHEN ISNUMERIC(IncResponse.RpsContent)=1 THEN CONVERT(int, CONVERT(float, REPLACE(IncResponse.RpsContent,',','.'))) ELSE 0 END FROM (\r\n{3}) Respondent LEFT JOIN Response IncResponse WITH(NOLOCK) ON Respondent.ResRespondent=IncResponse.RpsRespondent AND IncResponse.RpsQuestion='{4}' AND IncResponse.RpsMatrix=1 AND IncResponse.RpsMention=1 AND IncResponse.RpsType=0", ProjectNameWithUnderscore, _quotaId, stratum, this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, null, true, false), EscapeSqlLiteral(incrementQuestion));
        }

        /// <summary>
        /// Builds a full stratum-refresh script from parts the strategy supplies: its delete
        /// statement, a temp table filled from its respondent query and increment value, its join
        /// and where text, then a MERGE into Stratum{project} and a drop of the temp table. A
        /// non-blank increment question wraps the strategy in
        /// IncrementQuestionDecoratorStrataQueryBuilderStrategy, and every later call goes to that
        /// wrapper.
        /// </summary>
        public string BuildStrataWithInsertFromTempQuery(IStrataQueryBuilderStrategy strategy, string projectNameWithUnderscore, int stratum, int quotaId, string incrementQuestion)
        {
            if (!string.IsNullOrWhiteSpace(incrementQuestion))
            {
                strategy = new IncrementQuestionDecoratorStrataQueryBuilderStrategy(strategy);
            }
            // The respondent query is fetched once and placed inside the derived table named Resp.
            var respondentQuery = strategy.BuildRespondentsQuery();

            var sb = new System.Text.StringBuilder();
            sb.AppendLine();
            sb.AppendLine(strategy.BuildDeleteStratum());

            // The temp table's name ends with the quota id, which is {1} in the final Format. Its
            // primary key on ResRespondent makes the insert fail if the respondent query returns
            // the same id twice. Each id must also fit in varchar(10).
            sb.AppendLine("CREATE TABLE #TempStratum{1} (ResRespondent varchar(10), IncrementValue int PRIMARY KEY(ResRespondent))");
            sb.AppendLine();
            sb.AppendLine("INSERT INTO #TempStratum{1}");

            // The increment expression comes from the strategy and is aliased as IncrementValue,
            // which fills the temp table's second column.
            sb.Append("SELECT ResRespondent, ");
            sb.Append(strategy.BuildIncrementValue());
            sb.AppendLine(" as IncrementValue");

            sb.AppendLine("FROM (");
            sb.AppendLine(respondentQuery);
            sb.AppendLine(") Resp");

            // The strategy's join and where text follow the derived table, so both can refer to
            // the Resp alias.
            sb.AppendLine(strategy.BuildTempStratumJoin());
            sb.AppendLine(strategy.BuildTempStratumWhere());

            sb.AppendLine();
            // The MERGE matches on respondent and quota id only, not on stratum. A respondent
            // already stored for this quota in any stratum is therefore not inserted again, and
            // matched rows are left as they are. HOLDLOCK holds the key range between the match
            // check and the insert inside the transaction.
            sb.AppendLine("BEGIN TRANSACTION");
            sb.AppendLine("    MERGE INTO Stratum{0} WITH (HOLDLOCK) AS target");
            sb.AppendLine("    USING #TempStratum{1} AS source");
            sb.AppendLine("    ON target.StrRespondent = source.ResRespondent");
            sb.AppendLine("       AND target.StrQuotaId = {1}");
            sb.AppendLine("    WHEN NOT MATCHED THEN");
            // New rows take the quota id and stratum from the format arguments, and the respondent
            // and increment value from the temp table.
            sb.AppendLine("        INSERT (StrQuotaId, StrStratum, StrRespondent, IncrementValue)");
            sb.AppendLine("        VALUES ({1}, {2}, source.ResRespondent, source.IncrementValue);");
            sb.AppendLine("COMMIT TRANSACTION");

            // Dropping the temp table at the end lets the same session run a script for the same
            // quota id again.
            sb.AppendLine("DROP TABLE #TempStratum{1}");
            // string.Format runs over the whole assembled script, strategy text included. {0} is
            // the project suffix, {1} the quota id, {2} the stratum and {3} the raw increment
            // question. Any literal brace in strategy-supplied SQL must be doubled, or Format will
            // read it as a placeholder.
            return string.Format(sb.ToString(), projectNameWithUnderscore, quotaId, stratum, incrementQuestion);
        }



        public string BuildStrataWithInsertFromTempQuery(string _projectNameWithUnderscore, ParsingResult _parsingResult, int _stratum, int _quotaId, string _incrementQuestion)
        {
            // Whole-filter case: StrataQueryBuilderStrategy receives this generator, the project
            // suffix and the parse result, and the shared script builder does the rest.
            return BuildStrataWithInsertFromTempQuery(new StrataQueryBuilderStrategy(this, _projectNameWithUnderscore, _parsingResult), _projectNameWithUnderscore, _stratum, _quotaId, _incrementQuestion);
        }

        public string buildStrataQuery_SQL2008(ParsingResult _parsingResult, int _stratum, int _quotaId, string _incrementQuestion)
        {
            if (string.IsNullOrWhiteSpace(_incrementQuestion))
            {
                // The template uses only the respondent query ({2}). The stratum and quota id are
                // left for the caller to apply when it copies from the table variable.
                return string.Format("\r\nINSERT INTO @TempStratum (StrRespondent)  SELECT ResRespondent FROM (\r\n{2}) Respondent", _quotaId, _stratum, this.buildRespondentsOrIdQuery("", _parsingResult, null, true, false));
            }
            // Adds IncrementValue with the same comma-to-dot, float-to-int conversion as
            // buildStrataQuery; a non-numeric or missing answer gives 0.
            return string.Format("\r\nINSERT INTO @TempStratum (StrRespondent,IncrementValue)  SELECT ResRespondent,CASE WHEN ISNUMERIC(IncResponse.RpsContent)=1 THEN CONVERT(int, CONVERT(float, REPLACE(IncResponse.RpsContent,',','.'))) ELSE 0 END FROM (\r\n{2}) Respondent LEFT JOIN Response IncResponse WITH(NOLOCK) ON Respondent.ResRespondent=IncResponse.RpsRespondent AND IncResponse.RpsQuestion='{3}' AND IncResponse.RpsMatrix=1 AND IncResponse.RpsMention=1 AND IncResponse.RpsType=0", _quotaId, _stratum, this.buildRespondentsOrIdQuery("", _parsingResult, null, true, false), EscapeSqlLiteral(_incrementQuestion));
        }

        /// <summary>
        /// Refreshes one respondent in one stratum. It deletes that respondent's row for the
        /// stratum, then reinserts the respondent only if it still matches the filter, so a
        /// respondent that no longer matches is left out. The delete filters on stratum and
        /// respondent, not on quota id.
        /// </summary>
        public string buildStrataQuerySingleRespondent(string ProjectNameWithUnderscore, ParsingResult parsingResult, int stratum, string respondentId, int _quotaId, string incrementQuestion)
        {
            if (string.IsNullOrWhiteSpace(incrementQuestion))
            {
                // SET NOCOUNT ON suppresses row-count messages from both statements. The outer
                // WHERE picks the one escaped id out of the full id query. Placeholders: {0}
                // suffix, {1} stratum, {2} query, {3} respondent, {4} quota.
                return string.Format("SET NOCOUNT ON DELETE FROM Stratum{0} WHERE StrStratum={1} AND StrRespondent='{3}' \r\n\r\nINSERT INTO Stratum{0} (StrQuotaId,StrStratum,StrRespondent) SELECT {4},{1},ResRespondent FROM (\r\n{2}) Respondent WHERE ResRespondent='{3}'", ProjectNameWithUnderscore, stratum, this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, null, true, false), EscapeSqlLiteral(respondentId), _quotaId);
            }
            // Same as above plus the increment join ({5}), with the id check on
            // Respondent.ResRespondent so it is not ambiguous with the joined Response columns.
            return string.Format("SET NOCOUNT ON DELETE FROM Stratum{0} WHERE StrStratum={1} AND StrRespondent='{3}' \r\n\r\nINSERT INTO Stratum{0} (StrQuotaId,StrStratum,StrRespondent,IncrementValue) SELECT {4},{1},ResRespondent,CASE WHEN ISNUMERIC(IncResponse.RpsContent)=1 THEN CONVERT(int, CONVERT(float, REPLACE(IncResponse.RpsContent,',','.'))) ELSE 0 END FROM (\r\n{2}) Respondent LEFT JOIN Response IncResponse WITH(NOLOCK) ON Respondent.ResRespondent=IncResponse.RpsRespondent AND IncResponse.RpsQuestion='{5}' AND IncResponse.RpsMatrix=1 AND IncResponse.RpsMention=1 AND IncResponse.RpsType=0 WHERE Respondent.ResRespondent='{3}'", ProjectNameWithUnderscore, stratum, this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, null, true, false), EscapeSqlLiteral(respondentId), _quotaId, EscapeSqlLiteral(incrementQuestion));
        }

        public string buildStrataQuerySingleRespondentWithInsertFromTempQuery(string _projectNameWithUnderscore, ParsingResult _parsingResult, int _stratum, string _respondentId, int _quotaId, string _incrementQuestion)
        {
            // Single-respondent form of the temp-table MERGE script, built by
            // SingleRespondentStrataQueryBuilderStrategy with the respondent id.
            return BuildStrataWithInsertFromTempQuery(new SingleRespondentStrataQueryBuilderStrategy(this, _projectNameWithUnderscore, _parsingResult, _respondentId), _projectNameWithUnderscore, _stratum, _quotaId, _incrementQuestion);
        }

        public string BuildStrataQueryPrecompiledRespondentWithInsertFromTempQuery(string projectNameWithUnderscore, ParsingResult parsingResult, int stratum, int quotaId, string incrementQuestion)
        {
            // Temp-table MERGE script whose respondent query comes from
            // PrecompiledRespondentStrataQueryBuilderStrategy.
            return BuildStrataWithInsertFromTempQuery(new PrecompiledRespondentStrataQueryBuilderStrategy(this, projectNameWithUnderscore, parsingResult), projectNameWithUnderscore, stratum, quotaId, incrementQuestion);
        }

        /// <summary>
        /// Inserts one respondent into #TempStratum{project}. The caller must have created that
        /// table with StrQuotaId, StrStratum and StrRespondent columns, plus IncrementValue when an
        /// increment question is given.
        /// </summary>
        public string buildStrataQuerySingleRespondent_SQL2008(string ProjectNameWithUnderscore, ParsingResult parsingResult, int stratum, string respondentId, int _quotaId, string incrementQuestion)
        {
            if (string.IsNullOrWhiteSpace(incrementQuestion))
            {
                return string.Format("INSERT INTO #TempStratum{0} (StrQuotaId,StrStratum,StrRespondent) SELECT {4},{1},ResRespondent FROM (\r\n{2}) Respondent WHERE ResRespondent='{3}'", ProjectNameWithUnderscore, stratum, this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, null, true, false), EscapeSqlLiteral(respondentId), _quotaId);
            }
            // The increment value uses the same numeric conversion as the permanent-table
            // builders. Placeholders: {3} is the escaped respondent id, {5} the escaped question.
            return string.Format("INSERT INTO #TempStratum{0} (StrQuotaId,StrStratum,StrRespondent,IncrementValue) SELECT {4},{1},ResRespondent,CASE WHEN ISNUMERIC(IncResponse.RpsContent)=1 THEN CONVERT(int, CONVERT(float, REPLACE(IncResponse.RpsContent,',','.'))) ELSE 0 END FROM (\r\n{2}) Respondent LEFT JOIN Response IncResponse WITH(NOLOCK) ON Respondent.ResRespondent=IncResponse.RpsRespondent AND IncResponse.RpsQuestion='{5}' AND IncResponse.RpsMatrix=1 AND IncResponse.RpsMention=1 AND IncResponse.RpsType=0 WHERE Respondent.ResRespondent='{3}'", ProjectNameWithUnderscore, stratum, this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, null, true, false), EscapeSqlLiteral(respondentId), _quotaId, EscapeSqlLiteral(incrementQuestion));
        }

        public string buildStrataQuerySingleInterviewer(string ProjectNameWithUnderscore, ParsingResult parsingResult, int stratum, int _quotaId, bool _isCapi, string incrementQuestion)
        {
            string query, q0;
            if (string.IsNullOrWhiteSpace(incrementQuestion))
            {
                // Both templates wrap the respondent query as a derived table named Respondent and
                // filter it on ResIntervCall afterwards.
                query = "INSERT INTO Stratum{0} (StrQuotaId,StrStratum,StrRespondent) \r\nSELECT {3},{1},ResRespondent FROM \r\n" + " ( \r\n {2} ) " + "Respondent WHERE ResIntervCall=@userId";
            }
            else
            {
                // With an increment question, RpsContent is returned as it is when ISNUMERIC
                // accepts it, with no comma replacement or float conversion, and the Response join
                // carries no NOLOCK hint.
                query = "INSERT INTO Stratum{0} (StrQuotaId,StrStratum,StrRespondent,IncrementValue) \r\nSELECT {3},{1},ResRespondent,CASE WHEN ISNUMERIC(RpsContent)=1 THEN RpsContent ELSE 0 END FROM \r\n" + " ( \r\n {2} ) " + "Respondent LEFT JOIN Response IncResponse ON Respondent.ResRespondent=IncResponse.RpsRespondent AND IncResponse.RpsQuestion='{4}' AND IncResponse.RpsMatrix=1 AND IncResponse.RpsMention=1 AND IncResponse.RpsType=0 WHERE ResIntervCall=@userId";
            }
            // CAPI projects get their respondent query from buildRespondentsOrIdQueryCapi. Both
            // builders are called with null parameters, so only the parsed expression filters.
            if (!_isCapi)
            {
                q0 = this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, null, false, false);
            }
            else
            {
                q0 = buildRespondentsOrIdQueryCapi(ProjectNameWithUnderscore, parsingResult, null, false, false);
            }
            // Placeholders: {0} suffix, {1} stratum, {2} respondent query, {3} quota id, {4}
            // escaped increment question. The template without an increment does not refer to {4}.
            string q1 = string.Format(query, ProjectNameWithUnderscore, stratum, q0, _quotaId, EscapeSqlLiteral(incrementQuestion));
            return q1;
        }

        /// <summary>
        /// Builds query for strata addition for an importation
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">
        /// The project name with underscore.
        /// </param>
        /// <param name="parsingResult">The parsing Result.</param>
        /// <param name="stratum">The _stratum.</param>
        /// <param name="importationWaveNo">The importation wave number.</param>
        /// <param name="_quotaId">The _quota id.</param>
        /// <param name="incrementQuestion">The incrementQuestion.</param>
        /// <returns>
        /// The build query.
        /// </returns>
        public string buildStrataQueryForImportationWave(string ProjectNameWithUnderscore, ParsingResult parsingResult, int stratum, int importationWaveNo, int _quotaId, string incrementQuestion)
        {
            // Redoes a stratum after an import. It deletes this stratum's rows for every
            // respondent of the import wave, then inserts the wave's respondents that match.
            // Passing importationWaveNo to the builder adds resWaveImportNo to the dynamic where,
            // so only that wave is inserted. The delete subquery reads the unsuffixed Respondent
            // table.
            if (string.IsNullOrWhiteSpace(incrementQuestion))
            {
                return string.Format("SET NOCOUNT ON DELETE FROM Stratum{0} WHERE StrStratum={1} AND StrRespondent IN (SELECT ResRespondent FROM Respondent WHERE ResWaveImportNo={3})\r\n\r\nINSERT INTO Stratum{0} (StrQuotaId,StrStratum,StrRespondent) SELECT {4},{1},ResRespondent FROM (\r\n{2}) Respondent", ProjectNameWithUnderscore, stratum, this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, null, true, false, importationWaveNo), importationWaveNo, _quotaId);
            }
            // With an increment question, RpsContent is used unconverted when ISNUMERIC accepts
            // it, as in buildStrataQuerySingleInterviewer.
            return string.Format("SET NOCOUNT ON DELETE FROM Stratum{0} WHERE StrStratum={1} AND StrRespondent IN (SELECT ResRespondent FROM Respondent WHERE ResWaveImportNo={3})\r\n\r\nINSERT INTO Stratum{0} (StrQuotaId,StrStratum,StrRespondent,IncrementValue) SELECT {4},{1},ResRespondent,CASE WHEN ISNUMERIC(RpsContent)=1 THEN RpsContent ELSE 0 END FROM (\r\n{2}) Respondent LEFT JOIN Response IncResponse ON Respondent.ResRespondent=IncResponse.RpsRespondent AND IncResponse.RpsQuestion='{5}' AND IncResponse.RpsMatrix=1 AND IncResponse.RpsMention=1 AND IncResponse.RpsType=0", ProjectNameWithUnderscore, stratum, this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, null, true, false, importationWaveNo), importationWaveNo, _quotaId, EscapeSqlLiteral(incrementQuestion));
        }

        /// <summary>
        /// Builds a query to extract the respondents or the respondent ids from a filter expression.
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing Result of the filter expression.
        /// </param>
        /// <param name="parameters">
        /// The parameters of the filter.
        /// </param>
        /// <param name="idOnly">
        /// The id only.
        /// </param>
        /// <param name="sortByResSeed">
        /// Set to true if the output is to be sorted by respondent seed.
        /// </param>
        /// <returns>
        /// The build respondents or id query.
        /// </returns>
        private string buildRespondentsOrIdQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed)
        {
            // Importation wave 0 means no wave restriction is added.
            return this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, parameters, idOnly, sortByResSeed, 0);
        }

        /// <summary>
        /// The build respondents or id query.
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing result.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="idOnly">
        /// The id only.
        /// </param>
        /// <param name="sortByResSeed">
        /// The sort by res seed.
        /// </param>
        /// <param name="importationWaveNo">
        /// The importation wave no.
        /// </param>
        /// <returns>
        /// The build respondents or id query.
        /// </returns>
        private string buildRespondentsOrIdQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed, int importationWaveNo)
        {
            // Container id 0 and no extra join text.
            return this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, parameters, idOnly, sortByResSeed, importationWaveNo, 0, string.Empty);
        }

        /// <summary>
        /// The build respondents or id query.
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing result.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="idOnly">
        /// The id only.
        /// </param>
        /// <param name="sortByResSeed">
        /// The sort by res seed.
        /// </param>
        /// <param name="importationWaveNo">
        /// The importation wave no.
        /// </param>
        /// <param name="_projectContainerId">
        /// The _project container id.
        /// </param>
        /// <returns>
        /// The build respondents or id query.
        /// </returns>
        private string buildRespondentsOrIdQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, 
            RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed, int importationWaveNo,
            int _projectContainerId, string innerJoin)
        {
            // Builds the query in stages. q1 is the dynamic where from the parse tree and is
            // applied to the outer derived table. q2 is the static where from the parameters,
            // applied to the respondent table. q3 is the optional sort, q4 the response joins, q5
            // the outer select list and q6 the inner select list. With no dynamic where and no
            // QuestionList, a single-level select is returned early. Otherwise the two-level
            // DISTINCT template is used, so question columns exist before q1 filters on them.
            var query = string.Empty;
            
            // A null suffix or join becomes empty, so the templates read plain respondent and
            // response tables and add no stray text.
            if (ProjectNameWithUnderscore == null)
            {
                ProjectNameWithUnderscore = "";
            }
            if (innerJoin == null)
            {
                innerJoin = "";
            }

            // The generator's alias lists are replaced on every build. Builds on one instance
            // share this state and must not overlap.
            this.sectionsGenerator.AliasList = parsingResult.AliasList;
            this.sectionsGenerator.AliasMaskList = parsingResult.AliasMaskList;

            // dynamic query where
            var q1 = this.sectionsGenerator.GenerateWhereClause(parsingResult.ast);

            // Each occurrence of ResPhone in the dynamic clause is wrapped in CONVERT(BIGINT, ...)
            // so phone comparisons are numeric. The replacement is plain, case-sensitive text
            // substitution.
            q1 = q1.Replace("ResPhone", "CONVERT(BIGINT,ResPhone)");
            // Example: with q1 Q1_1='2' and wave 7, q1 becomes (Q1_1='2') and resWaveImportNo=7;
            // with an empty q1 it becomes resWaveImportNo=7. Either way q1 is no longer empty, so
            // a wave always leads to the two-level template.
            if (importationWaveNo > 0)
            {
                if (q1.Length > 0)
                {
                    q1 = string.Format("({0}) and", q1);
                }

                q1 = q1 + " resWaveImportNo=" + importationWaveNo.ToString();
            }

            // The where keyword is added only when there is a condition, so an empty filter leaves
            // no dangling where.
            if (q1 != string.Empty)
            {
                q1 = "\r\nwhere " + q1;
            }

            // static query where
            string q2 = string.Empty;

            // Every static condition depends on parameters. With null parameters, q2 and the extra
            // join stay as they were and no SQL text is stored anywhere.
            if (parameters != null)
            {
                // RespondentCase sets the base condition. A value not listed here leaves q2 empty
                // for the conditions that follow.
                switch (parameters.RespondentCase)
                {
                    case RespondentFilterParameters.CaseEnumeration.completed:
                        q2 = "ResCompleted=1";
                        break;
                    case RespondentFilterParameters.CaseEnumeration.notCompleted:
                        q2 = "ResCompleted=0 and ResCall=1";
                        break;
                    case RespondentFilterParameters.CaseEnumeration.used:
                        q2 = "ResCall=1";
                        break;
                    case RespondentFilterParameters.CaseEnumeration.unused:
                        q2 = "ResCall=0";
                        break;
                    case RespondentFilterParameters.CaseEnumeration.completed_and_unused:
                        q2 = "(ResCompleted=1 OR ResCall=0)";
                        break;
                    case RespondentFilterParameters.CaseEnumeration.notCompleted_and_unused:
                        q2 = "ResCompleted=0";
                        break;
                }

                // Missing records replace q2 instead of adding to it, so the RespondentCase
                // condition is dropped. Kept respondents have been called and have no pending
                // callback date. Their wave number is below the MAX WAVES installation value,
                // where 0 means no cap. Their result code belongs to a callback rule. Finally, no
                // rule with rulcallback 0 and deleted 0 has a rulcount equal to their Historic
                // count for that result.
                if (parameters.IsMissingRecords)
                {
                    var condition = new System.Text.StringBuilder();
                    condition.Append("ResCall=1 and ResCallBackDate<=0 and ");


                    condition.Append("(");
                    condition.Append("(((select insvalue from installation where inssection='RULES' and insident='MAX WAVES') = 0 or reswaveno < (select insvalue from installation where inssection='RULES' and insident='MAX WAVES'))");
                    condition.Append(" and rescoderesult in (select rulresult from rules where rulcallback=1)");
                    condition.Append("  and (select count(*) from rules ");
                    condition.Append("inner join respondent on rescoderesult = rulresult ");
                    condition.Append(" and rulcount = (select count(*) from Historic where HisRespondent = resrespondent and HisResult = rescoderesult)");
                    condition.Append(" and resrespondent = resps.resrespondent and rulcallback = 0 and deleted = 0) = 0");
                    condition.Append(")");
                    condition.Append(")");
                    q2 = condition.ToString();
                }
                else if (parameters.IsMissingRecordsPronto)
                {
                    q2 = Tools.ConcatSqlCondition(q2, " (ResCompPredictive=1 and DATEDIFF(minute, resps.modified, getutcdate()) > 5)");
                }
                else if (parameters.IsCallBack)
                {
                    q2 = Tools.ConcatSqlCondition(q2, "ResCallBackDate>0");
                }

                // A Location of server, matched in any case, also accepts null or empty Location;
                // any other value needs an exact match. Example: Server gives Location='Server' OR
                // Location is null OR Location = ''.
                if (parameters.Location != string.Empty)
                {
                    string temp;
                    if (parameters.Location.ToLower() == "server")
                    {
                        temp = " Location='" + EscapeSqlLiteral(parameters.Location) + "' OR Location is null OR Location = '' ";
                    }
                    else
                    {
                        temp = " Location='" + EscapeSqlLiteral(parameters.Location) + "' ";
                    }
                    q2 = Tools.ConcatSqlCondition(q2, temp);
                }

                // A nullable flag: null adds no condition, true gives IsAnonymized=1 and false
                // gives IsAnonymized=0.
                if (parameters.IsAnonymized != null)
                {
                    var IsAnonymizedCondiotion = string.Format("IsAnonymized={0}", parameters.IsAnonymized.Value ? "1" : "0");
                    q2 = Tools.ConcatSqlCondition(q2, IsAnonymizedCondiotion);
                }

                // lower() makes the capiclient exclusion case-insensitive.
                if (parameters.ExcludeCapiClient)
                {
                    q2 = Tools.ConcatSqlCondition(q2, " lower(Location)<>'capiclient' ");
                }


                // The subquery counts the respondent's Historic rows at its highest HisCallNumber
                // that used the requested mode. Comparing the count to 1 therefore keeps
                // respondents whose last call was made in that mode. The enum is written as its
                // integer.
                if (parameters.LastDialingMode != RespondentFilterParameters.HistoryDialingModeEnum.All)
                {
                    string LastDialingModeCondition = string.Format(" ( SELECT TOP 1 COUNT(*) FROM Historic WITH(nolock)" +
                        " WHERE HisRespondent = ResRespondent AND Historic.DialingMode = {0} " +
                        "AND HisCallNumber = ( SELECT MAX(HisCallNumber) FROM Historic WITH(nolock)" +
                        " WHERE HisRespondent = ResRespondent ) ) = 1 ", Convert.ToInt32(parameters.LastDialingMode));
                    q2 = Tools.ConcatSqlCondition(q2, LastDialingModeCondition);
                }

                // Compares the respondent's own DialingMode column with the enum's integer value.
                if (parameters.DialingMode != RespondentFilterParameters.DialingModeEnum.All)
                {
                    var DialngModeCondition = string.Format(" DialingMode = {0} ", Convert.ToInt32(parameters.DialingMode));
                    q2 = Tools.ConcatSqlCondition(q2, DialngModeCondition);
                }

                // Keeps only respondents with ResBlocked=0.
                if (parameters.IsNotInClosedStrata)
                {
                    q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, "ResBlocked=0");
                }

                // Excludes respondents with an active in-interview web session under
                // _projectContainerId; the public overloads without a container id pass 0. In both
                // missing scenarios the ResCompPredictive=0 part is left out, because the pronto
                // condition requires ResCompPredictive=1 and the two together would match no row.
                if (parameters.ExcludeRecordsInInterview)
                {
                    var conditionqueryString = "(";
                    conditionqueryString += "(not exists (select CurrentRecord FROM IntWeb_ActiveSessions where CurrentRecord=resrespondent and projectId=" + _projectContainerId.ToString() + " and InInterview=1))";
                    if (!parameters.IsMissingRecords && !parameters.IsMissingRecordsPronto) // not in missing pronto scenario
                    {
                        conditionqueryString += " and ResCompPredictive=0";
                    }

                    conditionqueryString += ")";
                    q2 = Tools.ConcatSqlCondition(q2, conditionqueryString);
                }
                // The enum's integer is compared with ResActive; the value all adds nothing.
                if (parameters.RespondentState != RespondentFilterParameters.RespondentStateEnum.all)
                {
                    var ResActiveCondition = String.Format("ResActive={0}", (int)parameters.RespondentState);
                    q2 = Tools.ConcatSqlCondition(q2, ResActiveCondition);
                }
                // Enabled and Disabled map to 1 and 0; any other value adds no condition.
                switch (parameters.CyclePhoneNumber)
                {
                    case RespondentFilterParameters.CyclePhoneNumberEnum.Enabled:
                        q2 = Tools.ConcatSqlCondition(q2, "CyclePhoneNumber = 1");
                        break;
                    case RespondentFilterParameters.CyclePhoneNumberEnum.Disabled:
                        q2 = Tools.ConcatSqlCondition(q2, "CyclePhoneNumber = 0");
                        break;
                }

                // Each date range goes through GetDateTimeRangeSqlCondition with the user's time
                // zone. Its flag chooses between separately treated date and time bounds and a
                // plain date range.
                var q2_1 = this.GetDateTimeRangeSqlCondition(
                    "ResLastCallDate",
                    parameters.LastCallDateTime,
                    parameters.IsLastCallDateTimeTreadtedSeperatly,
                    parameters.UserTimeZone);
                q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, q2_1);

                var q2_2 = this.GetDateTimeRangeSqlCondition(
                    "modified",
                    parameters.LastModificationDateTime,
                    parameters.IsLastModificationDateTimeTreatedSeperatly,
                    parameters.UserTimeZone);
                q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, q2_2);

                var q2_3 = this.GetDateTimeRangeSqlCondition(
                    "ResCompletedDate",
                    parameters.CompletedDateTime,
                    parameters.IsCompletedDateTimeTreatedSeperatly,
                    parameters.UserTimeZone);
                q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, q2_3);

                // The callback date range is skipped in both missing scenarios; the missing-record
                // condition already fixes ResCallBackDate<=0.
                if (!parameters.IsMissingRecords && !parameters.IsMissingRecordsPronto)
                {
                    var q2_4 = this.GetDateTimeRangeSqlCondition(
                            "ResCallBackDate",
                            parameters.CallBackDateTime,
                            parameters.IsCallbackDateTimeTreatedSeperatly,
                            parameters.UserTimeZone);

                    q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, q2_4);
                }

                // Interviewer filtering runs only when not every interviewer is selected. Its SQL
                // comes from the options' condition builder, which is the only place _options is
                // read.
                if (!parameters.InterviewerIds.All)
                {
                    q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, _options.InterviewerIdsSqlConditionBuilder.BuildSqlCondition(parameters.InterviewerIds), false, true);
                }

                // Result codes on ResCodeResult are always passed to ConcatSqlCondition; the
                // collection builds its own condition text.
                q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, parameters.ResultCodes.BuildSqlCondition("ResCodeResult",true), false, true);

                // LAST RESULT CODE
                if (parameters.LastCallResultCodes.Count() > 0)
                {
                    string LastRCConditon = String.Format(" ( SELECT TOP 1 COUNT(*) FROM Historic WITH(nolock)" +
                        " WHERE HisRespondent = ResRespondent AND Historic.HisResult in {0} " +
                        "AND HisCallNumber = ( SELECT MAX(HisCallNumber) \r\n" +
                        "                            FROM Historic WITH(nolock) WHERE HisRespondent = ResRespondent ) ) = 1 ", parameters.LastCallResultCodes.BuildSqlInClause(true));
                    q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, LastRCConditon);
                }

                // Language condition on ResLanguage, built by the Languages collection.
                q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, parameters.Languages.BuildSqlCondition("ResLanguage", false), false, true);

                // The time-slot mode's integer is compared as a quoted string with ResTimeSlot;
                // All adds nothing.
                if (parameters.TimeSlotMode != RespondentFilterParameters.TimeSlotModeEnum.All)
                {
                    q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, String.Format("ResTimeSlot = '{0}'", (int)parameters.TimeSlotMode));
                }

                // TIME SLOT 
                var hitCount = 0;
                // The hit filter is added only when TimeSlotHitCount parses as an int and the
                // trimmed operator is one of these six. Otherwise nothing is added.
                var validInput = new[] { "=", "!=", ">", "<" , ">=" , "<=" };
                if (int.TryParse(parameters.TimeSlotHitCount, out hitCount) &&
                     !string.IsNullOrWhiteSpace(parameters.TimeSlotHitCount) &&
                     validInput.Contains(parameters.TimeSlotOperator.Trim()))
                {
                    var timeSlotID = parameters.TimeSlotId.Trim();
                    int timeSlotNumber;
                    // current, matched in any case, becomes an SQL expression for the current slot
                    // number, taken from UTC now converted with the user's time zone. Numeric ids
                    // pass through unchanged. Anything else becomes empty and is written as 0
                    // below.
                    if (timeSlotID.Equals("current", StringComparison.OrdinalIgnoreCase))
                    {
                        timeSlotID = $"dbo.TimeSlotNumber(dbo.VX_fn_FromUTC(GETUTCDATE(), {parameters.UserTimeZone}))";
                    }
                    else if (!int.TryParse(timeSlotID, out timeSlotNumber))
                    {
                        timeSlotID = string.Empty;
                    }
                    // The inner select left-joins each respondent to its hit row for the slot and
                    // treats a missing row as Counter 0, so = 0 also matches respondents never
                    // hit. Example: operator >=, count 3 and slot 2 keep respondents whose
                    // TimeSlotHit counter for slot 2 is at least 3. {0} is the operator, {1} the
                    // count, {2} the slot expression.
                    var TSCondition = string.Format(@"(SELECT TOP 1 COUNT(*) FROM 
                                                            (
                                                            SELECT r.resrespondent, IsNull(tsh.Counter, 0) as Counter,tsh.TshTimeSlot 
                                                            FROM respondent r WITH(NOLOCK)
                                                            left outer join dbo.TimeSlotHit tsh WITH(NOLOCK) on tsh.TshRespondent = r.resrespondent AND tsh.TshTimeSlot={2}                                                            
                                                            ) tsHit
                                                            WHERE tsHit.resrespondent=resps.resrespondent AND tsHit.Counter {0} {1}) = 1", parameters.TimeSlotOperator, hitCount, !string.IsNullOrEmpty(timeSlotID) ? timeSlotID : "0" );
                    q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, TSCondition);
                }

                // Sync conditions are added only when EnableA4S is on and the enum value is
                // positive. Linked needs a sync row with an id and status 0 or 5. NotLinked also
                // matches when the left join found no row, because its columns are then NULL. The
                // join itself is added by CreateA4SJoin.
                if (EnableA4S && (int)parameters.LinkedToA4S > 0)
                {
                    switch (parameters.LinkedToA4S)
                    {
                        case RespondentFilterParameters.LinkedToA4SEnum.Linked:
                            q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, "sync.A4SRespondentId > 0 AND sync.Status IN (0,5)");
                            break;
                        case RespondentFilterParameters.LinkedToA4SEnum.NotLinked:
                            q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, @"sync.A4SRespondentId is null OR sync.Status not IN (0,5)");
                            break;
                    }
                }

                // The where keyword is added only when at least one static condition exists.
                if (q2 != string.Empty)
                {
                    q2 = "\r\nwhere " + q2;
                }

                // The open-end join is appended, so it sits alongside any precompiled-respondent
                // join already in innerJoin. Only respondents with a non-empty rpsOpened (LIKE
                // '_%' needs at least one character) for the upper-cased question remain.
                if (parameters.QuestionHasOpenEnd != "")
                {
                    innerJoin += string.Format(FILTER_JOIN_OPEN_END, ProjectNameWithUnderscore, EscapeSqlLiteral(parameters.QuestionHasOpenEnd.ToUpper()));
                }
            }

            // static orderby
            var q3 = string.Empty;

            // Sorting adds ORDER BY resseed after every where clause.
            if (sortByResSeed)
            {
                q3 = FILTER_SORT;
            }

            // No equations, respondent level only!
            if (q1 == string.Empty)
            {
                // Early path: with no dynamic filter and no requested question columns, no
                // response joins are needed, and one select over the respondent table is enough.
                if (parameters == null ||
                    parameters.QuestionList.Count == 0)
                {
                    string output;
                    // Id-only output selects just the key. Full output adds every respondent
                    // column and the interviewer name, looked up in tblObjects_View when
                    // ResIntervCall is numeric and otherwise ''.
                    if (idOnly)
                    {
                        output = "resps.ResRespondent";
                    }
                    else
                    {
                        if (parameters == null || parameters.QuestionList.Count == 0)
                        {
                            output = "resps.*," +
                                 "IsNull(CASE WHEN (ISNUMERIC(ResIntervCall) = 1) THEN (SELECT [Name] FROM tblObjects_View tblobj WHERE k_id = ResIntervCall) ELSE '' END,'') as ResIntervCallName ";
                        }
                        else
                        {
                            output = "*";
                        }

                        // Full rows always carry an A4SRespondentId column. It holds the real
                        // value from the sync join when EnableA4S is on and a link filter is set,
                        // and the constant 0 otherwise.
                        if (this.EnableA4S && parameters != null && parameters.LinkedToA4S != RespondentFilterParameters.LinkedToA4SEnum.All)
                        {
                            output = output + ", sync.A4SRespondentId";
                        }
                        else
                        {
                            output = output + ", 0 as A4SRespondentId";
                        }
                    }

                    // Plain template: {0} suffix, {1} select list, {2} extra joins, {3} static
                    // where, {4} order, {5} A4S join. The TOP template takes the limit as {5} and
                    // the A4S join as {6}. The A4S join goes in whenever the parameters ask for a
                    // link filter, whether or not EnableA4S is on.
                    if (this.maxResults > 0)
                    {
                        query = string.Format(FILTER_BODY_WITHOUT_EQUATION_TOP, ProjectNameWithUnderscore, output, innerJoin, q2, q3,
                            this.maxResults, parameters != null && parameters.LinkedToA4S != RespondentFilterParameters.LinkedToA4SEnum.All ? this.CreateA4SJoin() : string.Empty);
                    }
                    else
                    {
                        query = string.Format(FILTER_BODY_WITHOUT_EQUATION, ProjectNameWithUnderscore, output, innerJoin, q2, q3,
                            parameters != null && parameters.LinkedToA4S != RespondentFilterParameters.LinkedToA4SEnum.All ? this.CreateA4SJoin() : string.Empty);
                    }

                    // Side effect: the finished text is stored on the caller's parameters.
                    if (parameters != null)
                    {
                        parameters.SQLStatementWithOrWithoutEquation = query;
                    }

                    return query;
                }
            }

            // Two-level path. z numbers the response joins as t0, t1 and so on.
            var q4 = string.Empty;
            var z = 0;

            // A non-empty QuestionList gives one join per listed question, with no mention
            // restriction. Otherwise there is one join per alias and mention, in AliasList order.
            if (parameters != null && parameters.QuestionList.Count > 0)
            {
                var custIterator2 = parameters.QuestionList.GetEnumerator();
                while (custIterator2.MoveNext())
                {
                    var currentQuestion = custIterator2.Key.ToString().ToUpper();
                    q4 += string.Format(FILTER_JOIN, ProjectNameWithUnderscore, z++, EscapeSqlLiteral(currentQuestion));
                }
            }
            else
            {
                // Example: AliasList {Q1: 2, Q2: 1} gives t0 for Q1 mention 1, t1 for Q1 mention 2
                // and t2 for Q2 mention 1. The alias2seed loop below walks the list in the same
                // order, which is what ties each column to its join alias.
                for (var i = 0; i < parsingResult.AliasList.Count; i++)
                {
                    var currentQuestion = (string)parsingResult.AliasList.GetKey(i);
                    var maxMentions = (int)parsingResult.AliasList.GetByIndex(i);
                    for (var j = 1; j <= maxMentions; j++)
                    {
                        q4 += string.Format(FILTER_JOIN_MENTION, ProjectNameWithUnderscore, z++, EscapeSqlLiteral(currentQuestion), j);
                    }
                }
            }

            // static select
            string q5 = string.Empty;

            // ResSeed is selected beside the id when sorting, because with SELECT DISTINCT SQL
            // Server requires ORDER BY columns in the select list. The non-short-circuit & gives
            // the same result as && on these two bools.
            if (idOnly & sortByResSeed)
            {
                q5 = "ResRespondent, ResSeed";
            }
            else if (idOnly)
            {
                q5 = "ResRespondent";
            }
            else
            {
                // The outer DISTINCT lists respondent columns by name and computes the interviewer
                // name again from ResIntervCall. Question columns are not in it, so they serve
                // only the dynamic where.
                q5 = "ResRespondent,ResLanguage,ResTimeZone,ResCallBackDate,ManualDialing,ResIntervCall,ResTimeSlot,ResCallCount,ResLastCallDate,ResVersion,ResPriority,ResCompleted,ResConfidPhone,ResSeed,ResPhone,ResCodeResult,ResWaveNo,ResBlocked,ResCompPredictive,ResCall,ResMonitored,ResLastCompQuest,ResPreviousCallDate,ResWaveImportNo,projectId,collectmode,modifiedBy,modified,panelistid,ResActive,Location, DialingMode,IsNull(CASE WHEN (ISNUMERIC(ResIntervCall) = 1) THEN (SELECT [Name] FROM tblObjects_View tblobj WHERE k_id = ResIntervCall) ELSE '' END,'') as ResIntervCallName, RestrictionOverride,CyclePhoneNumber, ResCompletedDate";
            }

            // dynamic from / select
            var dynamicColumns = new ArrayList();
            // The inner select starts with every respondent column. The interviewer name is added
            // only for full rows.
            var q6 = "resps.*";

            if (!idOnly)
            {
                q6 += ",IsNull(CASE WHEN (ISNUMERIC(ResIntervCall) = 1) THEN (SELECT [Name] FROM tblObjects_View tblobj WHERE k_id = ResIntervCall) ELSE '' END,'') as ResIntervCallName";
            }

            // Same A4S rule as the early path: a real sync id or a constant 0.
            if (this.EnableA4S && parameters != null && parameters.LinkedToA4S != RespondentFilterParameters.LinkedToA4SEnum.All)
            {
                q6 = q6 + ", sync.A4SRespondentId";
            }
            else
            {
                q6 = q6 + ", 0 as A4SRespondentId";
            }

            // alias2seed maps question plus mention, such as Q12 for Q1 mention 2, to the running
            // join index. This matches the t{n} numbering of the mention joins above.
            var alias2seed = new Hashtable();
            var seed = 0;
            for (var i = 0; i < parsingResult.AliasList.Count; i++)
            {
                var currentQuestion = parsingResult.AliasList.GetKey(i).ToString().ToUpper();
                // AliasList values are mention counts, read here by the upper-cased question key.
                var maxMentions = (int)parsingResult.AliasList[currentQuestion];
                for (var j = 1; j <= maxMentions; j++)
                {
                    var alias = currentQuestion + j.ToString();
                    alias2seed[alias] = seed++;
                }
            }

            // Without a QuestionList, every distinct question token gets text columns and every
            // distinct float token gets float columns. dynamicColumns skips tokens that appear
            // more than once in the expression.
            if (parameters == null || parameters.QuestionList.Count == 0)
            {
                foreach (var item in parsingResult.QuestionTokens)
                {
                    var currentQuestion = ((antlr.Token)item).getText().ToUpper();
                    var maxMentions = (int)parsingResult.AliasList[currentQuestion];
                    if (!dynamicColumns.Contains(currentQuestion))
                    {
                        dynamicColumns.Add(currentQuestion);

                        var seedIndex = parsingResult.AliasList.IndexOfKey(currentQuestion);
                        for (var j = 1; j <= maxMentions; j++)
                        {
                            var alias = currentQuestion + j.ToString();
                            var seedIndex2 = (int)alias2seed[alias];
                            // FILTER_FIELDS takes the join index and a column alias; for example,
                            // t1 becomes column Q1_2, with null content turned into ''.
                            q6 = q6 + ", " + string.Format(FILTER_FIELDS, seedIndex2, currentQuestion + "_" + j.ToString());
                        }
                    }
                }

                // Float columns are named question + float_ + mention, for example Q2float_1 from
                // t2. FILTER_FLOAT_FIELDS turns empty or null content into NULL and otherwise
                // calls dbo.ConvertToFloat, with the project suffix appended to the function name.
                foreach (var item in parsingResult.FloatQuestionTokens)
                {
                    var currentQuestion = ((antlr.Token)item).getText().ToUpper();
                    var currentQuestionFloat = currentQuestion + "float";
                    var maxMentions = (int)parsingResult.AliasList[currentQuestion];
                    if (!dynamicColumns.Contains(currentQuestionFloat))
                    {
                        dynamicColumns.Add(currentQuestionFloat);

                        for (var j = 1; j <= maxMentions; j++)
                        {
                            var alias = currentQuestion + j.ToString();
                            var seedIndex2 = (int)alias2seed[alias];
                            q6 = q6 + ", " + string.Format(FILTER_FLOAT_FIELDS, ProjectNameWithUnderscore, seedIndex2, currentQuestionFloat + "_" + j.ToString());
                        }
                    }
                }
            }
            else
            {

                // Marks each float-token question found in QuestionList as true, which changes the
                // caller's list. The values must be bools, because they are cast back below.
                foreach (var item in parsingResult.FloatQuestionTokens)
                {
                    var CurrentQuestion = ((antlr.Token)item).getText().ToUpper();
                    var testIndex = parameters.QuestionList.IndexOfKey(CurrentQuestion);

                    if (testIndex >= 0)
                    {
                        parameters.QuestionList.SetByIndex(testIndex, true);
                    }
                }

                // Every QuestionList key must be an AliasList key, because its mention count is
                // unboxed from there. Each mention then gets either a float column or a text
                // column, according to the stored flag.
                var custIterator = parameters.QuestionList.GetEnumerator();
                while (custIterator.MoveNext())
                {
                    var currentQuestion = custIterator.Key.ToString().ToUpper();
                    var isFloat = (bool)custIterator.Value;
                    var maxMentions = (int)parsingResult.AliasList[currentQuestion];
                    for (var j = 1; j <= maxMentions; j++)
                    {
                        var alias = currentQuestion + j.ToString();
                        var seedIndex2 = (int)alias2seed[alias];
                        if (isFloat)
                        {
                            var floatColumn = currentQuestion + "float_" + j.ToString();
                            dynamicColumns.Add(floatColumn);
                            q6 = q6 + ", " + string.Format(FILTER_FLOAT_FIELDS, ProjectNameWithUnderscore, seedIndex2, floatColumn);
                        }
                        else
                        {
                            q6 = q6 + ", " + string.Format(FILTER_FIELDS, seedIndex2, currentQuestion + "_" + j.ToString());
                            dynamicColumns.Add(currentQuestion);
                        }
                    }
                }
            }

            // Two-level template: {0} suffix, {1} outer list, {2} inner list, {3} extra joins, {4}
            // response joins, {5} static where inside the derived table, {6} dynamic where on
            // derived table a, {7} order. The plain template takes the A4S join as {8}; the TOP
            // one takes the limit as {8} and the A4S join as {9}.
            if (maxResults > 0)
            {
                query = string.Format(FILTER_BODY_WITH_EQUATION_TOP, ProjectNameWithUnderscore, q5, q6, innerJoin, q4, q2, q1, q3, this.maxResults,
                    parameters != null && parameters.LinkedToA4S != RespondentFilterParameters.LinkedToA4SEnum.All ? this.CreateA4SJoin() : string.Empty);
            }
            else
            {
                query = string.Format(FILTER_BODY_WITH_EQUATION, ProjectNameWithUnderscore, q5, q6, innerJoin, q4, q2, q1, q3,
                    parameters != null && parameters.LinkedToA4S != RespondentFilterParameters.LinkedToA4SEnum.All ? this.CreateA4SJoin() : string.Empty);
            }

            // As on the early path, the final text is stored on the caller's parameters.
            if (parameters != null)
            {
                parameters.SQLStatementWithOrWithoutEquation = query;
            }
            return query;
        }

        /// <summary>
        /// Picks the Tools builder for one date column. A true flag uses separately treated date
        /// and time bounds; false uses a plain date range. Both get the field name, range and user
        /// time zone.
        /// </summary>
        private string GetDateTimeRangeSqlCondition(string fieldName, DateTimeRange dateTimeRange, bool isDateTimeTreatedSeperatly, int userTimeZone)
        {

            var q2_3 = string.Empty;

            if (isDateTimeTreatedSeperatly)
            {
                q2_3 = Tools.BuildDateTimeTreatedSeperatelyRangeSqlCondition(fieldName, dateTimeRange, userTimeZone);
            }
            else
            {
                q2_3 = Tools.BuildDateRangeSqlCondition(fieldName, dateTimeRange, userTimeZone);
            }

            return q2_3;
        }

        /// <summary>
        /// Left join, so respondents without a sync row stay in the result with NULL sync columns.
        /// Only sync rows with status 0 or 5 match.
        /// </summary>
        private string CreateA4SJoin()
        {
            return "left join [IS_RespondentSync] sync on [ResRespondent] = sync.[CCRespondentId] and sync.[Status] in (0,5)";
        }

        /// <summary>
        /// The build respondents or id query capi.
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing result.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="idOnly">
        /// The id only.
        /// </param>
        /// <param name="sortByResSeed">
        /// The sort by res seed.
        /// </param>
        /// <returns>
        /// The build respondents or id query capi.
        /// </returns>
        private string buildRespondentsOrIdQueryCapi(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed)
        {
            // Importation wave 0 means no wave restriction.
            return this.buildRespondentsOrIdQueryCapi(ProjectNameWithUnderscore, parsingResult, parameters, idOnly, sortByResSeed, 0);
        }

        /// <summary>
        /// The build respondents or id query capi.
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing result.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="idOnly">
        /// The id only.
        /// </param>
        /// <param name="sortByResSeed">
        /// The sort by res seed.
        /// </param>
        /// <param name="importationWaveNo">
        /// The importation wave no.
        /// </param>
        /// <returns>
        /// The build respondents or id query capi.
        /// </returns>
        private string buildRespondentsOrIdQueryCapi(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed, int importationWaveNo)
        {
            // Container id 0 for the active-session exclusion.
            return this.buildRespondentsOrIdQueryCapi(ProjectNameWithUnderscore, parsingResult, parameters, idOnly, sortByResSeed, importationWaveNo, 0);
        }

        /// <summary>
        /// The build respondents or id query capi.
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing result.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="idOnly">
        /// The id only.
        /// </param>
        /// <param name="sortByResSeed">
        /// The sort by res seed.
        /// </param>
        /// <param name="importationWaveNo">
        /// The importation wave no.
        /// </param>
        /// <param name="_projectContainerId">
        /// The _project container id.
        /// </param>
        /// <returns>
        /// The build respondents or id query capi.
        /// </returns>
        private string buildRespondentsOrIdQueryCapi(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed, int importationWaveNo, int _projectContainerId)
        {
            //build a custom query for CAPI
            var query = string.Empty;

            // A null suffix becomes empty so the templates read the plain tables.
            if (ProjectNameWithUnderscore == null)
            {
                ProjectNameWithUnderscore = "";
            }

            // Builds the query in the same stages as buildRespondentsOrIdQuery, with these
            // differences: no ResPhone conversion, and no anonymization, capi-client,
            // last-result-code, time-slot-hit or A4S where conditions. Interviewer ids are matched
            // directly on ResIntervCall. Output has no interviewer name or A4SRespondentId column,
            // and maxResults is never applied.
            this.sectionsGenerator.AliasList = parsingResult.AliasList;
            this.sectionsGenerator.AliasMaskList = parsingResult.AliasMaskList;

            // dynamic query where
            var q1 = this.sectionsGenerator.GenerateWhereClause(parsingResult.ast);
            // Same wave handling as the main builder: (q1) and resWaveImportNo=7, or just the wave
            // condition when q1 is empty.
            if (importationWaveNo > 0)
            {
                if (q1.Length > 0)
                {
                    q1 = string.Format("({0}) and", q1);
                }

                q1 = q1 + " resWaveImportNo=" + importationWaveNo.ToString();
            }

            if (q1 != string.Empty)
            {
                q1 = "\r\nwhere " + q1;
            }

            // static query where
            var q2 = string.Empty;
            // The extra join starts empty here, and only the open-end join can set it.
            var innerJoin = string.Empty;

            if (parameters != null)
            {
                switch (parameters.RespondentCase)
                {
                    case RespondentFilterParameters.CaseEnumeration.completed:
                        q2 = "ResCompleted=1";
                        break;
                    case RespondentFilterParameters.CaseEnumeration.notCompleted:
                        q2 = "ResCompleted=0 and ResCall=1";
                        break;
                    case RespondentFilterParameters.CaseEnumeration.used:
                        q2 = "ResCall=1";
                        break;
                    case RespondentFilterParameters.CaseEnumeration.unused:
                        q2 = "ResCall=0";
                        break;
                    case RespondentFilterParameters.CaseEnumeration.completed_and_unused:
                        q2 = "(ResCompleted=1 OR ResCall=0)";
                        break;
                    case RespondentFilterParameters.CaseEnumeration.notCompleted_and_unused:
                        q2 = "ResCompleted=0";
                        break;
                }
                // Replaces q2 as in the main builder, but the rule subquery has no deleted=0
                // condition.
                if (parameters.IsMissingRecords)
                {
                    var condition = new System.Text.StringBuilder();
                    condition.Append("ResCall=1 and ResCallBackDate<=0 and ");


                    condition.Append("(");
                    condition.Append("(((select insvalue from installation where inssection='RULES' and insident='MAX WAVES') = 0 or reswaveno < (select insvalue from installation where inssection='RULES' and insident='MAX WAVES'))");
                    condition.Append(" and rescoderesult in (select rulresult from rules where rulcallback=1)");
                    condition.Append("  and (select count(*) from rules ");
                    condition.Append("inner join respondent on rescoderesult = rulresult ");
                    condition.Append(" and rulcount = (select count(*) from Historic where HisRespondent = resrespondent and HisResult = rescoderesult)");
                    condition.Append(" and resrespondent = resps.resrespondent and rulcallback = 0) = 0");
                    condition.Append(")");
                    condition.Append(")");
                    q2 = condition.ToString();

                }
                else if (parameters.IsMissingRecordsPronto)
                {
                    q2 = Tools.ConcatSqlCondition(q2, " (ResCompPredictive=1 and DATEDIFF(minute, resps.modified, getutcdate()) > 5)");
                }
                else if (parameters.IsCallBack)
                {
                    q2 = Tools.ConcatSqlCondition(q2, "ResCallBackDate>0");
                }
                if (parameters.Location != string.Empty)
                {
                    string temp;
                    if (parameters.Location.ToLower() == "server")
                    {
                        temp = " Location='" + EscapeSqlLiteral(parameters.Location) + "' OR Location is null OR Location = '' ";
                    }
                    else
                    {
                        temp = " Location='" + EscapeSqlLiteral(parameters.Location) + "' ";
                    }
                    q2 = Tools.ConcatSqlCondition(q2, temp);
                }

                if (parameters.LastDialingMode != RespondentFilterParameters.HistoryDialingModeEnum.All)
                {
                    // Same last-dialing-mode subquery as the main builder, without NOLOCK hints.
                    string LastDialingModeCondition = string.Format(" ( SELECT TOP 1 COUNT(*) FROM Historic" +
                        " WHERE HisRespondent = ResRespondent AND Historic.DialingMode = {0} " +
                        "AND HisCallNumber = ( SELECT MAX(HisCallNumber) FROM Historic" +
                        " WHERE HisRespondent = ResRespondent ) ) = 1 ", Convert.ToInt32(parameters.LastDialingMode));
                    q2 = Tools.ConcatSqlCondition(q2, LastDialingModeCondition);
                }

                if (parameters.DialingMode != RespondentFilterParameters.DialingModeEnum.All)
                {
                    var DialingModeCondition = string.Format(" DialingMode = {0} ", Convert.ToInt32(parameters.DialingMode));

                    q2 = Tools.ConcatSqlCondition(q2, DialingModeCondition);
                }

                if (parameters.IsNotInClosedStrata)
                {
                    q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, "ResBlocked=0");
                }

                // Same active-session exclusion as the main builder; the two shorter CAPI
                // overloads pass container id 0.
                if (parameters.ExcludeRecordsInInterview)
                {
                    var conditionqueryString = "(";
                    conditionqueryString += "(not exists (select CurrentRecord FROM IntWeb_ActiveSessions where CurrentRecord=resrespondent and projectId=" + _projectContainerId.ToString() + " and InInterview=1))";
                    if (!parameters.IsMissingRecords && !parameters.IsMissingRecordsPronto) // not in missing pronto scenario
                    {
                        conditionqueryString += " and ResCompPredictive=0";
                    }

                    conditionqueryString += ")";
                    q2 = Tools.ConcatSqlCondition(q2, conditionqueryString);
                }

                if (parameters.RespondentState != RespondentFilterParameters.RespondentStateEnum.all)
                {
                    var ResActiveCondition = String.Format("ResActive={0}", (int)parameters.RespondentState);
                    q2 = Tools.ConcatSqlCondition(q2, ResActiveCondition);
                }
                switch (parameters.CyclePhoneNumber)
                {
                    case RespondentFilterParameters.CyclePhoneNumberEnum.Enabled:
                        q2 = Tools.ConcatSqlCondition(q2, "CyclePhoneNumber = 1");
                        break;
                    case RespondentFilterParameters.CyclePhoneNumberEnum.Disabled:
                        q2 = Tools.ConcatSqlCondition(q2, "CyclePhoneNumber = 0");
                        break;
                }
                var q2_1 = this.GetDateTimeRangeSqlCondition(
                    "ResLastCallDate",
                    parameters.LastCallDateTime,
                    parameters.IsLastCallDateTimeTreadtedSeperatly,
                    parameters.UserTimeZone);

                q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, q2_1);

                var q2_2 = this.GetDateTimeRangeSqlCondition(
                    "modified",
                    parameters.LastModificationDateTime,
                    parameters.IsLastModificationDateTimeTreatedSeperatly,
                    parameters.UserTimeZone);

                q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, q2_2);

                var q2_3 = this.GetDateTimeRangeSqlCondition(
                    "ResCompletedDate",
                    parameters.CompletedDateTime,
                    parameters.IsCompletedDateTimeTreatedSeperatly,
                    parameters.UserTimeZone);

                q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, q2_3);

                if (!parameters.IsMissingRecords && !parameters.IsMissingRecordsPronto)
                {
                    var q2_4 = this.GetDateTimeRangeSqlCondition(
                            "ResCallBackDate",
                            parameters.CallBackDateTime,
                            parameters.IsCallbackDateTimeTreatedSeperatly,
                            parameters.UserTimeZone);

                    q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, q2_4);
                }

                if (!parameters.InterviewerIds.All)
                {
                    // The interviewer condition is built directly from the id collection against
                    // ResIntervCall, not through the options.
                    q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, parameters.InterviewerIds.BuildSqlCondition("ResIntervCall", true), false, true);
                }

                

                q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, parameters.ResultCodes.BuildSqlCondition("ResCodeResult",true), false, true);
                

                q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, parameters.Languages.BuildSqlCondition("ResLanguage",false), false, true);

                if (parameters.TimeSlotMode != RespondentFilterParameters.TimeSlotModeEnum.All)
                {
                    q2 = Torrira.Common.Sql.Tools.ConcatSqlCondition(q2, String.Format("ResTimeSlot = '{0}'", (int)parameters.TimeSlotMode));
                }
                if (q2 != string.Empty)
                {
                    q2 = "\r\nwhere " + q2;
                }

                if (parameters.QuestionHasOpenEnd != "")
                {
                    // Assigns instead of appending; innerJoin is empty before this line anyway.
                    innerJoin = string.Format(FILTER_JOIN_OPEN_END, ProjectNameWithUnderscore, EscapeSqlLiteral(parameters.QuestionHasOpenEnd.ToUpper()));
                }
            }

            // static orderby
            var q3 = string.Empty;

            if (sortByResSeed)
            {
                q3 = FILTER_SORT;
            }

            // No equations, respondent level only!
            if (q1 == string.Empty)
            {
                // Early path: full rows are just resps.*, with no interviewer name or A4S column.
                if (parameters == null ||
                    parameters.QuestionList.Count == 0)
                {
                    string output;
                    if (idOnly)
                    {
                        output = "resps.ResRespondent";
                    }
                    else
                    {
                        if (parameters == null || parameters.QuestionList.Count == 0)
                        {
                            output = "resps.* ";
                        }
                        else
                        {
                            output = "*";
                        }
                    }

                    // Always uses the unlimited template, whatever maxResults holds. The A4S join
                    // is still added when a link filter is set.
                    query = string.Format(FILTER_BODY_WITHOUT_EQUATION, ProjectNameWithUnderscore, output, innerJoin, q2, q3,
                        parameters != null && parameters.LinkedToA4S != RespondentFilterParameters.LinkedToA4SEnum.All ? this.CreateA4SJoin() : string.Empty);

                    if (parameters != null)
                    {
                        parameters.SQLStatementWithOrWithoutEquation = query;
                    }
                    return query;
                }
            }

            var q4 = string.Empty;
            var z = 0;

            // Join numbering is the same as in the main builder, so the t{n} aliases line up with
            // alias2seed.
            if (parameters != null && parameters.QuestionList.Count > 0)
            {
                var custIterator2 = parameters.QuestionList.GetEnumerator();
                while (custIterator2.MoveNext())
                {
                    var currentQuestion = custIterator2.Key.ToString().ToUpper();
                    q4 += string.Format(FILTER_JOIN, ProjectNameWithUnderscore, z++, EscapeSqlLiteral(currentQuestion));
                }
            }
            else
            {
                for (var i = 0; i < parsingResult.AliasList.Count; i++)
                {
                    var currentQuestion = (string)parsingResult.AliasList.GetKey(i);
                    var maxMentions = (int)parsingResult.AliasList.GetByIndex(i);
                    for (var j = 1; j <= maxMentions; j++)
                    {
                        q4 += string.Format(FILTER_JOIN_MENTION, ProjectNameWithUnderscore, z++, EscapeSqlLiteral(currentQuestion), j);
                    }
                }
            }

            // static select
            string q5;
            // ResSeed is added for the same DISTINCT and ORDER BY reason as in the main builder.
            if (idOnly & sortByResSeed)
            {
                q5 = "ResRespondent, ResSeed";
            }
            else if (idOnly)
            {
                q5 = "ResRespondent";
            }
            else
            {
                // Same fixed column list as the main builder, minus the interviewer name.
                q5 = "ResRespondent,ResLanguage,ResTimeZone,ResCallBackDate,ManualDialing,ResIntervCall,ResTimeSlot,ResCallCount,ResLastCallDate,ResVersion,ResPriority,ResCompleted,ResConfidPhone,ResSeed,ResPhone,ResCodeResult,ResWaveNo,ResBlocked,ResCompPredictive,ResCall,ResMonitored,ResLastCompQuest,ResPreviousCallDate,ResWaveImportNo,projectId,collectmode,modifiedBy,modified,panelistid,ResActive,Location, DialingMode,CyclePhoneNumber, ResCompletedDate";
            }

            // dynamic from / select
            var dynamicColumns = new ArrayList();
            // The inner select starts with every respondent column and nothing else before the
            // question columns.
            var q6 = "resps.* ";

            // alias2seed mapping built in the same AliasList order as the mention joins.
            var alias2seed = new Hashtable();
            var seed = 0;
            for (var i = 0; i < parsingResult.AliasList.Count; i++)
            {
                var currentQuestion = parsingResult.AliasList.GetKey(i).ToString().ToUpper();
                var maxMentions = (int)parsingResult.AliasList[currentQuestion];
                for (var j = 1; j <= maxMentions; j++)
                {
                    var alias = currentQuestion + j.ToString();
                    alias2seed[alias] = seed++;
                }
            }

            // Without a QuestionList, text and float columns come from the parse tokens,
            // deduplicated through dynamicColumns.
            if (parameters == null || parameters.QuestionList.Count == 0)
            {
                foreach (var item in parsingResult.QuestionTokens)
                {
                    var currentQuestion = ((antlr.Token)item).getText().ToUpper();
                    var maxMentions = (int)parsingResult.AliasList[currentQuestion];
                    if (!dynamicColumns.Contains(currentQuestion))
                    {
                        dynamicColumns.Add(currentQuestion);

                        var seedIndex = parsingResult.AliasList.IndexOfKey(currentQuestion);
                        for (var j = 1; j <= maxMentions; j++)
                        {
                            var alias = currentQuestion + j.ToString();
                            var seedIndex2 = (int)alias2seed[alias];
                            q6 = q6 + ", " + string.Format(FILTER_FIELDS, seedIndex2, currentQuestion + "_" + j.ToString());
                        }
                    }
                }

                foreach (var item in parsingResult.FloatQuestionTokens)
                {
                    var currentQuestion = ((antlr.Token)item).getText().ToUpper();
                    var currentQuestionFloat = currentQuestion + "float";
                    var maxMentions = (int)parsingResult.AliasList[currentQuestion];
                    if (!dynamicColumns.Contains(currentQuestionFloat))
                    {
                        dynamicColumns.Add(currentQuestionFloat);

                        for (var j = 1; j <= maxMentions; j++)
                        {
                            var alias = currentQuestion + j.ToString();
                            var seedIndex2 = (int)alias2seed[alias];
                            q6 = q6 + ", " + string.Format(FILTER_FLOAT_FIELDS, ProjectNameWithUnderscore, seedIndex2, currentQuestionFloat + "_" + j.ToString());
                        }
                    }
                }
            }
            else
            {
                // Marks float-token questions in the caller's QuestionList as true before it is
                // read back below.
                foreach (var item in parsingResult.FloatQuestionTokens)
                {
                    var currentQuestion = ((antlr.Token)item).getText().ToUpper();
                    var testIndex = parameters.QuestionList.IndexOfKey(currentQuestion);

                    if (testIndex >= 0)
                    {
                        parameters.QuestionList.SetByIndex(testIndex, true);
                    }
                }

                // Each listed question must exist in AliasList; each mention becomes a float or
                // text column according to its flag.
                var custIterator = parameters.QuestionList.GetEnumerator();
                while (custIterator.MoveNext())
                {
                    var currentQuestion = custIterator.Key.ToString().ToUpper();
                    var isFloat = (bool)custIterator.Value;
                    var maxMentions = (int)parsingResult.AliasList[currentQuestion];
                    for (var j = 1; j <= maxMentions; j++)
                    {
                        var alias = currentQuestion + j.ToString();
                        var seedIndex2 = (int)alias2seed[alias];
                        if (isFloat)
                        {
                            var floatColumn = currentQuestion + "float_" + j.ToString();
                            dynamicColumns.Add(floatColumn);
                            q6 = q6 + ", " + string.Format(FILTER_FLOAT_FIELDS, ProjectNameWithUnderscore, seedIndex2, floatColumn);
                        }
                        else
                        {
                            q6 = q6 + ", " + string.Format(FILTER_FIELDS, seedIndex2, currentQuestion + "_" + j.ToString());
                            dynamicColumns.Add(currentQuestion);
                        }
                    }
                }
            }

            // Only the unlimited two-level template is used here.
            query = string.Format(FILTER_BODY_WITH_EQUATION, ProjectNameWithUnderscore, q5, q6, innerJoin, q4, q2, q1, q3,
                parameters != null && parameters.LinkedToA4S != RespondentFilterParameters.LinkedToA4SEnum.All ? this.CreateA4SJoin() : string.Empty);

            if (parameters != null)
            {
                parameters.SQLStatementWithOrWithoutEquation = query;
            }

            return query;
        }

        /// <summary>
        /// Builds the query to extract the respondents from a filter, also takes into account data-driven filter 
        /// parameters that can modify the query dynamically
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing Result of the filter expression
        /// </param>
        /// <param name="parameters">
        /// The parameters of the filter.
        /// </param>
        /// <param name="sortByResSeed">
        /// Set to true if the output is to be sorted by respondent seed.
        /// </param>
        /// <param name="_projectContainerId">The project container id.</param>
        /// <returns>
        /// The build query.
        /// </returns>
        public string buildRespondentsQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool sortByResSeed, int _projectContainerId)
        {
            // Full respondent rows, with the given container id applied to the active-session
            // exclusion.
            return this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, parameters, false, sortByResSeed, 0, _projectContainerId, string.Empty);
        }

        /// <summary>
        /// Builds the query to extract only the respondent ids.
        /// </summary>
        /// <param name="ProjectNameWithUnderscore">The project name with underscore.</param>
        /// <param name="parsingResult">
        /// The parsing Result of the filter expression
        /// </param>
        /// <param name="parameters">
        /// The parameters of the filter.
        /// </param>
        /// <param name="sortByResSeed">
        /// Set to true if the output is to be sorted by respondent seed.
        /// </param>
        /// <param name="_projectContainerId">The project container id.</param>
        /// <returns>
        /// The build query.
        /// </returns>
        public string buildRespondentIdsQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool sortByResSeed, int _projectContainerId)
        {
            // Id-only rows, with the given container id applied to the active-session exclusion.
            return this.buildRespondentsOrIdQuery(ProjectNameWithUnderscore, parsingResult, parameters, true, sortByResSeed, 0, _projectContainerId, string.Empty);
        }

        /// <summary>
        /// Id-only query limited to respondents in #PrecompiledRespondent, which must exist in the
        /// same session. It uses container id 0 and no importation wave, and an open-end join, when
        /// requested, is appended after the precompiled join.
        /// </summary>
        public string BuildPrecompiledRespondentIdsQuery(string projectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool sortByResSeed)
        {
            return this.buildRespondentsOrIdQuery(projectNameWithUnderscore, parsingResult, parameters, true, sortByResSeed, 0, 0, RespondentFilterGenerator.FILTER_JOIN_PRECOMPILED);
        }
    }
}
