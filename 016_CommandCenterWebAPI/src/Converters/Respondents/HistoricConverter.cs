/*
 * Builds respondent call-history objects from ADO.NET rows and supplies SQL expressions that
 * produce the same history fields. Convert pairs a history table with a separate notes table.
 * ConvertRespondentsHistory reads one flat row that already holds the notes, rule and
 * extended-rule columns, and both translate the collect mode through GetCollectValue.
 * GetRespondentsHistorySqlFieldMapping returns SQL text keyed by property name, including
 * translated CASE expressions for collect mode and dialing mode whose labels pass through
 * EscapeSqlLiteral before being embedded as string literals. All translations come from the
 * resource manager held by the InternationalService singleton.
 */
using CommandCenter.API.Definition.CallBack;
using Rule = CommandCenter.API.Definition.CallBack.Rule;
using CommandCenter.API.Definition.Respondents;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using Torrira.Resources.ResourceManager;
using Torrira.Service;

namespace CommandCenter.WebAPI.Converters.Respondents
{
    /// <summary>
    /// Converter for the Respondents Historic.
    /// </summary>
    public class HistoricConverter : DataTableConverter
    {
        /// <summary>
        /// Converts a dataset containing respondents history and their notes into a collection of Historic objects.
        /// </summary>
        /// <param name="ds">The dataset containing respondents history and notes.</param>
        /// <param name="language">
        /// Represents language Ids. Used to translate a prompt (for example "DialingMode" into preferred
        /// language).
        /// </param>
        /// <returns>An enumerable collection of Historic objects containing respondent history and associated notes.</returns>
        public static IEnumerable<Historic> Convert(int projectId, DataSet ds, string language)
        {
            // Inner join of the first table (history) with the second (notes) on respondent id
            // plus call number. A history row with no notes row is dropped, and a history row with
            // two matching notes rows yields two Historic objects. Keys are compared as boxed
            // values with Equals, so both tables must use the same column types, and two DBNull
            // keys match each other. Lowercase names such as "hisCallDate" and "rulesid" still
            // resolve because DataRow lookup by name falls back to a case-insensitive match.
            // Nothing runs until the result is enumerated.
            return ds.Tables[0]
                .AsEnumerable().Join(ds.Tables[1].AsEnumerable(),
                                                    historic => new { RespondentId = historic["HisRespondent"], CallNumber = historic["HisCallNumber"] },
                                                    notes => new { RespondentId = notes["HisRespondent"], CallNumber = notes["HisCallNumber"] },
                                                    (historic, notes) => new Historic
                                                    {
                                                        RespondentId = historic.SafeRead<string>("HisRespondent"),
                                                        CallNumber = historic.SafeRead<int>("HisCallNumber"),
                                                        Interviewer = historic.SafeRead<string>("HisInterviewer"),
                                                        Result = historic.SafeRead<string>("HisResult"),
                                                        CallDate = System.Convert.ToDateTime(historic["hisCallDate"]),
                                                        TimeSlot = historic.SafeRead<int>("HisTimeSlot"),
                                                        CallDuration = System.Convert.ToDateTime(historic["HisCallDuration"]),
                                                        Phone = historic["HisPhone"].ToString(),
                                                        CollectMode = historic.SafeRead<int>("HisCollectMode"),
                                                        CollectModeValue = GetCollectValue(historic.SafeRead<int>("HisCollectMode"), language),
                                                        NextCallBack = historic.SafeRead<DateTime?>("NextCallBack"),
                                                        DialingMode = historic["DialingMode"].ToString(),
                                                        RuleId = historic.SafeRead<int>("RuleId"),
                                                        ExtRuleId = historic.SafeRead<int>("ExtRuleId"),
                                                        InterviewerName = historic["HisInterviewerName"].ToString(),
                                                        Notes = new HistoricNotes
                                                        {
                                                            RespondentId = notes["HisRespondent"].ToString(),
                                                            CallNumber = historic.SafeRead<int>("HisCallNumber"),
                                                            Notes = notes["Notes"].ToString()
                                                        },
                                                        Rule = new Rule
                                                        {
                                                            Id = historic.SafeRead<int>("rulesid"),
                                                            Number = historic.SafeRead<int>("rulesRulNumber"),
                                                            Result = historic["rulesRulResult"].ToString(),
                                                            Count = historic.SafeRead<int>("rulesRulCount"),
                                                            Consecutive = historic.SafeRead<bool>("rulesRulConsecutive"),
                                                            Callback = historic.SafeRead<bool>("rulesRulCallback"),
                                                            Interviewer = historic["rulesRulInterviewer"].ToString(),
                                                            Delay = historic.SafeRead<int>("rulesRulDelay"),
                                                            Unit = historic.SafeRead<int>("rulesRulUnit"),
                                                            Priority = historic.SafeRead<int>("rulesRulPriority"),
                                                            PriorityType = historic.SafeRead<int>("rulesRulPriorityType"),
                                                            WaveInc = historic.SafeRead<bool>("rulesRulWaveInc"),
                                                            ProjectId = historic.SafeRead<int>("rulesProjectId"),
                                                            ModifiedBy = historic.SafeRead<int>("rulesModifiedBy"),
                                                            Modified = historic["rulesModified"] != DBNull.Value ? System.Convert.ToDateTime(historic["rulesModified"]) : DateTime.MinValue,
                                                            SynchResult = historic.SafeRead<int>("rulesSynchResult"),
                                                            DialingMode = historic.SafeRead<int>("rulesDialingMode"),
                                                            RestrictionOverride = historic.SafeRead<bool>("rulesRestrictionOverride"),
                                                            Deleted = historic.SafeRead<bool>("rulesDeleted"),
                                                            UploadToA4S = historic.SafeRead<bool>("rulesUploadToA4S"),
                                                            PhoneCyclingBehavior = historic.SafeRead<int>("rulesPhoneCyclingBehavior")
                                                        },
                                                        ExtendedRule = new ExtendedRule
                                                        {
                                                            Id = historic.SafeRead<int>("extendedRulesid"),
                                                            Number = historic.SafeRead<int>("extendedRulesExtNumber"),
                                                            NewResult = historic["extendedRulesExtNewResult"].ToString(),
                                                            LifeState = historic["extendedRulesExtLifeState"].ToString(),
                                                            ResultsSequence = historic["extendedRulesExtResultsSequence"].ToString(),
                                                            Callback = historic.SafeRead<bool>("extendedRulesExtCallback"),
                                                            Interviewer = historic["extendedRulesExtInterviewer"].ToString(),
                                                            Delay = historic.SafeRead<int>("extendedRulesExtDelay"),
                                                            Unit = historic.SafeRead<int>("extendedRulesExtUnit"),
                                                            Priority = historic.SafeRead<int>("extendedRulesExtPriority"),
                                                            PriorityType = historic.SafeRead<int>("extendedRulesExtPriorityType"),
                                                            WaveInc = historic.SafeRead<bool>("extendedRulesExtWaveInc"),
                                                            ProjectId = historic.SafeRead<int>("extendedRulesProjectId"),
                                                            ModifiedBy = historic.SafeRead<int>("extendedRulesModifiedBy"),
                                                            Modified = historic["extendedRulesModified"] != DBNull.Value ? System.Convert.ToDateTime(historic["extendedRulesModified"]) : DateTime.MinValue,
                                                            SynchResult = historic.SafeRead<int>("extendedRulesSynchResult"),
                                                            DialingMode = historic.SafeRead<int>("extendedRulesDialingMode"),
                                                            RestrictionOverride = historic.SafeRead<bool>("extendedRulesRestrictionOverride"),
                                                            Deleted = historic.SafeRead<bool>("extendedRulesDeleted"),
                                                            UploadToA4S = historic.SafeRead<bool>("extendedRulesUploadToA4S"),
                                                            PhoneCyclingBehavior = historic.SafeRead<int>("extendedRulesPhoneCyclingBehavior"),
                                                        }
                                                    });
        }

