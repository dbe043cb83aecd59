/*
 * Coordinates panel work by passing most reads and writes to the panel repository and adding
 * checks, defaults and background tasks around them. Listing methods filter panels by the View
 * permission of a given user through the security facade. Panel creation first rejects a duplicate
 * name, then asserts the panel license counter, creates the panel and sends license notifications,
 * in that order. Task methods serialize a configuration object, pass it with its runtime type name
 * to the task facade, and sometimes delete or update an existing task instead of adding another.
 */
namespace Torrira.A4Panel.Services
{
    using Evsano.API.Client;
    using Evsano.API.DTO;
    using Evsano.API.Enums;
    using Evsano.API.Enums.Client;
    using Evsano.API.Enums.Security;
    using Evsano.API.Exceptions;
    using Evsano.API.Panel;
    using Evsano.Data.DataGrid;
    using Evsano.Data.Facades.Licensing;
    using Evsano.Data.Facades.Security;
    using Evsano.Data.Facades.Survey;
    using Evsano.Model.ClientDatabase;
    using Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Torrira.A4Panel.Core.Interfaces;
    using Torrira.SAT.BLL;
    using Torrira.SAT.DAL.Entities;
    using Torrira.Util;

    /// <summary>
    /// Holds no state of its own beyond the four collaborators set in the constructor, so calls do
    /// not depend on each other except through the repository and task store.
    /// </summary>
    public class PanelService : IPanelService
    {
        #region Private Fields

        /// <summary>
        /// Assigned only in the constructor; every method reads these and none replaces them.
        /// </summary>
        private IPanelRepository panelRepository;
        private ISecurityFacade securityFacade;
        private ILicenseFacade licenseFacade;
        private TaskFacade taskFacade;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Stores the collaborators without null checks, so a missing one surfaces only when a
        /// method that uses it runs.
        /// </summary>
        public PanelService(IPanelRepository repository, ISecurityFacade securityFacade, ILicenseFacade licenseFacade, TaskFacade taskFacade)
        {
            this.panelRepository = repository;
            this.securityFacade = securityFacade;
            this.licenseFacade = licenseFacade;
            this.taskFacade = taskFacade;
        }

        #endregion Public Constructors

        #region Public Methods and Operators

        /// <summary>
        /// Unlike GetPanel(int), which returns whatever the repository gives, this throws
        /// ItemNotFoundException when no properties exist for the id.
        /// </summary>
        public PanelPropertiesDTO Get(int id)
        {
            var panel = panelRepository.GetPanelProperties(id);
            if (panel == null)
            {
                throw new ItemNotFoundException(id, "Panel");
            }
            return panel;
        }

        public DataTableResultDTO<PanelDTO> GetPanels(DataTableParamsDTO tableParams, int userId)
        {
            // Each panel is checked for View permission for userId before the table parameters are
            // applied, so the table result covers only panels this user may view.
            var viewablePanes = panelRepository.GetPanels()
                .Where(x => securityFacade.HasPermission(PanelPermissions.View, x.Id, userId));
            return DataTableHelper.GetDataTableResult(tableParams, viewablePanes.AsQueryable());
        }

        public IEnumerable<ValueLabelDTO<int>> GetPanelsForAutoComplete(int userId)
        {
            // The query is deferred: sorting by name, projection to value/label pairs and the
            // per-panel permission check all run when the caller enumerates the result, and again
            // on each enumeration.
            return panelRepository.GetPanelNames()
                .OrderBy(x => x.Name)
                .Select(z => new ValueLabelDTO<int>() { Value = z.Id, Label = z.Name })
                .Where(p => securityFacade.HasPermission(PanelPermissions.View, p.Value, userId));
        }

        public int GetPanelsCount()
        {
            return panelRepository.GetPanelsCount();
        }

        /// <summary>
        /// Gets the last modified panel.
        /// </summary>
        /// <returns>Last modified panel</returns>
        public PanelPropertiesDTO GetLastModifiedPanel()
        {
            return panelRepository.GetLastModifiedPanelProperties();
        }

