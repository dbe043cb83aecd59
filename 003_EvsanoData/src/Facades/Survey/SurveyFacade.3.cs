/*
 * Survey data access for public survey templates, for the client database's survey list, and for
 * each survey's change log. Template, category and reference-survey calls open their own
 * connection to the public content database and run stored procedures through ADO.NET. Folder
 * moves and statistics go through the facade's own UnitOfWork model. Change-log paging runs the
 * same list procedure twice: once for the page rows and once with @getCount for the filtered
 * total. Coded change-log descriptions are turned into localized text from resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Enums.Security;
using Evsano.API.Survey;
using Evsano.Data.DataGrid;
using Evsano.Model.ClientDatabase;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    public partial class SurveyFacade : DataContextFacade
    {
        public IEnumerable GetPublicSurveysForAutoComplete()
        {
            // The local UnitOfWork is a new model on the public content database and hides the
            // facade's own UnitOfWork member inside this method.
            var UnitOfWork = EFDataManager.NewClientModel(DataContext.Config.EvsanoPublicContentDBConnectionString);
            // Surveys are joined to their folders, and those whose folder has ParentFolderId 1 are
            // dropped. Rows are sorted by parent folder, then folder name, then survey name, and
            // become Value/Label/Folder pairs. ToArray runs the query here so the result no longer
            // depends on the context.
            return UnitOfWork.Surveys
             .Join(UnitOfWork.SurveyFolders,
                   s => s.SurveyFolderId,
                   f => f.Id,
                   (s, f) => new { s, f })
             .Where(h => h.f.ParentFolderId != 1)
             .OrderBy(h => h.f.ParentFolderId)
             .ThenBy(h => h.f.Name)
             .ThenBy(h => h.s.Name)
             .Select(h => new
             {
                 Value = h.s.Id,
                 Label = h.s.Name,
                 Folder = h.f.Name
             })
             .ToArray();
        }
        public string GetSurveyTemplateNameById(int templateId)
        {
            var UnitOfWork = EFDataManager.NewClientModel(DataContext.Config.EvsanoPublicContentDBConnectionString);
            // Returns null when no survey has this id, because FirstOrDefault on a string
            // projection gives its default.
            return UnitOfWork.Surveys.Where(s => s.Id == templateId).Select(s => s.Name).FirstOrDefault();
        }

        public List<FolderDTO> GetTemplateCategories(string lang = "en")
        {
            FolderDTO folder = null;
            List<FolderDTO> folders = new List<FolderDTO>();
            using (SqlConnection conn = new SqlConnection(DataContext.Config.EvsanoPublicContentDBConnectionString))
            {
                using (SqlCommand command = new SqlCommand("PC_SP_GetSurveyTemplateCategories", conn))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    // @ParentId is always 0 here, so the caller picks only the language.
                    command.Parameters.AddWithValue("@ParentId", 0);
                    command.Parameters.AddWithValue("@Language", lang);
                    conn.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Column ordinals are looked up once before the loop. GetOrdinal throws if
                        // the procedure does not return a column with that name.
                        var Id = reader.GetOrdinal("Id");
                        var Name = reader.GetOrdinal("Name");
                        var Name_Fr = reader.GetOrdinal("Name_Fr");
                        var ParentId = reader.GetOrdinal("ParentId");
                        while (reader.Read())
                        {
                            folder = new FolderDTO();
                            folder.Id = reader.GetInt32(Id);
                            // Name and ParentId are read without a DBNull check, so a NULL in
                            // either column makes the read throw.
                            folder.Name = reader.GetString(Name);
                            folder.ParentId = reader.GetInt32(ParentId);
                            folders.Add(folder);
                        }
                    }
                }
            }
            return folders;
        }

        public List<SurveyTemplateModel> GetSurveyTemplatesByCategoryId(int categoryId, string lang = "en")
        {
            SurveyTemplateModel surveyTemplate = null;
            List<SurveyTemplateModel> surveyTemplates = new List<SurveyTemplateModel>();
            using (SqlConnection conn = new SqlConnection(DataContext.Config.EvsanoPublicContentDBConnectionString))
            {
                using (SqlCommand command = new SqlCommand("PC_SP_GetSurveyTemplatesByCategoryId", conn))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@CategoryId", categoryId);
                    command.Parameters.AddWithValue("@Language", lang);
                    conn.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Ordinals are resolved once per result set and reused for every row.
                        var Id = reader.GetOrdinal("Id");
                        var Name = reader.GetOrdinal("Name");
                        var Description = reader.GetOrdinal("Description");
                        var CategoryId = reader.GetOrdinal("CategoryId");
                        var Imagestring = reader.GetOrdinal("ImageString");
                        var NumberOfTimeUsed = reader.GetOrdinal("NumberOfTimeUsed");
                        var TimeToComplete = reader.GetOrdinal("TimeToComplete");
                        var QuestionsCount = reader.GetOrdinal("QuestionsCount");
                        while (reader.Read())
                        {
                            surveyTemplate = new SurveyTemplateModel();
                            // Id, Name, Description, CategoryId and QuestionsCount are read
                            // directly, so a NULL in any of them throws a SqlNullValueException.
                            surveyTemplate.Id = reader.GetInt32(Id);
                            surveyTemplate.Name = reader.GetString(Name);
                            surveyTemplate.Description = reader.GetString(Description);
                            surveyTemplate.CategoryId = reader.GetInt32(CategoryId);
                            surveyTemplate.QuestionsCount = reader.GetInt32(QuestionsCount);
                            // Only these three columns may be NULL. They fall back to an empty
                            // string, 0 and an empty string.
                            surveyTemplate.Imagestring = !reader.IsDBNull(Imagestring) ? reader.GetString(Imagestring) : "";
                            surveyTemplate.NumberOfTimesUsed = !reader.IsDBNull(NumberOfTimeUsed) ? reader.GetInt32(NumberOfTimeUsed) : 0;
                            surveyTemplate.TimeToComplete = !reader.IsDBNull(TimeToComplete) ? reader.GetString(TimeToComplete) : "";
                            surveyTemplates.Add(surveyTemplate);
                        }
                    }
                }
            }
            return surveyTemplates;
        }

        public void IncrementTemplateUsedCount(int templateId)
        {
            try
            {
                // Any failure is logged and rethrown with throw;, which keeps the original stack
                // trace for the caller.
                using (SqlConnection conn = new SqlConnection(DataContext.Config.EvsanoPublicContentDBConnectionString))
                {
                    using (SqlCommand command = new SqlCommand("PC_SP_IncrementTemplateUsedCount", conn))
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.Parameters.AddRange(new[] {
                            new SqlParameter("@templateId",templateId)
                        });
                        conn.Open();
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the single value that PC_SP_GetReferenceSurveyId selects for this template,
        /// client, useS2 flag and language.
        /// </summary>
        public int GetReferenceSurveyId(int templateId, int clientId, bool useS2 = false, string lang = "en")
        {
            int referenceSurveyId = 0;
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.EvsanoPublicContentDBConnectionString))
                {
                    using (SqlCommand command = new SqlCommand("PC_SP_GetReferenceSurveyId", conn))
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@templateId", templateId);
                        command.Parameters.AddWithValue("@clientId", clientId);
                        command.Parameters.AddWithValue("@useS2", useS2);
                        command.Parameters.AddWithValue("@language", lang);
                        conn.Open();
                        // ExecuteScalar returns the first column of the first row. If no row comes
                        // back, the result is null and the unboxing cast throws; a DBNull result
                        // throws InvalidCastException. Either exception is logged and rethrown
                        // below.
                        referenceSurveyId = (int)command.ExecuteScalar();
                    }
                }
                return referenceSurveyId;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Takes the same template, client, useS2 and language keys as GetReferenceSurveyId, plus
        /// the referenceSurveyId to store against them.
        /// </summary>
        public void SaveReferenceSurveyMapping(int templateId, int referenceSurveyId, int clientId, bool useS2 = false, string lang = "en")
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.EvsanoPublicContentDBConnectionString))
                {
                    using (SqlCommand command = new SqlCommand("PC_SP_SaveReferenceSurveyMapping", conn))
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@templateId", templateId);
                        command.Parameters.AddWithValue("@referenceSurveyId", referenceSurveyId);
                        command.Parameters.AddWithValue("@clientId", clientId);
                        command.Parameters.AddWithValue("@useS2", useS2);
                        command.Parameters.AddWithValue("@language", lang);
                        conn.Open();
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }
        public List<object> GetTemplateCategoriesForAutoComplete(int parentId = 1)
        {
            List<object> folders = new List<object>();
            // A placeholder entry with Value 0 and the localized Select label always comes first,
            // so the list is never empty even when the procedure returns no rows.
            folders.Add(new { Value = 0, Label = Resources.Labels.Select, Folder = "" });
            using (SqlConnection conn = new SqlConnection(DataContext.Config.EvsanoPublicContentDBConnectionString))
            {
                using (SqlCommand command = new SqlCommand("PC_SP_GetTemplateMainCategories", conn))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@ParentId", parentId);
                    conn.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        var Id = reader.GetOrdinal("Id");
                        var Name = reader.GetOrdinal("Name");
                        // Folder is always an empty string for these entries, so the list has the
                        // same Value/Label/Folder shape as GetPublicSurveysForAutoComplete.
                        var ParentId = reader.GetOrdinal("ParentId");
                        while (reader.Read())
                        {
                            var folder = new { Value = reader.GetInt32(Id), Label = reader.GetString(Name), Folder = "" };
                            folders.Add(folder);
                        }
                    }
                }
            }
            return folders;
        }
        public int GetSurveysCount(int userId, bool activeOnly = false)
        {
            var count = 0;
            // Counts come from the client database picked by the facade's ClientId and the A4S
            // database type, not from the public content database.
            using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand command = new SqlCommand("VX_listsp_GetSurveysCount", conn))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@userId", userId);
                    command.Parameters.AddWithValue("@activeOnly", activeOnly);
                    conn.Open();
                    count = (int)command.ExecuteScalar();
                }
            }
            return count;
        }
        public void MoveSurveysToFolder(int userId, int folderId, int[] surveyIds)
        {
            // Surveys are loaded by id in one query. Ids with no matching survey are simply absent
            // from the array.
            var surveys = UnitOfWork.Surveys.Where(s => surveyIds.Contains(s.Id)).ToArray();
            var destinationFolder = UnitOfWork.SurveyFolders.Where(x => x.Id == folderId).FirstOrDefault();
            List<string> ignoreList = new List<string>();
            foreach (var survey in surveys)
            {
                // A survey whose name already exists in the destination folder is recorded and
                // skipped, so a folder never gets two surveys with the same name through this
                // method.
                if (destinationFolder.Surveys.Any(x => x.Name == survey.Name))
                {
                    ignoreList.Add(survey.Name);
                    continue;
                }
                // A survey is moved only when it is not already in the target folder and the user
                // holds VSProjectMove on that survey. Surveys failing the permission check are
                // left where they are without any error.
                if (survey.SurveyFolderId != folderId && Context.Security.HasPermission(Permissions.VSProjectMove, survey.Id, userId))
                {
                    survey.SurveyFolderId = folderId;
                }
            }

            // Changes are saved before the name-conflict exception is thrown. For example, moving
            // "A" and "B" into a folder that already holds "B" saves the move of "A" and then
            // throws, listing "B".
            UnitOfWork.SaveChanges();
            if (ignoreList.Count > 0)
            {
                throw new ApplicationException(string.Format(Resources.ErrorMessages.SurveyMoveExist, string.Join(", ", ignoreList)));

            }
        }
        public ProjectSettings GetProjectSettings(int surveyId, bool usePublicContent = false)
        {
            // With usePublicContent set, the third ProjectSettings argument comes from
            // GetPublicSurveySettings; otherwise false is passed.
            if (usePublicContent)
            {
                return new ProjectSettings(ClientId, surveyId, GetPublicSurveySettings(surveyId));
            }
            return new ProjectSettings(ClientId, surveyId, false);
        }
        public void SetSurveyObjective(int surveyId, int userId, int objective)
        {
            using (var conn = DataContext.Config.GetProjectDatabaseConnection(ClientId, surveyId))
            {
                using (var command = new SqlCommand("A4S_sp_SetSurveyObjective", conn))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@iSurveyId", surveyId);
                    command.Parameters.AddWithValue("@nUserId", userId);
                    // An objective above zero marks the quota active. Zero or a negative value
                    // marks it inactive, but the value is still sent as @flGlobalQuota. For
                    // example, objective 500 sends @bitActive true and @flGlobalQuota 500.
                    command.Parameters.AddWithValue("@bitActive", objective > 0);
                    command.Parameters.AddWithValue("@flGlobalQuota", objective);

                    conn.Open();
                    command.ExecuteNonQuery();
                }
            }
            // The change-log entry is written only after the procedure succeeds, because an
            // exception from ExecuteNonQuery leaves the method before this line.
            Context.ChangeLog.AppendUpdateChangeLog(surveyId, userId, ChangeLogObjectType.Overview, 0, $"{Resources.Labels.Objective}({objective})");
        }
        public int GetSurveyObjective(int surveyId)
        {
            // Returns 0 when the project has no statistics row, because FirstOrDefault yields the
            // default int.
            return UnitOfWork.ProjectStatistics.Where(stats => stats.ProjectId == surveyId).Select(stats => stats.Objective).FirstOrDefault();
        }

        public virtual ProjectStatistic GetProjectStatistics(int projectId)
        {
            // Returns null when no statistics row exists for the project.
            return UnitOfWork.ProjectStatistics.Where(stats => stats.ProjectId == projectId).FirstOrDefault();
        }

        public List<SurveyChangeLogDTO> GetChangeLogs(DataTableParamsDTO tableParams, int surveyId)
        {
            List<SurveyChangeLogDTO> data = new List<SurveyChangeLogDTO>();
            // The search text is used only when IsSearch is set; otherwise no text condition is
            // built.
            string filter = tableParams.IsSearch ? tableParams.Search : string.Empty;

            // A sort is applied only when the column name contains nothing but letters, digits and
            // underscores. Otherwise the list falls back to newest Id first.
            bool sortable = tableParams.IsSort && !string.IsNullOrEmpty(tableParams.SortColumn) && tableParams.SortColumn.All(ch => char.IsLetterOrDigit(ch) || ch == '_');
            string sortOrder = sortable ? $"{tableParams.SortColumn} {(tableParams.SortAscending ? "ASC" : "DESC")}" : "Id DESC";
            IList<string> conditions = new List<string>();

            /// For server-side paging compatible with SQL Server we need to add one to the page start since it is translated into a row index value for a given page 
            int pageStart = tableParams.PageStart > 0 /* -1 indicates no values are set for pageStart or pageLength */ ? 
                            tableParams.PageStart + 1 /* one is added since SQL rows are index based 1,2,3... */ : -1;
            // Example: PageStart 20 and PageLength 10 send @startIndex 21 and @endIndex 30. A
            // PageLength of zero or less sends -1.
            int pageEnd = tableParams.PageLength > 0 ? tableParams.PageStart + tableParams.PageLength : -1;

            if (!string.IsNullOrEmpty(filter))
            {
                // Single quotes are doubled so the search text stays inside the quoted LIKE
                // pattern in the filter string passed to the procedure.
                string escapedFilter = filter.Replace("'", "''");
                conditions.Add($"(UserName LIKE '%{escapedFilter}%' OR ObjectType LIKE '%{escapedFilter}%' OR ObjectName LIKE '%{escapedFilter}%' OR Description LIKE '%{escapedFilter}%')");
            }

            if (tableParams.AdvancedFilter != null && tableParams.AdvancedFilter.Count() > 0)
            {
                // Advanced filter conditions come back from DataTableHelper as SQL text and are
                // joined with the search condition using AND.
                conditions.Add(DataTableHelper.GetSqlAdvancedFilter(tableParams));
            }

            using (SqlConnection conn = DataContext.Config.CreateNewConnection(ClientId))
            {
                using (SqlCommand command = new SqlCommand("VX_listsp_GetSurveyChangeLog", conn))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@surveyId", surveyId));
                    // All conditions go to the procedure as one filter string. With no conditions
                    // this is an empty string.
                    command.Parameters.Add(new SqlParameter("@filter", string.Join(" AND ", conditions)));
                    command.Parameters.Add(new SqlParameter("@sortOrder", sortOrder));
                    command.Parameters.Add(new SqlParameter("@startIndex", pageStart));
                    command.Parameters.Add(new SqlParameter("@endIndex", pageEnd));
                    // @getCount false asks for the page rows; GetChangeLogsCount calls the same
                    // procedure with true to get the total.
                    command.Parameters.Add(new SqlParameter("@getCount", false));

                    conn.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // EventType and ObjectType are cast to their enums, and the enum name
                            // is appended to a prefix to look up a localized label. A missing
                            // resource key yields null. ObjectName and Description have <br> tags
                            // removed before display.
                            SurveyChangeLogDTO statistic = new SurveyChangeLogDTO()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                UserName = !reader.IsDBNull(reader.GetOrdinal("UserName")) ? reader.GetString(reader.GetOrdinal("UserName")).ToString() : string.Empty,
                                EventTime = reader.GetDateTime(reader.GetOrdinal("EventTime")),
                                EventType = Resources.Types.ResourceManager.GetString("ChangeLogEventType" + (ChangeLogEventType)reader.GetByte(reader.GetOrdinal("EventType"))),
                                ObjectType = Resources.Types.ResourceManager.GetString("ChangeLogObjectType" + ((ChangeLogObjectType)reader.GetInt16(reader.GetOrdinal("ObjectType")))),
                                ObjectId = reader.GetInt32(reader.GetOrdinal("Objectid")),
                                ObjectName = reader.GetString(reader.GetOrdinal("ObjectName")).Replace("<br>", "").ToString(),
                                Description = GetFormattedDescription(reader.GetString(reader.GetOrdinal("Description")).Replace("<br>", "").ToString())
                            };
                            data.Add(statistic);
                        }
                    }
                }
            }

            return data;
        }

        public DataTableResultDTO GetChangeLogsForDataTable(DataTableParamsDTO tableParams, int surveyId)
        {
            List<SurveyChangeLogDTO> data = GetChangeLogs(tableParams, surveyId);
            DataTableResultDTO result = new DataTableResultDTO()
            {
                Echo = tableParams.Echo,
                Data = data
            };
            // Both totals are set to the filtered count, so the grid reports the filtered number
            // as the full number of records.
            result.TotalRecords = result.TotalDisplayedRecords = GetChangeLogsCount(tableParams, surveyId);

            return result;
        }


        /// <summary>
        /// Builds the same search and advanced-filter conditions as GetChangeLogs, with no sort or
        /// paging, so the count matches the rows the list can page through. An eventType above zero
        /// adds an EventType condition. GetChangeLogsForDataTable leaves eventType at 0.
        /// </summary>
        private int GetChangeLogsCount(DataTableParamsDTO tableParams, int surveyId, int eventType = 0)
        {
            string filter = tableParams.IsSearch ? tableParams.Search : string.Empty;

            IList<string> conditions = new List<string>();

            if (!string.IsNullOrEmpty(tableParams.Search))
            {
                string escapedFilter = filter.Replace("'", "''");
                conditions.Add("(UserName LIKE '%" + escapedFilter + "%' OR ObjectType LIKE '%" + escapedFilter + "%' OR ObjectName LIKE '%" + escapedFilter + "%' OR Description LIKE '%" + escapedFilter + "%')");
            }

            if (eventType > 0)
            {
                conditions.Add("(EventType = " + eventType + ")");
            }

            if (tableParams.AdvancedFilter != null && tableParams.AdvancedFilter.Count() > 0)
            {
                conditions.Add(DataTableHelper.GetSqlAdvancedFilter(tableParams));
            }

            var count = 0;
            using (SqlConnection conn = DataContext.Config.CreateNewConnection(ClientId))
            {
                using (SqlCommand command = new SqlCommand("VX_listsp_GetSurveyChangeLog", conn))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@surveyId", surveyId);
                    command.Parameters.AddWithValue("@filter", string.Join(" AND ", conditions));
                    command.Parameters.AddWithValue("@sortOrder", string.Empty);
                    // -1 for both indexes and @getCount true make the procedure return a single
                    // count, which ExecuteScalar reads.
                    command.Parameters.AddWithValue("@startIndex", -1);
                    command.Parameters.AddWithValue("@endIndex", -1);
                    command.Parameters.AddWithValue("@getCount", true);

                    conn.Open();
                    count = (int)command.ExecuteScalar();
                }
            }

            return count;
        }

        /// <summary>
        /// Descriptions marked with ## hold a resource key and, after the first colon,
        /// semicolon-separated format arguments. For example, "##Key##:a;b" becomes key "Key" with
        /// arguments "a" and "b", filled into the localized format string.
        /// </summary>
        private string GetFormattedDescription(string description)
        {
            try
            {
                if (description.Contains("##"))
                {
                    // All ## markers are removed, and the text is split at the first colon only.
                    // Any later colons stay inside the argument part.
                    string[] descriptionArray = description.Replace("##", "").Split(new char[] { ':' }, 2);

                    string res = Resources.InlineTexts.ResourceManager.GetString(descriptionArray[0]);

                    // When the key has no resource, the method falls through and returns the raw
                    // description.
                    if (res != null)
                    {
                        if (descriptionArray.Length == 1)
                        {
                            return res;
                        }
                        else
                        {
                            string[] strArray = descriptionArray[1].Split(new char[] { ';' });
                            // A format string that asks for more arguments than were supplied
                            // throws. The catch below then returns the raw description.
                            return string.Format(res, strArray);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Converting Description to Formatted Description Failed.
            }


            // Reached for unmarked descriptions, unknown keys and any failure during formatting,
            // so a change-log row always gets some description text.
            return description;
        }
    }
}