        /// <summary>
        /// Converts the rows of a DataTable into respondents history.
        /// </summary>
        /// <param name="dt">The DataTable to convert.</param>
        /// <param name="language"> Represents language Ids. Used to translate a prompt (for example "DialingMode" into preferred language). </param>
        /// <returns>Respondents history objects initialized with values from the DataTable rows.</returns>
        public static IEnumerable<Historic> ConvertRespondentsHistory(System.Data.DataTable dt, string language)
        {
            // Maps each row lazily through the single-row overload below. An empty table gives an
            // empty sequence, and the rows are read again on every enumeration.
            return dt.Rows.Cast<DataRow>().Select(row => ConvertRespondentsHistory(row, language));
        }

        /// <summary>
        /// Converts a DataTable row into a respondents history.
        /// </summary>
        /// <param name="row">The DataTable row to convert.</param>
        /// <param name="language"> Represents language Ids. Used to translate a prompt (for example "DialingMode" into preferred language). </param>
        /// <returns>A respondents history object initialized with values from the DataTable row.</returns>
        public static Historic ConvertRespondentsHistory(DataRow row, string language)
        {
            // Expects one flat row carrying history, notes, rule and extended-rule columns.
            // CallDate and CallDuration go through Convert.ToDateTime, which throws
            // InvalidCastException on DBNull, so those columns must be non-null and hold a date or
            // a string it can parse. Columns read with ToString() turn DBNull into an empty
            // string, and a DBNull rule or extended-rule Modified becomes DateTime.MinValue.
            // Unlike Convert, the notes come from this same row rather than from a second table.
            return new Historic
            {
                RespondentId = row.SafeRead<string>("HisRespondent"),
                CallNumber = row.SafeRead<int>("HisCallNumber"),
                Interviewer = row.SafeRead<string>("HisInterviewer"),
                Result = row.SafeRead<string>("HisResult"),
                CallDate = System.Convert.ToDateTime(row["HisCallDate"]),
                TimeSlot = row.SafeRead<int>("HisTimeSlot"),
                CallDuration = System.Convert.ToDateTime(row["HisCallDuration"]),
                Phone = row["HisPhone"].ToString(),
                CollectMode = row.SafeRead<int>("HisCollectMode"),
                CollectModeValue = GetCollectValue(row.SafeRead<int>("HisCollectMode"), language),
                NextCallBack = row.SafeRead<DateTime?>("NextCallBack"),
                DialingMode = row["DialingMode"].ToString(),
                RuleId = row.SafeRead<int>("RuleId"),
                ExtRuleId = row.SafeRead<int>("ExtRuleId"),
                InterviewerName = row["HisInterviewerName"].ToString(),
                Notes = new HistoricNotes
                {
                    RespondentId = row["HisRespondent"].ToString(),
                    CallNumber = row.SafeRead<int>("HisCallNumber"),
                    Notes = row["Notes"].ToString()
                },
                Rule = new Rule
                {
                    Id = row.SafeRead<int>("RulesId"),
                    Number = row.SafeRead<int>("RulesRulNumber"),
                    Result = row["RulesRulResult"].ToString(),
                    Count = row.SafeRead<int>("RulesRulCount"),
                    Consecutive = row.SafeRead<bool>("RulesRulConsecutive"),
                    Callback = row.SafeRead<bool>("RulesRulCallback"),
                    Interviewer = row["RulesRulInterviewer"].ToString(),
                    Delay = row.SafeRead<int>("RulesRulDelay"),
                    Unit = row.SafeRead<int>("RulesRulUnit"),
                    Priority = row.SafeRead<int>("RulesRulPriority"),
                    PriorityType = row.SafeRead<int>("RulesRulPriorityType"),
                    WaveInc = row.SafeRead<bool>("RulesRulWaveInc"),
                    ProjectId = row.SafeRead<int>("RulesprojectId"),
                    ModifiedBy = row.SafeRead<int>("RulesmodifiedBy"),
                    Modified = row["Rulesmodified"] != DBNull.Value ? System.Convert.ToDateTime(row["Rulesmodified"]) : DateTime.MinValue,
                    SynchResult = row.SafeRead<int>("RulesSynchResult"),
                    DialingMode = row.SafeRead<int>("RulesDialingMode"),
                    RestrictionOverride = row.SafeRead<bool>("RulesRestrictionOverride"),
                    Deleted = row.SafeRead<bool>("RulesDeleted"),
                    UploadToA4S = row.SafeRead<bool>("RulesUploadToA4S"),
                    PhoneCyclingBehavior = row.SafeRead<int>("RulesPhoneCyclingBehavior")
                },
                ExtendedRule = new ExtendedRule
                {
                    Id = row.SafeRead<int>("ExtendedRulesId"),
                    Number = row.SafeRead<int>("ExtendedRulesExtNumber"),
                    NewResult = row["ExtendedRulesExtNewResult"].ToString(),
                    LifeState = row["ExtendedRulesExtLifeState"].ToString(),
                    ResultsSequence = row["ExtendedRulesExtResultsSequence"].ToString(),
                    Callback = row.SafeRead<bool>("ExtendedRulesExtCallback"),
                    Interviewer = row["ExtendedRulesExtInterviewer"].ToString(),
                    Delay = row.SafeRead<int>("ExtendedRulesExtDelay"),
                    Unit = row.SafeRead<int>("ExtendedRulesExtUnit"),
                    Priority = row.SafeRead<int>("ExtendedRulesExtPriority"),
                    PriorityType = row.SafeRead<int>("ExtendedRulesExtPriorityType"),
                    WaveInc = row.SafeRead<bool>("ExtendedRulesExtWaveInc"),
                    ProjectId = row.SafeRead<int>("ExtendedRulesprojectId"),
                    ModifiedBy = row.SafeRead<int>("ExtendedRulesmodifiedBy"),
                    Modified = row["ExtendedRulesmodified"] != DBNull.Value ? System.Convert.ToDateTime(row["ExtendedRulesmodified"]) : DateTime.MinValue,
                    SynchResult = row.SafeRead<int>("ExtendedRulesSynchResult"),
                    DialingMode = row.SafeRead<int>("ExtendedRulesDialingMode"),
                    RestrictionOverride = row.SafeRead<bool>("ExtendedRulesRestrictionOverride"),
                    Deleted = row.SafeRead<bool>("ExtendedRulesDeleted"),
                    UploadToA4S = row.SafeRead<bool>("ExtendedRulesUploadToA4S"),
                    PhoneCyclingBehavior = row.SafeRead<int>("ExtendedRulesPhoneCyclingBehavior"),
                }
            };
        }

