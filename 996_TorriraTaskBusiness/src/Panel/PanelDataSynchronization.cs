/*
 * Copies each linked panelist's data into a survey's responses and respondent records, then queues
 * a quota recalculation for the survey. For each respondent not excluded by the auto-sync filter,
 * the linked panelist is loaded. Its attribute values are written to survey variables with the
 * same names, its fixed fields are written to the matching built-in variables, and its contact and
 * status fields are written to the respondent. Attribute definitions are cached per panel for the
 * run. Every write outcome is collected per respondent into a report that becomes the task's
 * completion message. A Stopped status on the observer is honoured between respondents.
 */
using Evsano.API.DTO;
using Evsano.API.Panel;
using Evsano.API.Settings;
using Evsano.Data;
using Evsano.Data.DTO;
using Evsano.Data.Facades.Panel;
using Evsano.Model.Panel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Torrira.A4Panel.Services;
using A4Logger = Torrira.Diagnostic.Logger;
using Torrira.SAT.BLL;
using A4TaskStatus = Evsano.API.Enums.TaskStatus;

namespace Torrira.Task.Business.Panel
{
    /// <summary>
    /// PanelDataSynchronization updates the response data with panel demographics
    /// based on the variable mapping in the PanelAttributeDefinition and the desired
    /// behavior of the PanelDataSynchronizationDTO configuration.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Refactor after PG 7.0")]
    public class PanelDataSynchronization : Torrira.Task.Business.Task
    {
        /// <summary>
        /// UserId is the acting user for every write; AllAttributes widens which attribute
        /// definitions are synchronized.
        /// </summary>
        private readonly PanelDataSyncronizationDTO config;
        /// <summary>
        /// Keyed by panel id, so each panel's definitions are fetched and filtered once per task
        /// run.
        /// </summary>
        private readonly ConcurrentDictionary<int, AttributeDefinition[]> panelAttributesCache;
        /// <summary>
        /// Collects the names written or not written per respondent, plus a count of processed
        /// cases.
        /// </summary>
        private readonly PanelistSyncReport report;

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelDataSynchronization"/> class.
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="taskId"></param>
        /// <param name="projectId"></param>
        /// <param name="taskName"></param>
        /// <param name="config"></param>
        /// <param name="observer"></param>
        public PanelDataSynchronization(int clientId,
                                        int taskId,
                                        int projectId,
                                        string taskName,
                                        PanelDataSyncronizationDTO config,
                                        TaskObserver observer) : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
            panelAttributesCache = new ConcurrentDictionary<int, AttributeDefinition[]>();
            report = new PanelistSyncReport();
        }

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <remarks>
        /// The task is in 2 steps:
        /// 1. Update the responses and the respondent fields of each linked respondent not excluded by the sync filter
        /// from the panelist data.
        /// 2. Queue the quota calculation of the project.
        /// </remarks>
        protected override void ExecuteTask()
        {
            try
            {
                SetTaskToRunning();

                ExecutePanelDataSynchronization(ProjectId, config.UserId);

                // Runs even when the loop returned early because of a stop, since only the
                // Completed status below depends on Stopped. The response writes skip quota
                // updates, so quotas are recalculated here.
                DataContext.Current.Quota.Get(ProjectId).CreateTaskForQuotaCalculation(config.UserId, new Evsano.API.Survey.QuotasCalculationConfigDTO(true));

                // Keeps a Stopped status set during the loop rather than replacing it with
                // Completed.
                if (observer.Status != A4TaskStatus.Stopped)
                {
                    SetTaskToCompleted();
                }
            }
            catch (Exception ex)
            {
                // Errors for a single respondent or response are caught lower down, so this
                // handles failures outside them, such as loading settings or queuing the quota
                // task.
                observer.Status = A4TaskStatus.Failed;
                observer.Message = ex.Message;

                A4Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns which of the four fixed panelist fields exist as variables in the survey. The
        /// sorted set is then only used as a membership test before each fixed-field write. The
        /// survey is looked up again for each name.
        /// </summary>
        private SortedSet<string> GetPanelistFieldVariables(int surveyId)
        {
            SortedSet<string> panelistFields = new SortedSet<string>();

            if (DataContext.Current.Questionnaire.Get(surveyId).GetVariableByName("GENDER") != null)
            {
                panelistFields.Add("GENDER");
            }

            if (DataContext.Current.Questionnaire.Get(surveyId).GetVariableByName("FIRSTNAME") != null)
            {
                panelistFields.Add("FIRSTNAME");
            }

            if (DataContext.Current.Questionnaire.Get(surveyId).GetVariableByName("LASTNAME") != null)
            {
                panelistFields.Add("LASTNAME");
            }

            if (DataContext.Current.Questionnaire.Get(surveyId).GetVariableByName("DATEOFBIRTH") != null)
            {
                panelistFields.Add("DATEOFBIRTH");
            }

            return panelistFields;
        }

        /// <summary>
        /// Executes the panel data synchronization from the task.
        /// </summary>
        /// <param name="surveyId"></param>
        /// <param name="userId"></param>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Refactor after PG 7.0")]
        private void ExecutePanelDataSynchronization(int surveyId, int userId)
        {
            // Its Filter is evaluated for each respondent, and the personal variables decide the
            // PII flag on every response write.
            var autoSyncPanelDataSetting = DataContext.Current.Questionnaire[surveyId].GetAutoSyncPanelData();
            var personalVariables = DataContext.Current.Questionnaire[surveyId].GetPersonalVariables();
            var panelistFieldVariables = GetPanelistFieldVariables(surveyId);
            var count = 0;
            foreach (var respondentId in DataContext.Current.Respondent.Get(surveyId).GetRespondentIds())
            {
                // Checked before each respondent, so a stop takes effect between respondents. The
                // method returns without counting the remaining respondents.
                if (observer.Status == A4TaskStatus.Stopped)
                {
                    return;
                }
                // Excluded respondents are reported as not updated and are not counted in
                // TotalUpdatedCases.
                if (IsRespondentUpdateExcluded(surveyId, respondentId, autoSyncPanelDataSetting.Filter))
                {
                    ReportUpdate(respondentId, "Respondent excluded by filter", false);
                }
                else
                {
                    // Null when the respondent has no linked panelist. Such a respondent gets no
                    // report entry but is still counted below.
                    var panelistSyncDto = DataContext.Current.Panelist.GetPanelistForSurvey(surveyId, respondentId);

                    if (panelistSyncDto != null)
                    {
                        // Served from the per-panel cache after the first respondent of each
                        // panel.
                        var attributesDefinition = GetPanelAttributes(panelistSyncDto.PanelId, surveyId);
                        var panelist = panelistSyncDto.Panelist;
                        var panelistAttributes = panelist.PanelistAttributes.ToArray();

                        try
                        {
                            // One timestamp per respondent, shared by all its response writes and
                            // by the respondent update.
                            var timestamp = DateTime.UtcNow;

                            // Whether any response write succeeded is passed on as
                            // forceUpdateToModified for the respondent update.
                            var panelAttributeUpdated = UpdateResponses(surveyId, respondentId, panelist, panelistAttributes,
                                                                         attributesDefinition, userId, panelistFieldVariables, timestamp, personalVariables);
                            UpdateRespondent(surveyId, respondentId, panelist, userId, timestamp, panelAttributeUpdated);
                        }
                        catch (Exception ex)
                        {
                            // The error affects only this respondent; the loop goes on to the next
                            // one.
                            A4Logger.Error(ex, "PanelDataSynchronization error updating respondent");
                            ReportUpdate(respondentId, $"Error while updating respondent. {ex.Message}", false);
                        }
                    }
                    // Counts every respondent that passed the filter, whether or not a panelist
                    // was found or its writes succeeded.
                    report.TotalUpdatedCases++;
                }

                // The post-increment tests the value before adding one, so state is cleared on the
                // 1st respondent and then on every 1000th after it (the 1001st, 2001st and so on).
                // Excluded respondents also count.
                if (count++ % 1000 == 0)
                {
                    // Prevent concurrent access exception.
                    EFDataManager.Current.ClearState();
                }
            }
        }

        /// <summary>
        /// Returns true, meaning the respondent is skipped, when the filter equation evaluates to
        /// true for that respondent. A null or empty filter excludes nobody. Each call opens its
        /// own questionnaire context, which is disposed when the method returns.
        /// </summary>
        private bool IsRespondentUpdateExcluded(int surveyId, int respondentId, string filter)
        {
            if (!string.IsNullOrEmpty(filter))
            {
                using var ctx = ContextProvider.GetQuestionnaireContext(ClientId, surveyId, config.UserId);
                return ctx.EquationParser.ExecuteAdvanced(respondentId, filter);
            }
            return false;
        }

        /// <summary>
        /// The cache key is the panel id alone. This holds because surveyId is the task's ProjectId
        /// for the whole run.
        /// </summary>
        private AttributeDefinition[] GetPanelAttributes(int panelId, int surveyId)
        {
            return panelAttributesCache.GetOrAdd(panelId, (int pId) =>
            {
                var panelDefinitions = DataContext.Current.Panel.GetAttributes(panelId);

                // Keeps a definition only when AllAttributes is set or the attribute allows
                // auto-update, and the survey also has a variable with the attribute's name. With
                // AllAttributes false, an auto-update attribute with no matching variable is
                // dropped.
                var pAttributesDefinition = panelDefinitions.Where(attribute =>
                    (config.AllAttributes || attribute.EnableAutoUpdate) &&
                    DataContext.Current.Questionnaire.Get(surveyId).GetVariableByName(attribute.Name) != null).ToArray();

                return pAttributesDefinition;
            });
        }

        /// <summary>
        /// Populates the response which corresponding panelist attribute was modified since the last linking or synchronization execution.
        /// </summary>
        /// <param name="surveyId">The identifier of the project.</param>
        /// <param name="respondentId">The identifier of the respondent.</param>
        /// <param name="panelist">The panelist.</param>
        /// <param name="panelistAttributes">The panelist attributes.</param>
        /// <param name="attributesToUpdate">Defines if only a subreset of the attribute selected for the synchronization must be selected.</param>
        /// <param name="userId">The identifier of the user.</param>
        /// <param name="panelistFieldVariables"></param>
        /// <param name="timeStamp"></param>
        private bool UpdateResponses(int surveyId, int respondentId, Panelist panelist, PanelistAttribute[] panelistAttributes,
            AttributeDefinition[] attributesToUpdate, int userId, SortedSet<string> panelistFieldVariables, DateTime timeStamp,
            List<string> surveyPIIs)
        {
            bool updatedResponse = false;

            var responseManager = DataContext.Current.Respondent.Get(surveyId);
            foreach (var attribute in attributesToUpdate)
            {
                // Matched on definition id. An attribute the panelist has no value for is skipped
                // without a report entry.
                var pAttribute = panelistAttributes.FirstOrDefault(attr => attr.AttributeDefinitionId == attribute.Id);

                try
                {
                    if (pAttribute != null)
                    {
                        // Writes with the attribute value's own ModifiedOn and with quota and
                        // respondent-modified updates turned off. The PII flag is set when the
                        // upper-cased attribute name is among the survey's personal variables.
                        var updateResult = responseManager.OverwriteResponseSQL(userId, respondentId,
                            attribute.Name, pAttribute.Value, pAttribute.ModifiedOn,updateQuota: false, updateRespondentModified:false,
                            surveyPIIs.Contains(attribute.Name.ToUpper()),timeStamp);
                        // A result other than Success is recorded in the not-updated list as the
                        // name followed by the result in parentheses.
                        ReportUpdate(respondentId, updateResult == Evsano.Data.Facades.Survey.OverwriteResponseResult.Success ? attribute.Name : $"{attribute.Name} ({updateResult.ToString()})", updateResult == Evsano.Data.Facades.Survey.OverwriteResponseResult.Success);
                        updatedResponse = updatedResponse || updateResult == Evsano.Data.Facades.Survey.OverwriteResponseResult.Success;
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one attribute does not stop the remaining attributes or the
                    // fixed fields below.
                    A4Logger.Error(ex, "PanelDataSynchronization error updating response");
                    ReportUpdate(respondentId, attribute.Name, false);
                }
            }
            // The call sits on the left of || so it always runs. With updatedResponse first,
            // short-circuiting would skip the write once an earlier write had succeeded.
            updatedResponse = UpdateResponseWithRespondentField(surveyId, userId, respondentId, "GENDER", panelist.Gender.ToValueString(),
                                                                       panelist.ModifiedOn, updateQuota: false, updateRespondentModified: false, panelistFieldVariables,
                                                                       surveyPIIs,
                                                                       timeStamp) || updatedResponse;
            updatedResponse = UpdateResponseWithRespondentField(surveyId, userId, respondentId, "FIRSTNAME", panelist.FirstName,
                                                                       panelist.ModifiedOn, updateQuota: false, updateRespondentModified: false, panelistFieldVariables,
                                                                       surveyPIIs,
                                                                       timeStamp) || updatedResponse;

            updatedResponse = UpdateResponseWithRespondentField(surveyId, userId, respondentId, "LASTNAME", panelist.LastName,
                                                                       panelist.ModifiedOn, updateQuota: false, updateRespondentModified: false, panelistFieldVariables,
                                                                       surveyPIIs,
                                                                       timeStamp) || updatedResponse;

            // Dates are formatted as yyyyMMdd, so 7 March 1985 becomes "19850307"; a missing date
            // becomes an empty string.
            updatedResponse = UpdateResponseWithRespondentField(surveyId, userId, respondentId, "DATEOFBIRTH", panelist.DateOfBirth == null ? "" : panelist.DateOfBirth.Value.ToString("yyyyMMdd"),
                                                                      panelist.ModifiedOn, updateQuota: false, updateRespondentModified: false, panelistFieldVariables,
                                                                      surveyPIIs,
                                                                      timeStamp) || updatedResponse;

            updatedResponse = UpdateResponseWithRespondentField(surveyId, userId, respondentId, "USERNAME", panelist.UserName == null ? "" : panelist.UserName,
                                                                      panelist.ModifiedOn, updateQuota: false, updateRespondentModified: false, panelistFieldVariables,
                                                                      surveyPIIs,
                                                                      timeStamp) || updatedResponse;
            // True when at least one attribute or fixed-field write returned Success.
            return updatedResponse;
        }

        /// <summary>
        /// Writes a single fixed field, but only if the survey has that variable. Returns true only
        /// when the write returns Success; it returns false when the variable is absent, the write
        /// is not successful, or it throws.
        /// </summary>
        private bool UpdateResponseWithRespondentField(int surveyId, int userId, int respondentId, string variableName, string variableValue,
            DateTime modifiedOn, bool updateQuota, bool updateRespondentModified, SortedSet<string> panelistFieldVariables,
            List<string> surveyPIIs,
            DateTime? respondentModifiedDateTime = null)
        {
            // Upper-cased so it matches the names stored by GetPanelistFieldVariables and the
            // personal-variable check.
            variableName = variableName.ToUpperInvariant();
            if (panelistFieldVariables.Contains(variableName))
            {
                var responseManager = DataContext.Current.Respondent.Get(surveyId);

                try
                {
                    var updateResult = responseManager.OverwriteResponseSQL(userId, respondentId, variableName, variableValue, modifiedOn,
                        updateQuota: false, updateRespondentModified: true, surveyPIIs.Contains(variableName), respondentModifiedDateTime);

                    // Reports in the same way as UpdateResponses: the plain name on success, the
                    // name with the result otherwise.
                    ReportUpdate(respondentId, updateResult == Evsano.Data.Facades.Survey.OverwriteResponseResult.Success 
                            ? variableName : $"{variableName} ({updateResult.ToString()})",
                            updateResult == Evsano.Data.Facades.Survey.OverwriteResponseResult.Success
                        );
                    return updateResult == Evsano.Data.Facades.Survey.OverwriteResponseResult.Success;
                }
                catch (Exception ex)
                {
                    A4Logger.Error(ex, "PanelDataSynchronization error updating response");
                    // After the error is logged, control falls through to return false.
                    ReportUpdate(respondentId, variableName, false);
                }
            }

            return false;
        }

        /// <summary>
        /// Updates the respondent fields from the linked panelist.
        /// </summary>
        private bool UpdateRespondent(int surveyId, int respondentId, Panelist panelist, int userId, DateTime timeStamp,
            bool forceUpdateToModified)
        {
            bool hasBeenUpdated = false;
            try
            {
                // Writes email, phone, language, time zone and an active flag to the respondent.
                // The flag is true only for Active panelists. Both the panelist's ModifiedOn and
                // the run timestamp are passed along.
                hasBeenUpdated = DataContext.Current.Respondent.Get(surveyId).UpdatePanelistRespondentField(respondentId,
                    panelist.Email,
                    panelist.Phone,
                    panelist.Language,
                    panelist.TimeZone,
                    panelist.Status == PanelistStatus.Active,
                    userId,
                    panelist.ModifiedOn,
                    timeStamp,
                    forceUpdateToModified);

                // A true result adds "Respondent fields" to the updated list; false adds the
                // "(Newest)" label to the not-updated list.
                ReportUpdate(respondentId, hasBeenUpdated ? "Respondent fields" : "Respondent fields (Newest) ", hasBeenUpdated);
            }
            catch (Exception ex)
            {
                A4Logger.Error(ex, "PanelDataSynchronization error updating respondent");
                // An exception is recorded under "respondent", and the method returns false.
                ReportUpdate(respondentId, "respondent", false);
            }

            return hasBeenUpdated;
        }

        /// <summary>
        /// Reports the update succeeded of failure for respondent attribute.
        /// </summary>
        /// <param name="respondentId"></param>
        /// <param name="attributeName"></param>
        /// <param name="succeeded"></param>
        private void ReportUpdate(int respondentId, string attributeName, bool succeeded)
        {
            // This local shadows the report field and picks the dictionary for the outcome. A
            // respondent can appear in both dictionaries when some writes succeed and others fail.
            var report = succeeded ? this.report.UpdatedRespondents : this.report.NotUpdatedRespondents;

            // A respondent's list is created on its first entry, and every later outcome is
            // appended to it.
            if (!report.ContainsKey(respondentId))
            {
                report.Add(respondentId, new List<string>());
            }

            report[respondentId].Add(attributeName);
        }

        /// <summary>
        /// Sets the status of the task to running.
        /// </summary>
        private void SetTaskToRunning()
        {
            observer.Message = string.Empty;
            observer.Status = A4TaskStatus.Running;
            observer.Progress = 0;
        }

        /// <summary>
        /// Sets the status of the task to completed.
        /// </summary>
        private void SetTaskToCompleted()
        {
            observer.Progress = 100;
            observer.Status = A4TaskStatus.Completed;
            // The serialized report becomes the observer message and is saved with the 100%
            // progress.
            observer.Message = Newtonsoft.Json.JsonConvert.SerializeObject(report);

            DataContext.SystemTask.UpdateTaskProgress(Id, ClientId, 100, observer.Message);
        }
    }
}
