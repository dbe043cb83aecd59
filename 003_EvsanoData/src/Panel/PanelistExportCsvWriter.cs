/*
 * Streams a panelist export to CSV. The header lists the panelist column names and then the
 * attribute names, and each panelist then gets one line with its fields and its attribute values.
 * Panelists come from the repository in batches, each resuming after the last panelist id written,
 * while attribute values come from a separate cursor read in step with them. Every repository call
 * in one Write shares a fresh Guid, and FinalizeExport with that Guid runs even when writing
 * fails. Dispose closes the writer unless leaveOpen was passed.
 */
using System;
using System.Data;
using System.IO;
using Evsano.API.DTO.Panel;
using Evsano.Framework.Utilities;
using Torrira.A4Panel.Core.Interfaces;

namespace Evsano.Data.Panel
{
    /// <summary>
    /// Writes panelist CSV output with batched, cursor-based database access.
    /// </summary>
    public class PanelistExportCsvWriter : IDisposable
    {
        private const char Separator = ',';
        private readonly TextWriter writer;
        private readonly IPanelistExportRepository repository;
        /// <summary>
        /// When true, Dispose leaves the TextWriter for the caller to close; the two-argument
        /// constructor passes false.
        /// </summary>
        private readonly bool leaveOpen;
        private bool disposed;

        public PanelistExportCsvWriter(TextWriter writer, IPanelistExportRepository repository)
            : this(writer, repository, false) { }

        public PanelistExportCsvWriter(TextWriter writer, IPanelistExportRepository repository, bool leaveOpen)
        {
            this.writer = writer;
            this.repository = repository;
            this.leaveOpen = leaveOpen;
        }

        public void Dispose()
        {
            if (!disposed)
            {
                if (!leaveOpen)
                {
                    writer.Dispose();
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Writes panelist rows in batches until exhausted.
        /// Returns the total count of panelist rows written.
        /// </summary>
        public int Write(PanelistExportOptions options)
        {
            Guid uid = Guid.NewGuid();
            int totalCount = 0;
            int batchCount = 0;
            int lastPanelistId = 0;
            int fieldCount;
            int attributeCount = 0;

            try
            {
                // Two connections let the panelist reader stay open while the attribute readers
                // run beside it on the other connection.
                using (IDbConnection panelistConnection = repository.CreateDbConnection())
                using (IDbConnection attributeConnection = repository.CreateDbConnection())
                {
                    panelistConnection.Open();

                    // lastPanelistId is still 0 here, so the first batch starts from the
                    // beginning.
                    using (var panelistReader = repository.GetPanelistDataReader(panelistConnection, uid, options, lastPanelistId))
                    {
                        fieldCount = panelistReader.FieldCount;

                        // Write header: panelist fields
                        writer.Write(CsvHelper.EscapeCSVField(panelistReader.GetName(0), true));
                        for (int i = 1; i < fieldCount; i++)
                        {
                            writer.Write(Separator);
                            writer.Write(CsvHelper.EscapeCSVField(panelistReader.GetName(i), true));
                        }

                        // Write header: attribute names
                        attributeConnection.Open();
                        // Each row of this reader adds one header column from its first field;
                        // attributeCount records how many attribute values each panelist line must
                        // take later.
                        using (var attributeReader = repository.GetAttributeDataReader(attributeConnection, uid, options))
                        {
                            while (attributeReader.Read())
                            {
                                attributeCount++;
                                writer.Write(Separator);
                                writer.Write(CsvHelper.EscapeCSVField(attributeReader.GetString(0), true));
                            }
                        }
                        writer.WriteLine();

                        // Get first batch of attribute rows
                        using (var attributeCursor = repository.GetPanelistAttributeDataReader(attributeConnection, uid, options))
                        {
                            // First batch: reuse the outer readers
                            while (panelistReader.Read())
                            {
                                batchCount++;
                                // Column 0 is read as an int and written unescaped; it is both the
                                // row's first field and the position the next batch resumes after.
                                lastPanelistId = panelistReader.GetInt32(0);
                                writer.Write(lastPanelistId);
                                for (int i = 1; i < fieldCount; i++)
                                {
                                    writer.Write(Separator);
                                    writer.Write(CsvHelper.EscapeCSVField(panelistReader.GetValue(i).ToString(), true));
                                }
                                // Takes up to attributeCount consecutive cursor rows for this
                                // panelist, so the cursor's rows must come in panelist order, one
                                // per attribute column; if the cursor ends early, the line is left
                                // short.
                                for (int j = 0; j < attributeCount && attributeCursor.Read(); j++)
                                {
                                    writer.Write(Separator);
                                    writer.Write(CsvHelper.EscapeCSVField(attributeCursor.GetValue(0).ToString(), true));
                                }
                                writer.WriteLine();
                            }
                        }
                    }

                    // Subsequent batches
                    while (batchCount >= options.BatchSize)
                    {
                        totalCount += batchCount;
                        batchCount = 0;

                        // Both cursors are reopened per batch on connections that stay open across
                        // batches; the panelist query resumes after lastPanelistId.
                        using (var nextPanelistCursor = repository.GetPanelistDataReader(panelistConnection, uid, options, lastPanelistId))
                        using (var nextAttributeCursor = repository.GetPanelistAttributeDataReader(attributeConnection, uid, options))
                        {

                            while (nextPanelistCursor.Read())
                            {
                                batchCount++;
                                lastPanelistId = nextPanelistCursor.GetInt32(0);
                                writer.Write(lastPanelistId);
                                for (int i = 1; i < fieldCount; i++)
                                {
                                    writer.Write(Separator);
                                    writer.Write(CsvHelper.EscapeCSVField(nextPanelistCursor.GetValue(i).ToString(), true));
                                }
                                for (int j = 0; j < attributeCount && nextAttributeCursor.Read(); j++)
                                {
                                    writer.Write(Separator);
                                    writer.Write(CsvHelper.EscapeCSVField(nextAttributeCursor.GetValue(0).ToString(), true));
                                }
                                writer.WriteLine();
                            }

                        }
                    }
                }
            }
            finally
            {
                repository.FinalizeExport(uid);
            }

            // The last batch is added only here, after finally, so an exception skips the count;
            // in the example above this adds the final 500 to reach 2500.
            totalCount += batchCount;
            return totalCount;
        }
    }
}
