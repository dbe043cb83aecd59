/*
 * Builds SQL Server query text that selects respondents matching a parsed filter equation and a
 * set of filter parameters, then wraps that selection in count, highest-id and stratum-insertion
 * batches. Each public method picks a respondent table and an id-only or full field list, then
 * calls a chain of BuildRespondentsOrIdQuery overloads that fill in defaults until the last
 * overload assembles the query. That overload gets the equation's WHERE clause from the shared
 * FilterSectionsGenerator2 and turns the parameters into respondent criteria and joins. It then
 * fills one of the template constants. The generator's range and choice lookups are re-raised
 * through this class's own events, so a caller must subscribe before building queries that trigger
 * them. A separate Capi builder follows the same steps with fixed field lists.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections;
using antlr.collections;
using antlr;
using Torrira.Common.Collections;
using Torrira.Common;

namespace Torrira.Parser
{
  [ComSourceInterfaces("Torrira.Parser.IRespondentFilterGeneratorEvents")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [Guid("9205F21F-4046-4d5c-A549-6A8A94A77C0B")]
  public class RespondentFilterGenerator2
  {
    //constructor
    public RespondentFilterGenerator2() : this(0) { }

    /// <summary>
    /// A row cap of 0 or less means no TOP clause is written. The parameterless constructor passes
    /// 0. The two subscriptions route the lookups that the sections generator raises while it
    /// builds a WHERE clause to this object's own event subscribers.
    /// </summary>
    public RespondentFilterGenerator2(int _maxResults)
    {
      maxResults = _maxResults;
      sectionsGenerator.OnResolveRangeValues += new ResolveRangeValuesDelegate(ResolveRangeValues);
      sectionsGenerator.OnResolveQuestionChoices += new ResolveQuestionChoicesDelegate(ResolveQuestionChoices);
    } //RespondentFilterGenerator

    /// <summary>
    /// Raised only through ResolveRangeValues and ResolveQuestionChoices, which have no null check,
    /// so raising either event with no subscriber throws NullReferenceException.
    /// </summary>
    public event ResolveRangeValuesDelegate OnResolveRangeValues;
    public event ResolveQuestionChoicesDelegate OnResolveQuestionChoices;

    /// <summary>
    /// Nothing is returned, so whatever the subscriber resolves reaches the sections generator only
    /// through the list passed in.
    /// </summary>
    protected void ResolveRangeValues(string _questionAlias, string _range, ISortedListEx _resultList)
    {
      OnResolveRangeValues(_questionAlias, _range, _resultList);
    }

    /// <summary>
    /// Like ResolveRangeValues, this hands the caller's ArrayList straight to the subscriber, which
    /// is where any resolved codes must be placed.
    /// </summary>
    protected void ResolveQuestionChoices(string _questionAlias, ArrayList _codelist)
    {
      OnResolveQuestionChoices(_questionAlias, _codelist);
    }

    //configuration

    private const string CST_RESPONDENTTABLENAME = "Respondent";
    /// <summary>
    /// A single generator is reused by every build. Its AliasList and AliasMaskList are overwritten
    /// at the start of each query build, so its state always reflects the most recent
    /// ParsingResult.
    /// </summary>
    private FilterSectionsGenerator2 sectionsGenerator = new FilterSectionsGenerator2();
    /// <summary>
    /// Read only by the main builder: a positive value switches to the TOP templates. The Capi
    /// builder ignores it.
    /// </summary>
    private int maxResults = 0;
    /// <summary>
    /// Placeholders: {0} project suffix appended to "respondent", {1} field list, {2} open-end
    /// join, {3} respondent criteria already prefixed with where, {4} sort clause. For example,
    /// suffix "_P1" reads from respondent_P1.
    /// </summary>
    const string FILTER_BODY_WITHOUT_EQUATION = @"SELECT {1}
FROM respondent{0} Respondent  WITH(NOLOCK) {2}{3}{4}
";
    /// <summary>
    /// Same slots as FILTER_BODY_WITHOUT_EQUATION, plus {5} for the row cap. With maxResults 50 the
    /// statement starts "SELECT top (50)".
    /// </summary>
    const string FILTER_BODY_WITHOUT_EQUATION_TOP = @"SELECT top ({5}) {1}
FROM respondent{0} Respondent WITH(NOLOCK) {2}{3}{4}
";
    /// <summary>
    /// {0} full table name, {1} outer field list, {2} inner field list, {3} open-end join, {4}
    /// answer left joins, {5} respondent criteria, {6} equation WHERE, {7} sort. The equation
    /// clause is applied to derived table a, whose columns are Respondent.* plus the aliased answer
    /// columns.
    /// </summary>
    const string FILTER_BODY_WITH_EQUATION = @"SELECT {1} FROM
(
SELECT {2} FROM {0}  AS Respondent WITH(NOLOCK){3}{4}{5}
) a{6}{7}
";
    /// <summary>
    /// {0} table, {1} fields, {2} equation WHERE, {3} increment question alias. Numeric content has
    /// commas turned into dots, then is converted to float and then to int, so '2.5' becomes 2.
    /// Non-numeric content, or a missing answer row, gives 0. Only matrix 1, mention 1, type 0 is
    /// joined. No parameter criteria or answer joins go into this template.
    /// </summary>
    const string FILTER_BODY_WITH_EQUATION_INC = @"SELECT {1}, CASE WHEN ISNUMERIC(IncResponse.RpsContent)=1 THEN CONVERT(int, CONVERT(float, REPLACE(IncResponse.RpsContent,',','.'))) ELSE 0 END IncrementValue
FROM {0} LEFT JOIN
	Response IncResponse WITH(NOLOCK) ON ResRespondent=IncResponse.RpsRespondent AND IncResponse.RpsQuestion='{3}' AND IncResponse.RpsMatrix=1 AND IncResponse.RpsMention=1 AND IncResponse.RpsType=0 {2}
";
    /// <summary>
    /// Adds DISTINCT and TOP ({8}) to the shape of FILTER_BODY_WITH_EQUATION. The inner FROM is
    /// built from "Respondent" plus the suffix in {0}, not from a full table name.
    /// </summary>
    const string FILTER_BODY_WITH_EQUATION_TOP = @"SELECT distinct top ({8}) {1} FROM
(
SELECT {2} FROM Respondent{0} Respondent WITH(NOLOCK){3}{4}{5}
) a{6}{7}
";
    /// <summary>
    /// Appended after the whole statement, so it sorts the final rows rather than the inner derived
    /// table.
    /// </summary>
    const string FILTER_SORT = @"
ORDER BY ResSeed";
    /// <summary>
    /// {0} join index and {1} column alias. An unanswered mention becomes '' instead of NULL. For
    /// example, index 2 and alias Q1_1 read t2.rpscontent as Q1_1.
    /// </summary>
    const string FILTER_FIELDS = @"case when t{0}.rpscontent is null then '' else t{0}.rpscontent end as {1}";
    /// <summary>
    /// {0} project suffix selects the dbo.ConvertToFloat function for that project, {1} join index,
    /// {2} alias. Empty and NULL content both yield SQL NULL, so the function is called only on
    /// non-empty text.
    /// </summary>
    const string FILTER_FLOAT_FIELDS = @"case when t{1}.rpscontent = '' then null when t{1}.rpscontent is null then null else dbo.ConvertToFloat{0}(t{1}.rpscontent) end as {2}";
    /// <summary>
    /// Takes a comma-separated quota id list for the IN clause and keeps respondents with no
    /// Stratum row for any of those quotas.
    /// </summary>
    const string NOT_IN_STRATUM_CONDITION = @"NOT EXISTS (SELECT 1 FROM Stratum WITH(nolock) WHERE StrRespondent = ResRespondent AND StrQuotaId IN ({0}))";
    /// <summary>
    /// Filled with FilterQueryFieldList.ExcludeQuotaId when that value is non-zero. It keeps only
    /// respondents that have no Stratum row for that quota.
    /// </summary>
    const string EXCLUDE_STRATUM_CONDITION = @"NOT EXISTS (SELECT 1 FROM Stratum WITH(nolock) WHERE StrRespondent = ResRespondent AND StrQuotaId = {0})";
    /// <summary>
    /// {0} suffix, {1} join index used as alias t{1}, {2} question alias, {3} mention number. A
    /// left outer join keeps respondents with no answer; their rpscontent is NULL, which
    /// FILTER_FIELDS turns into ''.
    /// </summary>
    const string FILTER_JOIN_MENTION = @"
left outer join response{0} t{1}  WITH(NOLOCK) 
on t{1}.rpsquestion='{2}' and t{1}.rpsrespondent=resrespondent and t{1}.rpstype=0 and t{1}.rpsmention={3}";
    /// <summary>
    /// Same as FILTER_JOIN_MENTION without the mention condition. It is used for the
    /// one-join-per-question path of the question-list filter.
    /// </summary>
    const string FILTER_JOIN = @"
left outer join response{0} t{1}  WITH(NOLOCK) 
on t{1}.rpsquestion='{2}' and t{1}.rpsrespondent=resrespondent and t{1}.rpstype=0";
    /// <summary>
    /// An inner join, so respondents are dropped unless question {1} has an rpsOpened value of at
    /// least one character (LIKE '_%'). The alias is fixed as openEnd, so only one such join fits
    /// in a query.
    /// </summary>
    const string FILTER_JOIN_OPEN_END = @"
inner join response{0} openEnd  WITH(NOLOCK) 
 on  openEnd.rpsquestion='{1}' and openEnd.rpsrespondent=resrespondent and openEnd.rpsOpened LIKE '_%'";
    private string DefaultRespondentTableName(string projectNameWithUnderscore)
    {
      // "Respondent" with suffix "_P1" gives "Respondent_P1".
      return FormatTableName(projectNameWithUnderscore, CST_RESPONDENTTABLENAME);
    }

    private string FormatTableName(string projectNameWithUnderscore, string tableName)
    {
      // The suffix goes after the table name: ("_P1", "Stratum") gives "Stratum_P1".
      return tableName + projectNameWithUnderscore;
    }

    private static string EscapeSqlLiteral(string value)
    {
      // Doubles single quotes so a value can sit inside a '...' SQL literal: O'Neil becomes
      // O''Neil. Null stays null.
      return value == null ? null : value.Replace("'", "''");
    }


    //methods

    public string buildRespondentsQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool sortByResSeed)
    {
      // Full respondent rows. Importation wave 0 adds no wave filter, and container id 0 is what
      // the active-session subquery compares against.
      return BuildRespondentsOrIdQuery(ProjectNameWithUnderscore, DefaultRespondentTableName(ProjectNameWithUnderscore), parsingResult, parameters, false, sortByResSeed);
    }

    /// <summary>
    /// The container id ends up in the projectId comparison of the ExcludeRecordsInInterview
    /// subquery.
    /// </summary>
    public string buildRespondentsQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool sortByResSeed, int _projectContainerId)
    {
      return BuildRespondentsOrIdQuery(ProjectNameWithUnderscore, DefaultRespondentTableName(ProjectNameWithUnderscore), parsingResult, parameters, false, sortByResSeed, 0, _projectContainerId);
    }

    /// <summary>
    /// Id-only field list. All other choices are the same as buildRespondentsQuery.
    /// </summary>
    public string buildRespondentIdsQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool sortByResSeed)
    {
      return BuildRespondentsOrIdQuery(ProjectNameWithUnderscore, DefaultRespondentTableName(ProjectNameWithUnderscore), parsingResult, parameters, true, sortByResSeed);
    }

    /// <summary>
    /// Id-only variant that also carries the container id used when excluding records currently in
    /// interview.
    /// </summary>
    public string buildRespondentIdsQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool sortByResSeed, int _projectContainerId)
    {
      return BuildRespondentsOrIdQuery(ProjectNameWithUnderscore, DefaultRespondentTableName(ProjectNameWithUnderscore), parsingResult, parameters, true, sortByResSeed, 0, _projectContainerId);
    }
    /// <summary>
    /// Wraps the unsorted id-only query as derived table respondents. Sorting stays off because SQL
    /// Server rejects ORDER BY inside a derived table that has no TOP.
    /// </summary>
    public string buildRespondentCountQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters)
    {
      return string.Format(@"SELECT count(*) FROM (
{0})respondents", BuildRespondentsOrIdQuery(ProjectNameWithUnderscore, DefaultRespondentTableName(ProjectNameWithUnderscore), parsingResult, parameters, true, false));
    }

    /// <summary>
    /// Returns the largest respondent id as bigint. ISNULL turns an empty result into 0.
    /// </summary>
    public string buildRespondentHighestQuery(string ProjectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters)
    {
      return string.Format(@"SELECT cast(isnull(max(ResRespondent),0)as bigint) FROM (
{0})respondents", BuildRespondentsOrIdQuery(ProjectNameWithUnderscore, DefaultRespondentTableName(ProjectNameWithUnderscore), parsingResult, parameters, true, false));
    }

    /// <summary>
    /// Produces an IF block that inserts every respondent matching the equation into the project's
    /// Stratum table for one quota and stratum.
    /// </summary>
    public string buildStrataQuery(string projectNameWithUnderscore, ParsingResult parsingResult, int stratum, int _quotaId)
    {
      // The field list is literal SQL, so each selected row already has the insert's column order.
      // Quota 7 and stratum 2 give "7, 2, ResRespondent".
      FilterQueryFieldList fieldList = new FilterQueryFieldList($"{_quotaId}, {stratum}, ResRespondent");

      // Parameters are null, so only the equation filters respondents, and no sort is added.
      string respondentQuery = BuildRespondentsOrIdQuery(projectNameWithUnderscore, DefaultRespondentTableName(projectNameWithUnderscore), parsingResult, null, fieldList, false);

      StringBuilder strataQuery = new StringBuilder();

      // The block runs when the batch's @QuotaId is NULL or equals this quota. For quota 7: IF
      // ISNULL(@QuotaId, 7) = 7. The batch must declare @QuotaId.
      strataQuery.AppendLine($"IF ISNULL(@QuotaId, {_quotaId}) = {_quotaId}");
      strataQuery.AppendLine("BEGIN");
      strataQuery.AppendLine($"	INSERT INTO Stratum{projectNameWithUnderscore} (StrQuotaId, StrStratum, StrRespondent)");
      // Indent tabs every line of the select so it nests under the INSERT.
      strataQuery.AppendLine(Indent(respondentQuery));
      strataQuery.AppendLine("END");
      return strataQuery.ToString();
    }

    public string buildStrataQuerySingleRespondent(string ProjectNameWithUnderscore, ParsingResult parsingResult, int stratum, string respondentId, int _quotaId)
    {
      // First removes the respondent's rows for this stratum, then reinserts the respondent only
      // if they still pass the filter. The id is escaped before it is placed between quotes. {4}
      // is the quota id written to strQuotaId.
      return string.Format(@"SET NOCOUNT ON
delete FROM Stratum{0} where strstratum={1} and strrespondent='{3}' 

insert into Stratum{0} (strQuotaId,strstratum,strrespondent) SELECT {4},{1},ResRespondent FROM (
{2}) respondents where resrespondent='{3}'", ProjectNameWithUnderscore, stratum, BuildRespondentsOrIdQuery(ProjectNameWithUnderscore, DefaultRespondentTableName(ProjectNameWithUnderscore), parsingResult, null, true, false), EscapeSqlLiteral(respondentId), _quotaId);
    }

    public string buildStrataQuerySingleInterviewer(string ProjectNameWithUnderscore, ParsingResult parsingResult, int stratum, int _quotaId, bool _isCapi)
    {
      // CAPI projects use the Capi builder. Both branches build unsorted full rows with no
      // parameters.
      string respondentQuery = _isCapi ? 
        BuildRespondentsOrIdQueryCapi(ProjectNameWithUnderscore, parsingResult, null, false, false) :
        BuildRespondentsOrIdQuery(ProjectNameWithUnderscore, DefaultRespondentTableName(ProjectNameWithUnderscore), parsingResult, null, false, false);
      
      // The outer WHERE keeps only respondents whose ResIntervCall equals @userId, which the
      // executing batch must declare.
      return string.Format(@"INSERT INTO Stratum{0} (strQuotaId,strstratum,strrespondent) 
SELECT {3},{1},ResRespondent FROM 
 ( 
 {2} ) Respondents WHERE ResIntervCall=@userId", ProjectNameWithUnderscore, stratum, respondentQuery, _quotaId);

    }

    public string buildStrataQueryForImportationWave(string _projectNameWithUnderscore, ParsingResult parsingResult, int stratum, int _quotaId, string incrementQuestion)
    {
      // Only ResRespondent is selected. A non-zero ExcludeQuotaId makes the builder add
      // EXCLUDE_STRATUM_CONDITION for this quota.
      FilterQueryFieldList fieldList = new FilterQueryFieldList($"ResRespondent");
      fieldList.ExcludeQuotaId = _quotaId;
      // Reads from the #PrecompiledRespondent temp table, which the batch must have created. The
      // increment question selects the INC template when the row cap is 0.
      string respondentQuery = BuildRespondentsOrIdQuery(_projectNameWithUnderscore, "#PrecompiledRespondent", parsingResult, null, fieldList, false, incrementQuestion);
      StringBuilder strataQuery = new StringBuilder();
      strataQuery.AppendLine($"IF ISNULL(@QuotaId, {_quotaId}) = {_quotaId}");
      strataQuery.AppendLine("BEGIN");
      // When @Trace is 1, prints a UTC timestamp in style 126 (ISO 8601) and the stratum number.
      strataQuery.AppendLine($"	IF @Trace = 1 PRINT convert(char(23), getutcdate(), 126) + ' : Start Stratum {stratum}'");

      // Cleaning runs before the selection, so respondents already stored for this quota are
      // deleted first and no longer blocked by the exclude condition. With @DisableStratumCleaning
      // set, they remain and are skipped.
      strataQuery.AppendLine($"	IF @DisableStratumCleaning = 0");
      strataQuery.AppendLine($"	DELETE FROM Stratum{_projectNameWithUnderscore} WHERE StrQuotaId={_quotaId} and StrRespondent in (SELECT ResRespondent FROM #PrecompiledRespondent)");
      strataQuery.AppendLine();
      strataQuery.AppendLine();
      // This text is passed through string.Format at the end, so {1} becomes the quota id: quota 4
      // gives #tempStratum4. The primary key allows each respondent only once.
      strataQuery.AppendLine("CREATE TABLE #tempStratum{1} (resRespondent varchar(10), incrementValue int PRIMARY KEY(resRespondent))");

      // With no increment question every respondent is given weight 1. Otherwise IncrementValue
      // comes from the INC template's column.
      if (string.IsNullOrWhiteSpace(incrementQuestion))
      {
        // Inside an interpolated string, doubled braces come out as a single {1}, which the final
        // string.Format then replaces with the quota id.
        strataQuery.AppendLine($"	 INSERT INTO #TempStratum{{1}}  SELECT ResRespondent , 1 as IncrementValue  FROM (  ");
      }
      else
      {
        strataQuery.AppendLine($"	 INSERT INTO #TempStratum{{1}} SELECT ResRespondent , IncrementValue  FROM (  ");
      }
      // Indented twice so it nests inside both the IF block and the INSERT subquery.
      strataQuery.AppendLine(Indent(Indent(respondentQuery)));
      strataQuery.AppendLine($"	 ) Resp  ");

      strataQuery.AppendLine();
      strataQuery.AppendLine();
      // The insert skips respondents already present in Stratum for this quota. The TABLOCK hint
      // locks that table during the existence check.
      strataQuery.AppendLine($"	 BEGIN TRANSACTION ");
      strataQuery.AppendLine($"	     INSERT INTO Stratum{{0}}  (StrQuotaId,StrStratum,StrRespondent, IncrementValue)  ");
      strataQuery.AppendLine($"	     SELECT {{1}},{{2}},ResRespondent, IncrementValue   ");
      strataQuery.AppendLine($"	     FROM #TempStratum{{1}} ");
      strataQuery.AppendLine($"	     WHERE NOT EXISTS  ");
      strataQuery.AppendLine($"	           (SELECT 1 FROM Stratum with (tablock) WHERE StrRespondent = #TempStratum{{1}}.ResRespondent AND StrQuotaId = {{1}})  ");
      strataQuery.AppendLine($"	 COMMIT TRANSACTION ");
      strataQuery.AppendLine($"	 DROP TABLE #TempStratum{{1}}  ");
      strataQuery.AppendLine("END");

      // Fills {0} with the suffix, {1} with the quota and {2} with the stratum. For suffix _P1,
      // quota 4 and stratum 2 this gives INSERT INTO Stratum_P1 ... SELECT 4,2,ResRespondent. The
      // whole builder text, including the respondent query, goes through this format.
      return string.Format(strataQuery.ToString(), _projectNameWithUnderscore, _quotaId, stratum);
    }

    public string buildStrataQueryForImportationWave_SQL2008(string _projectNameWithUnderscore, ParsingResult _parsingResult, int _stratum, int _quotaId, string _incrementQuestion)
    {
      FilterQueryFieldList fieldList = new FilterQueryFieldList($"ResRespondent");
      fieldList.ExcludeQuotaId = _quotaId;
      string respondentQuery = BuildRespondentsOrIdQuery(_projectNameWithUnderscore, "#PrecompiledRespondent", _parsingResult, null, fieldList, false, _incrementQuestion);
      StringBuilder strataQuery = new StringBuilder();

      strataQuery.AppendLine($"IF ISNULL(@QuotaId, {_quotaId}) = {_quotaId}");
      strataQuery.AppendLine("BEGIN");
      strataQuery.AppendLine($"	IF @Trace = 1 PRINT convert(char(23), getutcdate(), 126) + ' : Start Stratum {_stratum}'");

      strataQuery.AppendLine($"	IF @DisableStratumCleaning = 0");
      strataQuery.AppendLine($"	DELETE FROM Stratum{_projectNameWithUnderscore} WHERE StrQuotaId={_quotaId} and StrRespondent in (SELECT ResRespondent FROM #PrecompiledRespondent)");
      strataQuery.AppendLine();

      // Without an increment question only StrRespondent is filled. Otherwise the select also
      // supplies IncrementValue, in that column order.
      string insertStatement = String.IsNullOrWhiteSpace(_incrementQuestion) ?
        $"	INSERT INTO @TempStratum ( StrRespondent)" :
        $"	INSERT INTO @TempStratum ( StrRespondent, IncrementValue)";

      strataQuery.AppendLine(insertStatement);
      strataQuery.AppendLine(Indent(respondentQuery));
      strataQuery.AppendLine("END");

      return strataQuery.ToString();
    }

    private string Indent(string source)
    {
      // Prefixes the first line and every line after a CRLF with a tab: "A\r\nB" becomes
      // "\tA\r\n\tB". Bare LF breaks are not indented.
      return "\t" + source.Replace("\r\n", "\r\n\t");
    }

    private string GetImportationWaveFilterExpression(int importationWaveNo, string respondentTableName)
    {
      // Wave 3 on table Respondent gives "Respondent.ResWaveImportNo=3". A wave of 0 or less gives
      // an empty string, which adds no filter.
      return importationWaveNo > 0 ? $"{respondentTableName}.ResWaveImportNo={importationWaveNo}" : string.Empty;
    }



    /// <summary>
    /// From here the overloads each supply one default (wave 0, container 0, empty increment
    /// question) or convert one argument, and they end in the nine-argument builder that does the
    /// work.
    /// </summary>
    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed)
    {
      return BuildRespondentsOrIdQuery(projectNameWithUnderscore, respondentTableName, parsingResult, parameters, idOnly, sortByResSeed, 0);
    }

    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, FilterQueryFieldList fieldList, bool sortByResSeed)
    {
      return BuildRespondentsOrIdQuery(projectNameWithUnderscore, respondentTableName, parsingResult, parameters, fieldList, sortByResSeed, string.Empty);
    }

    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, FilterQueryFieldList fieldList, bool sortByResSeed, string incrementQuestion)
    {
      return BuildRespondentsOrIdQuery(projectNameWithUnderscore, respondentTableName, parsingResult, parameters, fieldList, sortByResSeed, 0, incrementQuestion);
    }

    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed, int importationWaveNo)
    {
      return BuildRespondentsOrIdQuery(projectNameWithUnderscore, respondentTableName, parsingResult, parameters, idOnly, sortByResSeed, importationWaveNo, 0);
    }

    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, FilterQueryFieldList fieldList, bool sortByResSeed, int importationWaveNo)
    {
      return BuildRespondentsOrIdQuery(projectNameWithUnderscore, respondentTableName, parsingResult, parameters, fieldList, sortByResSeed, importationWaveNo, string.Empty);
    }

    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, FilterQueryFieldList fieldList, bool sortByResSeed, int importationWaveNo, string incrementQuestion)
    {
      return BuildRespondentsOrIdQuery(projectNameWithUnderscore, respondentTableName, parsingResult, parameters, fieldList, sortByResSeed, importationWaveNo, 0, incrementQuestion);
    }

    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed, int importationWaveNo, int _projectContainerId)
    {
      // The number of question columns defaults to 0 when there are no parameters or no
      // QuestionList.
      int resultCodesCount = 0;
      if (parameters != null && parameters.QuestionList != null)
      {
        resultCodesCount = parameters.QuestionList.Count;
      }
      // The field list is derived from idOnly, the sort flag, the column count and the table name,
      // and it decides what the outer SELECT returns.
      FilterQueryFieldList fieldList = new FilterQueryFieldList(idOnly, sortByResSeed, resultCodesCount, respondentTableName);
      return BuildRespondentsOrIdQuery(projectNameWithUnderscore, respondentTableName, parsingResult, parameters, fieldList, sortByResSeed, importationWaveNo, _projectContainerId);

    }

    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, FilterQueryFieldList fieldList, bool sortByResSeed, int importationWaveNo, int _projectContainerId)
    {
      return BuildRespondentsOrIdQuery(projectNameWithUnderscore, respondentTableName, parsingResult, parameters, fieldList, sortByResSeed, importationWaveNo, _projectContainerId, string.Empty);
    }

    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, FilterQueryFieldList fieldList, bool sortByResSeed, int importationWaveNo, int _projectContainerId, string incrementQuestion)
    {
      // The wave number is turned into a table-qualified expression here, so the final builder
      // only appends text.
      string importationWaveFilterExpression = GetImportationWaveFilterExpression(importationWaveNo, respondentTableName);
      return BuildRespondentsOrIdQuery(projectNameWithUnderscore, respondentTableName, parsingResult, parameters, fieldList, sortByResSeed, importationWaveFilterExpression, _projectContainerId, incrementQuestion);
    }

    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, FilterQueryFieldList fieldList, bool sortByResSeed, string importationWaveFilterExpression, int _projectContainerId)
    {
      return BuildRespondentsOrIdQuery(projectNameWithUnderscore, respondentTableName, parsingResult, parameters, fieldList, sortByResSeed, importationWaveFilterExpression, _projectContainerId, string.Empty);
    }

    private string BuildRespondentsOrIdQuery(string projectNameWithUnderscore, string respondentTableName, ParsingResult parsingResult, RespondentFilterParameters parameters, FilterQueryFieldList fieldList, bool sortByResSeed, string importationWaveFilterExpression, int _projectContainerId, string incrementQuestion)
    {
      // Build the SQL respondent filter

      string SQLStatement = string.Empty;

      // A null suffix is treated as empty, and an empty table name falls back to the bare
      // Respondent table.
      if (projectNameWithUnderscore == null) projectNameWithUnderscore = string.Empty;
      if (string.IsNullOrEmpty(respondentTableName)) respondentTableName = CST_RESPONDENTTABLENAME;

      //set parameters
      sectionsGenerator.AliasList = parsingResult.AliasList;
      // Alias lists are pushed into the shared generator before GenerateWhereClause, which reads
      // them together with the AST and the field list's IdOnly flag.
      sectionsGenerator.AliasMaskList = parsingResult.AliasMaskList;

      //construct the SQL where clause
      string whereClause = sectionsGenerator.GenerateWhereClause(parsingResult.ast, fieldList.IdOnly);

      // The equation is wrapped so the added condition cannot change its grouping: "Q1=1 OR Q2=2"
      // plus wave 3 gives "(Q1=1 OR Q2=2) AND Respondent.ResWaveImportNo=3".
      if (!string.IsNullOrEmpty(importationWaveFilterExpression))
      {
        if (whereClause.Length > 0)
        {
          whereClause = string.Format("({0}) AND ", whereClause);
        }
        whereClause = whereClause + importationWaveFilterExpression;
      }
      //Remove quotas of one stategy when check stratum flag and check for a single stategy
      string strataClause = (fieldList.ExcludeQuotaId != 0) ? string.Format(EXCLUDE_STRATUM_CONDITION, fieldList.ExcludeQuotaId) : string.Empty;
      // Added last and wrapped the same way, so all earlier equation and wave conditions stay
      // grouped together ahead of the stratum exclusion.
      if (!string.IsNullOrEmpty(strataClause))
      {
        if (whereClause.Length > 0)
        {
          whereClause = $"({whereClause})\r\n\tAND ";
        }
        whereClause = whereClause + strataClause;
      }


      // This becomes the outer WHERE on derived table a, or, when empty, selects the simple
      // template below.
      if (whereClause != "")
        whereClause = "\r\nWHERE " + whereClause;

      // Build where criteria from filter parameters

      string respondentWhereCriteria = "";
      // Stays empty unless QuestionHasOpenEnd is set, so the open-end slot in the template adds
      // nothing.
      string respondenctOpenEndJoinCriteria = "";

      if (parameters != null)
      {
        // Case values not listed leave the criteria empty, so respondents are not filtered by
        // completion or call state.
        switch (parameters.RespondentCase)
        {
          case RespondentFilterParameters.CaseEnumeration.completed:
            respondentWhereCriteria = "ResCompleted=1";
            break;
          case RespondentFilterParameters.CaseEnumeration.notCompleted:
            respondentWhereCriteria = "ResCompleted=0 and ResCall=1";
            break;
          case RespondentFilterParameters.CaseEnumeration.used:
            respondentWhereCriteria = "ResCall=1";
            break;
          case RespondentFilterParameters.CaseEnumeration.unused:
            respondentWhereCriteria = "ResCall=0";
            break;
          case RespondentFilterParameters.CaseEnumeration.completed_and_unused:
            respondentWhereCriteria = "(ResCompleted=1 OR ResCall=0)";
            break;
          case RespondentFilterParameters.CaseEnumeration.notCompleted_and_unused:
            respondentWhereCriteria = "ResCompleted=0";
            break;

        }

        // Missing records replace any case criterion set above instead of combining with it. The
        // clause requires a used record with no callback date, and then either of two things. The
        // first is that the wave is below MAX WAVES (or MAX WAVES is 0), the result code is a
        // callback rule, and no non-callback rule's count equals this result's Historic count. The
        // second is that ResCompPredictive is set and the row was modified more than 5 minutes
        // ago.
        if (parameters.IsMissingRecords)
        {
          StringBuilder missingRecordsWhereClause = new StringBuilder();

          missingRecordsWhereClause.Append("ResCall=1 and ResCallBackDate<=0 and ");
          missingRecordsWhereClause.Append("(");
          missingRecordsWhereClause.Append("((");
          missingRecordsWhereClause.Append("(SELECT insvalue FROM installation where inssection='RULES' and insident='MAX WAVES') = 0 or ");
          missingRecordsWhereClause.Append("reswaveno < (SELECT insvalue FROM installation where inssection='RULES' and insident='MAX WAVES'))");
          missingRecordsWhereClause.Append(" and rescoderesult in (SELECT rulresult FROM rules where rulcallback=1)");
          missingRecordsWhereClause.Append("  and (SELECT count(*) FROM rules ");
          missingRecordsWhereClause.Append("inner join respondent on rescoderesult = rulresult ");
          missingRecordsWhereClause.Append(" and rulcount = (SELECT count(*) FROM Historic where HisRespondent = resrespondent and HisResult = rescoderesult)");
          missingRecordsWhereClause.Append(" and resrespondent = Respondent.resrespondent and rulcallback = 0) = 0");
          missingRecordsWhereClause.Append(")");
          missingRecordsWhereClause.Append(" or ");
          missingRecordsWhereClause.Append("(ResCompPredictive=1 and DATEDIFF(minute, Respondent.modified, getutcdate()) > 5)");
          missingRecordsWhereClause.Append(")");
          respondentWhereCriteria = missingRecordsWhereClause.ToString();
        }
        else if (parameters.IsCallBack)
        {
          // The callback filter is ignored when missing records are requested, because that clause
          // already requires ResCallBackDate<=0.
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, "ResCallBackDate>0", false);
        }

        //location
        if (parameters.Location != string.Empty)
        {
          // The value "server", in any case, also admits rows with a blank Location. Other values
          // must match exactly after quote escaping.
          string locationFilter = null;
          if (parameters.Location.ToLower() == "server")
          {
            locationFilter = " Location='" + EscapeSqlLiteral(parameters.Location) + "' OR Location = null OR Location = '' ";

          }
          else
          {
            locationFilter = " Location='" + EscapeSqlLiteral(parameters.Location) + "' ";

          }
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, locationFilter, false);
        }

        //last dialing mode
        if (parameters.LastDialingMode != RespondentFilterParameters.HistoryDialingModeEnum.All)
        {
          // The count is 1 only when the respondent's Historic row with the highest call number
          // used the given dialing mode. It therefore tests the last call, not any call.
          string lastDialingModeFilter = string.Format(" ( SELECT TOP 1 COUNT(*) FROM Historic WITH(nolock) WHERE HisRespondent = ResRespondent AND Historic.DialingMode = {0} AND HisCallNumber = ( SELECT MAX(HisCallNumber) FROM Historic WITH(nolock) WHERE HisRespondent = ResRespondent ) ) = 1 ", Convert.ToInt32(parameters.LastDialingMode));
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, lastDialingModeFilter, false);
        }

        //dialing mode
        if (parameters.DialingMode != RespondentFilterParameters.DialingModeEnum.All)
        {
          // The enum's integer value is compared directly with the respondent's DialingMode
          // column.
          string dialingModeFilter = string.Format(" DialingMode = {0} ", Convert.ToInt32(parameters.DialingMode));
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, dialingModeFilter, false);
        }

        //exclude respondents in closed strata
        if (parameters.IsNotInClosedStrata)
        {
          // Respondents in closed strata are recognised by ResBlocked, so the Stratum table is not
          // queried here.
          respondentWhereCriteria = 
            Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, "ResBlocked=0", false);

        }

        if (parameters.ExcludeRecordsInInterview)
        {
          // Drops respondents that have an active web session in interview for this container id.
          // ResCompPredictive=0 is added only outside missing-records mode, because ANDing it
          // there would cancel the predictive branch of the missing-records clause.
          string excludeRecordsInInterview = "(";
          excludeRecordsInInterview += "(not exists (SELECT CurrentRecord FROM IntWeb_ActiveSessions where CurrentRecord=resrespondent and projectId=" + _projectContainerId.ToString() + " and InInterview=1))";
          if (!parameters.IsMissingRecords)
          {
            excludeRecordsInInterview += " and ResCompPredictive=0";
          }
          excludeRecordsInInterview += ")";
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, excludeRecordsInInterview, false);
        }

        if (parameters.RespondentState != RespondentFilterParameters.RespondentStateEnum.all)
        {
          // The enum's integer value is compared directly with ResActive. The all value skips this
          // filter.
          string respondentState = string.Format("ResActive={0}", (int)parameters.RespondentState);
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, respondentState, false);
        }

        //ajout filtre de date
        string lastCallSql;
        // The flag picks which Tools helper builds the last-call date range, in the user's time
        // zone. Its result is always combined.
        if (!parameters.IsLastCallDateTimeTreadtedSeperatly)
        {
          lastCallSql = Torrira.Common.Sql.Tools.BuildDateRangeSqlCondition("ResLastCallDate", parameters.LastCallDateTime, parameters.UserTimeZone);
        }
        else
        {
          lastCallSql = Torrira.Common.Sql.Tools.BuildDateTimeTreatedSeperatelyRangeSqlCondition("ResLastCallDate", parameters.LastCallDateTime, parameters.UserTimeZone);
        }
        respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, lastCallSql, false);

        //ajout filtre de date
        if (!parameters.IsMissingRecords)
        {
          // Skipped in missing-records mode, which already demands ResCallBackDate<=0, so a
          // callback date range could only empty the result.
          string callbackSql;
          if (!parameters.IsCallbackDateTimeTreatedSeperatly)
          {
            callbackSql = Torrira.Common.Sql.Tools.BuildDateRangeSqlCondition("ResCallBackDate", parameters.CallBackDateTime, parameters.UserTimeZone);
          }
          else
          {
            callbackSql = Torrira.Common.Sql.Tools.BuildDateTimeTreatedSeperatelyRangeSqlCondition("ResCallBackDate", parameters.CallBackDateTime, parameters.UserTimeZone);
          }
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, callbackSql, false);
        }

        //ajout filtre d'interviewer
        if (!parameters.InterviewerIds.All)
        {
          // The interviewer filter is only added when not every interviewer is selected. Result
          // codes, by contrast, are always passed to ConcatSqlCondition.
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, parameters.InterviewerIds.BuildSqlCondition("ResIntervCall", true),
              false, true);
        }

        //ajout filtre des codeResult
        respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, parameters.ResultCodes.BuildSqlCondition("ResCodeResult", true),
            false, true);

        // Add last call result code filter
        if (parameters.LastCallResultCodes.Count() > 0)
        {
          // Matches respondents whose latest Historic call, found by highest call number, ended
          // with one of the listed result codes.
          string lastCallResultCodeFilter = string.Format(" ( SELECT TOP 1 COUNT(*) FROM Historic WITH(nolock) WHERE HisRespondent = ResRespondent " +
            "AND Historic.HisResult in {0} AND HisCallNumber = ( SELECT MAX(HisCallNumber) \r\n" +
            "                            FROM Historic WITH(nolock) WHERE HisRespondent = ResRespondent ) ) = 1 ",
            parameters.LastCallResultCodes.BuildSqlInClause(true));
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, lastCallResultCodeFilter, false);
        }
        // Languages go through ConcatSqlCondition with the same trailing true argument used for
        // interviewer and result-code conditions.
        respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, parameters.Languages.BuildSqlCondition("ResLanguage", false),
            false, true);

        //timeSlotMode
        if (parameters.TimeSlotMode != RespondentFilterParameters.TimeSlotModeEnum.All)
        {
          // The time slot's integer value is written as a quoted literal: a mode with value 2
          // gives ResTimeSlot = '2'.
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, string.Format("ResTimeSlot = '{0}'", (int)parameters.TimeSlotMode), false);

        }

        // The WHERE keyword is prefixed only when there are criteria, so the templates can place
        // this slot directly after the joins.
        if (respondentWhereCriteria != "")
          respondentWhereCriteria = "\r\nwhere " + respondentWhereCriteria;

        if (parameters.QuestionHasOpenEnd != "")
        {
          // The open-end question alias is uppercased and quote-escaped before being written into
          // the join literal.
          respondenctOpenEndJoinCriteria = string.Format(FILTER_JOIN_OPEN_END, projectNameWithUnderscore, EscapeSqlLiteral(parameters.QuestionHasOpenEnd.ToUpper()));
        }
      }

      // Build sort clause from parameters

      string sortClause = "";

      // Sorting by seed is a plain ORDER BY ResSeed appended at the end of the statement.
      if (sortByResSeed)
        sortClause = FILTER_SORT;

      // The field list object renders the outer SELECT list, such as only ids or full rows,
      // according to its constructor arguments.
      string respondentFieldsList = fieldList.ToSqlQueryFieldList();

      // With no equation clause and no question columns, no answer joins are needed, so a
      // single-level select is returned. The TOP variant is used when maxResults is positive.
      if ((whereClause == ""))
        if ((parameters == null || parameters.QuestionList.Count == 0))
        {
          SQLStatement = maxResults > 0 ? string.Format(FILTER_BODY_WITHOUT_EQUATION_TOP, projectNameWithUnderscore, respondentFieldsList, respondenctOpenEndJoinCriteria, respondentWhereCriteria, sortClause, maxResults) : string.Format(FILTER_BODY_WITHOUT_EQUATION, projectNameWithUnderscore, respondentFieldsList, respondenctOpenEndJoinCriteria, respondentWhereCriteria, sortClause);

          // The final SQL is also stored back on the parameters object, and this happens on every
          // return path.
          if (parameters != null)
          {
            parameters.SQLStatementWithOrWithoutEquation = SQLStatement;
          }

          return SQLStatement;
        }

      string respondentFieldsWithEquation = "";
      int mentionAliasIndex = 0;

      // Build left outer join clause from parameters
      if ((parameters != null) && (parameters.QuestionList.Count > 0))
      {
        //for all questions selected in columns
        IDictionaryEnumerator questionEnum = parameters.QuestionList.GetEnumerator();

        // Question-list mode adds one unmentioned join per selected question, numbered t0, t1, and
        // so on in QuestionList order.
        while (questionEnum.MoveNext())
        {
          string questionAlias = questionEnum.Key.ToString().ToUpper();

          respondentFieldsWithEquation += string.Format(FILTER_JOIN, projectNameWithUnderscore, mentionAliasIndex++, EscapeSqlLiteral(questionAlias));
        }
      }
      else
      {
        ////for all questions based on equation
        for (int aliasIndex = 0; aliasIndex < parsingResult.AliasList.Count; aliasIndex++)
        {
          // Equation mode adds one join per mention in AliasList order. The counter therefore
          // advances exactly like mapCounter below, and each t{n} matches its map entry.
          string questionAlias = (string)parsingResult.AliasList.GetKey(aliasIndex);
          int mentionCount = (int)parsingResult.AliasList.GetByIndex(aliasIndex);
          for (int mention = 1; mention <= mentionCount; mention++)
          {
            respondentFieldsWithEquation += string.Format(FILTER_JOIN_MENTION, projectNameWithUnderscore, mentionAliasIndex++, questionAlias, mention);
          }
        }
      }

      // Build SQL fields clause from parameters

      //fieldsAlreadyMade is used to not select the same field twice, especially when a float question is used more than once in the equation editor
      ArrayList fieldsAlreadyMade = new ArrayList();

      // The inner select always starts with every respondent column. Answer columns are appended
      // to it.
      string respondentFieldsNewList = "Respondent.*";

      // Map each question mention to its join index
      Hashtable m_aliasIndexMap = new Hashtable();
      // Key is the uppercased alias followed by the mention number. With AliasList {Q1: 2, Q2: 1}
      // the map becomes Q11→0, Q12→1, Q21→2, which are the t-indexes of the joins.
      int mapCounter = 0;

      for (int aliasIndex = 0; aliasIndex < parsingResult.AliasList.Count; aliasIndex++)
      {
        string questionAlias = parsingResult.AliasList.GetKey(aliasIndex).ToString().ToUpper();
        int mentionCount = (int)parsingResult.AliasList[questionAlias];
        for (int mention = 1; mention <= mentionCount; mention++)
        {
          string index = questionAlias + mention.ToString();
          m_aliasIndexMap[index] = mapCounter++;
        }
      }

      //if equation is used
      if ((parameters == null || parameters.QuestionList.Count == 0))
      {
        // Equation mode emits a text column per mention for each question token. A token seen
        // again is skipped through fieldsAlreadyMade, so repeated use in the equation does not
        // duplicate columns.
        foreach (antlr.Token tok in parsingResult.QuestionTokens)
        {
          string questionAlias = tok.getText().ToUpper();
          int mentionCount = (int)parsingResult.AliasList[questionAlias];

          if (!fieldsAlreadyMade.Contains(questionAlias))
          {
            fieldsAlreadyMade.Add(questionAlias);
            int index = parsingResult.AliasList.IndexOfKey(questionAlias);
            for (int mention = 1; mention <= mentionCount; mention++)
            {
              string qstAlias = questionAlias + mention.ToString();
              int indexInDictionary = (int)m_aliasIndexMap[qstAlias];
              respondentFieldsNewList = respondentFieldsNewList + ", " + string.Format(FILTER_FIELDS, indexInDictionary, questionAlias + "_" + mention.ToString());
            }
          }
        }

        // For all floating point questions
        foreach (antlr.Token tok in parsingResult.FloatQuestionTokens)
        {
          // Float columns use the key alias+"float", so the same question can appear both as text
          // (Q5_1) and as float (Q5float_1) without either blocking the other.
          string questionAlias = tok.getText().ToUpper();

          string stringVarName = questionAlias + "float";

          int mentionCount = (int)parsingResult.AliasList[questionAlias];
          if (!fieldsAlreadyMade.Contains(stringVarName))
          {
            fieldsAlreadyMade.Add(stringVarName);
            for (int mention = 1; mention <= mentionCount; mention++)
            {
              string qstAlias = questionAlias + mention.ToString();
              int indexInDictionary = (int)m_aliasIndexMap[qstAlias];

              respondentFieldsNewList = respondentFieldsNewList + ", " + string.Format(FILTER_FLOAT_FIELDS, projectNameWithUnderscore, indexInDictionary, stringVarName + "_" + mention.ToString());
            }
          }
        }
      }
      else // question filter is used
      {
        // Marks QuestionList entries that are float tokens by setting their value to true. This
        // changes the caller's parameters object, and the change is read back by the cast to bool
        // below.
        foreach (antlr.Token tok in parsingResult.FloatQuestionTokens)
        {
          string questionAlias = tok.getText().ToUpper();
          int questionIndex = parameters.QuestionList.IndexOfKey(questionAlias);
          if (questionIndex >= 0)
          {
            //set question as a floating question
            parameters.QuestionList.SetByIndex(questionIndex, true);
          }
        }

        // For each selected question, every mention from AliasList gets either a float or a text
        // column. The join index comes from the alias map.
        IDictionaryEnumerator questionEnum = parameters.QuestionList.GetEnumerator();
        while (questionEnum.MoveNext())
        {
          string questionAlias = questionEnum.Key.ToString().ToUpper();
          bool floatQuestion = (bool)questionEnum.Value;
          int mentionCount = (int)parsingResult.AliasList[questionAlias];

          for (int mention = 1; mention <= mentionCount; mention++)
          {
            string qstAlias = questionAlias + mention.ToString();
            int indexInDictionary = (int)m_aliasIndexMap[qstAlias];

            if (floatQuestion)
            {
              string floatAlias = questionAlias + "float_" + mention.ToString();
              fieldsAlreadyMade.Add(floatAlias);
              respondentFieldsNewList = respondentFieldsNewList + ", " + string.Format(FILTER_FLOAT_FIELDS, projectNameWithUnderscore, indexInDictionary, floatAlias);
            }
            else
            {
              respondentFieldsNewList = respondentFieldsNewList + ", " + string.Format(FILTER_FIELDS, indexInDictionary, questionAlias + "_" + mention.ToString());
              fieldsAlreadyMade.Add(questionAlias);
            }
          }
        }
      }

      // A positive row cap takes precedence over the increment question and uses the DISTINCT TOP
      // template.
      if (maxResults > 0)
        SQLStatement = string.Format(FILTER_BODY_WITH_EQUATION_TOP, projectNameWithUnderscore,
          respondentFieldsList, respondentFieldsNewList, respondenctOpenEndJoinCriteria, respondentFieldsWithEquation,
          respondentWhereCriteria, whereClause, sortClause, maxResults);
      else
      {
        // The increment template ignores parameter criteria, answer joins and sort, and selects
        // only the field list plus IncrementValue from respondentTableName.
        if (!string.IsNullOrWhiteSpace(incrementQuestion))
        {
          SQLStatement = string.Format(FILTER_BODY_WITH_EQUATION_INC, respondentTableName,
              respondentFieldsList, whereClause, EscapeSqlLiteral(incrementQuestion));
        }
        else
        {
          // The default path nests respondent criteria and answer joins inside derived table a and
          // applies the equation WHERE and sort outside it.
          SQLStatement = string.Format(FILTER_BODY_WITH_EQUATION, respondentTableName,
          respondentFieldsList, respondentFieldsNewList, respondenctOpenEndJoinCriteria, respondentFieldsWithEquation,
          respondentWhereCriteria, whereClause, sortClause);
        }


      }

      if (parameters != null)
      {
        parameters.SQLStatementWithOrWithoutEquation = SQLStatement;
      }

      return SQLStatement;

    } //buildRespondentsQuery

    /// <summary>
    /// The Capi overloads mirror the main chain, defaulting the wave number and container id to 0.
    /// </summary>
    private string BuildRespondentsOrIdQueryCapi(string projectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed)
    {
      return BuildRespondentsOrIdQueryCapi(projectNameWithUnderscore, parsingResult, parameters, idOnly, sortByResSeed, 0);
    }

    private string BuildRespondentsOrIdQueryCapi(string projectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed, int importationWaveNo)
    {
      return BuildRespondentsOrIdQueryCapi(projectNameWithUnderscore, parsingResult, parameters, idOnly, sortByResSeed, importationWaveNo, 0);
    }

    /// <summary>
    /// Builds the same shape of query as the main builder, but with hard-coded field lists instead
    /// of FilterQueryFieldList. It always reads the default Respondent table, never adds TOP, and
    /// has no stratum exclusion or increment question.
    /// </summary>
    private string BuildRespondentsOrIdQueryCapi(string projectNameWithUnderscore, ParsingResult parsingResult, RespondentFilterParameters parameters, bool idOnly, bool sortByResSeed, int importationWaveNo, int _projectContainerId)
    {
      // Build the SQL respondent filter

      string SQLStatement = string.Empty;

      if (projectNameWithUnderscore == null) projectNameWithUnderscore = "";

      //set parameters
      sectionsGenerator.AliasList = parsingResult.AliasList;
      // Shared generator state is set exactly as in the main builder, but GenerateWhereClause is
      // called without the IdOnly flag.
      sectionsGenerator.AliasMaskList = parsingResult.AliasMaskList;

      //construct the SQL where clause
      string whereClause = sectionsGenerator.GenerateWhereClause(parsingResult.ast);
      // The wave condition is unqualified here: wave 3 gives "(...) and resWaveImportNo=3", or
      // "resWaveImportNo=3" alone when there is no equation.
      if (importationWaveNo > 0)
      {
        if (whereClause.Length > 0)
          whereClause = string.Format("({0}) and", whereClause);
        whereClause = whereClause + " resWaveImportNo=" + importationWaveNo.ToString();
      }

      if (whereClause != "")
        whereClause = "\r\nwhere " + whereClause;

      // Build where criteria from filter parameters

      string respondentWhereCriteria = "";
      string respondenctOpenEndJoinCriteria = "";

      if (parameters != null)
      {
        switch (parameters.RespondentCase)
        {
          case RespondentFilterParameters.CaseEnumeration.completed:
            respondentWhereCriteria = "ResCompleted=1";
            break;
          case RespondentFilterParameters.CaseEnumeration.notCompleted:
            respondentWhereCriteria = "ResCompleted=0 and ResCall=1";
            break;
          case RespondentFilterParameters.CaseEnumeration.used:
            respondentWhereCriteria = "ResCall=1";
            break;
          case RespondentFilterParameters.CaseEnumeration.unused:
            respondentWhereCriteria = "ResCall=0";
            break;
          case RespondentFilterParameters.CaseEnumeration.completed_and_unused:
            respondentWhereCriteria = "(ResCompleted=1 OR ResCall=0)";
            break;
          case RespondentFilterParameters.CaseEnumeration.notCompleted_and_unused:
            respondentWhereCriteria = "ResCompleted=0";
            break;

        }

        /* Missing Records
         * Respondent outcome is in max waves outcomes ( or max wave = 0) 
         * 
         * AND 
         * Respondent outcome is in wave  resculated = 0 or configured for callback
         * 
         * OR Respondent is being interviewed on CATI and CAPI while being detected as Missing for more than 5 minutes
         */
        if (parameters.IsMissingRecords)
        {
          StringBuilder missingRecordsWhereClause = new StringBuilder();

          missingRecordsWhereClause.Append("ResCall=1 and ResCallBackDate<=0 and ");
          missingRecordsWhereClause.Append("(");
          missingRecordsWhereClause.Append("((");
          missingRecordsWhereClause.Append("(SELECT insvalue FROM installation where inssection='RULES' and insident='MAX WAVES') = 0 or ");
          missingRecordsWhereClause.Append("reswaveno < (SELECT insvalue FROM installation where inssection='RULES' and insident='MAX WAVES'))");
          missingRecordsWhereClause.Append(" and rescoderesult in (SELECT rulresult FROM rules where rulcallback=1)");
          missingRecordsWhereClause.Append("  and (SELECT count(*) FROM rules ");
          missingRecordsWhereClause.Append("inner join respondent on rescoderesult = rulresult ");
          missingRecordsWhereClause.Append(" and rulcount = (SELECT count(*) FROM Historic where HisRespondent = resrespondent and HisResult = rescoderesult)");
          missingRecordsWhereClause.Append(" and resrespondent = Respondent.resrespondent and rulcallback = 0) = 0");
          missingRecordsWhereClause.Append(")");
          missingRecordsWhereClause.Append(" or ");
          missingRecordsWhereClause.Append("(ResCompPredictive=1 and DATEDIFF(minute, Respondent.modified, getutcdate()) > 5)");
          missingRecordsWhereClause.Append(")");
          respondentWhereCriteria = missingRecordsWhereClause.ToString();
        }
        else if (parameters.IsCallBack)
        {
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, "ResCallBackDate>0", false);
        }

        //location
        if (parameters.Location != string.Empty)
        {
          string locationFilter = null;
          if (parameters.Location.ToLower() == "server")
          {
            locationFilter = " Location='" + EscapeSqlLiteral(parameters.Location) + "' OR Location = null OR Location = '' ";

          }
          else
          {
            locationFilter = " Location='" + EscapeSqlLiteral(parameters.Location) + "' ";

          }
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, locationFilter, false);
        }

        //last dialing mode
        if (parameters.LastDialingMode != RespondentFilterParameters.HistoryDialingModeEnum.All)
        {
          // Same last-call dialing test as the main builder, but the Historic subqueries here have
          // no NOLOCK hint.
          string lastDialingModeFilter = string.Format(" ( SELECT TOP 1 COUNT(*) FROM Historic WHERE HisRespondent = ResRespondent AND Historic.DialingMode = {0} AND HisCallNumber = ( SELECT MAX(HisCallNumber) FROM Historic WHERE HisRespondent = ResRespondent ) ) = 1 ", Convert.ToInt32(parameters.LastDialingMode));
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, lastDialingModeFilter, false);
        }

        //dialing mode
        if (parameters.DialingMode != RespondentFilterParameters.DialingModeEnum.All)
        {
          string dialingModeFilter = string.Format(" DialingMode = {0} ", Convert.ToInt32(parameters.DialingMode));
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, dialingModeFilter, false);
        }

        //exclude respondents in closed strata
        if (parameters.IsNotInClosedStrata)
        {
          respondentWhereCriteria =
            Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, "ResBlocked=0", false);

        }

        if (parameters.ExcludeRecordsInInterview)
        {
          string excludeRecordsInInterview = "(";
          excludeRecordsInInterview += "(not exists (SELECT CurrentRecord FROM IntWeb_ActiveSessions where CurrentRecord=resrespondent and projectId=" + _projectContainerId.ToString() + " and InInterview=1))";
          if (!parameters.IsMissingRecords)
          {
            excludeRecordsInInterview += " and ResCompPredictive=0";
          }
          excludeRecordsInInterview += ")";
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, excludeRecordsInInterview, false);
        }

        if (parameters.RespondentState != RespondentFilterParameters.RespondentStateEnum.all)
        {
          string respondentState = string.Format("ResActive={0}", (int)parameters.RespondentState);
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, respondentState, false);
        }

        //ajout filtre de date
        string lastCallSql;
        if (!parameters.IsLastCallDateTimeTreadtedSeperatly)
        {
          lastCallSql = Torrira.Common.Sql.Tools.BuildDateRangeSqlCondition("ResLastCallDate", parameters.LastCallDateTime, parameters.UserTimeZone);
        }
        else
        {
          lastCallSql = Torrira.Common.Sql.Tools.BuildDateTimeTreatedSeperatelyRangeSqlCondition("ResLastCallDate", parameters.LastCallDateTime, parameters.UserTimeZone);
        }
        respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, lastCallSql, false);

        //ajout filtre de date
        if (!parameters.IsMissingRecords)
        {
          string callbackSql;
          if (!parameters.IsCallbackDateTimeTreatedSeperatly)
          {
            callbackSql = Torrira.Common.Sql.Tools.BuildDateRangeSqlCondition("ResCallBackDate", parameters.CallBackDateTime, parameters.UserTimeZone);
          }
          else
          {
            callbackSql = Torrira.Common.Sql.Tools.BuildDateTimeTreatedSeperatelyRangeSqlCondition("ResCallBackDate", parameters.CallBackDateTime, parameters.UserTimeZone);
          }
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, callbackSql, false);
        }

        //ajout filtre d'interviewer
        if (!parameters.InterviewerIds.All)
        {
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, parameters.InterviewerIds.BuildSqlCondition("ResIntervCall", true),
              false, true);
        }

        //ajout filtre des codeResult
        respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, parameters.ResultCodes.BuildSqlCondition("ResCodeResult", true),
            false, true);

        // Unlike the main builder, no last-call result code filter is applied before the language
        // condition.
        respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, parameters.Languages.BuildSqlCondition("ResLanguage", false),
            false, true);

        //timeSlotMode
        if (parameters.TimeSlotMode != RespondentFilterParameters.TimeSlotModeEnum.All)
        {
          respondentWhereCriteria = Torrira.Common.Sql.Tools.ConcatSqlCondition(respondentWhereCriteria, string.Format("ResTimeSlot = '{0}'", (int)parameters.TimeSlotMode), false);

        }

        if (respondentWhereCriteria != "")
          respondentWhereCriteria = "\r\nwhere " + respondentWhereCriteria;

        if (parameters.QuestionHasOpenEnd != "")
        {
          respondenctOpenEndJoinCriteria = string.Format(FILTER_JOIN_OPEN_END, projectNameWithUnderscore, EscapeSqlLiteral(parameters.QuestionHasOpenEnd.ToUpper()));
        }
      }

      // Build sort clause from parameters

      string sortClause = "";

      if (sortByResSeed)
        sortClause = FILTER_SORT;

      string respondentFieldsList;

      if ((whereClause == ""))
        if ((parameters == null || parameters.QuestionList.Count == 0))
        {
          // Id-only returns just the respondent id. Otherwise all respondent columns are returned.
          if (idOnly)
            respondentFieldsList = "Respondent.ResRespondent";
          else if (parameters == null || parameters.QuestionList.Count == 0)
            respondentFieldsList = "Respondent.* ";
          else
            respondentFieldsList = "*";

          // Always the non-TOP template, whatever maxResults is.
          SQLStatement = string.Format(FILTER_BODY_WITHOUT_EQUATION, projectNameWithUnderscore,
            respondentFieldsList, respondenctOpenEndJoinCriteria, respondentWhereCriteria, sortClause);

          if (parameters != null)
          {
            parameters.SQLStatementWithOrWithoutEquation = SQLStatement;
          }

          return SQLStatement;
        }

      string respondentFieldsWithEquation = "";
      int mentionAliasIndex = 0;

      // Build left outer join clause from parameters
      if ((parameters != null) && (parameters.QuestionList.Count > 0))
      {
        //for all questions selected in columns
        IDictionaryEnumerator questionEnum = parameters.QuestionList.GetEnumerator();

        while (questionEnum.MoveNext())
        {
          string questionAlias = questionEnum.Key.ToString().ToUpper();

          respondentFieldsWithEquation += string.Format(FILTER_JOIN, projectNameWithUnderscore, mentionAliasIndex++, EscapeSqlLiteral(questionAlias));
        }
      }
      else
      {
        ////for all questions based on equation
        for (int aliasIndex = 0; aliasIndex < parsingResult.AliasList.Count; aliasIndex++)
        {
          string questionAlias = (string)parsingResult.AliasList.GetKey(aliasIndex);
          int mentionCount = (int)parsingResult.AliasList.GetByIndex(aliasIndex);
          for (int mention = 1; mention <= mentionCount; mention++)
          {
            respondentFieldsWithEquation += string.Format(FILTER_JOIN_MENTION, projectNameWithUnderscore, mentionAliasIndex++, questionAlias, mention);
          }
        }
      }

      // Build SQL fields clause from parameters

      //fieldsAlreadyMade is used to not select the same field twice, especially when a float question is used more than once in the equation editor
      ArrayList fieldsAlreadyMade = new ArrayList();

      string respondentFieldsNewList;

      //by default all respondent fields are selected
      if (idOnly && sortByResSeed)
      {
        // When sorting, ResSeed is returned with the id so the sort column is also in the result.
        respondentFieldsList = "ResRespondent, ResSeed";
      }
      else if (idOnly)
      {
        respondentFieldsList = "ResRespondent";
      }
      else
      {
        // Full mode lists explicit respondent columns for the outer select instead of using *.
        respondentFieldsList = "ResRespondent,ResLanguage,ResTimeZone,ResCallBackDate,ResIntervCall,ResTimeSlot,ResCallCount,ResLastCallDate,ResVersion,ResPriority,ResCompleted,ResConfidPhone,"
          + "ResSeed,ResPhone,ResCodeResult,ResWaveNo,ResBlocked,ResCompPredictive,ResCall,"
          + "ResMonitored,ResLastCompQuest,ResPreviousCallDate,ResWaveImportNo,projectId,collectmode,modifiedBy,modified,panelistid,ResActive,Location, DialingMode";
      }

      // The inner select starts with all respondent columns, and answer columns are appended below
      // as in the main builder.
      respondentFieldsNewList = "Respondent.* ";

      // Map each question mention to its join index
      Hashtable m_aliasIndexMap = new Hashtable();
      int mapCounter = 0;

      for (int aliasIndex = 0; aliasIndex < parsingResult.AliasList.Count; aliasIndex++)
      {
        string questionAlias = parsingResult.AliasList.GetKey(aliasIndex).ToString().ToUpper();
        int mentionCount = (int)parsingResult.AliasList[questionAlias];
        for (int mention = 1; mention <= mentionCount; mention++)
        {
          string index = questionAlias + mention.ToString();
          m_aliasIndexMap[index] = mapCounter++;
        }
      }

      //if equation is used
      if ((parameters == null || parameters.QuestionList.Count == 0))
      {
        foreach (antlr.Token tok in parsingResult.QuestionTokens)
        {
          string questionAlias = tok.getText().ToUpper();
          int mentionCount = (int)parsingResult.AliasList[questionAlias];

          if (!fieldsAlreadyMade.Contains(questionAlias))
          {
            fieldsAlreadyMade.Add(questionAlias);
            int index = parsingResult.AliasList.IndexOfKey(questionAlias);
            for (int mention = 1; mention <= mentionCount; mention++)
            {
              string qstAlias = questionAlias + mention.ToString();
              int indexInDictionary = (int)m_aliasIndexMap[qstAlias];
              respondentFieldsNewList = respondentFieldsNewList + ", " + string.Format(FILTER_FIELDS, indexInDictionary, questionAlias + "_" + mention.ToString());
            }
          }
        }

        // For all floating point questions
        foreach (antlr.Token tok in parsingResult.FloatQuestionTokens)
        {
          string questionAlias = tok.getText().ToUpper();

          string stringVarName = questionAlias + "float";

          int mentionCount = (int)parsingResult.AliasList[questionAlias];
          if (!fieldsAlreadyMade.Contains(stringVarName))
          {
            fieldsAlreadyMade.Add(stringVarName);
            for (int mention = 1; mention <= mentionCount; mention++)
            {
              string qstAlias = questionAlias + mention.ToString();
              int indexInDictionary = (int)m_aliasIndexMap[qstAlias];

              respondentFieldsNewList = respondentFieldsNewList + ", " + string.Format(FILTER_FLOAT_FIELDS, projectNameWithUnderscore, indexInDictionary, stringVarName + "_" + mention.ToString());
            }
          }
        }
      }
      else // question filter is used
      {
        foreach (antlr.Token tok in parsingResult.FloatQuestionTokens)
        {
          string questionAlias = tok.getText().ToUpper();
          int questionIndex = parameters.QuestionList.IndexOfKey(questionAlias);
          if (questionIndex >= 0)
          {
            //set question as a floating question
            parameters.QuestionList.SetByIndex(questionIndex, true);
          }
        }

        IDictionaryEnumerator questionEnum = parameters.QuestionList.GetEnumerator();
        while (questionEnum.MoveNext())
        {
          string questionAlias = questionEnum.Key.ToString().ToUpper();
          bool floatQuestion = (bool)questionEnum.Value;
          int mentionCount = (int)parsingResult.AliasList[questionAlias];

          for (int mention = 1; mention <= mentionCount; mention++)
          {
            string qstAlias = questionAlias + mention.ToString();
            int indexInDictionary = (int)m_aliasIndexMap[qstAlias];

            if (floatQuestion)
            {
              string floatAlias = questionAlias + "float_" + mention.ToString();
              fieldsAlreadyMade.Add(floatAlias);
              respondentFieldsNewList = respondentFieldsNewList + ", " + string.Format(FILTER_FLOAT_FIELDS, projectNameWithUnderscore, indexInDictionary, floatAlias);
            }
            else
            {
              respondentFieldsNewList = respondentFieldsNewList + ", " + string.Format(FILTER_FIELDS, indexInDictionary, questionAlias + "_" + mention.ToString());
              fieldsAlreadyMade.Add(questionAlias);
            }
          }
        }
      }

      // Always the nested equation template on the project's default respondent table, with the
      // equation WHERE and sort applied outside derived table a.
      SQLStatement = string.Format(FILTER_BODY_WITH_EQUATION, DefaultRespondentTableName(projectNameWithUnderscore),
        respondentFieldsList, respondentFieldsNewList, respondenctOpenEndJoinCriteria, respondentFieldsWithEquation,
        respondentWhereCriteria, whereClause, sortClause);

      if (parameters != null)
      {
        parameters.SQLStatementWithOrWithoutEquation = SQLStatement;
      }

      return SQLStatement;

    } //buildRespondentsQuery    

  } //class
}
