/*
 * Stores and reads custom export queries, each a named SQL text that may be tied to a panel,
 * through one PanelContext built from the connection string and kept for the repository's
 * lifetime. Read methods filter CustomExportQueries and pass the result to
 * GetCustomExportQueriesQuery to get PanelCustomExportDTO rows. Each write method changes tracked
 * entities and commits them with its own SaveChanges call.
 */
using Evsano.API.DTO;
using Evsano.API.Panel;
using Evsano.Data.DataGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.A4Panel.Core.DTO;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Data.Repository
{
    public partial class PanelCustomExportRepository : IPanelCustomExportRepository
    {
        /// <summary>
        /// Created once in the constructor and used by every method; no method here disposes it.
        /// </summary>
        private readonly PanelContext context;

        public PanelCustomExportRepository(string connectionString)
        {
            this.context = new PanelContext(connectionString);
        }

        public bool HasCustomExports(int panelId)
        {
            // Only visible exports of this panel count, and exports with a null PanelId never
            // match, so global exports are not considered here.
            var query = context.CustomExportQueries.Where(report => report.Visible && report.PanelId == panelId);
            var result = GetCustomExportQueriesQuery(query).Any();

            return result;
        }

        public IEnumerable<PanelCustomExportDTO> GetCustomExports(int panelId)
        {
            var query = context.CustomExportQueries.Where(report => report.Visible && report.PanelId == panelId);
            var result = GetCustomExportQueriesQuery(query).ToArray();

            return result;
        }

        public DataTableResultDTO<PanelCustomExportDTO> GetCustomExports(DataTableParamsDTO dataTableOptions)
        {
            // Unlike the panel overloads, this applies no Visible or PanelId filter, so the grid
            // lists every export.
            var query = GetCustomExportQueriesQuery(context.CustomExportQueries);
            var result = DataTableHelper.GetDataTableResult(dataTableOptions, query, false, nameof(PanelCustomExportDTO.Id), true);

            return result;
        }

        public CustomExportQueryDTO GetCustomExport(int id)
        {
            // Projects to the three DTO fields before FirstOrDefault, so only Id, Name and Query
            // are read; an unknown id gives null.
            var customExport = context.CustomExportQueries.Select(x => new CustomExportQueryDTO
            {
                Id = x.Id,
                Name = x.Name,
                Query = x.Query
            })
                                                          .FirstOrDefault(x => x.Id == id);
            return customExport;
        }

        public int CreateCustomExport(int? panelId, string name, bool visible, string sqlQuery)
        {
            // IsPanelSpecific is derived rather than passed in: panelId 7 gives PanelId 7 and
            // true, while null gives a global export with false.
            var customExport = new CustomExportQuery()
            {
                PanelId = panelId,
                IsPanelSpecific = panelId.HasValue,
                Name = name,
                Visible = visible,
                Query = sqlQuery
            };

            context.CustomExportQueries.Add(customExport);
            context.SaveChanges();

            // SaveChanges fills in the key, so it is read only after the save.
            return customExport.Id;
        }

        public void UpdateCustomExport(int id, int? panelId, string name, bool visible, string sqlQuery)
        {
            // The id must exist, because the result is used without a null check.
            var customExport = context.CustomExportQueries.FirstOrDefault(q => q.Id == id);
            customExport.PanelId = panelId;
            customExport.IsPanelSpecific = panelId.HasValue;
            customExport.Name = name;
            customExport.Visible = visible;
            customExport.Query = sqlQuery;

            context.SaveChanges();
        }

        public void DeleteCustomExports(int[] ids)
        {
            // The rows are loaded into an array before any removal, and ids that match nothing are
            // skipped without error. One SaveChanges then deletes all of them together.
            var customExportQueries = context.CustomExportQueries.Where(x => ids.Contains(x.Id)).ToArray();

            foreach (var customExportQuery in customExportQueries)
            {
                context.CustomExportQueries.Remove(customExportQuery);
            }

            context.SaveChanges();
        }
    }
}
