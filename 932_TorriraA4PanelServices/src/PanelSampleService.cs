/*
 * Manages panel samples and the background tasks that fill them. Creating a sample in Processing
 * status, or refreshing one, goes through CreateSampleProcessingTask, which replaces any pending
 * update task for that sample with a new one on the task facade. Listing fills schedule fields
 * from those tasks in LoadSampleAdditionalData, either before or after paging depending on the
 * sort column. Cleanup, processing and deletion log repository exceptions instead of rethrowing
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data.DataGrid;
using Evsano.Data.Facades.Survey;
using Torrira.A4Panel.Core.DTO;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Services
{
	public class PanelSampleService : IPanelSampleService
	{
		private IPanelSampleRepository panelSampleRepository;
		private TaskFacade taskFacade;

		public PanelSampleService(IPanelSampleRepository repository, TaskFacade taskFacade)
		{
			this.panelSampleRepository = repository;
			this.taskFacade = taskFacade;
		}

		public DataTableResultDTO<PanelSampleDTO> GetSamples(int panelId, DataTableParamsDTO tableParams)
		{
			var dataset = panelSampleRepository.GetSamples(panelId);
			DataTableResultDTO<PanelSampleDTO> result;

			/* To defer the computation of additional data in case the user sort by these values,
			 * as additional data computation are requiring to load the entire list before sorting*/
			if (tableParams.SortColumn == nameof(PanelSampleDTO.ScheduleType) || tableParams.SortColumn == "LastExecutionDateTime" || tableParams.SortColumn == "ScheduleDateTime")
			{
				LoadSampleAdditionalData(dataset);

				// All rows were already filled with task data, so sorting on the task-derived
				// columns sees real values.
				result = DataTableHelper.GetDataTableResult(tableParams, dataset.AsQueryable(), false, "Id", true);
			}
			else
			{
				result = DataTableHelper.GetDataTableResult(tableParams, dataset.AsQueryable(), false, "Id", true);
				// Only the rows of the returned page get task lookups, so the cost grows with page
				// size, not with the number of samples.
				LoadSampleAdditionalData(result.TData);
			}

			return result;
		}

		public IEnumerable<PanelSampleDTO> GetSurveySamples(int surveyId)
		{
			return panelSampleRepository.GetSurveySamples(surveyId);
		}

		public IEnumerable<string> GetSamplesNames(IEnumerable<int> samplesIds)
		{
			return panelSampleRepository.GetSamplesNames(samplesIds);
		}

		/// <summary>
		/// The pairs are an anonymous type, which is why the result is a non-generic sequence. Each
		/// item has Key set to the sample id and Value set to its name.
		/// </summary>
		public System.Collections.IEnumerable GetSamplesForDropDown(int? panelId = null)
		{
			return panelSampleRepository.GetSamples(panelId).Select(s => new { Key = s.Id, Value = s.Name });
		}

		public PanelSampleDTO GetSample(int id)
		{
			return panelSampleRepository.GetById(id);
		}

		public int CreateSample(int panelId, string name, int maxSize, bool dynamic, string configuration, int userId, SampleStatus status = SampleStatus.Processing)
		{
			// Names must be unique within a panel; the lookup happens before creation, so any
			// existing sample with this name blocks it.
			if (panelSampleRepository.GetByName(panelId, name) != null)
			{
				throw new DuplicatedNameException();
			}

			var sampleId = panelSampleRepository.CreateSample(panelId, name, maxSize, dynamic, configuration, status);
			// Samples created in any other status are only stored; no processing task is queued
			// for them.
			if (status == SampleStatus.Processing)
			{
				CreateSampleProcessingTask(userId, panelId, sampleId);
			}

			return sampleId;
		}

		public void UpdateSample(int panelId, int sampleId, string name, int maxSize, bool dynamic, string configuration, int userId)
		{
			var panelSample = panelSampleRepository.GetByName(panelId, name);
			// Keeping its own name is allowed; only a different sample holding the name is a
			// conflict. No processing task is queued on update.
			if (panelSample != null && panelSample.Id != sampleId)
			{
				throw new DuplicatedNameException();
			}

			panelSampleRepository.UpdateSample(panelId, sampleId, name, maxSize, dynamic, configuration);
		}

		public void CleanupSurveyPanelists(int surveyId, int waveNo)
		{
			try
			{
				// Failures are only logged, so callers cannot tell whether cleanup happened. The
				// same holds for ProcessPanelSample and DeleteSamples.
				panelSampleRepository.CleanupSurveyPanelists(surveyId, waveNo);
			}
			catch (Exception ex)
			{
				Torrira.Diagnostic.Logger.Error(ex, null);
			}
		}

		public void UpdateSampleStatus(int panelId, int sampleId, SampleStatus status, int? linkedTaskId = null)
		{
			panelSampleRepository.UpdateSampleStatus(panelId, sampleId, status, linkedTaskId);
		}

		public void ProcessPanelSample(int panelId, int sampleId, string filterQuery)
		{
			try
			{
				panelSampleRepository.ProcessPanelSample(panelId, sampleId, filterQuery);
			}
			catch (Exception ex)
			{
				Torrira.Diagnostic.Logger.Error(ex, null);
			}
		}

		public void DeleteSamples(int panelId, int[] ids)
		{
			try
			{
				panelSampleRepository.DeleteSamples(panelId, ids);
			}
			catch (Exception ex)
			{
				Torrira.Diagnostic.Logger.Error(ex, null);
			}
		}

		public void RefreshSample(int userId, int panelId, int sampleId)
		{
			var panelSampleDto = panelSampleRepository.UpdateSampleStatus(panelId, sampleId, SampleStatus.Processing);
			// A task is queued only when the repository returns a sample from the status change.
			if (panelSampleDto != null)
			{
				CreateSampleProcessingTask(userId, panelId, sampleId);
			}
		}

		public void CreateSampleProcessingTask(int userId, int panelId, int sampleId,
			DateTime? executeDate = null, ScheduleType scheduleType = ScheduleType.Scheduled,
			TaskStatus status = TaskStatus.Pending)
		{
			var taskData = new PanelSampleUpdateDTO { PanelId = panelId, SampleId = sampleId };

			// With no date given, the task is due now in UTC.
			if (!executeDate.HasValue)
			{
				executeDate = DateTime.UtcNow;
			}

			// Deleting the pending task found for this sample first means the new task replaces it
			// rather than running alongside it.
			var existingTask = taskFacade.GetPendingTaskId(sampleId, TaskApplication.PanelSampleUpdate);
			if (existingTask != null)
			{
				taskFacade.DeleteTask(existingTask.Value, userId, TaskApplication.PanelSampleUpdate);
			}

			// The name joins the sample id with the local-time ticks of the due date. For sample
			// 42 it reads "Panel sample update 42 - " followed by the ticks, which keeps names for
			// the same sample apart.
			var taskName = string.Format("Panel sample update {0} - {1}", sampleId, executeDate.Value.ToLocalTime().Ticks);
			// The payload is the serialized panel and sample ids together with their type name,
			// and the task is tied to the sample id under the PanelSampleUpdate application.
			taskFacade.CreateTask(userId, sampleId, taskName, string.Empty, scheduleType, executeDate.Value, status, Torrira.Util.Serializer.Serialize(taskData), taskData.GetType().ToString(), TaskApplication.PanelSampleUpdate, null, null, null);
		}

		public int GetSamplePanelistCount(int panelId, int sampleId)
		{
			return panelSampleRepository.GetSamplePanelistCount(panelId, sampleId);
		}

		public PanelistFilterDTO CreateOrUpdateFilter(int panelId, string name, string configuration)
		{
			return panelSampleRepository.CreateOrUpdateFilter(panelId, name, configuration);
		}

		#region private methods

		/// <summary>
		/// Changes each sample in place and does nothing for samples without a linked task or whose
		/// linked task cannot be found.
		/// </summary>
		private void LoadSampleAdditionalData(IEnumerable<PanelSampleDTO> samples)
		{
			foreach (var sample in samples)
			{
				Evsano.Model.ClientDatabase.Task task = null;
				if (sample.LinkedTaskId.HasValue)
				{
					task = taskFacade.GetTask(sample.LinkedTaskId.Value);
					if (task != null)
					{
						sample.ScheduleType = task.ScheduleType;
						sample.LastExecutionDate = task.LastExecutionDateTime;
						sample.ScheduleDate = task.ScheduleDateTime;

						// A pending update task, if any, takes precedence for the schedule shown,
						// while the last execution date still comes from the linked task.
						task = taskFacade.GetPendingTask(sample.Id, TaskApplication.PanelSampleUpdate);
						if (task != null)
						{
							sample.ScheduleType = task.ScheduleType;
							sample.ScheduleDate = task.ScheduleDateTime;
						}
						else if (sample.ScheduleDate != null && sample.LastExecutionDate != null && Math.Abs((sample.LastExecutionDate.Value - sample.ScheduleDate.Value).TotalSeconds) < 60)
						{
							sample.ScheduleDate = null;
							sample.ScheduleType = ScheduleType.ExecuteNow.ToString();
						}
					}
				}
			}
		}
		#endregion
	}
}
