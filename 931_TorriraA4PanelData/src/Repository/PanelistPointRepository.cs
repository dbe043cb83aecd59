/*
 * Reads points transactions, either for a single panelist or for every panelist of a panel. Plain
 * requests run as LINQ queries on a PanelContext. When a non-empty panelist filter definition is
 * supplied, PanelistFilterQueryBuilder produces SQL text instead, and DataTableHelper runs it on a
 * fresh SqlConnection. Data-table requests return a DataTableResultDTO, while the other overloads
 * return arrays of transaction DTOs. GetPanelPointsTransactionsQuery is the shared base query: the
 * transactions of a panel's panelists, optionally narrowed to chosen panelist ids.
 */
using Evsano.API.DTO;
using Evsano.API.Panel;
using Evsano.Data.DataGrid;
using Evsano.Data.Facades.Panel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Data.Repository
{
    public class PanelistPointRepository : IPanelistPointRepository
    {
        /// <summary>
        /// The context serves the LINQ paths, and the connection string serves the paths that run
        /// raw SQL.
        /// </summary>
        private PanelContext context;
        private string connectionString;
        private int userId;
        public PanelistPointRepository(string connectionString, int userId)
        {
            this.connectionString = connectionString;
            this.userId = userId;
            context = new PanelContext(connectionString);
        }

        public IEnumerable<PanelistPointsTransactionDTO> GetPanelistPoints(int panelistId, DateTime? startDate, DateTime? endDate)
        {
            // Returns every matching transaction with no paging.
            return GetPanelistPointsQuery(panelistId, startDate, endDate).ToArray();
        }

        public IEnumerable<PanelistPointsTransactionDTO> GetPanelistPoints(int panelistId, DateTime? startDate, DateTime? endDate, int pageStart, int pageLength)
        {
            // pageStart rows are skipped before pageLength rows are taken. For example, 20 and 10
            // return the 21st to 30th rows of the ordered result.
            return GetPanelistPointsQuery(panelistId, startDate, endDate).OrderBy(transaction => transaction.PanelistId).Skip(pageStart).Take(pageLength).ToArray();
        }

        private IQueryable<PanelistPointsTransactionDTO> GetPanelistPointsQuery(int panelistId, DateTime? startDate, DateTime? endDate)
        {
            // Each date bound is inclusive, and a null bound leaves that side open. The null
            // checks sit inside the expression, so one query shape covers all four combinations.
            return context.PointsTransactions.Where(pt => pt.PanelistId == panelistId && (startDate == null || startDate <= pt.CreatedOn) && (endDate == null || pt.CreatedOn <= endDate)).Select(pt =>
                                                                           new PanelistPointsTransactionDTO
                                                                           {
                                                                               Id = pt.Id,
                                                                               PanelistId = pt.PanelistId,
                                                                               Username = pt.Panelist.UserName,
                                                                               Points = pt.Amount,
                                                                               Source = (PointsSource)pt.Source,
                                                                               SourceId = pt.SourceId,
                                                                               Operation = (PointsOperation)pt.Operation,
                                                                               Date = pt.CreatedOn,
                                                                               Message = pt.Message
                                                                           });
        }

        /// <summary>
        /// The builder turns the filter, the grid options and the selected ids into one select
        /// statement.
        /// </summary>
        public List<PanelistPointsDTO> GeneratePanelPointsExport(PanelistFilterDefinition filterDefinition, DataTableParamsDTO paramsDTO, int[] selectedPanelists)
        {
            PanelistFilterQueryBuilder queryBuilder = new PanelistFilterQueryBuilder(filterDefinition);
            string select = queryBuilder.BuildPointsQuery(paramsDTO, selectedPanelists);
            List<PanelistPointsDTO> data = null;
            // The {0} placeholder holds the builder's select as a nested derived table, and the
            // outer column list fixes which columns are returned.
            string mainQueryFormat = @"SELECT [Id], [PanelistId], [FirstName], [LastName], [UserName], [Source], [Operation], [Points], [IsAnonymized], [DateTime], [Message] 
                                                FROM (SELECT topquery.* FROM ({0}) AS topquery) AS [MainQuery]";
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(select, connection))
            {
                // ExecuteRead receives an already opened connection.
                connection.Open();
                data = DataTableHelper.ExecuteRead<PanelistPointsDTO>(
                    select,
                    paramsDTO,
                    connection,
                    mainQueryFormat,

                    true
                );
            }
            return data;
        }

        public DataTableResultDTO GetPanelPointsTransactions(int panelId, DataTableParamsDTO dataTableOptions, PanelistFilterDefinition filterDefinition, int[] selectedPanelists)
        {
            // A null or empty filter takes the LINQ path below, and any real filter switches to
            // the SQL built by PanelistFilterQueryBuilder.
            if (filterDefinition != null && !filterDefinition.IsEmpty)
            {
                return GetFilteredPanelistPoints(panelId, dataTableOptions, filterDefinition, selectedPanelists);
            }
            // Source and Operation are mapped both as enums and as their raw stored values
            // (SourceEnumVal, OperationEnumVal). No transaction Id is projected on this path.
            IQueryable<PanelistPointsDTO> query = GetPanelPointsTransactionsQuery(panelId, selectedPanelists).Select(pt => new PanelistPointsDTO
            {
                PanelistId = pt.PanelistId,
                FirstName = pt.Panelist.FirstName,
                LastName = pt.Panelist.LastName,
                UserName = pt.Panelist.UserName,
                Source = (PointsSource)pt.Source,
                SourceEnumVal = pt.Source,
                Operation = (PointsOperation)pt.Operation,
                OperationEnumVal = pt.Operation,
                Points = pt.Amount,
                DateTime = pt.CreatedOn,
                Message = pt.Message
            });

            // The query is handed to DataTableHelper unexecuted, together with the grid options.
            return DataTableHelper.GetDataTableResult(dataTableOptions, query);
        }

        public IEnumerable<PanelistPointsTransactionDTO> GetPanelPointsTransactions(int panelId, DateTime? startDate, DateTime? endDate, int pageStart = 0, int pageLength = 0)
        {
            // With the default pageStart and pageLength of 0, no rows are skipped and no limit
            // applies, because the helper only applies positive values.
            return GetFilteredPanelPointsTransactionsQuery(panelId, startDate, endDate, pageStart, pageLength).Select(pt => new PanelistPointsTransactionDTO
            {
                Id = pt.Id,
                PanelistId = pt.PanelistId,
                Username = pt.Panelist.UserName,
                Points = pt.Amount,
                Source = (PointsSource)pt.Source,
                SourceId = pt.SourceId,
                Operation = (PointsOperation)pt.Operation,
                Date = pt.CreatedOn,
                Message = pt.Message
            }).ToArray();
        }

        public DataTableResultDTO GetPanelistPoints(int panelistId, DataTableParamsDTO dataTableOptions)
        {
            // Panelist name columns are not projected, since every row belongs to the one
            // requested panelist.
            IQueryable<PanelistPointsDTO> dtQuery = context.PointsTransactions.Where(pt => pt.PanelistId == panelistId).Select(pt => new PanelistPointsDTO
            {
                Points = pt.Amount,
                Source = (PointsSource)pt.Source,
                SourceEnumVal = pt.Source,
                Operation = (PointsOperation)pt.Operation,
                OperationEnumVal = pt.Operation,
                Message = pt.Message,
                DateTime = pt.CreatedOn
            });

            return DataTableHelper.GetDataTableResult(dataTableOptions, dtQuery);
        }

        private DataTableResultDTO GetFilteredPanelistPoints(int panelId, DataTableParamsDTO dataTableOptions, PanelistFilterDefinition filterDefinition, int[] selectedPanelists)
        {
            PanelistFilterQueryBuilder queryBuilder = new PanelistFilterQueryBuilder(filterDefinition);
            string mainQueryFormat = @"SELECT [Id], [PanelistId], [FirstName], [LastName], [UserName], [Source], [Operation], [Points], [IsAnonymized], [DateTime], [Message] 
                                                FROM (SELECT topquery.* FROM ({0}) AS topquery) AS [MainQuery]";

            string selectCommand = queryBuilder.BuildPointsQuery(dataTableOptions, selectedPanelists);
            // TotalRecords counts the panel's transactions for the selected panelists without the
            // filter. TotalDisplayedRecords, from ExecuteCount, counts the filtered select with
            // the search text applied.
            int total = GetPanelPointsTransactionsQuery(panelId, selectedPanelists).Count();
            int totalDisplayed = 0;
            List<PanelistPointsDTO> data = new List<PanelistPointsDTO>();

            // The grid's sort column is translated into the builder's column name. This must
            // happen before ExecuteRead, which reads it from dataTableOptions; it also changes the
            // caller's options object.
            dataTableOptions.SortColumn = queryBuilder.GetPointsTransactionsCollumnName(dataTableOptions.SortColumn);
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // The count and the read run one after the other on the same open connection.
                totalDisplayed = DataTableHelper.ExecuteCount(selectCommand, connection, dataTableOptions.Search);
                data = DataTableHelper.ExecuteRead<PanelistPointsDTO>(
                    selectCommand,
                    dataTableOptions,
                    connection,
                    mainQueryFormat,

                    true
                );
            }

            return new DataTableResultDTO
            {
                Echo = dataTableOptions.Echo,
                Data = data,
                TotalRecords = total,
                TotalDisplayedRecords = totalDisplayed,
            };
        }

        private IQueryable<PointsTransaction> GetPanelPointsTransactionsQuery(int panelId, int[] selectedPanelist = null)
        {
            // Transactions are joined to their panelists, and only those whose panelist belongs to
            // the requested panel are kept.
            IQueryable<PointsTransaction> result = context.PointsTransactions.Join(context.Panelists, t => t.PanelistId, p => p.Id, (t, p) => new { t, p })
                .Where(joined => joined.p.Panel.Id == panelId).Select(joined => joined.t);

            // A null array means all panelists of the panel. An empty array matches no
            // transactions, because Contains is false for every id.
            if(selectedPanelist != null)
            {
                result = result.Where(pt => selectedPanelist.Contains(pt.PanelistId));
            }

            return result;
        }

        private IQueryable<PointsTransaction> GetFilteredPanelPointsTransactionsQuery(int panelId, DateTime? startDate, DateTime? endDate, int pageStart, int pageLength)
        {
            IQueryable<PointsTransaction> query = GetPanelPointsTransactionsQuery(panelId);

            // Each bound is added only when it is present, and both are inclusive.
            if (startDate.HasValue)
            {
                query = query.Where(pt => startDate <= pt.CreatedOn);
            }

            if (endDate.HasValue)
            {
                query = query.Where(pt => pt.CreatedOn <= endDate);
            }

            // The query is ordered before the optional Skip and Take below.
            query = query.OrderBy(pt => pt.PanelistId);

            // Zero or negative paging values are ignored, so the defaults return the whole date
            // range.
            if (pageStart > 0)
            {
                query = query.Skip(pageStart);
            }

            if (pageLength > 0)
            {
                query = query.Take(pageLength);
            }

            return query;
        }
    }
}
