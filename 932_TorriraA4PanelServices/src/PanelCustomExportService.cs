/*
 * Thin service over an IPanelCustomExportRepository for a panel's custom exports. Each method
 * forwards its arguments to the repository and returns its result unchanged, except the
 * single-export lookup, which turns a null result into an ItemNotFoundException. The repository
 * comes in through the constructor and is held for the service's lifetime; nothing else is kept
 * between calls.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Security;
using Evsano.Data.Facades.Licensing;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Torrira.A4Panel.Core.DTO;
using Torrira.A4Panel.Core.Interfaces;
using Evsano.API.Exceptions;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public class PanelCustomExportService : IPanelCustomExportService
    {
        /// <summary>
        /// Set once by the constructor and read by every method, so a null repository passed in
        /// fails on the first call rather than at construction.
        /// </summary>
        IPanelCustomExportRepository customExportRepository = null;

        public PanelCustomExportService(IPanelCustomExportRepository repository)
            : base()
        {
            this.customExportRepository = repository;
        }

        #region IPanelCustomExportService Members

        public CustomExportQueryDTO GetCustomExport(int id)
        {
            var ce = this.customExportRepository.GetCustomExport(id);
            // A missing id surfaces as ItemNotFoundException with the "CustomExport" label, so
            // callers never receive null from this method.
            if (ce == null)
            {
                throw new ItemNotFoundException(id, "CustomExport");
            }
            return ce;
        }

        public int CreateCustomExport(int? panelId, string name, bool visible, string sqlQuery, int userId)
        {
            return this.customExportRepository.CreateCustomExport(panelId, name, visible, sqlQuery);
        }

        public void UpdateCustomExport(int id, int? panelId, string name, bool visible, string sqlQuery, int userId)
        {
            this.customExportRepository.UpdateCustomExport(id, panelId, name, visible, sqlQuery);
        }

        public void DeleteCustomExports(int[] ids)
        {
            customExportRepository.DeleteCustomExports(ids);
        }

        #endregion

        public bool HasCustomExport(int panelId)
        {
            return customExportRepository.HasCustomExports(panelId);
        }

        /// <summary>
        /// Both list methods call overloads of the repository's GetCustomExports: this one by panel
        /// id, the one below by paging options.
        /// </summary>
        public IEnumerable<PanelCustomExportDTO> GetCustomExportsForRadioButtons(int panelId)
        {
            return customExportRepository.GetCustomExports(panelId);
        }

        public DataTableResultDTO<PanelCustomExportDTO> GetCustomReports(DataTableParamsDTO dataTableOptions)
        {
            return customExportRepository.GetCustomExports(dataTableOptions);
        }
    }

}
