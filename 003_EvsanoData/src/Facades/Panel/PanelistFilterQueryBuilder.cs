/*
 * Builds SQL Server query text that selects one panel's panelists according to a
 * PanelistFilterDefinition, in four shapes: a full listing with ten attribute columns, a find
 * query, a points-transaction listing and an id-only query. Each Build method seeds the shared
 * select and where builders with its own base SELECT and WHERE, then calls ApplyAttributeFilters.
 * That method walks the Basic, Activity, PanelistAttributes, SurveyData and SurveyAssignment
 * sections, which add JOINs to the select builder through AddJoin and parenthesised, AND-ed
 * predicates to the where builder through AddWhereClause. The result is the select text followed
 * by the where text. The builders, the join flag and GroupJoinQuery all live on the instance, so a
 * second Build call on the same object appends to the text already built.
 */
using StatusType = Evsano.API.Panel.PanelistStatus;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Panel;
using Evsano.API.Panel;
using Evsano.API.Panel.Enums;
using Evsano.Data.DataGrid;
using Evsano.Framework.Utilities;
using System;
using SurveyAssignmentFilterConditionTypes = Evsano.API.Panel.Enums.SurveyAssignmentFilterConditionTypes;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Torrira.Common.Sql;

namespace Evsano.Data.Facades.Panel
{
    /// <summary>
    /// Provides the functionality to build the query statements for the data filter. Takes into account the user selection 
    /// on each page of the filter which is grabbed from the <see cref="PanelistFilterDefinition"/>.
    /// </summary>
    public class PanelistFilterQueryBuilder
    {
        /// <summary>
        /// Supplies PanelId and ClientId and the per-page filter sections that every builder method
        /// reads.
        /// </summary>
        private PanelistFilterDefinition definition;
        /// <summary>
        /// Holds the SELECT list, FROM and every JOIN. AddJoin writes here, so all joins end up
        /// before the WHERE text, whichever order the filters run in.
        /// </summary>
        private StringBuilder selectClause;
        /// <summary>
        /// Holds the predicate text. Each Build method starts it with "WHERE ...", and
        /// AddWhereClause puts "AND " before every later predicate.
        /// </summary>
        private StringBuilder whereClause;

        /// <summary>
        /// Query which returns all the columns of the panelists table. 
        /// These attributes are required in the filter to send messages to the panelists. 
        /// This is used in the preview part in the filter which shows the no. of panelists and their attributes chosen in the filter. 
        /// This service is alsoused in the filter to get the attributes of the panelist ids.
        /// eg :POST api/Panelist/FilterFindPanelists
        /// </summary>
        public string GroupJoinQuery = " SELECT [Id], [FirstName], [LastName], [UserName], [Email], [Phone], [Status], [Points], [IsAnonymized],  Left([Groups],Len([Groups])-1) AS [Groups], [CreatedOn], [ConfirmedOn],\r\n                                                [Gender], [DateOfBirth], [Language], [TimeZone] \r\n                                                FROM (SELECT topquery.*,\r\n                                                (SELECT groups.[Name] + ', ' AS [text()] FROM [Groups] groups WITH (NOLOCK)  \r\n                                                LEFT JOIN [PanelistGroup] panelistGroup WITH (NOLOCK) ON topquery.[Id] = panelistGroup.[Panelists_Id]\r\n                                                WHERE panelistGroup.[Groups_Id] = groups.[Id] ORDER BY panelistGroup.[Panelists_Id] FOR XML PATH (''))\r\n                                                [Groups] FROM ({0}) AS topquery) AS [MainQuery]";

        /// <summary>
        /// Format string whose {0} takes a built query as the derived table topquery. Its column
        /// list matches the aliases that BuildPointsQuery's SELECT produces (Id, PanelistId, names,
        /// Source, Operation, Points, DateTime, Message).
        /// </summary>
        public const string PointsJoinQuery = "SELECT [Id], [PanelistId], [FirstName], [LastName], [UserName], [Source], [Operation], [Points], [IsAnonymized], [DateTime], [Message] \r\n                                                FROM (SELECT topquery.* FROM ({0}) AS topquery) AS [MainQuery]";

        /// <summary>
        /// Query which returns all the attributes of the panelists . This information is used in the export for panelists which includes the panelist's general attributes.
        /// This service is also used in the filter to get the attributes of the panelist ids.
        /// eg :POST api/Panelist/FilterFindPanelists
        /// </summary>
        public const string PanelistAttributesJoinQuery = "SELECT topquery.*, ad.[Id] AS AttributeDefinitionId, ad.[Name], pa.[Value], pa.[ModifiedOn] As AttributeLastModification\r\n            FROM ({0}) AS topquery\r\n            INNER JOIN [AttributeDefinitions] ad WITH (NOLOCK) ON ad.[PanelId] = topquery.[PanelId]\r\n            LEFT JOIN [PanelistAttributes] pa WITH (NOLOCK) ON pa.[AttributeDefinitionId] = ad.[Id] AND pa.[PanelistId] = topquery.[Id]";

        /// <summary>
        /// Alias prefixes handed to AddJoin and GetSurveyCondition. "completed_" yields the aliases
        /// completed_AH and completed_SurveyAH. Distinct prefixes let the same history tables be
        /// joined several times without alias clashes. Hand-written condition text spells these
        /// aliases out literally (for example "completed_AH.[DateTime]"), so changing a prefix
        /// means changing that text too.
        /// </summary>
        private const string PrefixCompletedSurveyActivityHistory = "completed_";
        private const string PrefixStartedSurveyActivityHistory = "started_";
        private const string PrefixLastSurveyActivityHistory = "last_";
        /// <summary>
        /// Not passed to AddJoin. It only qualifies the survey condition on the inner NOT EXISTS
        /// alias ss_last_AH in CreateLastSurveyActivitySinceCondition.
        /// </summary>
        private const string PrefixSS_LastSurveyActivityHistory = "ss_last_";
        /// <summary>
        /// Used with PrefixSS_StartedEmailActivityHistory to join email history twice: once for the
        /// sent row and once for the started row.
        /// </summary>
        private const string PrefixSS_SentEmailActivityHistory = "ss_sent_";
        private const string PrefixSS_StartedEmailActivityHistory = "ss_started_";
        /// <summary>
        /// Gives the sentsince_AH and sentsince_EmailAH aliases used only by
        /// CreateEmailSentSinceCondition.
        /// </summary>
        private const string PrefixSentSinceEmailActivityHistory = "sentsince_";
        /// <summary>
        /// Gives sent_AH, which CreateEmailSentDateCondition's date range refers to by name.
        /// </summary>
        private const string PrefixSentEmailActivityHistory = "sent_";
        private const string PrefixSentEmail_ActivityHistory = "sent_email";
        private const string PrefixSS_SentEmail_ActivityHistory = "ss_sent_email";
        private const string PrefixSS_StartedEmail_ActivityHistory = "ss_started_email";
        /// <summary>
        /// With AddJoin this yields SACAH and SACSurveyAH. The survey-assignment status predicates
        /// reference SACSurveyAH directly.
        /// </summary>
        private const string PrefixSAC = "SAC";

        /// <summary>
        /// Number of Attribute{i} columns and joins that BuildQuery always emits. Slots beyond the
        /// selected attributes get a placeholder join, so the column list stays fixed at ten.
        /// </summary>
        private const int AttributeSelectionMaxLimit = 10;

        /// <summary>
        /// Key is an attribute definition name and value is a type tag ("NUMERIC", "DATE" or
        /// anything else). The dictionary's enumeration order, read through ElementAt, decides
        /// which Attribute{i} slot each entry fills.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, string> selectedAttributes;

        /// <summary>
        /// Tables AddJoin knows how to attach to the panelist row. Each case writes its own fixed
        /// alias suffixes after the caller's prefix.
        /// </summary>
        private enum JoinableTables
        {
            PanelistGroup,
            SurveyActivityHistory,
            EmailActivityHistory,
            SamplePanelist,
            Samples,
        }

        /// <summary>
        /// Ensures the SAC survey-history join is added at most once per instance, even when
        /// several survey-assignment conditions ask for a completed or partial status.
        /// </summary>
        private bool addSurveyStatusJoinCondition = true;
        /// <summary>
        /// Stays null when no time zone id is given. Passed on to every
        /// BuildDateDiffInDaysCondition call.
        /// </summary>
        private TimeZoneInfo userTimeZone;

        /// <summary>
        /// selectedAttributes and userTimeZone are optional. Without selected attributes, all ten
        /// attribute slots become placeholders.
        /// </summary>
        public PanelistFilterQueryBuilder(PanelistFilterDefinition definition, System.Collections.Generic.IDictionary<string, string> selectedAttributes = null, string userTimeZone = null)
        {
            if (!string.IsNullOrEmpty(userTimeZone))
            {
                // TimeZoneInfo.FindSystemTimeZoneById throws TimeZoneNotFoundException for an id
                // the system does not know, so a bad id fails construction.
                this.userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(userTimeZone);
            }

            this.definition = definition;
            this.selectedAttributes = selectedAttributes;

            // Both builders start empty. The Build method that runs first writes the leading
            // SELECT and WHERE.
            this.selectClause = new StringBuilder();
            this.whereClause = new StringBuilder();
        }