        public PanelDTO GetPanel(int panelId)
        {
            return panelRepository.GetPanel(panelId);
        }

        public PanelDTO GetPanel(string panelName)
        {
            return panelRepository.GetPanel(panelName);
        }

        /// <summary>
        /// Returns null for an unknown name instead of throwing; this is the same property lookup
        /// CreatePanel uses for its uniqueness check.
        /// </summary>
        public int? GetPanelId(string name)
        {
            var panelProperties = panelRepository.GetPanelProperties(name);
            if (panelProperties == null)
            {
                return null;
            }
            return panelProperties.Id;
        }

        /// <summary>
        /// Gets the required fields of a panel.
        /// </summary>
        /// <param name="panelId">Id of the panel.</param>
        /// <returns>Array of required fields of a panel</returns>
        public string[] GetRequiredFields(int panelId)
        {
            return panelRepository.GetRequiredFields(panelId);
        }

        public IEnumerable<int> GetSampleSurveyIds(int panelId)
        {
            return panelRepository.GetSampleSurveyIds(panelId);
        }

        /// <summary>
        /// Gets the survey ids from panelist respondent.
        /// </summary>
        /// <param name="panelId">Id of the panel.</param>
        /// <returns>Array of the survey ids</returns>
        public int[] GetPanelistRespondentSurveyIds(int panelId, IEnumerable<int> surveysInRecycleBin)
        {
            return panelRepository.GetPanelistRespondentSurveyIds(panelId, surveysInRecycleBin);
        }

        /// <summary>
        /// Deletes the panels.
        /// </summary>
        /// <param name="ids">The identifiers.</param>
        public void DeletePanels(int[] ids)
        {
            panelRepository.DeletePanels(ids);
        }

        /// <summary>
        /// Creates the sample processing task.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="panelId">The panel identifier.</param>
        /// <param name="sampleId">The sample identifier.</param>
        public void CreateSampleProcessingTask(int userId, int panelId, int sampleId, DateTime? executeDate = null, ScheduleType scheduleType = ScheduleType.Scheduled, Evsano.API.Enums.TaskStatus status = Evsano.API.Enums.TaskStatus.Pending)
        {
            // Configuration object that is serialized into the task so the task runner knows which
            // panel and sample to update.
            var task = new PanelSampleUpdateDTO
            {
                PanelId = panelId,
                SampleId = sampleId
            };
            // A missing execution date means run now, taken in UTC.
            if (!executeDate.HasValue)
            {
                executeDate = DateTime.UtcNow;
            }

            // The pending-task lookup is keyed by sampleId, so at most one pending update per
            // sample remains: an earlier pending one is deleted before the new one is created.
            var oldTaskId = this.taskFacade.GetPendingTaskId(sampleId, TaskApplication.PanelSampleUpdate);
            if (oldTaskId.HasValue)
            {
                this.taskFacade.DeleteTask(oldTaskId.Value, userId, TaskApplication.PanelSampleUpdate);
            }

            // projectId carries the sample id here; the name appends the local-time ticks of the
            // execution date so repeated schedules get distinct names, while scheduleDate keeps
            // the UTC value.
            this.taskFacade.CreateTask(
                userId,
                projectId: sampleId,
                name: $"Panel sample update {sampleId} - {executeDate.Value.ToLocalTime().Ticks}",
                description: string.Empty,
                scheduleType: scheduleType,
                scheduleDate: executeDate.Value,
                taskStatus: status,
                XMLConfiguration: Torrira.Util.Serializer.Serialize(task),
                configurationType: task.GetType().ToString(),
                taskApplication: TaskApplication.PanelSampleUpdate);
        }

        /// <summary>
        /// Creates the link from sample to survey.
        /// </summary>
        /// <param name="panelId">Panel Id.</param>
        /// <param name="sampleId">Id of the sample to link to survey.</param>
        /// <param name="surveyId">Id of the survey.</param>
        /// <param name="surveyName">Name of the survey.</param>
        /// <param name="status">The status.</param>
        public void CreateLinkSampleToSurvey(int panelId, int sampleId, int surveyId, string surveyName, SampleStatus status = SampleStatus.Linking)
        {
            // status defaults to Linking; FinalizeLinkSampleToSurvey is the matching call that
            // completes the link.
            this.panelRepository.CreateLinkSampleToSurvey(panelId, sampleId, surveyId, surveyName, status);
        }

