/*
 * Produces an Excel workbook by first running a CSV export of the project's respondents into an
 * intermediate file, then reading that file back and streaming it row by row into an .xlsx written
 * to the caller's stream. Execute picks one of two CSV exporters from the configuration and takes
 * over its respondents. It wraps the CSV data provider in a nested decorator whose only added
 * behaviour is rejecting column indexes at or past the Excel width. Failures are recorded on the
 * observer and rethrown, and on every path the output stream is closed and the observer marked
 * finished.
 */
using System;
using System.IO;
using Torrira.Business.DataProcessing.DTS.Adaptor;
using Evsano.Framework.Utilities;
using System.Data;
using Resources;
using Aspose.Cells;
using Evsano.Data.Facades.Survey;
using Evsano.Data;
using System.Diagnostics.CodeAnalysis;

namespace Torrira.Business.DataProcessing.Adaptor.Excel
{
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        private const string OutputCsvFileName = "OutputCsvFileName";
        private const int EXCEL_COLUMN_LIMIT = 16384; //2^14 abscissa cell limit based on Excel documentation 


        public ExportTask() { }

        #region Methods

        public void Execute(int clientId, int projectId, string sourceFileName, Stream output, DTSBaseExportTaskConfiguration config, DTSTaskObserver observer)
        {
            try
            {
                Initialize(clientId, projectId, config, observer);

                // The intermediate CSV path comes from the OutputCsvFileName parameter and
                // defaults to the output file name with a .csv extension, e.g. report.xlsx becomes
                // report.csv; FileMode.Create overwrites any file already there.
                using (var file = new FileStream(config.GetStringParameter(OutputCsvFileName, Path.ChangeExtension(config.OutputFileName, "csv")), FileMode.Create))
                {
                    IDTSExportTask exporter;
                    // MergeMultipleOpenEnd, false by default, selects the CSV exporter; otherwise
                    // the CSVeX exporter writes the intermediate file.
                    if (config.GetBoolParameter("MergeMultipleOpenEnd", false))
                    {
                        exporter = new DataProcessing.Adaptor.CSV.ExportTask();
                    }
                    else
                    {
                        exporter = new DataProcessing.Adaptor.CSVeX.ExportTask();
                    }
                    // Set before the inner export runs; this same file stream is rewound and read
                    // afterwards, so it must still be open when the inner Execute returns.
                    config.SetBoolParameter("LeaveOpen", true);

                    exporter.Execute(clientId, projectId, sourceFileName, file, config, observer);
                    // The cast requires both exporter types to derive from DTSBaseTask; the
                    // respondents gathered by the inner export become this task's own.
                    Respondents = ((DTSBaseTask)exporter).Respondents;

                    // Rewinds so the CSV just written is read back from its first line.
                    file.Position = 0;
                    using (var csvReader = new StreamReader(file))
                    {
                        using (IDataReader dataReader = CsvHelper.GetCsvDataReader(csvReader))
                        {
                            using (var dataProvider = new DataReaderLightCellsDataProvider(dataReader))
                            {
                                // Applies the Aspose.Cells license from the named file before the
                                // workbook is created.
                                new Aspose.Cells.License().SetLicense("Aspose.Cells.lic");
                                using (var workbook = new Workbook())
                                {
                                    // With a LightCells provider, Save pulls cells from the
                                    // provider while writing, so the CSV rows are streamed rather
                                    // than loaded into the workbook first; Zip64 lets the package
                                    // exceed the standard zip size limits.
                                    var saveOptions = new OoxmlSaveOptions(SaveFormat.Xlsx)
                                    {
                                        LightCellsDataProvider = new ExportTaskLightCellsDataProvider(dataProvider),
                                        EnableZip64 = true
                                    };
                                    workbook.Save(output, saveOptions);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are folded into the observer's error, then the
                // original exception is rethrown to the caller.
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message + " \r\n  " + ex.StackTrace, ex);
                throw;
            }
            finally
            {
                // Runs on success and failure alike: the caller's output stream is closed here,
                // and progress is forced to 100 even when the export failed.
                output.Close();
                Finalize();

                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100.00;
            }
        }

        /// <summary>
        /// Only extracts the respondents' attached files from the given zip; no export is
        /// performed.
        /// </summary>
        public void ExecuteForIncludingAttachedFiles(string zipFilePath)
        {
            ExtractRespondentAttachedFiles(zipFilePath);
        }

        #endregion

        public override string SupportedFormat
        {
            get { return "Excel"; }
        }

        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            // Casts the inherited config field, so it throws InvalidCastException if that field
            // holds another configuration type.
            get { return (DTSBaseExportTaskConfiguration)this.config; }
        }

        /// <summary>
        /// Decorator over the CSV data provider: every call is forwarded unchanged except NextCell,
        /// which aborts the save once a column index reaches the limit.
        /// </summary>
        private class ExportTaskLightCellsDataProvider : LightCellsDataProvider
        {
            private readonly LightCellsDataProvider provider;

            public ExportTaskLightCellsDataProvider(LightCellsDataProvider provider)
            {
                this.provider = provider;
            }

            public bool IsGatherString()
            {
                return provider.IsGatherString();
            }

            public int NextCell()
            {
                // Index 16382 gives 16383 and passes; index 16383 gives 16384 and throws, and the
                // exception leaves Save and reaches Execute's catch.
                int cellIndex = provider.NextCell();
                if (cellIndex + 1 >= EXCEL_COLUMN_LIMIT)
                {
                    throw new DTSTaskException(string.Format("{0} ({1})", ErrorMessages.ExcelColumnLmitMaxExceeded, EXCEL_COLUMN_LIMIT), null);
                }
                return cellIndex;
            }

            public int NextRow()
            {
                return provider.NextRow();
            }

            public void StartCell(Cell cell)
            {
                provider.StartCell(cell);
            }

            public void StartRow(Row row)
            {
                provider.StartRow(row);
            }

            public bool StartSheet(int sheetIndex)
            {
                return provider.StartSheet(sheetIndex);
            }
        }
    }
}
