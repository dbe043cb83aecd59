/*
 * Manages panel samples. Each sample pairs a name and size limits with a PanelistFilter whose
 * configuration selects its members, and it is linked to a survey elsewhere in the class. Creation
 * saves the filter and then the sample; for active samples it also schedules a background task
 * that replaces any pending task for the same sample, and ProcessPanelSample runs the filtering
 * procedure itself. Panelist membership is cleared through stored procedures rather than Entity
 * Framework, and those cleanup calls log and swallow failures.
 */
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Model.ClientDatabase;
using Evsano.Model.Panel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torrira.Diagnostic;
using Torrira.Util;
using Evsano.Framework.Configuration;
using Evsano.API.Enums;
using Evsano.Model;

namespace Evsano.Data.Facades.Panel
{
	public partial class PanelFacade : DataContextFacade
	{
		/// <summary>
		/// The result follows sample Id order, not the order of samplesIds. Unknown ids are
		/// dropped, and a repeated id appears once.
		/// </summary>
		public IEnumerable<string> GetSamplesNames(IEnumerable<int> samplesIds)
		{
			var samples = UnitOfWork.Samples
					.Where(s => samplesIds.Contains(s.Id))
					.OrderBy(s => s.Id)
					.Select(s => s.Name)
					.ToArray();
			return samples;
		}

		private void ValidateSampleUniqueName(int panelId, string name, int currentSampleId = 0)
		{
			// A currentSampleId of 0 means a new sample, so no row is excluded. Otherwise the
			// sample being edited is left out so it does not clash with its own name.
			var count = UnitOfWork.Samples
				.Where(s => s.PanelId == panelId && (currentSampleId == 0 || s.Id != currentSampleId) && s.Name.Equals(name))
				.Count();

			if (count > 0)
			{
				throw new TorriraTranslatableException(string.Format(Resources.ErrorMessages.DuplicateName, name));
			}
		}

		/// <summary>
		/// The samples linked to a survey.
		/// </summary>
		public IEnumerable<PanelSampleDTO> GetSurveySamples(int surveyId)
		{
			return UnitOfWork.Samples
					.Where(s => s.SurveyId == surveyId)
					.Select(s => new PanelSampleDTO
					{
						Id = s.Id,
						PanelId = s.PanelId,
						LinkedSurveyId = s.SurveyId,
						Name = s.Name,
						Size = s.Size,
						MaxSize = s.MaxSize,
						Status = s.Status,
						Dynamic = s.Dynamic,
						LinkedTaskId = s.LinkedTaskId,
						PanelistFilterId = s.PanelistFilterId,
						SurveyName = s.SurveyName,
						ModifiedOn = s.ModifiedOn
					})
					.ToArray();
		}

		public Sample GetSample(int id)
		{
			Sample sample = UnitOfWork.Samples.FirstOrDefault(s => s.Id == id);
			if (sample == null)
			{
				throw new ItemNotFoundException(id, "Sample");
			}

			return sample;
		}

		public int CreateSample(int panelId, string name, int maxSize, bool dynamic, string configuration, int userId, SampleStatus status = SampleStatus.Active)
		{
			ValidateSampleUniqueName(panelId, name);
			// The filter is named after the sample, so "Spring" gives "Spring_SampleFilter".
			// CreateOrUpdateFilter saves it before the sample exists, which means an existing
			// filter with that name in the panel is reused and its configuration is overwritten.
			var panelistFilter = CreateOrUpdateFilter(panelId, string.Format("{0}_SampleFilter", name), configuration);

			Sample sample = new Sample
			{
				PanelId = panelId,
				Name = name,
				Size = 0,
				MaxSize = maxSize,
				Dynamic = dynamic,
				PanelistFilterId = panelistFilter.Id,
				ModifiedBy = userId,
				ModifiedOn = DateTime.UtcNow,
				Status = status
			};

			UnitOfWork.Samples.Add(sample);
			// Saving here assigns sample.Id, which the processing task below needs.
			UnitOfWork.SaveChanges();

			//Create sample processing task to trigger sample filtering in background
			if (status == SampleStatus.Active)
			{
				this.CreateSampleProcessingTask(userId, panelId, sample.Id);
			}

			return sample.Id;
		}