        public void FinalizeLinkSampleToSurvey(int panelId, int sampleId, int surveyId, string surveyName, int? size = null)
        {
            this.panelRepository.FinalizeLinkSampleToSurvey(panelId, sampleId, surveyId, surveyName, size);
        }

        public void UpdatePanel(
            int panelId,
            string name,
            string description,
            bool enableModificationTracking,
            int requiredFields,
            bool autoResolveDuplicate,
            ImportDuplicateOptions importDuplicationOptions,
            bool enableVersioning)
        {
            // The boolean maps onto the import auto-resolve enum: true gives
            // WhenFirstLastNameAndEmailIdentical, false gives Never.
            var autoResolveDuplicateFlag = autoResolveDuplicate ? ImportAutoResolveOptions.WhenFirstLastNameAndEmailIdentical : ImportAutoResolveOptions.Never;

            this.panelRepository.UpdatePanel(
                panelId,
                name,
                description,
                enableModificationTracking,
                requiredFields,
                autoResolveDuplicateFlag,
                importDuplicationOptions,
                enableVersioning);
        }

        public int CreatePanel(string name, string description)
        {
            // Required fields are bit flags combined with OR and stored as an int; the defaults
            // are tracking off, auto-resolve off, duplicates rejected and versioning on.
            var requiredFields = (int)(PanelRequiredFields.Email | PanelRequiredFields.FirstName | PanelRequiredFields.LastName);
            return CreatePanel(name, description, false, requiredFields, false, ImportDuplicateOptions.Reject, true);
        }

        public int CreatePanel(
            string name,
            string description,
            bool enableModificationTracking,
            int requiredFields,
            bool autoResolveDuplicate,
            ImportDuplicateOptions importDuplicationOptions,
            bool enableVersioning)
        {
            // The name check runs before the license assert, so a duplicate name throws
            // ItemAlreadyExistsException without touching the license counter.
            var existingPanel = this.panelRepository.GetPanelProperties(name);
            if (existingPanel != null)
            {
                throw new ItemAlreadyExistsException();
            }

            // Asserts room for one more panel before anything is written; if it throws, no panel
            // is created.
            this.licenseFacade.Assert(LicenseCounterType.Panels, 1);

            var autoResolveDuplicateFlag = autoResolveDuplicate ? ImportAutoResolveOptions.WhenFirstLastNameAndEmailIdentical : ImportAutoResolveOptions.Never;

            var newPanelId = this.panelRepository.CreatePanel(
                name,
                description,
                enableModificationTracking,
                requiredFields,
                autoResolveDuplicateFlag,
                importDuplicationOptions,
                enableVersioning);

            // Notifications are sent only after the repository has created the panel.
            this.licenseFacade.SendNotifications(LicenseCounterType.Panels, 0);
            return newPanelId;
        }

        /// <summary>
        /// raiseException is passed through, letting the repository either throw or just return the
        /// result when duplicates would be created.
        /// </summary>
        public bool LinkingSampleWillCreateDuplicates(int clientId, int panelId, int sampleId, int destinationSurveyId, bool autoGeneratePIN, string pinSource, bool raiseException = true)
        {
            return this.panelRepository.LinkingSampleWillCreateDuplicates(clientId, panelId, sampleId, destinationSurveyId, autoGeneratePIN, pinSource, raiseException);
        }

        /// <summary>
        /// currentIndex and batchSize are passed through unchanged, so the caller drives the loop
        /// over batches and updateOnly selects the repository's update path.
        /// </summary>
        public void LinkSampleToSurveyBatch(int clientId, int panelId, int sampleId, int destinationSurveyId, int userId, bool doPanelistDataTransfer, bool doSurveyDataCopy, int sourceSurveyId, bool autoGeneratePIN, string pinSource,
          int currentIndex, int batchSize, bool updateOnly = false)
        {
            this.panelRepository.LinkSampleToSurveyBatch(clientId, panelId, sampleId, destinationSurveyId, doPanelistDataTransfer, doSurveyDataCopy, sourceSurveyId,
                autoGeneratePIN, pinSource, currentIndex, batchSize, updateOnly);
        }