        /// <summary>
        /// Returns the translated label for a collect-mode code: 0 Admin, 1 CATI, 2 CAWI, 3 CAPI, 4
        /// IVRMM and 9999 Simulation. The same key for each code is used by
        /// GetRespondentsHistoryCollectModeValueSqlFieldMapping, so labels built in C# and in SQL
        /// agree for these codes.
        /// </summary>
        private static string GetCollectValue(int collectMode, string language)
        {
            // The resource manager is fetched from the singleton on every call, and this method
            // runs once for each Historic built by either converter.
            ResourceManager rsManager = InternationalService.Instance.RessourceManagerInstance;
            var collectVal = rsManager.GetStringTranslated("##Browse_CollectMode_Unknow##", language);

            switch (collectMode)
            {
                case 0:
                    collectVal = rsManager.GetStringTranslated("##Browse_CollectMode_Admin##", language);
                    break;
                case 1:
                    collectVal = rsManager.GetStringTranslated("##Browse_CollectMode_CATI##", language);
                    break;
                case 2:
                    collectVal = rsManager.GetStringTranslated("##Browse_CollectMode_CAWI##", language);
                    break;
                case 3:
                    collectVal = rsManager.GetStringTranslated("##Browse_CollectMode_CAPI##", language);
                    break;
                case 4:
                    collectVal = rsManager.GetStringTranslated("##Browse_CollectMode_IVRMM##", language);
                    break;
                case 9999:
                    collectVal = rsManager.GetStringTranslated("##Browse_CollectMode_Simulation##", language);
                    break;
                default:
                    // For any other code, such as 7, the whole string
                    // "##Browse_CollectMode_Unknow## : (7)" is passed to the translator. The SQL
                    // variant instead translates the bare key and appends the code afterwards in
                    // SQL.
                    collectVal = rsManager.GetStringTranslated("##Browse_CollectMode_Unknow## : (" + collectMode + ")", language);
                    break;
            }

            return collectVal;
        }

