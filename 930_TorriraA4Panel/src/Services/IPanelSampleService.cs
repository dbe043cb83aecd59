/*
 * Declares operations on panel samples: creating, updating, refreshing and deleting them,
 * processing a sample against a filter query string, setting status and a linked task, and listing
 * samples for tables, drop-downs and surveys.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public interface IPanelSampleService
    {
        /// <summary>
        /// Keyed by surveyId and waveNo rather than by panel or sample ids.
        /// </summary>
        void CleanupSurveyPanelists(int surveyId, int waveNo);
        /// <summary>
        /// Returns the PanelistFilterDTO from Core.DTO, which the signature qualifies by namespace.
        /// </summary>
        Core.DTO.PanelistFilterDTO CreateOrUpdateFilter(int panelId, string name, string configuration);
        /// <summary>
        /// maxSize caps how many panelists the sample holds; new samples default to Processing.
        /// </summary>
        int CreateSample(int panelId, string name, int maxSize, bool dynamic, string configuration, int userId, SampleStatus status = SampleStatus.Processing);
        /// <summary>
        /// A null executeDate is allowed; scheduling defaults to a single pending run.
        /// </summary>
        void CreateSampleProcessingTask(int userId, int panelId, int sampleId, DateTime? executeDate = null, ScheduleType scheduleType = ScheduleType.Scheduled, TaskStatus status = TaskStatus.Pending);
        void DeleteSamples(int panelId, int[] ids);
        PanelSampleDTO GetSample(int id);
        int GetSamplePanelistCount(int panelId, int sampleId);
        DataTableResultDTO<PanelSampleDTO> GetSamples(int panelId, DataTableParamsDTO tableParams);
        /// <summary>
        /// panelId defaults to null, so the call is valid with no panel id at all. The result is a
        /// non-generic IEnumerable.
        /// </summary>
        IEnumerable GetSamplesForDropDown(int? panelId = null);
        IEnumerable<string> GetSamplesNames(IEnumerable<int> samplesIds);
        IEnumerable<PanelSampleDTO> GetSurveySamples(int surveyId);
        void ProcessPanelSample(int panelId, int sampleId, string filterQuery);
        void RefreshSample(int userId, int panelId, int sampleId);
        void UpdateSample(int panelId, int sampleId, string name, int maxSize, bool dynamic, string configuration, int userId);
        /// <summary>
        /// linkedTaskId is optional and nullable, so a status can be set without naming any task.
        /// </summary>
        void UpdateSampleStatus(int panelId, int sampleId, SampleStatus status, int? linkedTaskId = null);
    }
}