        /// <summary>
        /// Produces the full panelist listing: base columns plus Attribute0..Attribute9, the
        /// attribute joins, an optional recycle-bin exclusion and all definition filters. It also
        /// rewrites GroupJoinQuery so that wrapper projects the attribute columns and any requested
        /// sort.
        /// </summary>
        public string BuildQuery(System.Collections.Generic.IEnumerable<int> surveyIdsInRecycleBin = null, DataTableParamsDTO tableParams = null)
        {
            // Exclusion only applies when ids are given and the sequence is non-empty; null or
            // empty adds neither the join nor the predicate.
            var isRecycledSurveysExluded = surveyIdsInRecycleBin != null && surveyIdsInRecycleBin.Any();

            // DISTINCT removes the duplicate panelist rows that one-to-many joins (groups,
            // activity histories, respondents) would otherwise produce.
            selectClause.Append("SELECT distinct panelist.[Id], panelist.[UserName], panelist.[FirstName], panelist.[LastName], panelist.[Email],\r\n                    panelist.[Phone], panelist.[Status], panelist.[Points], panelist.[IsAnonymized], panelist.[CreatedOn], panelist.[ConfirmedOn],\r\n                    panelist.[Gender], panelist.[DateOfBirth], panelist.[Language], panelist.[TimeZone]");

            StringBuilder sbAttributes = new StringBuilder(), sbAttributeJoins = new StringBuilder();

            // For each of the ten slots this adds a column name and a join. With two selected
            // attributes, slots 0 and 1 join real attribute values and slots 2 to 9 join the
            // placeholder row.
            for (int i = 0; i < AttributeSelectionMaxLimit; i++)
            {
                sbAttributes.Append($", [Attribute{i}]");
                AppendAttributeJoin(sbAttributeJoins, i);
            }

            // The attribute columns follow the base column list in the SELECT, and the FROM comes
            // after them.
            this.selectClause.AppendLine(sbAttributes.ToString());

            this.selectClause.AppendLine("FROM [Panelists] panelist WITH(NOLOCK) ");
            // The attribute LEFT JOINs come directly after FROM [Panelists]. Filter joins added
            // later by AddJoin follow them.
            this.selectClause.Append(sbAttributeJoins);


            //Add Attributes to GroupJoingQuery
            var indexOfFROM = GroupJoinQuery.IndexOf("FROM", StringComparison.OrdinalIgnoreCase);
            // IndexOf finds the outer SELECT's FROM, the first "FROM" in the wrapper. Inserting ",
            // [Attribute0], ..., [Attribute9]" there makes the outer projection carry the
            // attribute columns. The assignment changes this instance's GroupJoinQuery in place.
            GroupJoinQuery = GroupJoinQuery.Insert(indexOfFROM, sbAttributes.ToString());

            //Add sorting to comply non-sql sorting logic in DTO
            if (tableParams?.IsSort == true)
            {
                // A sort column is accepted only if it consists solely of letters, digits and
                // underscores. Anything else, including null, falls back to "Id". For example,
                // "LastName" passes, but "Last Name" with a space becomes "Id".
                var sortColumn = tableParams.SortColumn != null && Regex.IsMatch(tableParams.SortColumn, "^[A-Za-z0-9_]+$") ? tableParams.SortColumn : "Id";
                // ORDER BY goes at the very end of the wrapper, so it sorts the outer MainQuery
                // rows rather than the inner filtered query.
                GroupJoinQuery += $" ORDER BY {sortColumn} {(tableParams.SortAscending ? "ASC" : "DESC")}";
            }

            if (isRecycledSurveysExluded)
            {
                // LEFT JOIN keeps panelists who have no respondent rows. The recycle-bin predicate
                // then accepts them through the "prs.SurveyId is NULL" branch.
                selectClause.Append("LEFT JOIN [PanelistRespondents] prs WITH (NOLOCK) on prs.PanelistId = panelist.[Id] ");
            }
            // Base restriction: the definition's panel plus only the Invited, Active and
            // InvitationBounced statuses, written as their byte values.
            whereClause.AppendFormat(@$"WHERE Panel_Id = {definition.PanelId} AND 
                                     (panelist.Status = {(byte)StatusType.Invited} OR panelist.Status = {(byte)StatusType.Active} OR panelist.Status = {(byte)StatusType.InvitationBounced}) ");

            if (isRecycledSurveysExluded)
                whereClause.AppendFormat($"AND (prs.SurveyId is NULL OR prs.SurveyId NOT IN ({string.Join(",", surveyIdsInRecycleBin)})) ");

            // Apply all options configured within the filter definition.
            this.ApplyAttributeFilters();

            // The result is the select text with all joins, followed by the where text with all
            // predicates. Nothing else separates the two.
            var sqlClause = this.selectClause.ToString();
            var whereClauseStr = this.whereClause.ToString();
            return sqlClause + whereClauseStr;
        }

        /// <summary>
        /// Service to get the panelist attributes .This information is used in the export for panelists which includes the panelist's general attributes.
        /// This service is also used in the filter to get the attributes of the panelist ids.
        /// eg :POST api/Panelist/FilterFindPanelists
        /// </summary>
        public string BuildFindPanelistsQuery()
        {
            // PanelId is aliased here because PanelistAttributesJoinQuery joins
            // AttributeDefinitions on topquery.[PanelId]. LastModification is also aliased from
            // ModifiedOn.
            this.selectClause.Append("SELECT distinct panelist.[Id], panelist.[UserName], panelist.[FirstName], panelist.[LastName], panelist.[Email],\r\n                panelist.[Panel_Id] AS PanelId, panelist.[DateOfBirth], panelist.[Gender], panelist.[Language], panelist.[TimeZone], \r\n                panelist.[ModifiedOn] AS LastModification, panelist.[Phone], panelist.[Status], panelist.[CreatedOn], panelist.[ConfirmedOn] FROM [Panelists] panelist WITH (NOLOCK) ");

            // Uses the same panel and three-status restriction as BuildQuery, but adds no
            // attribute joins or recycle-bin handling.
            this.whereClause.AppendFormat($@"WHERE Panel_Id = {this.definition.PanelId} 
                                     AND (panelist.Status = {(byte)StatusType.Invited} OR panelist.Status = {(byte)StatusType.Active} OR panelist.Status = {(byte)StatusType.InvitationBounced}) ");

            // Apply all options configured within the filter definition.
            ApplyAttributeFilters();

            var sqlClause = this.selectClause.ToString();
            var whereClauseStr = this.whereClause.ToString();
            return sqlClause + whereClauseStr;
        }

        /// <summary>
        /// Lists points transactions joined to their panelists. Unlike the other builders, the base
        /// WHERE has no status restriction, so transactions of panelists in any status for the
        /// panel are included.
        /// </summary>
        public string BuildPointsQuery(DataTableParamsDTO tableParams = null, int[] selectedPanelists = null)
        {
            this.selectClause.Append("SELECT pt.Id, panelist.[Id] as PanelistId, panelist.[UserName], panelist.[IsAnonymized], panelist.[FirstName], panelist.[LastName], pt.Source, pt.Operation,\r\n                                pt.Amount as [Points], pt.CreatedOn as [DateTime], pt.Message  FROM [Panelists] panelist WITH (NOLOCK)\r\n                                INNER JOIN PointsTransactions pt WITH (NOLOCK) ON panelist.Id = pt.PanelistId ");

            this.whereClause.AppendFormat($@"WHERE Panel_Id = {this.definition.PanelId} ");

            // An optional id list narrows the result. Null or empty adds nothing, and the ids are
            // written as comma-joined integers.
            if (selectedPanelists?.Any() == true)
            {
                this.AddWhereClause($"panelistId in (" + String.Join(",", selectedPanelists) + ")");
            }

            // Each advanced-filter entry is matched by name. Entries whose name matches no case
            // fall to the default and add nothing.
            if (tableParams?.AdvancedFilter != null)
            {
                foreach (var filter in tableParams.AdvancedFilter)
                {
                    switch (filter.Name)
                    {
                        case "PanelistId":
                            // The value goes through InputSanitizer before it is placed in the SQL
                            // text as an integer literal.
                            this.AddWhereClause($"panelistId = {InputSanitizer.SanitizeIntToString(filter.Value)}");
                            break;

                        case "FirstName":
                        case "LastName":
                        case "UserName":
                            // filter.Name can only be FirstName, LastName or UserName here, so the
                            // bracketed column name comes from those three labels. The sanitised
                            // value is wrapped in % for a contains match.
                            this.AddWhereClause($"panelist.[{filter.Name}] Like '%{InputSanitizer.SanitizeString(filter.Value)}%'");
                            break;

                        case "Points":
                            // The Points filter maps to the Amount column of PointsTransactions,
                            // which the SELECT exposes as [Points].
                            this.AddWhereClause($"pt.[Amount] = {InputSanitizer.SanitizeIntToString(filter.Value)}");
                            break;
                        case "SourceEnumVal":
                            this.AddWhereClause($"pt.[Source] = {InputSanitizer.SanitizeIntToString(filter.Value)}");
                            break;
                        case "OperationEnumVal":
                            this.AddWhereClause($"pt.[Operation] = {InputSanitizer.SanitizeIntToString(filter.Value)}");
                            break;
                        case "DateTime":
                            // Value and OtherValue form an inclusive CreatedOn range, and either
                            // bound may be left empty. With only Value set, the filter is an
                            // open-ended "from" date.
                            if (!string.IsNullOrEmpty(filter.Value))
                            {
                                this.AddWhereClause($"'{InputSanitizer.SanitizeDateTime(filter.Value)}' <= pt.[CreatedOn]");
                            }

                            if (!string.IsNullOrEmpty(filter.OtherValue))
                            {
                                this.AddWhereClause($"pt.[CreatedOn] <= '{InputSanitizer.SanitizeDateTime(filter.OtherValue)}'");
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // Apply all options configured within the filter definition.
            ApplyAttributeFilters();

            var sqlClause = this.selectClause.ToString();
            var whereClauseStr = this.whereClause.ToString();
            return sqlClause + whereClauseStr;
        }

        /// <summary>
        /// Returns only distinct panelist ids that pass the base restriction and the definition
        /// filters. When search text is given, it also adds the attribute joins and passes the
        /// result through DataTableHelper.GetSearchQuery.
        /// </summary>
        public string BuildIdQuery(int[] panelistIds = null, string search = null)
        {
            this.selectClause.Append("SELECT distinct panelist.[Id] FROM [Panelists] panelist WITH (NOLOCK) ");

            this.whereClause.AppendFormat($@"WHERE Panel_Id = {this.definition.PanelId} AND (panelist.Status = {(byte)StatusType.Invited} OR panelist.Status = {(byte)StatusType.Active} OR panelist.Status = {(byte)StatusType.InvitationBounced}) ");

            if (panelistIds?.Any() == true)
            {
                // The predicate references "panelistId" unqualified, and the ids are comma-joined
                // integers. A null or empty array adds nothing.
                this.AddWhereClause($"panelistId in (" + String.Join(",", panelistIds) + ")");
            }

            // Apply all options configured within the filter definition.
            ApplyAttributeFilters();

            // Without search text, the id-only query is returned as is, with no attribute joins.
            if (string.IsNullOrEmpty(search))
            {
                var sqlClause = this.selectClause.ToString();
                var whereClauseStr = this.whereClause.ToString();
                return sqlClause + whereClauseStr;
            }

            // Add attributes
            for (int i = 0; i < AttributeSelectionMaxLimit; i++)
            {
                // Appended to selectClause after any filter joins, so the attribute joins still
                // come before the WHERE text when the two are concatenated below.
                AppendAttributeJoin(this.selectClause, i);
            }

            // Apply the required search filters
            return DataTableHelper.GetSearchQuery<PanelistDTO>(this.selectClause.ToString() + this.whereClause.ToString(), "@searchText");
        }

        /// <summary>
        /// Translates a PointsTransactions DTO property name into its column name. The input is
        /// trimmed only for matching: "SourceEnumVal " returns "Source", while an unmatched name is
        /// returned exactly as passed. A null argument throws at Trim.
        /// </summary>
        public string GetPointsTransactionsCollumnName(string pointsTransactionsPropertyName)
        {
            switch (pointsTransactionsPropertyName.Trim())
            {
                case "OperationEnumVal":
                    return "Operation";
                case "SourceEnumVal":
                    return "Source";
                default:
                    return pointsTransactionsPropertyName;
            }
        }

        /// <summary>
        /// Runs the five filter sections in a fixed order, and each section is skipped when null.
        /// That order decides the text order of the joins and predicates, not the result.
        /// </summary>
        private void ApplyAttributeFilters()
        {
            if (this.definition.Basic != null)
            {
                this.CreateBasicFilterCondition();
            }

            if (this.definition.Activity != null)
            {
                this.CreateActivityFilterCondition();
            }

            if (this.definition.PanelistAttributes != null)
            {
                this.CreatePanelistAttributesCondition();
            }

            if (this.definition.SurveyData != null)
            {
                this.CreatePanelistSurveyDataCondition();
            }

            if (this.definition.SurveyAssignment != null)
            {
                this.CreateSurveyAssignmentCondition();
            }
        }

        /// <summary>
        /// Adds import-id, panelist-id, group and sample restrictions, plus the confirmation
        /// exclusions. Each list is applied only when it is non-null and has at least one element.
        /// </summary>
        private void CreateBasicFilterCondition()
        {
            var exclusions = this.definition.Basic.ExclusionParameters;
            // A null exclusion list counts as having no exclusions, so the Contains checks below
            // are never reached on null.
            bool hasExclusions = exclusions != null && exclusions.Count > 0;
            if (this.definition.Basic.PanelistImportIds != null && this.definition.Basic.PanelistImportIds.Count > 0)
            {
                // filter panelists by panelist import ids.
                this.AddWhereClause($"panelist.[PanelistImportId] IN ({string.Join(",", this.definition.Basic.PanelistImportIds)}) ");
            }

            if (this.definition.Basic.SelectedPanelistIds != null && this.definition.Basic.SelectedPanelistIds.Count > 0)
            {
                // filter panelists by panelist ids.
                this.AddWhereClause($"panelist.[Id] IN ({string.Join(",", this.definition.Basic.SelectedPanelistIds)}) ");
            }

            if (this.definition.Basic.GroupIds != null && this.definition.Basic.GroupIds.Count > 0)
            {
                // filter panelists by group membership.
                this.AddJoin(JoinableTables.PanelistGroup, "");
                // AddJoin with an empty prefix creates the alias "groups", which this predicate
                // references. A panelist in several selected groups yields several rows, which the
                // DISTINCT in the Build queries collapses.
                this.AddWhereClause($"groups.[Groups_Id] IN ({string.Join(",", this.definition.Basic.GroupIds)}) ");
            }

            if (this.definition.Basic.SampleIds != null && this.definition.Basic.SampleIds.Count > 0)
            {
                // filter panelists by sample membership.
                AddJoin(JoinableTables.SamplePanelist, "");
                // Both branches keep the LEFT JOIN to SamplePanelist added just above. With the
                // exclusion flag, panelists belonging to any listed sample are removed through a
                // correlated NOT EXISTS. Otherwise the joined SP row must be one of the listed
                // samples.
                if (hasExclusions && exclusions.Contains(ExclusionParameter.IncludeExculdeParticipatedSamples))
                {
                    this.AddWhereClause($"NOT EXISTS (SELECT samples_id FROM SamplePanelist WHERE Panelists_Id=panelist.id and Samples_Id IN ({string.Join(",", this.definition.Basic.SampleIds)}))");
                }
                else
                {
                    // SP is the alias AddJoin produces for SamplePanelist with an empty prefix.
                    this.AddWhereClause($"SP.[Samples_Id] IN ({string.Join(",", this.definition.Basic.SampleIds)})");
                }
            }

            // The two flags are checked independently. If both are present, both predicates are
            // added, and no panelist can satisfy ConfirmedOn IS NULL and IS NOT NULL together.
            if (hasExclusions)
            {
                if (exclusions.Contains(ExclusionParameter.IncludeOnlyNotConfirmed))
                {
                    this.AddWhereClause($"panelist.[ConfirmedOn] IS NULL ");
                }

                if (exclusions.Contains(ExclusionParameter.IncludeOnlyConfirmed))
                {
                    this.AddWhereClause($"panelist.[ConfirmedOn] IS NOT NULL ");
                }
            }
        }

        /// <summary>
        /// Calls the nine activity conditions in a fixed order. Each one returns without adding
        /// anything when its part of the Activity section is null.
        /// </summary>
        private void CreateActivityFilterCondition()
        {
            this.CreateSurveyCompletedSinceCondition();
            this.CreateSurveyStartedSinceCondition();
            this.CreateLastSurveyActivitySinceCondition();
            this.CreateDaysBetweenEmailSendAndSurveyStartedCondition();
            this.CreateEmailSentSinceCondition();
            this.CreateLastSurveyResultCondition();
            this.CreateEmailSentDateCondition();
            this.CreatePanelistCreatedSinceCondition();
            this.CreatePanelistConfirmedSinceCondition();
        }

        /// <summary>
        /// Matches panelists with a completed survey activity, optionally limited by day range and
        /// by which surveys count.
        /// </summary>
        private void CreateSurveyCompletedSinceCondition()
        {
            var cond = this.definition.Activity.SurveyCompletedSince;
            if (cond != null)
            {
                // Null or zero day counts become -1 before being handed to
                // BuildDateDiffInDaysCondition. A value such as 7 passes through unchanged.
                var min = PanelistFilterQueryBuilder.AdjustSpecifiedDaysForFilter(cond.MinDays);
                var max = PanelistFilterQueryBuilder.AdjustSpecifiedDaysForFilter(cond.MaxDays);
                // Builds the day-range test on the completed_AH row's DateTime, using the user's
                // time zone when one was given.
                var datetimeCond = Torrira.Common.Sql.Tools.BuildDateDiffInDaysCondition("completed_AH.[DateTime]", min, max, userTimeZone);
                // " AND " is appended only to a non-empty condition, so the concatenated predicate
                // below stays well formed when no range applies.
                datetimeCond = !string.IsNullOrEmpty(datetimeCond) ? $"{datetimeCond} AND " : string.Empty;

                // Adds the completed_AH and completed_SurveyAH joins that the condition text
                // refers to.
                this.AddJoin(JoinableTables.SurveyActivityHistory, PrefixCompletedSurveyActivityHistory);

                var surveyCond = string.Empty;
                // Switches on the enum's integer value, comparing each case label cast to int.
                switch ((int)cond.SurveySelectionOption)
                {
                    case (int)SurveySelectionOption.OnlyLatestSurvey:
                        // Ranks each panelist's survey activity rows by DateTime, newest first,
                        // and keeps rank 1. completed_AH must therefore be that panelist's newest
                        // survey activity. The text ends with " AND " to chain with the next part.
                        surveyCond = @"( completed_AH.Id IN ( Select [Id] as LatestActivityId FROM 
                                    (SELECT ROW_NUMBER() OVER(Partition by [Panelistid] ORDER BY [Datetime] DESC) AS Rno, dcAH3.Id as id
                                    FROM [ActivityHistories_SurveyActivityHistory] dcAH3
                                    INNER JOIN [ActivityHistories] dc4AH ON  dcAH3.[Id] = dc4AH.[Id]
                                    WHERE  dc4AH.[PanelistId] = panelist.[Id] ) LatestActivity where Rno = 1)) AND ";

                        break;
                    case (int)SurveySelectionOption.SelectedSurveysOnly:
                        // Returns "completed_AH.[SurveyId] in (...) AND " for the chosen surveys,
                        // or an empty string when none are listed.
                        surveyCond = this.GetSurveyCondition(cond, PrefixCompletedSurveyActivityHistory);
                        break;

                    case (int)SurveySelectionOption.AllSurveysExceptDeleted:
                        // NOTE: nothing to do, because all currently deleted surveys already result in [ActivityHistories_SurveyActivityHistory].[Index] = 0
                        //       which will not match in the below where clause.
                        break;

                    // Adds no survey restriction, so any completed activity row qualifies.
                    case (int)SurveySelectionOption.AllSurveysIncludeDeleted:
                        // nothing to do..  
                        break;
                }

                // Joins the optional survey and date parts, each ending in " AND ", with the
                // required test that the joined survey history row carries the Completed
                // disposition code.
                this.AddWhereClause(
                    $"{surveyCond}{datetimeCond}" +
                    $"{PrefixCompletedSurveyActivityHistory}SurveyAH.[DispositionCode] = {(byte)DispositionCode.Completed} "
                );
            }
        }

        /// <summary>
        /// Matches panelists with a started survey activity. It has the same structure as the
        /// completed condition, but the final test checks [Index] instead of the disposition code.
        /// </summary>
        private void CreateSurveyStartedSinceCondition()
        {
            var cond = this.definition.Activity.SurveyStartedSince;
            if (cond != null)
            {
                // Same adjustment as above: null or 0 becomes -1.
                var min = PanelistFilterQueryBuilder.AdjustSpecifiedDaysForFilter(cond.MinDays);
                var max = PanelistFilterQueryBuilder.AdjustSpecifiedDaysForFilter(cond.MaxDays);
                var datetimeCond = Torrira.Common.Sql.Tools.BuildDateDiffInDaysCondition("started_AH.[DateTime]", min, max, userTimeZone);
                datetimeCond = !string.IsNullOrEmpty(datetimeCond) ? $"{datetimeCond} AND " : string.Empty;
                var surveyCond = string.Empty;
                switch ((int)cond.SurveySelectionOption)
                {
                    case (int)SurveySelectionOption.OnlyLatestSurvey:
                        // Same newest-survey-activity subquery as the completed case, correlated
                        // to started_AH.
                        surveyCond = @"( started_AH.Id IN ( Select [Id] as LatestActivityId FROM 
                                    (SELECT ROW_NUMBER() OVER(Partition by [Panelistid] ORDER BY [Datetime] DESC) AS Rno, dcAH3.Id as id
                                    FROM [ActivityHistories_SurveyActivityHistory] dcAH3
                                    INNER JOIN [ActivityHistories] dc4AH ON  dcAH3.[Id] = dc4AH.[Id]
                                    WHERE  dc4AH.[PanelistId] = panelist.[Id] ) LatestActivity where Rno = 1)) AND ";
                        break;
                    case (int)SurveySelectionOption.SelectedSurveysOnly:
                        // Produces "started_AH.[SurveyId] in (...) AND " when survey ids are
                        // given.
                        surveyCond = this.GetSurveyCondition(cond, PrefixStartedSurveyActivityHistory);
                        break;

                    case (int)SurveySelectionOption.AllSurveysExceptDeleted:
                        // NOTE: nothing to do, because all currently deleted surveys already result in [ActivityHistories_SurveyActivityHistory].[Index] = 0
                        //       which will not match in the below where clause.
                        break;

                    case (int)SurveySelectionOption.AllSurveysIncludeDeleted:
                        // no conditions...  
                        break;
                }

                // Need to always join [ActivityHistories_SurveyActivityHistory],
                // because the previous check could resolve to not contain a single condition.
                this.AddJoin(JoinableTables.SurveyActivityHistory, PrefixStartedSurveyActivityHistory);

                // The trailing "started_SurveyAH.[Index] = 1" closes the chain, so the predicate
                // is valid even when both optional parts are empty.
                this.AddWhereClause(
                    $"{surveyCond}{datetimeCond}" +
                    $"{PrefixStartedSurveyActivityHistory}SurveyAH.[Index] = 1 "
                );
            }
        }

        /// <summary>
        /// Matches panelists whose most recent survey activity meets the survey and day conditions.
        /// It uses an EXISTS on last_AH with a NOT EXISTS rejecting any later activity of the same
        /// panelist, so no join is added to the outer query.
        /// </summary>
        private void CreateLastSurveyActivitySinceCondition()
        {
            var cond = this.definition.Activity.LastSurveyActivitySince;
            if (cond != null)
            {
                var min = PanelistFilterQueryBuilder.AdjustSpecifiedDaysForFilter(cond.MinDays);
                var max = PanelistFilterQueryBuilder.AdjustSpecifiedDaysForFilter(cond.MaxDays);
                var datetimeCond = Torrira.Common.Sql.Tools.BuildDateDiffInDaysCondition("last_AH.[DateTime]", min, max, userTimeZone);
                datetimeCond = !string.IsNullOrEmpty(datetimeCond) ? $"{datetimeCond} AND " : string.Empty;
                var surveyAndNotExistCond = string.Empty;
                var surveyNotCond = string.Empty;
                switch ((int)cond.SurveySelectionOption)
                {
                    case (int)SurveySelectionOption.SelectedSurveysOnly:
                        // The same survey ids are used twice: once on the outer last_AH row and
                        // once on the inner ss_last_AH row. With selected surveys, "latest" then
                        // means latest among those surveys.
                        surveyAndNotExistCond = this.GetSurveyCondition(cond, PrefixLastSurveyActivityHistory);
                        surveyNotCond = this.GetSurveyCondition(cond, PrefixSS_LastSurveyActivityHistory);
                        break;

                    case (int)SurveySelectionOption.AllSurveysExceptDeleted:
                        // NOTE: nothing to do, because all currently deleted surveys already result in [ActivityHistories_SurveyActivityHistory].[Index] = 0
                        //       which will not match in the below where clause.
                        break;

                    case (int)SurveySelectionOption.OnlyLatestSurvey:
                        // OnlyLatestSurvey adds nothing, because the NOT EXISTS already restricts
                        // to the newest activity.
                        break;

                    case (int)SurveySelectionOption.AllSurveysIncludeDeleted:
                        break;
                }

                // The inner NOT EXISTS compares DateTime strictly. Two activities with the same
                // newest timestamp each count as latest.
                this.AddWhereClause(
                    "EXISTS (" +
                    $"	SELECT 1" +
                    $"	FROM [ActivityHistories] last_AH WITH (NOLOCK)" +
                    $"	INNER JOIN [ActivityHistories_SurveyActivityHistory] last_SurveyAH WITH (NOLOCK)" +
                $"     ON last_AH.[Id] = last_SurveyAH.[Id]" +
                    $"	WHERE {surveyAndNotExistCond}{datetimeCond}" +
                    $"panelist.[Id] = last_AH.[PanelistId]" +
                    $"		AND NOT EXISTS (" +
                    $"		SELECT 1" +
                $"       FROM [ActivityHistories] ss_last_AH WITH(NOLOCK)" +
                    $"      INNER JOIN [ActivityHistories_SurveyActivityHistory] ss_last_SurveyAH WITH (NOLOCK)" +
                    $"          ON ss_last_AH.[Id] = ss_last_SurveyAH.[Id]" +
                    $"		WHERE {surveyNotCond}ss_last_AH.[PanelistId] = last_AH.[PanelistId]" +
                $"          AND ss_last_AH.[DateTime] > last_AH.[DateTime]" +
                    $"	)" +
                $" )"
                );
            }
        }

        /// <summary>
        /// Matches panelists where the number of days between a survey email being sent and its
        /// survey being started falls within MinDays..MaxDays.
        /// </summary>
        private void CreateDaysBetweenEmailSendAndSurveyStartedCondition()
        {
            if (this.definition.Activity.DaysBetweenEmailSentAndSurveyStarted != null)
            {
                var daysBetweenEmailSentAndSurveyStarted = this.definition.Activity.DaysBetweenEmailSentAndSurveyStarted;

                // The two prefixes give two separate activity/email-history alias pairs: ss_sent_
                // for the sent row and ss_started_ for the started row.
                AddJoin(JoinableTables.EmailActivityHistory, PrefixSS_SentEmailActivityHistory);
                AddJoin(JoinableTables.EmailActivityHistory, PrefixSS_StartedEmailActivityHistory);

                // Restrict the sent email to the latest survey of each panelist.
                if ((int)daysBetweenEmailSentAndSurveyStarted.SurveySelectionOption == (int)(SurveySelectionOption.OnlyLatestSurvey))
                {
                    // For the latest-survey option, this adds an INNER JOIN to each panelist's
                    // newest survey activity and requires ss_sent_AH to be for that same survey.
                    // The ranking subquery here is not correlated and is computed over all
                    // panelists.
                    this.selectClause.AppendFormat(@"   INNER JOIN (Select [SurveyId], [PanelistId] from 
					                                    (SELECT ROW_NUMBER() OVER(Partition by [Panelistid] ORDER BY [Datetime] DESC) AS Rno, SurveyId, PanelistId
					                                     FROM [ActivityHistories] dcAH3
					                                    INNER JOIN [ActivityHistories_SurveyActivityHistory] AHSAH
					                                    ON dcAH3.Id = AHSAH.Id) a WHERE Rno = 1
                                                        ) as LatestPanelistSurvey
                                                    ON panelist.Id = LatestPanelistSurvey.[PanelistId] AND ss_sent_AH.[SurveyId] = LatestPanelistSurvey.[SurveyId]");
                }

                // Each GetEmailCondition result ends in " AND ", so the chain finishes with the
                // DATEDIFF test. MinDays is used as given, and the upper bound is raised to
                // MinDays when smaller: min 2 and max 0 give BETWEEN 2 AND 2.
                AddWhereClause($@" {GetEmailCondition(daysBetweenEmailSentAndSurveyStarted, PrefixSS_SentEmailActivityHistory, EmailInvitationStatus.Sent)}
                                  {GetEmailCondition(daysBetweenEmailSentAndSurveyStarted, PrefixSS_StartedEmailActivityHistory, EmailInvitationStatus.Started)} 
                                  DATEDIFF(day, {PrefixSS_SentEmailActivityHistory}AH.[DateTime], 
                                  {PrefixSS_StartedEmailActivityHistory}AH.[DateTime]) BETWEEN {daysBetweenEmailSentAndSurveyStarted.MinDays} AND {GetValidMaxValue(daysBetweenEmailSentAndSurveyStarted.MinDays, daysBetweenEmailSentAndSurveyStarted.MaxDays)}");
            }
        }

        /// <summary>
        /// Matches panelists whose sent email is older than MinDays days and younger than the upper
        /// bound, with both comparisons exclusive.
        /// </summary>
        private void CreateEmailSentSinceCondition()
        {
            // Email sent since - filter activity
            if (this.definition.Activity.EmailSentSince != null)
            {
                var emailInfo = this.definition.Activity.EmailSentSince;

                AddJoin(JoinableTables.EmailActivityHistory, PrefixSentSinceEmailActivityHistory);
                // MaxDays of 0 makes the upper-bound text "GETUTCDATE()" itself. Otherwise it is
                // the larger of MinDays and MaxDays: min 3 and max 10 give "> 3 AND < 10".
                var emailMaxDays = emailInfo.MaxDays == 0 ? "GETUTCDATE()" : $"{GetValidMaxValue(emailInfo.MinDays, emailInfo.MaxDays)}";
                // The latest-survey condition, wrapped by AppendAnd so it ends in " AND " only
                // when present, checks that sentsince_AH is the newest email activity of the
                // panelist.
                AddWhereClause($"{AppendAnd(GetOnlyTheLastSurveyCondition(emailInfo.SurveySelectionOption, $"ActivityHistories_{JoinableTables.EmailActivityHistory}", $"{PrefixSentSinceEmailActivityHistory}AH", $"{PrefixSentSinceEmailActivityHistory}_emailAH2", $"{PrefixSentEmailActivityHistory}AH2"))}" +
                    $@"
                {GetEmailCondition(emailInfo, PrefixSentSinceEmailActivityHistory, EmailInvitationStatus.Sent)} 
                DATEDIFF(day, {PrefixSentSinceEmailActivityHistory}AH.[DateTime], 
                GETUTCDATE()) > {emailInfo.MinDays} AND DATEDIFF(day, {PrefixSentSinceEmailActivityHistory}AH.[DateTime], 
                GETUTCDATE()) < {emailMaxDays} ");
            }
        }

        /// <summary>
        /// Matches panelists whose survey result carries one of the chosen disposition codes.
        /// Nothing is added unless the code list has at least one element.
        /// </summary>
        private void CreateLastSurveyResultCondition()
        {
            var cond = this.definition.Activity.LastSurveyResult;
            if (cond != null && (cond.DispositionCodes.Count > 0))
            {
                var surveyCondition = string.Empty;
                // Counts matching activity rows. Each option below wraps this count in "(...) >
                // 0".
                var innerJoin = @"SELECT COUNT(dc2AH.[SurveyId]) FROM [ActivityHistories_SurveyActivityHistory] dc1AH 
                                                 INNER JOIN [ActivityHistories] dc2AH ON dc1AH.[Id] = dc2AH.[Id] ";
                // For every option except latest-survey, this joins to the newest activity per
                // panelist and survey, so only the most recent result of each survey is compared
                // with the codes.
                if ((int)cond.SurveySelectionOption != (int)(SurveySelectionOption.OnlyLatestSurvey))
                {
                    innerJoin += @"INNER JOIN (Select * from (Select [Id] as LatestActivityForSurveyId, [SurveyId], [PanelistId] FROM 
                                                                    (SELECT ROW_NUMBER() OVER(Partition by [PanelistId], [Surveyid] ORDER BY [Datetime] DESC) AS Rno,
                                                                            [PanelistId], dcAH3.Id as Id, SurveyId
                                                                    FROM [ActivityHistories_SurveyActivityHistory] dcAH3
                                                                    INNER JOIN [ActivityHistories] dc4AH ON  dcAH3.[Id] = dc4AH.[Id]
                                                                    ) ResultSet where Rno = 1)  Result
                                                                ) b
					                                on dc2ah.[Surveyid] = b.[SurveyId]
					                                and dc1AH.Id = LatestActivityForSurveyId";
                }

                // The codes are written as their byte values, comma-separated, for the IN list.
                var dispCodeStr = string.Join(",", cond.DispositionCodes.Select(code => (byte)code));
                switch (cond.SurveySelectionOption)
                {
                    case SurveySelectionOption.AllSurveysExceptDeleted:
                    case SurveySelectionOption.AllSurveysIncludeDeleted:
                        // Both "all surveys" options share one test: at least one
                        // latest-per-survey activity of this panelist has a chosen code.
                        surveyCondition = $@"({innerJoin} 
                                    WHERE dc1AH.[DispositionCode] IN ({dispCodeStr}) 
                                    AND dc2AH.PanelistId = panelist.[Id]) > 0";
                        break;

                    case SurveySelectionOption.OnlyLatestSurvey:
                        // For latest-survey, the counted row must also be the panelist's single
                        // newest survey activity, chosen by the same ranking subquery used
                        // elsewhere.
                        surveyCondition = $@"({innerJoin} 
                                    WHERE dc1AH.[DispositionCode] IN ({dispCodeStr}) 
                                    AND dc2AH.[Id] IN ( Select [Id] as LatestActivityId FROM 
                                    (SELECT ROW_NUMBER() OVER(Partition by [Panelistid] ORDER BY [Datetime] DESC) AS Rno, dcAH3.Id as id
                                    FROM [ActivityHistories_SurveyActivityHistory] dcAH3
                                    INNER JOIN [ActivityHistories] dc4AH ON  dcAH3.[Id] = dc4AH.[Id]
                                    WHERE   dc4AH.[PanelistId] = panelist.[Id] ) LatestActivity where Rno = 1)) > 0";
                        break;

                    case SurveySelectionOption.SelectedSurveysOnly:
                        // With prefix "dc2", GetSurveyCondition yields "dc2AH.[SurveyId] in (...)
                        // AND ", which limits the counted rows to the chosen surveys.
                        surveyCondition = $@"({innerJoin} 
                                    WHERE dc1AH.[DispositionCode] IN ({dispCodeStr}) 
                                    AND {GetSurveyCondition(cond, "dc2")} dc2AH.PanelistId = Panelist.[Id]) > 0";
                        break;
                }

                // An option not handled by the switch leaves surveyCondition empty, and
                // AddWhereClause then ignores it.
                this.AddWhereClause(surveyCondition);
            }
        }

