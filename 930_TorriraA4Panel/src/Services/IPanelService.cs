/*
 * Declares panel-level operations: creating, updating, reading and deleting panels, linking
 * samples to surveys in batches, and scheduling tasks for panelist import, export, sample
 * processing and confirmation links. Most task members return an int. Where they take ScheduleType
 * and TaskStatus, these default to Scheduled and Pending.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public interface IPanelService
    {
        /// <summary>
        /// The link defaults to Linking; FinalizeLinkSampleToSurvey completes it afterwards.
        /// </summary>
        void CreateLinkSampleToSurvey(int panelId, int sampleId, int surveyId, string surveyName, SampleStatus status = SampleStatus.Linking);
        int CreateLinkSampleToSurveyTask(int clientId, int userId, int panelId, int sampleId, int surveyId, LinkSampleToSurveyTaskConfig config);
        /// <summary>
        /// There are two CreatePanel overloads: one with only a name and description, and one that
        /// adds modification tracking, required fields, duplicate handling and versioning.
        /// UpdatePanel takes those same settings.
        /// </summary>
        int CreatePanel(string name, string description);
        int CreatePanel(string name, string description, bool enableModificationTracking, int requiredFields, bool autoResolveDuplicate, ImportDuplicateOptions importDuplicationOptions, bool enableVersioning);
        /// <summary>
        /// executeDate is a required DateTime here, while CreateSampleProcessingTask takes a
        /// nullable executeDate that defaults to null.
        /// </summary>
        int CreatePanelistImportTask(int panelId, int userId, string taskName, PanelistImportationDTO importationDefinition, TaskApplication taskApplication, System.DateTime executeDate, ScheduleType scheduleType = ScheduleType.Scheduled, TaskStatus taskStatus = TaskStatus.Pending);
        void CreateSampleProcessingTask(int userId, int panelId, int sampleId, System.DateTime? executeDate = null, ScheduleType scheduleType = ScheduleType.Scheduled, TaskStatus status = TaskStatus.Pending);
        void DeletePanels(int[] ids);
        /// <summary>
        /// taskId is nullable, so a call can pass no existing task id. executeDate and timeZone are
        /// optional and default to null.
        /// </summary>
        int EditPanelistExportTask(int? taskId, int userId, string taskName, PanelistExportationDTO exportationDefinition, ScheduleType scheduleType = ScheduleType.Scheduled, TaskStatus taskStatus = TaskStatus.Pending, System.DateTime? executeDate = null, System.TimeZoneInfo timeZone = null);
        /// <summary>
        /// Takes the same panel, sample, survey and name arguments as CreateLinkSampleToSurvey,
        /// plus an optional nullable size.
        /// </summary>
        void FinalizeLinkSampleToSurvey(int panelId, int sampleId, int surveyId, string surveyName, int? size = null);
        PanelPropertiesDTO Get(int id);
        PanelPropertiesDTO GetLastModifiedPanel();
        PanelDTO GetPanel(string panelName);
        PanelDTO GetPanel(int panelId);
        int? GetPanelId(string name);
        int[] GetPanelistRespondentSurveyIds(int panelId, IEnumerable<int> surveysInRecycleBin);
        DataTableResultDTO<PanelDTO> GetPanels(DataTableParamsDTO tableParams, int userId);
        int GetPanelsCount();
        IEnumerable<ValueLabelDTO<int>> GetPanelsForAutoComplete(int userId);
        string[] GetRequiredFields(int panelId);
        IEnumerable<int> GetSampleSurveyIds(int panelId);
        /// <summary>
        /// Returns a bool, and raiseException defaults to true. Its PIN arguments match those of
        /// LinkSampleToSurveyBatch.
        /// </summary>
        bool LinkingSampleWillCreateDuplicates(int clientId, int panelId, int sampleId, int destinationSurveyId, bool autoGeneratePIN, string pinSource, bool raiseException = true);
        /// <summary>
        /// Handles one batch, identified by currentIndex and batchSize. updateOnly defaults to
        /// false, and sourceSurveyId travels with the doSurveyDataCopy flag.
        /// </summary>
        void LinkSampleToSurveyBatch(int clientId, int panelId, int sampleId, int destinationSurveyId, int userId, bool doPanelistDataTransfer, bool doSurveyDataCopy, int sourceSurveyId, bool autoGeneratePIN, string pinSource, int currentIndex, int batchSize, bool updateOnly = false);
        int GetPanelRequiredFields(int panelId);
        void UpdatePanel(int panelId, string name, string description, bool enableModificationTracking, int requiredFields, bool autoResolveDuplicate, ImportDuplicateOptions importDuplicationOptions, bool enableVersioning);
        void DeletePanelAndPanelists(int panelId);
        bool PanelExists(int panelId);
        int CreateSendConfirmationLinkTask(int userId, string taskName, PanelistSendConfirmationLinkDTO panelistSendConfirmationLinkDTO, TaskApplication taskApplication, System.DateTime executeDate, ScheduleType scheduleType = ScheduleType.Scheduled, TaskStatus taskStatus = TaskStatus.Pending);
        int EditSendConfirmationLinkTask(int userId, string taskName, PanelistSendConfirmationLinkDTO panelistSendConfirmationLinkDTO, TaskApplication taskApplication, System.DateTime executeDate, ScheduleType scheduleType = ScheduleType.Scheduled, TaskStatus taskStatus = TaskStatus.Pending);
    }
}
