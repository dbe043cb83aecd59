/*
 * Reads panel survey lists and totals through stored procedures on the client panel database, and
 * moves a sample through the steps of linking it to a survey. The steps are a duplicate-PIN check,
 * CreateLinkSampleToSurvey marking the sample Linking and dropping its filter, repeated
 * LinkSampleToSurveyBatch calls that each pass an index and batch size to the procedure, and
 * FinalizeLinkSampleToSurvey marking it Linked. Nothing here enforces that order. No method in
 * this part catches exceptions, so database errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data.DataGrid;
using Evsano.Framework.Configuration;
using Evsano.Model.Panel;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Panel
{
	public partial class PanelFacade : DataContextFacade
	{
		public DataTableResultDTO GetPanelSurveys(int panelId, DataTableParamsDTO tableParams, int userId)
		{
			var dtResult = new DataTableResultDTO { Echo = tableParams.Echo };
			var search = tableParams.IsSearch ? tableParams.Search : string.Empty;
			var sort = tableParams.IsSort ? tableParams.SortColumn : string.Empty;
			// The activeOnly quick filter is inverted. When it is absent or null, showInactive
			// becomes true and inactive surveys are listed.
			var showInactive = !DataTableHelper.GetQuickFilterParam<bool?>(tableParams, "activeOnly").GetValueOrDefault();
			var model = EFDataManager.Current.GetClientModel(ClientId);

			using (var connection = new System.Data.SqlClient.SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
			using (var cmd = new System.Data.SqlClient.SqlCommand("VX_sp_GetPanelSurveys", connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
				cmd.Parameters.AddWithValue("panelId", panelId);
				cmd.Parameters.AddWithValue("showInactive", showInactive);
				cmd.Parameters.AddWithValue("userId", userId);
				cmd.Parameters.AddWithValue("search", search);
				// Sort is sent both as the helper's combined expression and as separate column and
				// direction values. The direction text carries a leading space, as in " DESC".
				cmd.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
				cmd.Parameters.AddWithValue("sortColumn", sort);
				cmd.Parameters.AddWithValue("sortDirection", (tableParams.SortAscending ? " ASC" : " DESC"));
				cmd.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
				cmd.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));

				connection.Open();
				dtResult = DataTableHelper.ExecuteSQLQuery<PanelSurveyDTO>(model, cmd, tableParams);
			}
			return dtResult;
		}

		public PanelSurveyTotalsDTO GetPanelTotals(int panelId, int userId, DataTableParamsDTO tableParams)
		{
			var dtResult = new DataTableResultDTO { Echo = tableParams.Echo };
			var model = EFDataManager.Current.GetClientModel(ClientId);

			using (var connection = new System.Data.SqlClient.SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
			using (var cmd = new System.Data.SqlClient.SqlCommand("VX_sp_GetPanelSurveysTotal", connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
				cmd.Parameters.AddWithValue("panelId", panelId);
				// Totals always include inactive surveys, and no search, sort or paging values are
				// sent.
				cmd.Parameters.AddWithValue("showInactive", true);
				cmd.Parameters.AddWithValue("userId", userId);

				connection.Open();
				dtResult = DataTableHelper.ExecuteSQLQuery<PanelSurveyTotalsDTO>(model, cmd, tableParams);
			}

			PanelSurveyTotalsDTO totals = null;
			// Keeps the last row returned; with no rows the result is null.
			foreach (var t in dtResult.Data)
			{
				totals = (PanelSurveyTotalsDTO)t;
			}
			return totals;
		}

		public bool LinkingSampleWillCreateDuplicates(int clientId, int panelId, int sampleId, int destinationSurveyId, bool autoGeneratePIN, string pinSource, bool raiseException = true)
		{
			var willCreateDuplicates = false;

			using (var connection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
			using (var cmd = new SqlCommand("A4S_sp_LinkSampleWillCreateDuplicatePINs", connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);

				cmd.Parameters.AddWithValue("@clientId", clientId);
				cmd.Parameters.AddWithValue("@panelId", panelId);
				cmd.Parameters.AddWithValue("@sampleId", sampleId);
				cmd.Parameters.AddWithValue("@destinationSurveyId", destinationSurveyId);
				cmd.Parameters.AddWithValue("@autoGeneratePIN", autoGeneratePIN);
				cmd.Parameters.AddWithValue("@pinSource", pinSource);

				connection.Open();
				// ExecuteScalar reads the first column of the first row. No rows gives null, which
				// counts as no duplicates.
				var duplicates = cmd.ExecuteScalar();
				// The cast expects the procedure to return an int count.
				willCreateDuplicates = duplicates != null && (int)duplicates > 0;
			}

			// When raiseException is left at true, a positive count throws instead of returning,
			// so callers that want the flag must pass false.
			if (raiseException && willCreateDuplicates)
			{
				throw new Exception(Resources.ErrorMessages.DuplicatePINGeneration);
			}

			return willCreateDuplicates;
		}

		/// <summary>
		/// Each call handles one batch, given by currentIndex and batchSize, so a whole sample
		/// needs repeated calls. The connection and command are rebuilt for every batch.
		/// </summary>
		public void LinkSampleToSurveyBatch(int clientId, int panelId, int sampleId, int destinationSurveyId, int userId, bool doPanelistDataTransfer, bool doSurveyDataCopy, int sourceSurveyId, bool autoGeneratePIN, string pinSource, int currentIndex, int batchSize, bool updateOnly = false)
		{
			using (var connection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
			using (var cmd = new SqlCommand("VX_sp_LinkSampleToSurvey", connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);

				cmd.Parameters.AddWithValue("@clientId", clientId);
				cmd.Parameters.AddWithValue("@panelId", panelId);
				cmd.Parameters.AddWithValue("@sampleId", sampleId);
				cmd.Parameters.AddWithValue("@userId", userId);
				cmd.Parameters.AddWithValue("@destinationSurveyId", destinationSurveyId);
				cmd.Parameters.AddWithValue("@doPanelistDataTransfer", doPanelistDataTransfer);
				cmd.Parameters.AddWithValue("@doSurveyDataCopy", doSurveyDataCopy);
				cmd.Parameters.AddWithValue("@sourceSurveyId", sourceSurveyId);
				cmd.Parameters.AddWithValue("@currentIndex", currentIndex);
				cmd.Parameters.AddWithValue("@batchSize", batchSize);
				cmd.Parameters.AddWithValue("@autoGeneratePIN", autoGeneratePIN);
				cmd.Parameters.AddWithValue("@pinSource", pinSource);
				cmd.Parameters.AddWithValue("@updateOnly", updateOnly);

				connection.Open();
				cmd.ExecuteNonQuery();
			}
		}

		public void CreateLinkSampleToSurvey(int panelId, int sampleId, int surveyId, string surveyName, SampleStatus status = SampleStatus.Linked)
		{
			var sample = GetSample(sampleId);
			sample.Status = SampleStatus.Linking;
			sample.SurveyId = surveyId;
			sample.SurveyName = surveyName;
			// Clearing PanelistFilterId detaches the sample from its filter. GetSample above has
			// already thrown if the id is unknown.
			sample.PanelistFilterId = null;
			UnitOfWork.SaveChanges();
		}

		public void FinalizeLinkSampleToSurvey(int panelId, int sampleId, int surveyId, string surveyName, int? size = null)
		{
			var sample = GetSample(sampleId);
			sample.Status = SampleStatus.Linked;
			sample.SurveyId = surveyId;
			sample.SurveyName = surveyName;
			// Size changes only when a value is supplied; otherwise the stored size is kept.
			if (size.HasValue)
			{
				sample.Size = size.Value;
			}
			UnitOfWork.SaveChanges();
		}
	}
}