        /// <summary>
        /// Matches panelists who were sent an email, optionally on a specific date, for a template
        /// and survey selection.
        /// </summary>
        private void CreateEmailSentDateCondition()
        {
            // Email sent date - filter activity
            if (this.definition.Activity.EmailSent != null)
            {
                var emailInfo = this.definition.Activity.EmailSent;
                string condition = string.Empty;
                // Produces text only for the latest-survey option. It checks that sent_AH is the
                // panelist's newest email activity, using the aliases sent_emailAH2 and sent_AH2.
                var additionalSentCondition = GetOnlyTheLastSurveyCondition(emailInfo.SurveySelectionOption, $"ActivityHistories_{JoinableTables.EmailActivityHistory}", $"{PrefixSentEmailActivityHistory}AH", $"{PrefixSentEmailActivityHistory}emailAH2", $"{PrefixSentEmailActivityHistory}AH2");

                // An unset date, default(DateTime), means no date restriction. The always-true
                // "(1>0)" consumes the trailing " AND " left by GetEmailCondition.
                if (emailInfo.Date == default(DateTime))
                {
                    // in this case we do not care about email invitation Status.
                    condition = $"{AppendAnd(additionalSentCondition)}" +
                                        $"{GetEmailCondition(emailInfo, PrefixSentEmailActivityHistory, EmailInvitationStatus.Sent)} (1>0)";
                }
                else
                {
                    // The date D is formatted as yyyyMMdd with the invariant culture, and the
                    // range runs from D to D plus one day, both inclusive at midnight. A row
                    // stamped exactly at the next midnight also matches.
                    condition = $"{AppendAnd(additionalSentCondition)}" +
                                        $@"
                                     {GetEmailCondition(emailInfo, PrefixSentEmailActivityHistory, EmailInvitationStatus.Sent)} 
                                     (sent_AH.[DateTime] BETWEEN 
                                     '{emailInfo.Date.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}' 
                                     AND '{emailInfo.Date.AddDays(1).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)}') ";
                }

                // The join is added after the condition text is built. Only its position in the
                // select text depends on this order.
                AddJoin(JoinableTables.EmailActivityHistory, PrefixSentEmailActivityHistory);
                AddWhereClause(condition);
            }
        }