        public int CreateLinkSampleToSurveyTask(
          int clientId,
          int userId,
          int panelId,
          int sampleId,
          int surveyId,
          LinkSampleToSurveyTaskConfig config)
        {
            // Name and description take the ids from config rather than from the sampleId and
            // surveyId parameters; DateTime.Now ticks are appended to the name so two calls yield
            // different names. The task is pending and scheduled for the current UTC time.
            var task = this.taskFacade.CreateTask(
              userId: userId,
              projectId: 0,
              name: $"LinkingSample{config.SampleId}Survey{config.DestinationSurveyId}" + DateTime.Now.Ticks.ToString(),
              description: $"Linking Sample {config.SampleId} To Survey {config.DestinationSurveyId}",
              scheduleType: ScheduleType.Scheduled,
              scheduleDate: DateTime.UtcNow,
              taskStatus: Evsano.API.Enums.TaskStatus.Pending,
              XMLConfiguration: Torrira.Util.Serializer.Serialize(config),
              configurationType: config.GetType().ToString(),
              taskApplication: TaskApplication.LinkSampleToSurvey);

            // This is the id returned by CreateTask.
            return task;
        }

        public int EditPanelistExportTask(int? taskId, int userId, string taskName, PanelistExportationDTO exportationDefinition, ScheduleType scheduleType = ScheduleType.Scheduled, Evsano.API.Enums.TaskStatus taskStatus = Evsano.API.Enums.TaskStatus.Pending, DateTime? executeDate = null,
          TimeZoneInfo timeZone = null)
        {
            // A blank name falls back to one built from the panel id, e.g. PanelId 7 gives
            // "Panelist extraction panelId = 7".
            if (string.IsNullOrEmpty(taskName))
            {
                taskName = $"Panelist extraction panelId = {exportationDefinition.PanelId}";
            }

            try
            {
                // An existing task id selects the update path; without one a new task is created
                // and its id stored in taskId.
                if (taskId.HasValue)
                {
                    if (executeDate.HasValue)
                    {
                        // SpecifyKind only relabels the value and does not convert it: a Local
                        // 14:00 becomes 14:00 UTC, not the UTC equivalent of local 14:00.
                        if (!executeDate.Value.Kind.Equals(DateTimeKind.Utc))
                        {
                            executeDate = DateTime.SpecifyKind(executeDate.Value, DateTimeKind.Utc);
                        }
                    }

                    // On update the caller's time zone is passed, and scheduleDate may be null
                    // when no executeDate was given.
                    this.taskFacade.UpdateTask(
                    userId: userId,
                    projectId: exportationDefinition.PanelId,
                    taskId: taskId.Value,
                    name: taskName,
                    description: string.Empty,
                    scheduleType: scheduleType,
                    scheduleDate: executeDate,
                    taskStatus: taskStatus,
                    XMLConfiguration: Torrira.Util.Serializer.Serialize(exportationDefinition),
                    configurationType: exportationDefinition.GetType().ToString(),
                    taskApplication: Evsano.API.Enums.TaskApplication.PanelistExportation,
                    dataSourceFormat: exportationDefinition.ExportFormat.ToString(),
                    tzi: timeZone);
                }
                else
                {
                    // On create, executeDate and timeZone are not used: the task is scheduled for
                    // the current UTC time with no time zone.
                    taskId = this.taskFacade.CreateTask(
                    userId: userId,
                    projectId: exportationDefinition.PanelId,
                    name: taskName,
                    description: string.Empty,
                    scheduleType: scheduleType,
                    scheduleDate: DateTime.UtcNow,
                    taskStatus: taskStatus,
                    XMLConfiguration: Torrira.Util.Serializer.Serialize(exportationDefinition),
                    configurationType: exportationDefinition.GetType().ToString(),
                    taskApplication: Evsano.API.Enums.TaskApplication.PanelistExportation,
                    dataSourceFormat: exportationDefinition.ExportFormat.ToString(),
                    tzi: null);
                }
            }
            catch (Exception ex)
            {
                // The duplicate-name case is recognized only by this exact message text; any other
                // exception, or other text, is rethrown unchanged with "throw;" keeping its stack
                // trace.
                if (ex.Message == "##ErrorMessage_DuplicateItem##")
                {
                    throw new DuplicatedNameException();
                }

                throw;
            }

            // taskId has a value here, either supplied by the caller or assigned by CreateTask.
            return taskId.Value;
        }

