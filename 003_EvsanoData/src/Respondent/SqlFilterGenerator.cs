using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torrira.Common.Sql;
using Torrira.Parser;

namespace Evsano.Data.Respondent
{
    /// <summary>
    /// Builds the SQL that selects the respondents of one survey that a respondent filter keeps:
    /// one flat SELECT over the survey's Respondent table (alias resps) joined to its
    /// RespondentActivitySummary (alias ActivitySummary) and RespondentCATI (alias rc, which the
    /// data exports name), so that callers can name their columns, wrap the query or group it. The filter's equation is parsed by EquationParser and turned
    /// into a condition by the parser's FilterSectionsGenerator over the survey's responses.
    /// Values are written into the text as literals that the generator formats itself (numbers,
    /// UTC dates, enum names) or quotes (codes), since the callers hand the query on as text.
    /// </summary>
    internal class SqlFilterGenerator
    {
        private readonly int clientId;
        private readonly int projectId;
        private readonly string language;
        private readonly TimeZoneInfo userTimeZone;
        private readonly bool useSchemaName;
        private FilterDefinition filterDefinition;

        public SqlFilterGenerator(int clientId, int projectId, string language, FilterDefinition filterDefinition, TimeZoneInfo userTimeZone, bool useSchemaName)
        {
            this.clientId = clientId;
            this.projectId = projectId;
            this.language = language;
            this.filterDefinition = filterDefinition;
            this.userTimeZone = userTimeZone ?? TimeZoneInfo.Utc;
            this.useSchemaName = useSchemaName;
        }

        public void SetFilterDefinition(FilterDefinition filterDefinition)
        {
            this.filterDefinition = filterDefinition;
        }

        /// <summary>
        /// The survey tables are named through the survey's schema when the query runs from the
        /// client database, and bare when it runs on the survey's own connection.
        /// </summary>
        private string TablePrefix
        {
            get { return useSchemaName ? string.Format(CultureInfo.InvariantCulture, "[Survey_{0}_{1}].", clientId, projectId) : string.Empty; }
        }

        /// <summary>
        /// SELECT fields FROM the survey's respondents WHERE the filter's criteria and the additional
        /// conditions all hold. ignoreRespondentState leaves the active/inactive state out, for the
        /// quota counters that count every respondent and sum the active ones themselves.
        /// </summary>
        public string GetFilteredRespondentQuery(IEnumerable<string> fields, IEnumerable<string> additionalConditions, bool ignoreRespondentState = false)
        {
            string where = GetFilterConditions(ignoreRespondentState);
            foreach (string condition in additionalConditions ?? Enumerable.Empty<string>())
            {
                where = Tools.ConcatSqlCondition(where, condition);
            }

            string query = string.Format("SELECT {0} FROM {1}Respondent resps WITH(NOLOCK) LEFT JOIN {1}RespondentActivitySummary ActivitySummary WITH(NOLOCK) ON ActivitySummary.RespondentId = resps.ResRespondent LEFT JOIN {1}RespondentCATI rc WITH(NOLOCK) ON rc.Id = resps.ResRespondent",
                string.Join(", ", fields), TablePrefix);
            return string.IsNullOrEmpty(where) ? query : query + " WHERE " + where;
        }