        /// <summary>
        /// Applies a day-range test to the panelist's CreatedOn. Nothing is added when
        /// BuildDateDiffInDaysCondition returns an empty string.
        /// </summary>
        private void CreatePanelistCreatedSinceCondition()
        {
            // Panelist created since
            var panelist = this.definition.Activity.PanelistCreatedSince;
            if (panelist != null)
            {
                var min = PanelistFilterQueryBuilder.AdjustSpecifiedDaysForFilter(panelist.MinDays);
                var max = PanelistFilterQueryBuilder.AdjustSpecifiedDaysForFilter(panelist.MaxDays);
                var datetimeCond = Torrira.Common.Sql.Tools.BuildDateDiffInDaysCondition("panelist.[CreatedOn]", min, max, userTimeZone);
                if (!string.IsNullOrEmpty(datetimeCond))
                {
                    this.AddWhereClause($"{datetimeCond} ");
                }
            }
        }

        /// <summary>
        /// Same as the created-since condition, but tests ConfirmedOn.
        /// </summary>
        private void CreatePanelistConfirmedSinceCondition()
        {
            // Panelist confirmed
            var panelist = this.definition.Activity.PanelistConfirmedSince;
            if (panelist != null)
            {
                var min = PanelistFilterQueryBuilder.AdjustSpecifiedDaysForFilter(panelist.MinDays);
                var max = PanelistFilterQueryBuilder.AdjustSpecifiedDaysForFilter(panelist.MaxDays);
                var datetimeCond = Torrira.Common.Sql.Tools.BuildDateDiffInDaysCondition("panelist.[ConfirmedOn]", min, max, userTimeZone);
                if (!string.IsNullOrEmpty(datetimeCond))
                {
                    this.AddWhereClause($"{datetimeCond} ");
                }
            }
        }