        /// <summary>
        /// Unlike the export task, projectId is 0 and the caller chooses both the task application
        /// and the execution date, which are passed as given.
        /// </summary>
        public int CreatePanelistImportTask(int panelId, int userId, string taskName, PanelistImportationDTO importationDefinition, TaskApplication taskApplication, DateTime executeDate, ScheduleType scheduleType = ScheduleType.Scheduled, Evsano.API.Enums.TaskStatus taskStatus = Evsano.API.Enums.TaskStatus.Pending)
        {
            var taskId = this.taskFacade.CreateTask(
            userId: userId,
            projectId: 0,
            name: taskName,
            description: string.Empty,
            scheduleType: scheduleType,
            scheduleDate: executeDate,
            taskStatus: taskStatus,
            XMLConfiguration: Torrira.Util.Serializer.Serialize(importationDefinition),
            configurationType: importationDefinition.GetType().ToString(),
            taskApplication: taskApplication);

            return taskId;
        }

        public int GetPanelRequiredFields(int panelId)
        {
            return this.panelRepository.GetPanelRequiredFields(panelId);
        }

        public bool HasPasswordRequiredField(int panelId)
        {
            // The stored int is cast to the flags enum; HasFlag tests the Password bit alone, so a
            // panel requiring Email and Password returns true.
            PanelRequiredFields panelRequiredFields = (PanelRequiredFields)panelRepository.GetPanelRequiredFields(panelId);
            return (panelRequiredFields).HasFlag(PanelRequiredFields.Password);
        }

        public DataTableResultDTO GetPanelPerformance(int panelId, DataTableParamsDTO tableParams)
        {
            return this.panelRepository.GetPanelPerformance(panelId, tableParams);
        }

        public DataTableResultDTO SetPanelPerformanceCustomDateFilter(int panelId, DateTime fromDate, DateTime toDate, DataTableParamsDTO tableParams)
        {
            return this.panelRepository.SetPanelPerformanceCustomDateFilter(panelId, fromDate, toDate, tableParams);
        }

        public void DeletePanelAndPanelists(int panelId)
        {
            this.panelRepository.DeletePanelAndPanelists(panelId);
        }

        public bool PanelExists(int panelId)
        {
            return this.panelRepository.PanelExists(panelId);
        }

        public void ModifyPanelistFilerExpandStatus(int panelId, bool expandStatus)
        {
            this.panelRepository.UpdatePanelistFilterExpandStatus(panelId, expandStatus);
        }

        /// <summary>
        /// The project id comes from the DTO's PanelId, tying the task to that panel.
        /// </summary>
        public int CreateSendConfirmationLinkTask(int userId, string taskName, PanelistSendConfirmationLinkDTO panelistSendConfirmationLinkDTO, TaskApplication taskApplication, DateTime executeDate, ScheduleType scheduleType = ScheduleType.Scheduled, Evsano.API.Enums.TaskStatus taskStatus = Evsano.API.Enums.TaskStatus.Pending)
        {
            var taskId = this.taskFacade.CreateTask(
            userId: userId,
            projectId: panelistSendConfirmationLinkDTO.PanelId,
            name: taskName,
            description: string.Empty,
            scheduleType: scheduleType,
            scheduleDate: executeDate,
            taskStatus: taskStatus,
            XMLConfiguration: Torrira.Util.Serializer.Serialize(panelistSendConfirmationLinkDTO),
            configurationType: panelistSendConfirmationLinkDTO.GetType().ToString(),
            taskApplication: taskApplication);

            return taskId;
        }

