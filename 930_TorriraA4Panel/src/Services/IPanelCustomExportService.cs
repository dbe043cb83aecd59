/*
 * Declares create, update, delete and lookup operations for custom exports, each pairing a name
 * and a visible flag with a sqlQuery string, plus a radio-button list and a paged report table.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Panel;
using Torrira.A4Panel.Core.DTO;

namespace Torrira.A4Panel.Services
{
    public interface IPanelCustomExportService
    {
        /// <summary>
        /// panelId is a nullable int here and in UpdateCustomExport, so an export can be saved
        /// without a panel id.
        /// </summary>
        int CreateCustomExport(int? panelId, string name, bool visible, string sqlQuery, int userId);
        void DeleteCustomExports(int[] ids);
        CustomExportQueryDTO GetCustomExport(int id);
        IEnumerable<PanelCustomExportDTO> GetCustomExportsForRadioButtons(int panelId);
        DataTableResultDTO<PanelCustomExportDTO> GetCustomReports(DataTableParamsDTO dataTableOptions);
        bool HasCustomExport(int panelId);
        void UpdateCustomExport(int id, int? panelId, string name, bool visible, string sqlQuery, int userId);
    }
}