        /// <summary>
        /// Runs only when Conditions is non-null and its first element is non-null. The SQL comes
        /// from PanelistFilterAttributeSqlFilter, built with the client id and the attribute
        /// section.
        /// </summary>
        private void CreatePanelistAttributesCondition()
        {
            if (this.definition.PanelistAttributes.Conditions != null &&
                this.definition.PanelistAttributes.Conditions.FirstOrDefault() != null)
            {
                var pafilter = new PanelistFilterAttributeSqlFilter(this.definition.ClientId, this.definition.PanelistAttributes);
                this.AddWhereClause(pafilter.GenerateSql());
            }
        }

        /// <summary>
        /// Same guard as the attribute section. Survey-variable SQL comes from
        /// PanelistFilterVariableSqlFilter.
        /// </summary>
        private void CreatePanelistSurveyDataCondition()
        {
            if (this.definition.SurveyData.Conditions != null &&
                this.definition.SurveyData.Conditions.FirstOrDefault() != null)
            {
                var svfilter = new PanelistFilterVariableSqlFilter(this.definition.ClientId, this.definition.SurveyData);
                this.AddWhereClause(svfilter.GenerateSql());
            }
        }

        /// <summary>
        /// Returns a survey-id restriction for the alias built from prefix plus "AH", ending in "
        /// AND ", or an empty string. With prefix "completed_" and ids 4 and 7, the result is
        /// "completed_AH.[SurveyId] in (4,7) AND ". A null or empty id list, or any other option,
        /// gives "".
        /// </summary>
        private string GetSurveyCondition(PanelistFilterDefinition.ActivityFilter.SurveyInfo surveyInfo, string prefix)
        {
            string condition = string.Empty;
            switch ((int)surveyInfo.SurveySelectionOption)
            {
                case (int)SurveySelectionOption.SelectedSurveysOnly:
                    if (surveyInfo.SurveyIds != null && surveyInfo.SurveyIds.Any())
                    {
                        condition += prefix + "AH.[SurveyId] in (" + string.Join(",", surveyInfo.SurveyIds.Select(n => n.ToString()).ToArray()) + ")" + " AND ";
                    }

                    break;

                case (int)SurveySelectionOption.AllSurveysExceptDeleted:
                    // NOTE: nothing to do, because all currently deleted surveys already result in [ActivityHistories_SurveyActivityHistory].[Index] = 0
                    //       which will not match in the below where clause.
                    break;

                case (int)SurveySelectionOption.AllSurveysIncludeDeleted:
                    break;
            }

            return condition;
        }