        public int EditSendConfirmationLinkTask(int userId, string taskName, PanelistSendConfirmationLinkDTO panelistSendConfirmationLinkDTO, TaskApplication taskApplication, DateTime executeDate, ScheduleType scheduleType = ScheduleType.Scheduled, Evsano.API.Enums.TaskStatus taskStatus = Evsano.API.Enums.TaskStatus.Pending)
        {
            // Looks for one running or pending task for this panel and task application to reuse
            // instead of adding another.
            var task = this.taskFacade.GetRunningOrPendingTask(panelistSendConfirmationLinkDTO.PanelId, taskApplication);

            if (task != null)
            {
                // Status is stored as a string and compared to the enum name; a running task is
                // left untouched, but its id is still returned.
                if (task.Status != Evsano.API.Enums.TaskStatus.Running.ToString())
                {
                    // The pending task keeps its existing name; taskName is used only when a new
                    // task must be created.
                    this.taskFacade.UpdateTask(
                    userId: userId,
                    projectId: panelistSendConfirmationLinkDTO.PanelId,
                    taskId: task.Id,
                    name: task.Name,
                    description: string.Empty,
                    scheduleType: scheduleType,
                    scheduleDate: executeDate,
                    taskStatus: taskStatus,
                    XMLConfiguration: Torrira.Util.Serializer.Serialize(panelistSendConfirmationLinkDTO),
                    configurationType: panelistSendConfirmationLinkDTO.GetType().ToString(),
                    taskApplication: taskApplication);
                }

                return task.Id;
            }
            else
            {
                // With no running or pending task for the panel, a new one is created under the
                // given name.
                var taskId = this.taskFacade.CreateTask(
                    userId: userId,
                    projectId: panelistSendConfirmationLinkDTO.PanelId,
                    name: taskName,
                    description: string.Empty,
                    scheduleType: scheduleType,
                    scheduleDate: executeDate,
                    taskStatus: taskStatus,
                    XMLConfiguration: Torrira.Util.Serializer.Serialize(panelistSendConfirmationLinkDTO),
                    configurationType: panelistSendConfirmationLinkDTO.GetType().ToString(),
                    taskApplication: taskApplication);
                return taskId;
            }
        }

        public List<ValueLabelDTO<string>> GetQuestionnaireListForDropDown(int panelId, int clientId,
            IEnumerable<int> surveyIdsInRecycleBin, bool addDefaultValues)
        {
            // The recycle-bin ids are passed to the repository together with the panel id to
            // choose which respondent surveys are listed.
            var surveyIds = GetPanelistRespondentSurveyIds(panelId, surveyIdsInRecycleBin);
            var surveys = ContextProvider
                .GetQuestionnaireManagementContext(clientId)
                .GetQuestionnaireListForDropDown(surveyIds);

            var result = new List<ValueLabelDTO<string>>();

            // Default options are added first so they lead the list, ahead of any survey.
            if (addDefaultValues)
            {
                result.Add(new ValueLabelDTO<string>
                {
                    Label = global::Resources.Types.SurveySelectionOptionAll,
                    Value = SurveySelectionOption.All.ToValueString()
                });
                result.Add(new ValueLabelDTO<string>
                {
                    Label = global::Resources.Types.SurveySelectionOptionOnlyTheLastSurvey,
                    Value = SurveySelectionOption.OnlyTheLastSurvey.ToValueString()
                });
            }
            
            // Surveys follow in the order the questionnaire context returns them; ids become
            // strings so they share the value type of the default options.
            foreach (Torrira.SAT.DAL.Entities.Questionnaire survey in surveys)
            {
                result.Add(new ValueLabelDTO<string>
                {
                    Label = survey.Name,
                    Value = survey.Id.ToString()
                });
            }

            return result;
        }
        #endregion Public Methods and Operators
    }
}
