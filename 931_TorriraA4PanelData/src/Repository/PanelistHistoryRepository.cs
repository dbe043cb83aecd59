/*
 * Loads one page of a panelist's history through a stored procedure, taking search text, filter,
 * sort and row range from DataTable parameters via DataTableHelper. Rows in the first result set
 * become PanelistHistoryDTO items. Columns of every later result set are gathered by name into a
 * dictionary returned as AdditionalData, and the total counts are read from it. The cancellation
 * token is passed to opening, executing, reading and each null check.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Panel;
using Evsano.Data;
using Evsano.Data.DataGrid;
using Torrira.A4Panel.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace Torrira.A4Panel.Data.Repository
{
    public class PanelistHistoryRepository : IPanelistHistoryRepository
    {
        private readonly string _connectionString;

        public PanelistHistoryRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        public async Task<DataTableResultDTO<PanelistHistoryDTO>> GetPanelistHistoryAsync(int panelistId, DataTableParamsDTO tableParams, CancellationToken cancellationToken = default)
        {
            using SqlConnection connection = new SqlConnection(_connectionString);
            using SqlCommand sqlCommand = new SqlCommand("A4S_sp_GetPanelistHistory", connection)
            {
                CommandType = System.Data.CommandType.StoredProcedure
            };
            sqlCommand.Parameters.AddWithValue("@panelistId", panelistId);
            sqlCommand.Parameters.AddWithValue("@searchText", DataTableHelper.GetSqlSearchText(tableParams));
            sqlCommand.Parameters.AddWithValue("@advancedFilter", DataTableHelper.GetSqlAdvancedFilter(tableParams));
            sqlCommand.Parameters.AddWithValue("@sort", DataTableHelper.GetSqlSort(tableParams));
            sqlCommand.Parameters.AddWithValue("@startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
            sqlCommand.Parameters.AddWithValue("@endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));

            await connection.OpenAsync(cancellationToken);

            using var reader = await sqlCommand.ExecuteReaderAsync(cancellationToken);
            // Echo is copied from the request into the result unchanged.
            var result = new DataTableResultDTO<PanelistHistoryDTO>{ Echo = tableParams.Echo };

            // When PageLength is positive it sets the list's starting capacity; otherwise the list
            // grows as rows arrive.
            List<PanelistHistoryDTO> rows = tableParams.PageLength > 0 ? new List<PanelistHistoryDTO>(tableParams.PageLength) : new List<PanelistHistoryDTO>();

            // Dictionary.Add throws on a repeated name, so later result sets must not repeat a
            // column name or return more than one row with the same columns.
            var aData = new Dictionary<string, object>(2);
            while (await reader.ReadAsync(cancellationToken))
            {
                var model = new PanelistHistoryDTO
                {
                    Id = reader.GetInt32(0),
                    SurveyId = reader.GetInt32(1),
                    SurveyName = reader.GetString(2),
                };

                // Columns 3, 4 and 7 are tried in that order and only the first non-null one is
                // used; a row holding both a disposition and an email invitation id keeps only the
                // disposition.
                if (!await reader.IsDBNullAsync(3, cancellationToken))
                {
                    model.DispositionCode = (DispositionCode)reader.GetByte(3);
                }
                else if (!await reader.IsDBNullAsync(4, cancellationToken))
                {
                    model.EmailInvitationId = reader.GetInt32(4);
                    // Column 5 is read without a null check whenever column 4 holds a value.
                    model.EmailInvitationName = reader.GetString(5);
                    if (!await reader.IsDBNullAsync(6, cancellationToken))
                    {
                        model.EmailInvitationStatus = (EmailInvitationStatus)reader.GetByte(6);
                    }
                }
                else if (!await reader.IsDBNullAsync(7, cancellationToken))
                {
                    model.SmsInvitationStatus = (SMSMessageStatus)reader.GetByte(7);
                }

                // Column 8 is read for every row regardless of which branch ran above.
                model.DateTime = reader.GetDateTime(8);

                rows.Add(model);
            }

            // The loop runs after every first-set row has been read, moving through each remaining
            // result set.
            while (await reader.NextResultAsync(cancellationToken))
            {
                while (await reader.ReadAsync(cancellationToken))
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        aData.Add(reader.GetName(i), reader.GetValue(i));
                    }
                }
            }

            result.TData = rows;
            result.AdditionalData = aData;

            // TotalRecords is set only when the value is a boxed int; any other type leaves it at
            // its default.
            if (aData.TryGetValue("TotalRecords", out object oTotalRecords) && oTotalRecords is int iTotalRecords)
            {
                result.TotalRecords = iTotalRecords;
            }
            if (aData.TryGetValue("TotalDisplayedRecords", out object oDisplayedRecords) && oDisplayedRecords is int iTotalDisplayRecords)
            {
                result.TotalDisplayedRecords = iTotalDisplayRecords;
            }
            else
            {
                // Without a displayed count, the displayed total equals TotalRecords, e.g. 250 and
                // 250.
                result.TotalDisplayedRecords = result.TotalRecords;
            }
            return result;
        }
    }
}
