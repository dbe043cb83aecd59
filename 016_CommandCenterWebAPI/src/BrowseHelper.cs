/*
 * Serves the respondent browse actions of the web API. It turns an API case filter and a
 * comma-separated list of selected variables into a BrowseRespondentView, then asks that view for
 * an unpaged respondent SQL query sorted by the requested column. That query and the change
 * parameters go to RespondentUpdater to pre-assign, assign or change the state of respondents.
 * Find-and-replace calls search or rewrite either result codes or the answers of one variable
 * through RespondentsManager. After a replace they check whether the affected question feeds a
 * quota stratum and, if so, set the project's quota recalculation flag. Client column names are
 * mapped to real respondent columns before they go into the ORDER BY text, either by position in
 * the selected-variable list or through the Column attribute on Respondent properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using CommandCenter.API.Attributes;
using CommandCenter.API.Definition.Browse;
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.API.Definition.Respondents;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters.CaseFilter;
using CommandCenter.WebAPI.Converters.Respondents;
using CommandCenter.WebAPI.Helpers;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using Torrira.Business.Respondents.BrowseView;
using Torrira.Business.Respondents.ChangeManager;
using Torrira.Business.Quotas;
using Torrira.Common.FilterLib;
using Torrira.Common.Monitoring;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using Torrira.Data.QPProjectSettings;
using Torrira.Data.QSF.Editor;
using Torrira.Data.UserDirectory;
using Torrira.Service;
using Torrira.Task.BaseLib;
using Torrira.Business.IntegrationService.Data;
using CommandCenter.API.Enums.DTS;
using Torrira.Data.Reporting.DTO.Reporting;
using Torrira.Data.Reporting.DTO.DTS;
using Torrira.Services.QSFManager;
using VUserDirectory = Torrira.Services.UserDirectory;
using Torrira.Data.ComparisonReport;
using Torrira.Services;
using Torrira.Services.RespondentManager;
using RespondentLocation = Torrira.Data.BusinessProcess.RespondentsManager.RespondentLocation;
using ModifLogSource = Torrira.Data.BusinessProcess.RespondentsManager.ModifLogSource;

namespace CommandCenter.WebAPI
{
    public static class BrowseHelper
    {
        /// <summary>
        /// Builds the browse view for a project. A null filter becomes one covering all cases. Each
        /// comma-separated variable name becomes a DBQuestion added as an extra column in list
        /// order; for example "AGE,REGION" adds AGE first and REGION second. The same comma list is
        /// what GetVariableColumnName later indexes into.
        /// </summary>
        public static BrowseRespondentView GetRespondentsViewManager(int projectId, CaseFilter caseFilter, string variables, int userId, int timeZoneId, DirectoryServerClient dirSrv)
        {
            if (caseFilter == null)
            {
                caseFilter = new CaseFilter()
                {
                    RespondentCase = CaseEnumeration.All,
                };
            }
            // ProjectContainer supplies the questionnaire id for the variable lookups and the A4S
            // and CAPI switches passed to the view.
            var projectConfiguration = new ProjectContainer(dirSrv, (uint)projectId);

            var filter = CaseFilterConverter.Convert(projectId, userId, timeZoneId, caseFilter);

            var filters = new ArrayList();

            if (!string.IsNullOrEmpty(variables))
            {
                var vars = variables.Split(',');
                foreach (var item in vars)
                {
                    filters.Add(new DBQuestion((int)projectConfiguration.QuestionnaireId, item));
                }
            }

            // IsCapiEnabled is set after construction, from the project's CAPI switch.
            return new BrowseRespondentView(projectId, timeZoneId, filter, filters, "", "", projectConfiguration.EnableA4S) { IsCapiEnabled = projectConfiguration.EnableCAPI };
        }

        /// <summary>
        /// Records one RespondentResponseChange per answer in the given ChangeManager, and does
        /// nothing for a blank questionName. For a multiple question, a non-null value is split on
        /// single spaces with one mention per code; otherwise the whole value is one mention. The
        /// count is capped at question.MaxAnswers, so "1 4 7" with MaxAnswers 2 creates mentions 1
        /// and 2 holding "1" and "4". The respondent id is zero-padded to ten digits, so 42 becomes
        /// "0000000042".
        /// </summary>
        public static void CreateSelectedQuestionChange(ChangeManager changeManager, int projectId, int questionnaireId, int respondentId, int userId, string questionName, string value, DirectoryServerClient dirSrv)
        {
            if (!string.IsNullOrWhiteSpace(questionName))
            {
                var question = new DBQuestion(questionnaireId, questionName);
                string strRespondentId = respondentId.ToString().PadLeft(10, '0');
                if (question != null)
                {
                    var arr = question.IsMultiple && value != null ? value.Split(' ') : new[] { value };
                    var max = Math.Min(question.MaxAnswers, arr.Length);
                    for (var i = 0; i < max; i++)
                    {
                        // Matrix index is always 1, and mention indexes start at 1.
                        var change = new RespondentResponseChange(projectId, strRespondentId, userId, question.Alias, 1, i + 1);
                        // A null entry, as when value itself is null, is stored as an empty
                        // string.
                        change.Content = arr[i] ?? String.Empty;
                        changeManager.CreateChange(strRespondentId, change);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the ORDER BY text for the browse actions from the resolved column plus ASC or
        /// DESC. For example, column Variable1 with variables "AGE,REGION" sorted descending gives
        /// "REGION_Q DESC".
        /// </summary>
        private static string GetBrowseActionSort(IBrowseActionsParams browseActionsParams)
        {
            return GetRespondentRealColumnName(browseActionsParams.SortColumn, browseActionsParams.SelectedVariables) + (browseActionsParams.SortAscending ? " ASC" : " DESC");
        }

        /// <summary>
        /// Pre-assigns the filtered respondents to browseActionsParams.AgentId. The Web location is
        /// written onto the caller's CaseFilter before the view is built, so the SQL query and the
        /// filter converted later for RespondentUpdater carry the same location.
        /// </summary>
        public static void PreAssignRespondentsToAgent(int projectId, int userId, int timeZoneId, IBrowseActionsParams browseActionsParams, DirectoryServerClient dirSrv)
        {
            browseActionsParams.CaseFilter.Location = RespondentLocation.Web.ToString();
            var manager = GetRespondentsViewManager(projectId, browseActionsParams.CaseFilter, browseActionsParams.SelectedVariables, userId, timeZoneId, dirSrv);

            // A null query from the view is passed on as an empty string.
            var query = manager.GetSelectRespondentWithNoPagingSQL(RespondentQueryHelper.Options, GetBrowseActionSort(browseActionsParams)) ?? String.Empty;

            var changeParams = CreateChangeRespondentsParams<RespondentPreAssignTask.Params>(browseActionsParams);
            var filter = CaseFilterConverter.Convert(projectId, userId, timeZoneId, browseActionsParams.CaseFilter);

            RespondentUpdater.PreAssignAllRespondentsToAgent(changeParams, query, userId, browseActionsParams.AgentId, RespondentLocation.Web, projectId, filter, timeZoneId, ModifLogSource.CommandCenter);
        }

        /// <summary>
        /// Assigns the filtered respondents to an agent. Here the view is built first and its
        /// FilterDefinition is then set to Interviewer directly. The CaseFilter is changed as well,
        /// so the second conversion for RespondentUpdater also uses Interviewer.
        /// </summary>
        public static void AssignRespondentsToAgent(int projectId, int userId, int timeZoneId, IBrowseActionsParams browseActionsParams, DirectoryServerClient dirSrv)
        {
            var manager = GetRespondentsViewManager(projectId, browseActionsParams.CaseFilter, browseActionsParams.SelectedVariables, userId, timeZoneId, dirSrv);
            manager.FilterDefinition.Location = RespondentLocation.Interviewer.ToString();
            browseActionsParams.CaseFilter.Location = RespondentLocation.Interviewer.ToString();

            var query = manager.GetSelectRespondentWithNoPagingSQL(RespondentQueryHelper.Options, GetBrowseActionSort(browseActionsParams)) ?? String.Empty;

            var changeParams = CreateChangeRespondentsParams<RespondentAssignTask.Params>(browseActionsParams);
            var filter = CaseFilterConverter.Convert(projectId, userId, timeZoneId, browseActionsParams.CaseFilter);

            RespondentUpdater.AssignAllRespondentsToAgent(changeParams, query, userId, browseActionsParams.AgentId, RespondentLocation.Interviewer, projectId, filter, timeZoneId, ModifLogSource.CommandCenter);
        }

        /// <summary>
        /// Changes the state of the selected respondents. The Interviewer location is written to
        /// the CaseFilter first so that the query and the converted filter share it; the target
        /// state comes from CreateChangeRespondentsParams.
        /// </summary>
        public static void ChangeRespondentsStates(int projectId, int userId, int timeZoneId, IBrowseActionsParams browseActionsParams, DirectoryServerClient dirSrv)
        {
            browseActionsParams.CaseFilter.Location = RespondentLocation.Interviewer.ToString();
            var manager = GetRespondentsViewManager(projectId, browseActionsParams.CaseFilter, browseActionsParams.SelectedVariables, userId, timeZoneId, dirSrv);

            var query = manager.GetSelectRespondentWithNoPagingSQL(RespondentQueryHelper.Options, GetBrowseActionSort(browseActionsParams)) ?? String.Empty;

            var changeParams = CreateChangeRespondentsParams<RespondentUpdateStateTask.Params>(browseActionsParams);
            var filter = CaseFilterConverter.Convert(projectId, userId, timeZoneId, browseActionsParams.CaseFilter);

            RespondentUpdater.UpdateRespondentsState(changeParams, userId, projectId, query, filter, timeZoneId, ModifLogSource.CommandCenter);
        }

        /// <summary>
        /// Translates the browse action settings into task parameters of type T. State is set only
        /// for Enable and Disable actions, and other action types keep the default from new T().
        /// NumberOf and Newest also copy NumberOfCases into Number, while All sets only the
        /// selection. Any other selection value leaves both Selection and Number at their defaults.
        /// </summary>
        private static T CreateChangeRespondentsParams<T>(IBrowseActionsParams browseActionsParams) where T: IParams, new()
        {
            var changeParams = new T();
            if (browseActionsParams.ActionType == BrowseActionTypesEnum.Enable)
            {
                changeParams.State = StateEnum.Disabled;
            }
            else if (browseActionsParams.ActionType == BrowseActionTypesEnum.Disable)
            {
                changeParams.State = StateEnum.Enabled;
            }

            if (browseActionsParams.Selection == BrowseSelectionEnum.All)
            {
                changeParams.Selection = SelectionEnum.All;
            }
            else if (browseActionsParams.Selection == BrowseSelectionEnum.NumberOf)
            {
                changeParams.Selection = SelectionEnum.NumberOf;
                changeParams.Number = browseActionsParams.NumberOfCases;
            }
            else if (browseActionsParams.Selection == BrowseSelectionEnum.Newest)
            {
                changeParams.Selection = SelectionEnum.Newest;
                changeParams.Number = browseActionsParams.NumberOfCases;
            }
            return changeParams;
        }

        /// <summary>
        /// Dispatches a find request: CaseResult searches respondent result codes, and otherwise
        /// the answers of param.VariableName are searched.
        /// </summary>
        public static IEnumerable<FindAndReplace> GetFindReplaceResult(int projectId, int userId, int timeZone, BrowseFindReplaceParams param)
        {
            if (param.CaseResult)
            {
                return GetCodeResults(projectId, userId, timeZone, param);
            }
            else
            {
                return GetQuestionResponses(projectId, userId, timeZone, param);
            }
        }

        /// <summary>
        /// Looks up the responses of the variable that match param.Find within the converted
        /// filter. The converter gets the flag false here, against true for result codes.
        /// </summary>
        private static IEnumerable<FindAndReplace> GetQuestionResponses(int projectId, int userId, int timeZone, BrowseFindReplaceParams param)
        {
            var manager = new RespondentsManager(projectId, timeZone, userId);
            var filter = CaseFilterConverter.Convert(projectId, userId, timeZone, param.CaseFilter);

            var response = manager.GetResponse(param.Find, param.VariableName, filter);

            return RespondentFindAndReplaceConverter.Convert(response, false);
        }

        private static IEnumerable<FindAndReplace> GetCodeResults(int projectId, int userId, int timeZone, BrowseFindReplaceParams param)
        {
            var manager = new RespondentsManager(projectId, timeZone, userId);

            var filter = CaseFilterConverter.Convert(projectId, userId, timeZone, param.CaseFilter);
            // Any result codes chosen in the case filter are replaced by the single searched code.
            // The query then returns respondents whose result code is param.Find, still limited by
            // the other filter criteria.
            filter.ResultCodes.Clear();
            filter.ResultCodes.Add(param.Find);

            var response = Torrira.Data.Respondents.GetRespondents(projectId, filter, timeZone);

            return RespondentFindAndReplaceConverter.Convert(response, true);
        }

        /// <summary>
        /// Replaces param.Find with param.Replace for every respondent matching the filter, limited
        /// to the Interviewer location. In result-code mode only the code result is rewritten. In
        /// answer mode the variable's answers are rewritten and, when the variable is S_RES, the
        /// code result is updated as well. The quota check runs only if the main update reports at
        /// least one changed row, and its outcome is returned.
        /// </summary>
        public static bool ReplaceAll(int projectId, int userId, int timeZone, string language, BrowseFindReplaceParams param, DirectoryServerClient dirSrv)
        {
            var manager = new RespondentsManager(projectId, timeZone, userId);
            var lm = Torrira.Service.InternationalService.Instance.RessourceManagerInstance;
            var recalculationRequired = false;
            try
            {
                var filter = CaseFilterConverter.Convert(projectId, userId, timeZone, param.CaseFilter);
                filter.Location = RespondentLocation.Interviewer.ToString();

                int updatedRows = 0;
                if (param.CaseResult)
                {
                    updatedRows = manager.UpdateRespondentsCodeResult(param.Find, param.Replace, filter, userId);
                }
                else
                {
                    updatedRows = manager.UpdateAllResponses(param.Find, param.Replace, param.VariableName, filter, userId, DateTime.Now);
                    if (param.VariableName == "S_RES")
                    {
                        manager.UpdateRespondentsCodeResult(param.Find, param.Replace, filter, userId);
                    }
                }

                if (updatedRows > 0)
                {
                    // Only the main update's row count triggers this check; the extra S_RES code
                    // update does not count.
                    recalculationRequired = QuotaRecalculationNeeded(projectId, param.VariableName, dirSrv);
                }
            }
            catch (Exception)
            {
            }
            return recalculationRequired;
        }

        /// <summary>
        /// Replaces one respondent's value. In answer mode the response at the given matrix and
        /// mention is updated, and TZONE or S_RES (compared ignoring case) also update the
        /// respondent's time zone or result code. In result-code mode the code result and the S_RES
        /// answer at matrix 1, mention 1 are written together. The quota check always runs, and a
        /// null or empty VariableName is checked as S_RES.
        /// </summary>
        public static bool Replace(int projectId, int userId, int timeZone, string language, int respondentId, BrowseFindReplaceParams param, DirectoryServerClient dirSrv)
        {
            var manager = new RespondentsManager(projectId, timeZone, userId);
            var strRespondentId = respondentId.ToString().PadLeft(10, '0');

            if (!param.CaseResult)
            {

                manager.UpdateResponse(strRespondentId, param.VariableName, param.Matrix, param.Mention, param.Replace, userId);
                if (param.VariableName.Equals("TZONE", StringComparison.CurrentCultureIgnoreCase))
                {
                    manager.UpdateRespondentTimeZone(strRespondentId, param.Replace, param.Find, userId);
                }
                else if (param.VariableName.Equals("S_RES", StringComparison.CurrentCultureIgnoreCase))
                {
                    manager.UpdateRespondentCodeResult(strRespondentId, param.Replace, param.Find, userId);
                }
            }
            else
            {
                // Update Result code and S_RES at the same time
                manager.UpdateRespondentCodeResult(strRespondentId, param.Replace, param.Find, userId);
                manager.UpdateResponse(strRespondentId, "S_RES", 1, 1, param.Replace, userId);
            }

            return QuotaRecalculationNeeded(projectId, param.VariableName, dirSrv);
        }

        /// <summary>
        /// Returns true when the project has at least one active interviewing web session; any
        /// exception while counting is reported as false.
        /// </summary>
        public static bool HasActiveAgents(int projectId)
        {
            try
            {
                return new SessionsDefinition().GetActiveIntWebSessionCountForProject((uint)projectId) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when any active task reported for the project belongs to the same
        /// interviewer field as the project itself, comparing field IDs looked up through the
        /// system directory server. Any exception, including a failed lookup, gives false.
        /// </summary>
        public static bool SampleTaskInProcess(int projectId)
        {
            try
            {
                var projectconfiguration = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetInterviewerField((uint)projectId);
                TaskInfo[] tasks = DtsServiceHelper.Instance.GetActiveTasks(projectId);
                for (int i = 0; i < tasks.Length; ++i)
                {
                    // Each task's project is resolved on its own, so a task whose ProjectId
                    // differs but shares the interviewer field still counts.
                    var tp = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetInterviewerField(Convert.ToUInt32(tasks[i].ProjectId));
                    if (projectconfiguration.ID == tp.ID)
                        return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns whether the variable is linked to a quota stratum. When it is linked and the
        /// project flag is not yet set, the flag is saved; this method never clears the flag.
        /// </summary>
        public static bool QuotaRecalculationNeeded(int projectId, string variable, DirectoryServerClient dirSrv)
        {
            var pc = new ProjectContainer(dirSrv, (uint)projectId);
            var linked = QuestionLinkedToStratum(projectId, variable);
            if (linked && !pc.IsQuotaRecalculationRequired)
            {
                SetQuotasRecalculationFlag(projectId, true, dirSrv);
            }
            return linked;
        }

        /// <summary>
        /// Sets the flag on a freshly loaded ProjectContainer and saves both the container and its
        /// settings.
        /// </summary>
        public static void SetQuotasRecalculationFlag(int projectId, Boolean enable, DirectoryServerClient dirSrv)
        {
            var pc = new ProjectContainer(dirSrv, (uint)projectId)
            {
                IsQuotaRecalculationRequired = enable
            };
            pc.Save();
            pc.SaveSettings();
        }

        private static Boolean QuestionLinkedToStratum(int projectId, string variable)
        {
            // A null or empty variable is treated as S_RES, the result-code question.
            var name = String.IsNullOrEmpty(variable) ? "S_RES" : variable;
            return new QuotasValidator(projectId).HasAssociatedStratumForQuestion(name);
        }

        /// <summary>
        /// Resolves a name such as "Variable2" to the trimmed third entry of selectedVariables. The
        /// text left after removing "Variable" must parse as an in-range integer, and the entry may
        /// hold only letters, digits or underscores; otherwise defaultColumnName is returned. For
        /// example, "Variable5" with three variables, or an entry "AGE-1", both give the default.
        /// </summary>
        private static string GetVariableColumnName(string columnName, string selectedVariables, string defaultColumnName)
        {
            var result = defaultColumnName;
            var variables = new string[] { };
            if (!string.IsNullOrWhiteSpace(selectedVariables))
            {
                variables = selectedVariables.Split(',');
            }

            if (variables.Length > 0)
            {
                // Removing "Variable" is case-sensitive, so "variable1" fails to parse and falls
                // back to the default.
                var index = columnName.Replace("Variable", "");
                var i = -1;
                if (int.TryParse(index, out i) && i >= 0 && i < variables.Length)
                {
                    var variable = variables[i].Trim();
                    if (IsColumnIdentifier(variable))
                    {
                        result = variable;
                    }
                }
            }
            return result;
        }

        private static bool IsColumnIdentifier(string name)
        {
            // char.IsLetterOrDigit also accepts Unicode letters and digits, not only ASCII.
            return !string.IsNullOrEmpty(name) && name.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        /// <summary>
        /// Maps a client column name to a respondent table column for sorting, with ResRespondent
        /// as the default. Names containing "Variable" in any case resolve through the selected
        /// variables and get a "_Q" suffix: "Variable0" with "AGE" gives "AGE_Q", and an unresolved
        /// name gives "ResRespondent_Q". Any other name must match a public Respondent property
        /// exactly, since reflection is case-sensitive, and that property must carry a
        /// ColumnAttribute whose Name is used.
        /// </summary>
        public static string GetRespondentRealColumnName(string columnName, string selectedVariables)
        {
            string result = "ResRespondent";

            if (!string.IsNullOrWhiteSpace(columnName))
            {
                if (columnName.IndexOf("Variable", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    result = GetVariableColumnName(columnName, selectedVariables, result) + "_Q";
                }
                else
                {
                    var pi = typeof(Respondent).GetProperty(columnName);
                    if (pi != null)
                    {
                        var att = pi.GetCustomAttribute(typeof(ColumnAttribute));
                        if (att is ColumnAttribute ra)
                        {
                            result = ra.Name;
                        }
                    }
                }
            }
            return result;
        }
    }
}