        private string GetFilterConditions(bool ignoreRespondentState)
        {
            FilterDefinition definition = filterDefinition ?? new FilterDefinition();
            string where = string.Empty;

            if (!ignoreRespondentState && definition.RespondentState != RespondentFilterParameters.RespondentStateEnum.all)
            {
                // The state is the number stored in ResActive, as the parser's generator writes it.
                where = Tools.ConcatSqlCondition(where, "resps.ResActive = " + ((int)definition.RespondentState).ToString(CultureInfo.InvariantCulture));
            }

            // A respondent with no result yet has no disposition, which counts as the empty one (0).
            where = Tools.ConcatSqlCondition(where, NumberList("ISNULL(resps.ResDisposition, 0)", definition.Dispositions));
            where = Tools.ConcatSqlCondition(where, definition.ResultCodes.BuildSqlCondition("resps.ResCodeResult", true));
            where = Tools.ConcatSqlCondition(where, definition.Languages.BuildSqlCondition("resps.ResLanguageCode", true));
            where = Tools.ConcatSqlCondition(where, NumberList("ActivitySummary.DeviceType", definition.Devices));
            where = Tools.ConcatSqlCondition(where, NumberList("resps.SampleId", definition.Samples));
            where = Tools.ConcatSqlCondition(where, NumberList("resps.OfflineUserId", definition.Users));

            // The definition carries the filter's current time zone; the one given at construction
            // stands in for a definition without one.
            TimeZoneInfo zone = definition.UserTimeZone ?? userTimeZone;
            where = Tools.ConcatSqlCondition(where, DateRange("resps.ResLastCallDate", definition.LastCallDateTime, zone));
            where = Tools.ConcatSqlCondition(where, DateRange("resps.[modified]", definition.LastModificationDateTime, zone));
            where = Tools.ConcatSqlCondition(where, DateRange("ActivitySummary.CompletedOn", definition.CompletedOn, zone));

            where = Tools.ConcatSqlCondition(where, EmailStatuses(definition.EmailDistributionStatuses));

            // Terminated: the respondent's last session ended with one of the dispositions, within
            // the range of days or hours before now.
            string terminated = NumberList("ISNULL(resps.ResDisposition, 0)", definition.TerminatedSurveyDispositions);
            string terminatedWhen = Elapsed("resps.ResLastCallDate", definition.TerminatedSurveyRange);
            if (!string.IsNullOrEmpty(terminatedWhen))
            {
                where = Tools.ConcatSqlCondition(where, Tools.ConcatSqlCondition(terminated, terminatedWhen));
            }

            // Started: a session of the respondent began within the range.
            string startedWhen = Elapsed("h.HisCallDate", definition.StartedSurveyRange);
            if (!string.IsNullOrEmpty(startedWhen))
            {
                where = Tools.ConcatSqlCondition(where, string.Format("EXISTS (SELECT 1 FROM {0}Historic h WITH(NOLOCK) WHERE h.HisRespondent = resps.ResRespondent AND {1})", TablePrefix, startedWhen));
            }

            // The distributions are named by their ids and the exclusion lists by their scope, and
            // neither the link from a distribution to its mails nor the exclusion tables stand in
            // this repository: a filter that asks for them is refused rather than answered wider.
            if (definition.EmailSentDistributions.Count() > 0 || definition.EmailReceivedDistributions.Count() > 0
                || definition.EmailNotReceivedDistributions.Count() > 0
                || (definition.EmailSentRange?.Range != null && (definition.EmailSentRange.Range.Minimum >= 0 || definition.EmailSentRange.Range.Maximum >= 0)))
            {
                throw new NotSupportedException("Respondent filters on e-mail distributions are not available.");
            }
            if (definition.ExclusionList != RespondentFilterParameters.ExclusionListEnum.None)
            {
                throw new NotSupportedException("Respondent filters on exclusion lists are not available.");
            }

            return Tools.ConcatSqlCondition(where, EquationCondition(definition.Equation));
        }

        /// <summary>column IN (n1, n2 ...) for the whole numbers of the list; a value that is no number is refused.</summary>
        private static string NumberList(string column, WhereConditionStringCollection values)
        {
            if (values == null || values.Count() == 0)
            {
                return string.Empty;
            }
            return column + " IN (" + string.Join(", ", values.Select(v => long.Parse(v, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture))) + ")";
        }

        /// <summary>
        /// The range is given in the user's time zone, a start without time from 00:00:00 and an end
        /// without time to 23:59:59; the bounds are turned to UTC, as the columns hold it.
        /// </summary>
        private static string DateRange(string column, Torrira.Common.DateAndTime.DateTimeRange range, TimeZoneInfo zone)
        {
            string condition = string.Empty;
            if (range == null)
            {
                return condition;
            }
            if (range.HasStartDateInfo())
            {
                DateTime start = range.StartDate().Date + (range.HasStartTimeInfo() ? range.StartTime().TimeOfDay : TimeSpan.Zero);
                condition = Tools.ConcatSqlCondition(condition, column + " >= " + UtcLiteral(start, zone), false, false);
            }
            if (range.HasEndDateInfo())
            {
                DateTime end = range.EndDate().Date + (range.HasEndTimeInfo() ? range.EndTime().TimeOfDay : new TimeSpan(23, 59, 59));
                condition = Tools.ConcatSqlCondition(condition, column + " <= " + UtcLiteral(end, zone), false, false);
            }
            return condition;
        }

        private static string UtcLiteral(DateTime local, TimeZoneInfo zone)
        {
            DateTime utc = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(local, DateTimeKind.Unspecified), zone);
            return "'" + utc.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>The days (or hours) from the column's moment to now lie in the range; -1 leaves a side open.</summary>
        private static string Elapsed(string column, DayRange range)
        {
            if (range == null || range.Range == null)
            {
                return string.Empty;
            }
            string unit = range.DayRangeType == Evsano.API.Enums.DayRangeType.Hours ? "hour" : "day";
            string elapsed = "DATEDIFF(" + unit + ", " + column + ", GETUTCDATE())";
            string condition = string.Empty;
            if (range.Range.Minimum >= 0)
            {
                condition = Tools.ConcatSqlCondition(condition, elapsed + " >= " + range.Range.Minimum.ToString(CultureInfo.InvariantCulture), false, false);
            }
            if (range.Range.Maximum >= 0)
            {
                condition = Tools.ConcatSqlCondition(condition, elapsed + " <= " + range.Range.Maximum.ToString(CultureInfo.InvariantCulture), false, false);
            }
            return condition;
        }