		private void CleanupSamplePanelists(int sampleId)
		{
			try
			{
				// The procedure's result is read and then discarded; only its side effect matters.
				var cleanupReuslt = UnitOfWork.ExecuteStoreQuery<object>("EXEC VX_sp_CleanupSamplePanelists @sampleId=@p0", sampleId).SingleOrDefault();
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public void CleanupSurveyPanelists(int surveyId, int waveNo)
		{
			try
			{
				var cleanupReuslt = UnitOfWork.ExecuteStoreQuery<object>("EXEC VX_sp_CleanupSurveyPanelists @surveyId=@p0, @waveNo=@p1", surveyId, waveNo).SingleOrDefault();
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public void UpdateSampleStatus(int panelId, int sampleId, SampleStatus status, int? linkedTaskId = null)
		{
			var sample = GetSample(sampleId);
			if (sample != null)
			{
				sample.Status = status;
				// When linkedTaskId is missing, the current task link is kept rather than cleared.
				if (linkedTaskId.HasValue)
				{
					sample.LinkedTaskId = linkedTaskId.Value;
				}
				UnitOfWork.SaveChanges();
			}
		}

		public void CreateSampleProcessingTask(int userId, int panelId, int sampleId, DateTime? executeDate = null,
											   ScheduleType scheduleType = ScheduleType.OneTimeOnly, TaskStatus status = TaskStatus.Created)
		{
			PanelSampleUpdateDTO directive = new PanelSampleUpdateDTO
			{
				PanelId = panelId,
				SampleId = sampleId
			};
			if (!executeDate.HasValue)
			{
				executeDate = DateTime.UtcNow;
			}
			// Any pending task for this sample is deleted first, so a new request replaces the
			// queued one.
			var existingTask = this.Context.Task.GetPendingTask(sampleId, TaskApplication.AcuityPanel);
			if (existingTask != null)
			{
				Logger.Info($"Deleting existing panel sample update task (ID: {existingTask.Id}, panelId: {panelId}, sampleId: {sampleId})");
				this.Context.Task.DeleteTask(existingTask.Id, userId, TaskApplication.AcuityPanel);
			}
			// The Guid keeps task names distinct across repeated updates of the same sample.
			var name = $"Panel sample update {sampleId} - {Guid.NewGuid().ToString()}";
			this.Context.Task.CreateTask(userId, sampleId, name, String.Empty,
										 scheduleType, executeDate.Value, status,
										 Serializer.Serialize(directive), directive.GetType().ToString(), TaskApplication.AcuityPanel);
		}

		public void ProcessPanelSample(int panelId, int sampleId, string filterQuery)
		{
			try
			{
				using (var connection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
				using (var cmd = new SqlCommand("VX_sp_ProcessPanelSample", connection))
				{
					cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
					cmd.CommandType = CommandType.StoredProcedure;

					cmd.Parameters.AddWithValue("@panelId", panelId);
					cmd.Parameters.AddWithValue("@sampleId", sampleId);
					cmd.Parameters.AddWithValue("@filter", filterQuery);

					connection.Open();
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public void DeleteSamples(int panelId, int[] ids)
		{
			// ToArray loads the matching samples first, so removals do not happen while the query
			// is still being read. Ids from another panel are ignored.
			foreach (var sample in UnitOfWork.Samples.Where(s => s.PanelId == panelId && ids.Contains(s.Id)).ToArray())
			{
				//Delete sample panelists through stored procedure (instead of EF)
				CleanupSamplePanelists(sample.Id);

				if (sample.PanelistFilter != null)
				{
					UnitOfWork.PanelistFilters.Remove(sample.PanelistFilter);
				}

				UnitOfWork.Samples.Remove(sample);
			}
			// The cleanup procedure runs immediately for each sample, while the filter and sample
			// removals are applied only by this single save.
			UnitOfWork.SaveChanges();
		}

		public string GetPanelistsFilterForSampleId(int sampleId)
		{
			// The int id is appended to the SQL text. For example, sample 42 ends the query with
			// WHERE sample.Samples_Id = 42.
			var filter = $@"SELECT DISTINCT panelist.[Id], panelist.[FirstName], panelist.[LastName], panelist.[Email] FROM [SamplePanelist] sample JOIN [Panelists] panelist ON sample.panelists_id = panelist.id WHERE sample.Samples_Id = " + sampleId;
			return filter;
		}

		public int GetSamplePanelistCount(int panelId, int sampleId)
		{
			// Pairs each sample with each of its panelists and counts the pairs for the one
			// sample. A sample from another panel gives 0.
			return UnitOfWork.Samples
							 .SelectMany(sample => sample.Panelists, (sample, panelist) => new { sample, panelist })
							 .Where(h => h.sample.PanelId == panelId && h.sample.Id == sampleId)
							 .Select(z => z.panelist)
							 .Count();
		}

		public string GetPanelistAttributeName(int attributeId)
		{
			return UnitOfWork.AttributeDefinitions.Where(a => a.Id == attributeId).Select(a => a.Name).FirstOrDefault();
		}

		public PanelistFilter CreateOrUpdateFilter(int panelId, string name, string configuration)
		{
			// The name match ignores case, so "A" and "a" refer to the same filter within a panel.
			var filter = UnitOfWork.PanelistFilters.FirstOrDefault(f => f.PanelId == panelId && f.Name.ToString().Equals(name, StringComparison.InvariantCultureIgnoreCase));

			if (filter == null)
			{
				filter = new PanelistFilter() { Name = name, PanelId = panelId };
				UnitOfWork.PanelistFilters.Add(filter);
			}

			filter.Configuration = configuration;
			// Saves at once, so callers get a persisted filter with its Id.
			UnitOfWork.SaveChanges();

			return filter;
		}
	}
}