        /// <summary>
        /// Retrieves the mapping of RespondentsHistory DTO properties to corresponding SQL fields.
        /// </summary>
        /// <param name="language">The language identifier for translations.</param>
        /// <returns>Dictionary mapping RespondentsHistory DTO properties to SQL fields.</returns>
        public static Dictionary<string, string> GetRespondentsHistorySqlFieldMapping(string language)
        {
            // Maps Historic property names to SQL expressions over the [Historic] table. The
            // dictionary ignores case, so "callnumber" and "CallNumber" find the same entry.
            // CallDuration formats the column as seconds in h:mm:ss. For 3725: 3725/3600 = 1 hour;
            // (3725 % 3600)/60 = 2 minutes, padded to '02'; 3725 % 60 = 5 seconds, padded to '05';
            // the result is '1:02:05'. Hours are not padded, and the divisions depend on integer
            // arithmetic. CollectMode treats NULL as 0, matching the CASE built for
            // CollectModeValue.
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "RespondentId", "[Historic].[HisRespondent]" },
                { "CallNumber", "[Historic].[HisCallNumber]" },
                { "Interviewer", "[Historic].[HisInterviewer]" },
                { "InterviewerName", "[dbo].[GetAgentName]([Historic].[HisInterviewer])" },
                { "Result", "[Historic].[HisResult]" },
                { "CallDate", "[Historic].[HisCallDate]" },
                { "TimeSlot", "[Historic].[HisTimeSlot]" },
                { "CallDuration", "CAST(([Historic].[HisCallDuration] / 3600) AS varchar) + ':' + RIGHT('0' + CAST((([Historic].[HisCallDuration] % 3600) / 60) AS varchar), 2) + ':' + RIGHT('0' + CAST(([Historic].[HisCallDuration] % 60) AS varchar), 2)" },
                { "CollectMode", "ISNULL([Historic].[collectMode], 0)" },
                { "CollectModeValue", GetRespondentsHistoryCollectModeValueSqlFieldMapping(language) },
                { "Phone", "[Historic].[HisPhone]" },
                { "DialingMode", GetRespondentsHistoryDialingModeSqlFieldMapping(language) },
                { "RuleId", "[Historic].[RuleId]" },
                { "ExtRuleId", "[Historic].[ExtRuleId]" },
                { "NextCallBack", "[Historic].[NextCallBack]" },
            };
        }

        /// <summary>
        /// Builds a SQL simple CASE on the collect mode, with NULL treated as 0 so a missing mode
        /// is labelled Admin. Codes 0 to 4 and 9999 map to the same resource keys as
        /// GetCollectValue. Each label is escaped before being placed between single quotes.
        /// AppendLine separates the clauses with line breaks, which SQL reads as whitespace.
        /// </summary>
        private static string GetRespondentsHistoryCollectModeValueSqlFieldMapping(string language)
        {
            ResourceManager rsManager = InternationalService.Instance.RessourceManagerInstance;
            var builder = new StringBuilder();
            builder.AppendLine("CASE ISNULL([Historic].[collectMode], 0)");
            // Translations are looked up once, when this SQL text is built, and are then fixed in
            // the query for every row it returns.
            builder.AppendLine("WHEN 0 THEN '" + EscapeSqlLiteral(rsManager.GetStringTranslated("##Browse_CollectMode_Admin##", language)) + "'");
            builder.AppendLine("WHEN 1 THEN '" + EscapeSqlLiteral(rsManager.GetStringTranslated("##Browse_CollectMode_CATI##", language)) + "'");
            builder.AppendLine("WHEN 2 THEN '" + EscapeSqlLiteral(rsManager.GetStringTranslated("##Browse_CollectMode_CAWI##", language)) + "'");
            builder.AppendLine("WHEN 3 THEN '" + EscapeSqlLiteral(rsManager.GetStringTranslated("##Browse_CollectMode_CAPI##", language)) + "'");
            builder.AppendLine("WHEN 4 THEN '" + EscapeSqlLiteral(rsManager.GetStringTranslated("##Browse_CollectMode_IVRMM##", language)) + "'");
            builder.AppendLine("WHEN 9999 THEN '" + EscapeSqlLiteral(rsManager.GetStringTranslated("##Browse_CollectMode_Simulation##", language)) + "'");
            // For an unmatched code the SQL appends ' : (', the code cast to varchar and ')' to
            // the translated label, so code 7 produces "<label> : (7)" with the real column value.
            builder.AppendLine("ELSE '" + EscapeSqlLiteral(rsManager.GetStringTranslated("##Browse_CollectMode_Unknow##", language)) + " : (' + CAST(ISNULL([Historic].[collectMode], 0) AS varchar) + ')' END");
            return builder.ToString();
        }

        /// <summary>
        /// Returns the dialing mode as SQL text. Codes 1, 2, 4 and 8 are looked up with GetResource
        /// rather than GetStringTranslated.
        /// </summary>
        private static string GetRespondentsHistoryDialingModeSqlFieldMapping(string language)
        {
            // With a null or empty language the resource manager is not used at all.
            if (string.IsNullOrEmpty(language))
            {
                // The caller receives the numeric code as text, for example '4' instead of a
                // label, and a NULL DialingMode stays NULL.
                return "CAST([Historic].[DialingMode] AS varchar)";
            }
            ResourceManager rsManager = InternationalService.Instance.RessourceManagerInstance;
            var builder = new StringBuilder();
            // A simple CASE compares by equality, so NULL and any value outside 1, 2, 4 and 8 (for
            // example 3) match no WHEN and fall through to the ELSE branch, which gives an empty
            // string.
            builder.AppendLine("CASE [Historic].[DialingMode]");
            builder.AppendLine("WHEN 1 THEN '" + EscapeSqlLiteral(rsManager.GetResource("PRONTO_TYPE_PREDICTIVE", language)) + "'");
            builder.AppendLine("WHEN 2 THEN '" + EscapeSqlLiteral(rsManager.GetResource("PRONTO_TYPE_NONPREDICTIVE", language)) + "'");
            builder.AppendLine("WHEN 4 THEN '" + EscapeSqlLiteral(rsManager.GetResource("PRONTO_TYPE_PREVIEW", language)) + "'");
            builder.AppendLine("WHEN 8 THEN '" + EscapeSqlLiteral(rsManager.GetResource("Historic_Inbound", language)) + "'");
            builder.AppendLine("ELSE '' END");
            return builder.ToString();
        }

        /// <summary>
        /// Doubles each single quote so a translated label can sit inside a SQL string literal; for
        /// example, l'appel becomes l''appel. A null label is returned as null, and C# string
        /// concatenation then treats it as empty, producing ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