        /// <summary>
        /// The respondent has an e-mail of this survey whose history holds one of the statuses,
        /// which the history stores by their names; "All" asks for no status.
        /// </summary>
        private string EmailStatuses(WhereConditionStringCollection statuses)
        {
            var names = new WhereConditionStringCollection();
            foreach (string status in statuses ?? new WhereConditionStringCollection())
            {
                var value = (Evsano.API.Enums.EmailInvitationStatus)byte.Parse(status, CultureInfo.InvariantCulture);
                if (value == Evsano.API.Enums.EmailInvitationStatus.All)
                {
                    return string.Empty;
                }
                names.Add(value.ToString());
            }
            if (names.Count() == 0)
            {
                return string.Empty;
            }
            return string.Format(CultureInfo.InvariantCulture,
                "EXISTS (SELECT 1 FROM VEM_InvitationHistory ih WITH(NOLOCK) INNER JOIN VEM_EmailInvitation ei WITH(NOLOCK) ON ei.Id = ih.InvitationId WHERE ei.ProjectId = {0} AND ih.RespondentId = resps.ResRespondent AND {1})",
                projectId, names.BuildSqlCondition("ih.Status", true));
        }

        /// <summary>
        /// The equation's condition over one column per question and mention (Q1_1, Q1_2 ... and
        /// their numeric forms Q1float_1 ...), read from the survey's responses of the first matrix
        /// row. An equation that does not parse raises RespondentFilterException with the parser's
        /// message.
        /// </summary>
        private string EquationCondition(string equation)
        {
            if (string.IsNullOrWhiteSpace(equation))
            {
                return string.Empty;
            }

            var parser = new EquationParser(clientId, projectId, language);
            ParsingResult result = parser.ParseEquation(equation);
            if (parser.HasError || result == null || result.Errors.Count > 0)
            {
                string message = parser.ParsingErrorMessage;
                if (string.IsNullOrEmpty(message) && result != null && result.Errors.Count > 0)
                {
                    message = string.Join("\r\n", result.Errors.Cast<object>().Select(e => e is Exception ? ((Exception)e).Message : e.ToString()));
                }
                throw new RespondentFilterException(message);
            }

            var sections = new FilterSectionsGenerator { AliasList = result.AliasList, AliasMaskList = result.AliasMaskList };
            sections.OnResolveRangeValues += parser.ResolveRangeValues;
            sections.OnResolveQuestionChoices += parser.ResolveQuestionChoices;
            string condition = sections.GenerateWhereClause(result.ast);
            if (string.IsNullOrWhiteSpace(condition))
            {
                return string.Empty;
            }

            var columns = new List<string> { "r.*" };
            var joins = new List<string>();
            int join = 0;
            for (int i = 0; i < result.AliasList.Count; i++)
            {
                string alias = result.AliasList.GetKey(i).ToString().ToUpper();
                int maxMention = (int)result.AliasList.GetByIndex(i);
                for (int mention = 1; mention <= maxMention; mention++, join++)
                {
                    joins.Add(string.Format(CultureInfo.InvariantCulture,
                        "LEFT JOIN {0}Response t{1} WITH(NOLOCK) ON t{1}.RpsRespondent = r.ResRespondent AND t{1}.RpsQuestion = '{2}' AND t{1}.RpsMatrix = 1 AND t{1}.RpsMention = {3}",
                        TablePrefix, join, alias.Replace("'", "''"), mention));
                    columns.Add(string.Format(CultureInfo.InvariantCulture, "ISNULL(t{0}.RpsContent, '') AS [{1}_{2}]", join, alias.Replace("]", "]]"), mention));
                    columns.Add(string.Format(CultureInfo.InvariantCulture, "TRY_CONVERT(float, NULLIF(t{0}.RpsContent, '')) AS [{1}float_{2}]", join, alias.Replace("]", "]]"), mention));
                }
            }

            return string.Format("resps.ResRespondent IN (SELECT a.ResRespondent FROM (SELECT {0} FROM {1}Respondent r WITH(NOLOCK) {2}) a WHERE {3})",
                string.Join(", ", columns), TablePrefix, string.Join(" ", joins), condition);
        }
    }
}
