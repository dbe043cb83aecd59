/*
 * Defines storage for custom exports, each a named SQL query with a visibility flag and an
 * optional panel.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Panel;
using Torrira.A4Panel.Core.DTO;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelCustomExportRepository
  {
    /// <summary>
    /// panelId is nullable, so an export can be created without a panel.
    /// </summary>
    int CreateCustomExport(int? panelId, string name, bool visible, string sqlQuery);
    void DeleteCustomExports(int[] ids);
    CustomExportQueryDTO GetCustomExport(int id);
    IEnumerable<PanelCustomExportDTO> GetCustomExports(int panelId);
    /// <summary>
    /// Unlike the panelId overload, this one takes only table options and returns a typed
    /// data-table page.
    /// </summary>
    DataTableResultDTO<PanelCustomExportDTO> GetCustomExports(DataTableParamsDTO dataTableOptions);
    bool HasCustomExports(int panelId);
    void UpdateCustomExport(int id, int? panelId, string name, bool visible, string sqlQuery);
  }
}
