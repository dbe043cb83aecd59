/*
 * Feeds a panelist export to Aspose.Cells as a streaming source. The workbook calls StartSheet,
 * then NextRow and StartRow per row and NextCell and StartCell per cell, and each answer is read
 * from open database readers. Row 0 holds the panelist column names and the attribute names; each
 * later row pairs one panelist record with that many values from an attribute cursor. Panelists
 * arrive in batches resumed after the last id, and readers and connections are swapped or closed
 * as each phase ends.
 */
using System;
using System.Data;
using Evsano.API.DTO.Panel;
using Aspose.Cells;
using Torrira.A4Panel.Core.Interfaces;

namespace Evsano.Data.Panel
{
    public class PanelistExportLightCellsDataProvider : LightCellsDataProvider, IDisposable
    {
        private readonly IPanelistExportRepository repository;
        private readonly PanelistExportOptions options;
        private readonly Guid uid;

        private IDbConnection panelistConnection;
        private IDbConnection attributeConnection;
        private IDataReader panelistReader;
        private IDataReader attributeReader;

        private int rowIndex;
        private int cellIndex;
        private int batchCount;
        private int lastPanelistId;
        private int panelistFieldCount;
        private int attributeCount;

        private bool disposed;

        public PanelistExportLightCellsDataProvider(IPanelistExportRepository repository, PanelistExportOptions options)
        {
            this.repository = repository;
            this.options = options;
            this.uid = Guid.NewGuid();
        }

        /// <summary>
        /// Counts data rows without the header. After 3 data rows, the final NextRow call pushes
        /// rowIndex to 4 and returns -1, which gives 3.
        /// </summary>
        public int Count { get { return rowIndex - 1; } }

        public void Dispose()
        {
            if (!disposed)
            {
                panelistReader?.Dispose();
                panelistConnection?.Dispose();
                attributeReader?.Dispose();
                attributeConnection?.Dispose();
                // Runs on the first Dispose whether or not all rows were read.
                repository.FinalizeExport(uid);
                disposed = true;
            }
        }

        public bool IsGatherString() => false;

        /// <summary>
        /// Example with 3 panelist fields and 2 attributes: cells 0 to 2 come from the panelist
        /// reader, 3 and 4 each advance the attribute reader one row, and the next call returns -1.
        /// attributeCount is counted here during the header, so the header row must be fully
        /// iterated before any data row.
        /// </summary>
        public int NextCell()
        {
            cellIndex++;
            if (cellIndex < panelistFieldCount)
                return cellIndex;

            if (rowIndex == 0)
            {
                // Header row: wait for headers to be read.
                // If done reading, create the attribute data reader to start reading actual data
                if (attributeReader.Read())
                {
                    attributeCount++;
                    return cellIndex;
                }
                // The header names are done. The same connection is reused for the per-panelist
                // values, or it is closed when there are no attributes.
                attributeReader.Dispose();

                // We have records in attributes table.
                // Create a new data reader to read the actual data
                if (attributeCount > 0)
                {
                    attributeReader = repository.GetPanelistAttributeDataReader(attributeConnection, uid, options);
                }
                else
                {
                    attributeReader = null;
                    attributeConnection.Dispose();
                    attributeConnection = null;
                }
            }
            else if (cellIndex < (panelistFieldCount + attributeCount) && attributeReader.Read())
                    return cellIndex;

            return -1;
        }

        public int NextRow()
        {
            rowIndex++;

            // Header row
            if (rowIndex == 0)
            {
                // Create the panelist data reader to read headers
                batchCount = 0;
                panelistConnection = repository.CreateDbConnection();
                panelistConnection.Open();
                panelistReader = repository.GetPanelistDataReader(panelistConnection, uid, options, lastPanelistId);
                panelistFieldCount = panelistReader.FieldCount;

                // Create the attribute header provider to read headers
                attributeConnection = repository.CreateDbConnection();
                attributeConnection.Open();
                attributeReader = repository.GetAttributeDataReader(attributeConnection, uid, options);

                return rowIndex;

            }
            // Try and read the next row
            else if (panelistReader.Read())
            {
                batchCount++;
                lastPanelistId = panelistReader.GetInt32(0);
                return rowIndex;
            }
            // Current batch had less records than batch size or none
            else
            {
                panelistReader.Dispose();
                
                if (attributeCount > 0)
                {
                    attributeReader.Dispose();
                }

                // If we reached the batchSize limit,
                // We need to try and fetch the next batch
                if (batchCount >= options.BatchSize)
                {
                    batchCount = 0;
                    panelistReader = repository.GetPanelistDataReader(panelistConnection, uid, options, lastPanelistId);

                    // We have at least one row
                    if (panelistReader.Read())
                    {
                        // We also need the reader for attributes
                        if (attributeCount > 0)
                        {
                            attributeReader = repository.GetPanelistAttributeDataReader(attributeConnection, uid, options);
                        }

                        batchCount++;
                        lastPanelistId = panelistReader.GetInt32(0);
                        return rowIndex;
                    }

                    // No more rows, close readers
                    panelistReader.Dispose();
                }

                panelistReader = null;
                panelistConnection.Dispose();
                panelistConnection = null;

                if (attributeCount > 0)
                {
                    attributeReader = null;
                    attributeConnection.Dispose();
                    attributeConnection = null;
                }

                // No more records
                return -1;
            }
        }

        /// <summary>
        /// Columns past the panelist fields read the attribute reader's first field, which holds an
        /// attribute name in the header row and a value in data rows.
        /// </summary>
        public void StartCell(Cell cell)
        {
            if (cellIndex < panelistFieldCount)
            {
                if (rowIndex == 0)
                {
                    cell.PutValue(panelistReader.GetName(cellIndex));
                }
                else
                {
                    cell.PutValue(panelistReader.GetValue(cellIndex).ToString());
                }
            }
            else
            {
                cell.PutValue(attributeReader.GetValue(0).ToString());
            }
        }

        public void StartRow(Row row)
        {
            cellIndex = -1;
        }

        /// <summary>
        /// Only the first sheet is filled; resetting rowIndex to -1 makes the next NextRow call
        /// produce the header.
        /// </summary>
        public bool StartSheet(int sheetIndex)
        {
            if (sheetIndex == 0)
            {
                rowIndex = -1;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