        /// <summary>
        /// Returns max when it is at least min, otherwise min. For example, (5, 2) gives 5 and (2,
        /// 5) gives 5.
        /// </summary>
        private int GetValidMaxValue(int min, int max)
        {
            if (max >= min)
            {
                return max;
            }

            return min;
        }

        /// <summary>
        /// Only OnlyLatestSurvey yields text: a test that checkIdInAlias is the panelist's newest
        /// row of joinTable, ranked through alias1 and alias2. The text has no trailing AND, so
        /// callers wrap it in AppendAnd.
        /// </summary>
        private string GetOnlyTheLastSurveyCondition(Evsano.API.Enums.SurveySelectionOption surveySelection, string joinTable, string checkIdInAlias, string alias1, string alias2, int emailInvitationStatus = (int)Evsano.API.Enums.EmailInvitationStatus.Sent)
        {
            string condition = string.Empty;
            switch (surveySelection)
            {
                case Evsano.API.Enums.SurveySelectionOption.AllSurveysExceptDeleted:

                    break;
                case Evsano.API.Enums.SurveySelectionOption.AllSurveysIncludeDeleted:
                    break;
                case SurveySelectionOption.OnlyLatestSurvey:
                    condition = @"( " + checkIdInAlias + @".Id IN ( Select [Id] as LatestActivityId FROM 
                                    (SELECT ROW_NUMBER() OVER(Partition by [Panelistid] ORDER BY [Datetime] DESC) AS Rno, " + alias1 + @".Id as id
                                    FROM [" + joinTable + @"] " + alias1 + @"
                                    INNER JOIN [ActivityHistories] " + alias2 + @" ON  " + alias1 + @".[Id] = " + alias2 + @".[Id]
                                    WHERE  " + alias2 + @".[PanelistId] = panelist.[Id] ) LatestActivity where Rno = 1)) ";
                    break;
                case SurveySelectionOption.SelectedSurveysOnly:

                    break;
            }

            return condition;
        }

        /// <summary>
        /// Turns a non-empty fragment into " fragment AND " so it can be prefixed to further
        /// conditions. Null or empty becomes "".
        /// </summary>
        private string AppendAnd(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                return string.Empty;
            }
            else
            {
                return " " + query + " AND ";

            }
        }

        /// <summary>
        /// Builds survey, template and status tests on the prefix's AH and EmailAH aliases, each
        /// ending in " AND ". Callers must follow the result with another predicate. The template
        /// test is added only for a positive template id.
        /// </summary>
        private string GetEmailCondition(PanelistFilterDefinition.ActivityFilter.EmailInfo emailInfo, string prefix, Evsano.API.Enums.EmailInvitationStatus status)
        {
            var condition = this.GetSurveyCondition(emailInfo, prefix);

            if (emailInfo.EmailTemplateId > 0)
            {
                condition += $"{prefix}EmailAH.[TemplateId] = {emailInfo.EmailTemplateId} AND ";
            }

            condition += $"{prefix}EmailAH.[EmailInvitationStatus] = {(byte)status} AND ";

            return condition;
        }

        /// <summary>
        /// Adds one separate AND-ed predicate per condition, so a panelist must satisfy every
        /// survey-assignment condition in the list.
        /// </summary>
        private void CreateSurveyAssignmentCondition()
        {
            if (this.definition.SurveyAssignment.Conditions != null &&
                this.definition.SurveyAssignment.Conditions.FirstOrDefault() != null)
            {
                foreach (PanelistFilterDefinition.SurveyAssignmentFilterCondition condition in this.definition.SurveyAssignment.Conditions)
                {
                    var where = this.GetSurveyAssignmentCondition(condition);
                    this.AddWhereClause(where);
                }
            }
        }

        /// <summary>
        /// Builds one EXISTS or NOT EXISTS subquery. selectSubquery holds a "{0}" placeholder that
        /// string.Format fills with the collected whereSubquery text at the end.
        /// </summary>
        private string GetSurveyAssignmentCondition(PanelistFilterDefinition.SurveyAssignmentFilterCondition condition)
        {
            var selectSubquery = new StringBuilder();
            var whereSubquery = new StringBuilder();

            // The three assignment types use a respondent-plus-activity subquery. The count-based
            // types take the else branch.
            if (condition.SurveyCondition == SurveyAssignmentFilterConditionTypes.SurveyCondtionType.AssignedToSurvey ||
                condition.SurveyCondition == SurveyAssignmentFilterConditionTypes.SurveyCondtionType.NotAssignedToSurvey ||
                condition.SurveyCondition == SurveyAssignmentFilterConditionTypes.SurveyCondtionType.AssignedToAllSurvey)
            {
                selectSubquery.Append("SELECT * FROM [PanelistRespondents] SAC_PR WITH (NOLOCK) ");
                selectSubquery.Append("INNER JOIN [ActivityHistories] AH WITH(NOLOCK) ON SAC_PR.[PanelistId] = AH.[PanelistId] AND SAC_PR.[SurveyId] = AH.[SurveyId] AND SAC_PR.[RespondentId] = AH.[RespondentId]\r\n ");
                selectSubquery.Append("INNER JOIN [ActivityHistories_SurveyActivityHistory] SAH WITH(NOLOCK) ON AH.[Id] = SAH.[Id]\r\n ");
                // Correlates the subquery to the outer panelist row.
                whereSubquery.Append("panelist.[Id] = SAC_PR.[PanelistId]");

                // A completed or partial status calls AddJoin, which writes to this.selectClause
                // (the outer query), not to selectSubquery. SACSurveyAH in the predicate therefore
                // refers to the outer query's join.
                this.GetSurveyAssignmentPanelistSurveyStatusCondition(selectSubquery, whereSubquery, condition.PanelistSurveyStatus, "SAC_PR");

                // The placeholder goes after any joins, so the WHERE follows the FROM and joins in
                // the subquery text.
                selectSubquery.Append("WHERE {0} ");

                /// This condition applied to to filter panelist who are asigned any of the above survey and all the selected survye
                /// Applicable for SurveyCondition is equal to - SurveyCondtionType.AssignedToSurvey
                /// or SurveyCondition is equal to - SurveyCondtionType.AssignedToAllSurvey
                if ((condition.SurveyCondition == SurveyAssignmentFilterConditionTypes.SurveyCondtionType.AssignedToSurvey ||
                    condition.SurveyCondition == SurveyAssignmentFilterConditionTypes.SurveyCondtionType.AssignedToAllSurvey) &&
                    condition.SelectedSurveys.Count > 0)
                {
                    // whereSubquery already holds the correlation, so " AND " is always added
                    // here.
                    whereSubquery.Append(whereSubquery.Length > 0 ? " AND " : string.Empty);
                    whereSubquery.AppendFormat("SAC_PR.SurveyId IN ({0})", string.Join(",", condition.SelectedSurveys));

                    if (condition.SurveyCondition == SurveyAssignmentFilterConditionTypes.SurveyCondtionType.AssignedToAllSurvey)
                    {
                        // "HAVING COUNT(*) = N" goes into the same WHERE text after the IN list.
                        // With three selected surveys, it reads "... IN (a,b,c) HAVING COUNT(*) =
                        // 3".
                        whereSubquery.AppendFormat(" HAVING COUNT(*) = {0}", condition.SelectedSurveys.Count);
                    }
                }
            }
            else
            {
                // Counts each respondent row's total PanelistRespondents rows for that panelist as
                // NumberOfSurveys, inside a derived table aliased SAC_PR.
                selectSubquery.Append("SELECT * FROM (SELECT internal_PR.[PanelistId],\r\n                    (SELECT COUNT(*) FROM [PanelistRespondents] internal_PRSurveyCount\r\n                    WHERE internal_PRSurveyCount.[PanelistId] = internal_PR.[PanelistId]) [NumberOfSurveys]\r\n                    FROM [PanelistRespondents] internal_PR WITH (NOLOCK)  ");
                this.GetSurveyAssignmentPanelistSurveyStatusCondition(selectSubquery, whereSubquery, condition.PanelistSurveyStatus, "internal_PR");
                selectSubquery.Append(" WHERE {0} ) SAC_PR ");
                // Uses >= for the greater-than-or-equal type and <= otherwise. A null
                // NumberOfSurvey compares against 0.
                selectSubquery.AppendFormat("WHERE SAC_PR.[NumberOfSurveys] {0} {1} ", (condition.SurveyCondition == SurveyAssignmentFilterConditionTypes.SurveyCondtionType.NumberOfSurveysGreaterThanEqualTo) ? ">=" : "<=", (condition.NumberOfSurvey ?? 0));
                // The correlation to the outer panelist goes into the inner WHERE that fills the
                // "{0}" in the derived table.
                whereSubquery.AppendFormat("{0} panelist.[Id] = internal_PR.[PanelistId]", (whereSubquery.Length > 0 ? " AND " : string.Empty));
            }

            // A linked condition of AND gives "NOT EXISTS (...)". Any other linked condition gives
            // "EXISTS (...)".
            return string.Format("{0}EXISTS ({1}) ", condition.LinkedCondition == SurveyAssignmentFilterConditionTypes.LinkedConditionType.AND ? "NOT " : string.Empty, string.Format(selectSubquery.ToString(), whereSubquery.ToString()));
        }

        /// <summary>
        /// Appends a status predicate to the caller's where builder, and for completed or partial
        /// statuses ensures the SAC join exists on the outer query. Status Any adds nothing.
        /// </summary>
        private void GetSurveyAssignmentPanelistSurveyStatusCondition(StringBuilder selectClause, StringBuilder whereClause, SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType panelistSurveyStatusType, string joinPrefix = "SAC_PR")
        {
            if (panelistSurveyStatusType != SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType.Any)
            {
                // Prefixes " AND " only when the where builder already holds text.
                string linkPrefix = whereClause.Length > 0 ? " AND " : string.Empty;

                // Survey stauts is completed. In that join condition is necessary to have to choose 
                // activity history disposition home Completed and index is complete 
                if (panelistSurveyStatusType == SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType.CompletedSurvey)
                {
                    if (this.addSurveyStatusJoinCondition)
                    {
                        this.AddJoin(JoinableTables.SurveyActivityHistory, PrefixSAC);
                        // Clearing the flag keeps a second completed or partial condition from
                        // adding a duplicate SACAH/SACSurveyAH join.
                        this.addSurveyStatusJoinCondition = false;
                    }

                    // Compares SACSurveyAH.[Index] with the byte value of
                    // DispositionCode.Completed.
                    whereClause.AppendFormat("{0}SACSurveyAH.[Index] = {1}", linkPrefix, (byte)DispositionCode.Completed);
                }
                else
                {
                    // Survey stauts is Partial. In that join condition is necessary as well.
                    if (panelistSurveyStatusType == SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType.PartialSurvey)
                    {
                        if (this.addSurveyStatusJoinCondition)
                        {
                            this.AddJoin(JoinableTables.SurveyActivityHistory, PrefixSAC);
                            this.addSurveyStatusJoinCondition = false;
                        }

                        // The partial status compares SACSurveyAH.[DispositionCode] with 1.
                        whereClause.AppendFormat("{0}SACSurveyAH.[DispositionCode] = 1", linkPrefix);
                    }
                    else if (panelistSurveyStatusType == SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType.Not)
                    {
                        // The "Not" status requires that no activity row exists for the same
                        // panelist, survey and respondent as the row behind joinPrefix.
                        whereClause.AppendFormat("{0}NOT EXISTS (SELECT snp.[Id] FROM [ActivityHistories] snp WITH (NOLOCK) ", linkPrefix);
                        whereClause.AppendFormat("WHERE snp.[PanelistId] = {0}.[PanelistId] AND snp.[SurveyId] = {0}.[SurveyId] AND snp.[RespondentId] = {0}.[RespondentId])", joinPrefix);
                    }
                }
            }
        }

        /// <summary>
        /// AddWhereClause will concanetane the all the where clause and wrap inside the parenthesis
        /// e.g (Core.Panelist.Id = 1) AND (CreatedOn >= GETUTCDATE())
        /// </summary>
        private void AddWhereClause(string clause, params object[] args)
        {
            // An empty clause is ignored, which lets callers pass conditions that came out empty.
            // The clause is used as a composite format string, so any literal "{" or "}" in it
            // must be doubled or supplied through args, or AppendFormat throws FormatException.
            if (clause.Length > 0)
            {
                if (this.whereClause.Length > 0)
                {
                    // The Build methods seed the where builder with "WHERE ..." first, so every
                    // predicate added here gets "AND " before it.
                    this.whereClause.Append("AND ");
                }

                this.whereClause.AppendFormat("(" + clause + ")", args);
            }
        }

        /// <summary>
        /// Appends one join pattern to the outer select text. Alias names are the prefix plus a
        /// fixed suffix (groups, AH, SurveyAH, EmailAH, SP, S_SP, S), which the condition text must
        /// match.
        /// </summary>
        private void AddJoin(JoinableTables tableToJoin, string prefix)
        {
            var joinOn = "panelist.[Id]";
            switch (tableToJoin)
            {
                case JoinableTables.PanelistGroup:
                    // INNER JOIN keeps only panelists with at least one group membership row.
                    this.selectClause.AppendFormat("INNER JOIN [PanelistGroup] {0}groups WITH (NOLOCK) ON {1} = {0}groups.[Panelists_Id] ", prefix, joinOn);
                    break;

                case JoinableTables.SurveyActivityHistory:
                    // Joins activity history and then its survey-specific row through the shared
                    // Id. The condition text refers to both aliases.
                    this.selectClause.AppendFormat("INNER JOIN [ActivityHistories] {0}AH WITH (NOLOCK)  ON {1} = {0}AH.[PanelistId] ", prefix, joinOn);
                    this.selectClause.AppendFormat("INNER JOIN [ActivityHistories_SurveyActivityHistory] {0}SurveyAH WITH (NOLOCK) ON {0}AH.[Id] = {0}SurveyAH.[Id] ", prefix);
                    break;

                case JoinableTables.EmailActivityHistory:
                    // Same pattern as the survey case, but with the email-specific history table
                    // and the EmailAH alias.
                    this.selectClause.AppendFormat("INNER JOIN [ActivityHistories] {0}AH WITH (NOLOCK) ON {1} = {0}AH.[PanelistId] ", prefix, joinOn);
                    this.selectClause.AppendFormat("INNER JOIN [ActivityHistories_EmailActivityHistory] {0}EmailAH WITH (NOLOCK) ON {0}AH.[Id] = {0}EmailAH.[Id] ", prefix);
                    break;

                case JoinableTables.SamplePanelist:
                    // LEFT JOIN keeps panelists with no sample rows, so the exclude-participated
                    // NOT EXISTS branch can still return them.
                    this.selectClause.AppendFormat("LEFT JOIN [SamplePanelist] {0}SP WITH (NOLOCK) ON {1} = {0}SP.[Panelists_Id]", prefix, joinOn);
                    break;

                case JoinableTables.Samples:
                    // Joins the panelist's sample rows and then the samples themselves through
                    // Samples_Id.
                    this.selectClause.AppendFormat("INNER JOIN [SamplePanelist] {0}S_SP WITH (NOLOCK) ON {1} = {0}S_SP.[Panelists_Id]", prefix, joinOn);
                    this.selectClause.AppendFormat("INNER JOIN [Samples] {0}S WITH (NOLOCK) ON {0}S_SP.[Samples_Id] = {0}S.[Id]", prefix);
                    break;

            }
        }

        // Sets the specified filter parameter to a specific default in case it has not been set
        private static int AdjustSpecifiedDaysForFilter(int? days)
        {
            // Null and 0 both become -1, and any other value passes through: null gives -1, 0
            // gives -1, 7 gives 7.
            return days != null && days != 0 ? days.Value : -1;
        }

        /// <summary>
        /// Appends the LEFT JOIN for attribute slot i: a real join when i is below the number of
        /// selected attributes, otherwise a placeholder that still defines Attribute{i}.
        /// </summary>
        private void AppendAttributeJoin(StringBuilder sb, int i)
        {
            // When selectedAttributes is null, the comparison is with null and is false, so every
            // slot takes the placeholder branch.
            if (i < selectedAttributes?.Count)
            {
                string caseStmnt = string.Empty;
                // ElementAt walks the dictionary's enumeration order, so the slot a given
                // attribute lands in depends on that order.
                var matchingItem = selectedAttributes.ElementAt(i);

                // The type tag is matched after ToUpper, so "numeric" and "Numeric" both select
                // the FLOAT cast.
                switch (matchingItem.Value.ToUpper())
                {
                    case "NUMERIC":
                        // TRY_CAST yields NULL instead of an error for values that do not convert.
                        // The item label is used in place of the raw stored value when one exists.
                        caseStmnt = "TRY_CAST(COALESCE(ADI.Label, PA.value) AS FLOAT)";
                        break;
                    case "DATE":
                        caseStmnt = "TRY_CAST(COALESCE(ADI.Label, PA.value) AS DATE)";
                        break;
                    default:
                        caseStmnt = "COALESCE(ADI.Label, PA.value)";
                        break;
                }

                // Doubling single quotes keeps the attribute name intact inside the quoted SQL
                // literal.
                var attributeName = matchingItem.Key?.Replace("'", "''");

                // LEFT OUTER JOIN keeps panelists without a value for the attribute, whose
                // Attribute{i} is then NULL. The inner join to AttributeDefinitions restricts to
                // the definition's panel and the attribute's exact name.
                sb.AppendLine($@"LEFT OUTER JOIN (SELECT panelistid, {caseStmnt} AS [Attribute{i}] 
                                FROM [PanelistAttributes] PA WITH (NOLOCK) 
                                LEFT JOIN [AttributeDefinitionItems] ADI WITH (NOLOCK)  
                                ON PA.AttributeDefinitionId = ADI.AttributeDefinitionId 
                                AND PA.Value = ADI.Value
                                INNER JOIN [AttributeDefinitions] AD ON PA.AttributeDefinitionId = AD.Id 
                                WHERE AD.PanelId = {definition.PanelId} AND AD.Name = '{attributeName}') 
                                AS Attribute{i} ON Attribute{i}.PanelistId = panelist.Id");
            }
            else
            {
                // Joins a one-row table with PanelistId -1 and a NULL column, so Attribute{i}
                // exists in the SELECT and is NULL for every panelist whose Id is not -1.
                sb.AppendLine($@"LEFT OUTER JOIN (select -1 AS PanelistId, NULL AS Attribute{i}) AS Attribute{i} 
                                 ON Attribute{i}.PanelistId = panelist.Id");
            }
        }
    }
}
