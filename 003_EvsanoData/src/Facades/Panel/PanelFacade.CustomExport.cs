/*
 * Looks up one custom export query by id through the shared unit of work and throws
 * ItemNotFoundException instead of returning null when no row matches.
 */
using System.Data.SqlClient;
using System.Linq;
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
		public CustomExportQuery GetCustomExport(int id)
		{
			CustomExportQuery customExport = UnitOfWork.CustomExportQueries.FirstOrDefault(query => query.Id == id);
			if (customExport == null) {
				throw new ItemNotFoundException(id, "CustomExport");
			}

			return customExport;
		}
	}
}
