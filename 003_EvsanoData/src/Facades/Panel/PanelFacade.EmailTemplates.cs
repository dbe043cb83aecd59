/*
 * Serves panel email templates in two ways: as a paged, searchable grid read through a stored
 * procedure on the client's panel database, and as a single template read by id through the unit
 * of work. The grid path opens its own SQL connection on each call and hands the command to
 * DataTableHelper, which runs it and maps the rows to PanelEmailTemplateDTO.
 */
using System.Data;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data.DataGrid;
using Evsano.Framework.Configuration;
using Evsano.Model.Panel;
using Evsano.Resources;

namespace Evsano.Data.Facades.Panel
{
	public partial class PanelFacade : DataContextFacade
	{
		public DataTableResultDTO GetPanelEmailTemplates(int panelId, DataTableParamsDTO tableParams)
		{
			// Echo from the request is carried into the result, and this instance is replaced by
			// the helper's result once the query runs.
			var dtResult = new DataTableResultDTO { Echo = tableParams.Echo };
			var search = tableParams.IsSearch ? tableParams.Search : string.Empty;
			var sort = tableParams.IsSort ? string.Concat(tableParams.SortColumn, tableParams.SortAscending ? " ASC" : " DESC") : string.Empty;

			var model = EFDataManager.Current.GetClientModel(ClientId);
			using (var connection = new System.Data.SqlClient.SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(ClientId)))
			using (var cmd = new System.Data.SqlClient.SqlCommand("VX_sp_GetPanelEmailtemplates", connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				// The timeout falls back to 900 seconds when SqlLongOperationTimeout is not
				// configured.
				cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
				cmd.Parameters.AddWithValue("panelId", panelId);
				cmd.Parameters.AddWithValue("search", search);
				cmd.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
				cmd.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
				cmd.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));

				connection.Open();
				dtResult = DataTableHelper.ExecuteSQLQuery<PanelEmailTemplateDTO>(model, cmd, tableParams);
			}
			return dtResult;
		}

		public EmailTemplate GetEmailTemplate(int id)
		{
			// Throws rather than returning null, so callers never get a missing template.
			EmailTemplate template = UnitOfWork.EmailTemplates.FirstOrDefault(t => t.Id == id);
			if (template == null)
			{
				throw new ItemNotFoundException(id, "EmailTemplate");
			}

			return template;
		}
	}
}
