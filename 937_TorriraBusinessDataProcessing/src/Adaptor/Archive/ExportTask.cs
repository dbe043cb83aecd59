/*
 * Exports a project as an archive: each table in a fixed list under the project's survey schema is
 * streamed to a quoted text file, and its reader schema table to an XML file. Questionnaire,
 * translation and theme data are then written to xlsx workbooks, and all these files are zipped
 * and deleted. Execute drives the whole path on one open SQL connection, and for each table
 * WriteSchema runs before WriteInFile consumes the rows. Temporary files share the config's unique
 * file key as prefix and sit in its temp folder. Failures are recorded on the observer and
 * rethrown, and the finally block stamps an end time and full progress.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Torrira.SAT.BLL;

namespace Torrira.Business.DataProcessing.Adaptor.Archive
{
    class ExportTask : DTSBaseTask, IDTSExportTask, IDTSTask
    {
        private StreamWriter outputStream;
        /// <summary>
        /// Tables read from the project schema, in this order. Each one yields a data file and a
        /// schema file in the archive, so adding a name here adds two entries, and a missing table
        /// makes the query throw.
        /// </summary>
        private string[] listTablesToExport = { "Historic", "ImportHistory", "Installation", "Quota", "Respondent", "RespondentBlockMatrix", "RespondentModifLog", "Response", "ResponseModifLog", "UserQuota", "RespondentActivitySummary" };

        string IDTSTask.SupportedFormat
        {
            get
            {
                return "Archive";
            }
        }

        void IDTSExportTask.Execute(int clientId, int projectId, string sourceFileName, Stream output, DTSBaseExportTaskConfiguration config, DTSTaskObserver observer)
        {
            try
            {
                #region Initialize task
                this.Initialize(clientId, projectId, config, observer);
                #endregion

                string uniqueId = config.UniqueFileKey;
                string baseFolder = config.TempFolder;

                Aspose.Cells.License license = new License();
                // Loads the Aspose.Cells license by file name before any workbook is built further
                // down.
                license.SetLicense("Aspose.Cells.lic");

                string zipExtention = ".zip";

                // Spaces in the output name become underscores and the unique key is prefixed; for
                // example, key "ab12" with name "Survey Export" gives "ab12Survey_Export.zip".
                string zipFileName = uniqueId + Evsano.Utilities.Html.RemoveDiacritics(config.OutputFileName).Replace(" ", "_") + zipExtention;
                observer.CreatedOn = DateTime.Now;
                observer.Title += " " + config.OutputFileDir + config.ReplaceFileNameVariables(zipFileName);
                List<string> outputFiles = new List<string>();
                // A single connection to the client's A4S database serves every table query in the
                // loop.
                using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(this.ClientId, AcuityDbTypes.A4S)))
                {
                    connection.Open();
                    StreamWriter fileWriter = null;
                    StreamWriter schemaWriter = null;
                    try
                    {
                        // Schema and table names cannot be SQL parameters, so they are placed in
                        // the query text; client 7 and project 42 give Survey_7_42.
                        string fromSchemaName = $"Survey_{this.ClientId }_{this.ProjectId}";
                        string uniqueFilename = uniqueId + "Survey";
                        // baseFolder is concatenated directly, so it must end with a path
                        // separator; with "C:\tmp\" and key "ab12", table Quota maps to
                        // "C:\tmp\ab12Survey.Quota.txt" and "C:\tmp\ab12Survey.QuotaSchema.txt".
                        string uniqueFilenameForTextFile = baseFolder + "{0}.{1}.txt";
                        string uniqueFilenameForTextFileForScema = baseFolder + "{0}.{1}Schema.txt";
                        for (int j = 0; j < listTablesToExport.Length; j++)
                        {
                            string nameOfTable = listTablesToExport[j];
                            string filepath = string.Format(uniqueFilenameForTextFile, uniqueFilename, nameOfTable);
                            string schemaFilePath = string.Format(uniqueFilenameForTextFileForScema, uniqueFilename, nameOfTable);
                            // FileMode.Create overwrites any file left under the same name.
                            fileWriter = new StreamWriter(new FileStream(filepath, FileMode.Create), Encoding.UTF8);
                            schemaWriter = new StreamWriter(new FileStream(schemaFilePath, FileMode.Create), Encoding.UTF8);
                            string selectQuery = $@"SELECT * FROM {fromSchemaName}.{nameOfTable}";
                            using (SqlCommand command = new SqlCommand(selectQuery, connection))
                            {
                                // Reads the timeout in seconds from the SqlLongOperationTimeout
                                // setting, falling back to 900 seconds.
                                command.CommandTimeout = Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                                using (SqlDataReader dataReader = command.ExecuteReader())
                                {
                                    // GetSchemaTable does not advance the reader, so the schema
                                    // can be written first and the rows still read afterwards.
                                    WriteSchema(dataReader, schemaWriter);
                                    WriteInFile(dataReader, fileWriter);
                                }
                            }
                            // Closing each pair here flushes and releases the files before they
                            // are zipped; paths are added in data-then-schema pairs.
                            if (fileWriter != null)
                            {
                                fileWriter.Close();
                                schemaWriter.Close();
                                outputFiles.Add(filepath);
                                outputFiles.Add(schemaFilePath);
                            }
                        }
                    }
                    finally
                    {
                        // Covers a failure partway through the loop by closing whichever writers
                        // were last opened; a second Close on a writer already closed above does
                        // nothing further.
                        if (fileWriter != null)
                        {
                            fileWriter.Close();
                        }
                        if (schemaWriter != null)
                        {
                            schemaWriter.Close();
                        }
                    }
                    // Builds the three workbooks from the questionnaire context for the configured
                    // user, each named with the unique key prefix.
                    using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(clientId, projectId, config.UserId))
                    {
                        string path = $"{baseFolder}{uniqueId}_Questionnaire.xlsx";
                        SaveExportQuestionnaire(context, path, config.UserId);
                        outputFiles.Add(path);
                        path = $"{baseFolder}{uniqueId}_Translation.xlsx";
                        List<string> languages = context.QuestionnaireVersion.Languages.Select(x => x.Language).ToList();
                        SaveExportTranslation(context, languages, path);
                        outputFiles.Add(path);
                        path = $"{baseFolder}{uniqueId}_Theme.xlsx";
                        SaveExportLookAndFeel(context, path);
                        outputFiles.Add(path);

                        // Zips every collected path, table files first and workbooks last, under
                        // the archive name built above.
                        Torrira.Util.Compresser.CompressFiles(zipFileName, baseFolder, outputFiles);
                    }
                    // Reached only after zipping succeeds; if an earlier step throws, the
                    // temporary files stay in the temp folder.
                    DeleteAllTempFile(outputFiles);

                }

            }
            catch (Exception ex)
            {
                // Records the failure on the observer, then rethrows with the original stack trace
                // intact.
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
                throw;
            }
            finally
            {
                if (outputStream != null)
                {
                    outputStream.Close();
                }
                this.Finalize();
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
            }
        }

        public void ExecuteForIncludingAttachedFiles(string zipFilePath)
        {
            ExtractRespondentAttachedFiles(zipFilePath);
        }

        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get
            {
                return (DTSBaseExportTaskConfiguration)config;
            }
        }

        public void DeleteAllTempFile(List<string> outputFiles)
        {
            // File.Delete does not throw when a file is already gone, but it does throw if its
            // directory is missing.
            outputFiles.ForEach(x => File.Delete(x));
        }

        /// <summary>
        /// Formats the data for CSV.
        /// </summary>
        /// <param name="_fieldValue">_field value.</param>
        /// <returns>
        /// The data in formated string.
        /// </returns>
        private string FormatDataForCsv(string _fieldValue)
        {
            // A null input becomes an empty field rather than causing an exception.
            if (_fieldValue == null)
            {
                return "";
            }

            // Line breaks become spaces so each record stays on one line, and quotes are doubled;
            // He said "hi" becomes He said ""hi"".
            return _fieldValue.Replace("\n", " ").Replace("\r", " ").Replace("\"", "\"\"");
        }

        /// <summary>
        /// Write in file.
        /// </summary>
        /// <param name="reader">sql data reader</param>
        /// <param name="swFile">stream writer.</param>
        public void WriteInFile(SqlDataReader reader, StreamWriter swFile)
        {
            // Collects the SQL type name of every column, in reader order, so each value can be
            // formatted by its type.
            List<string> listColumns = new List<string>();
            foreach (DataRow dataRow in reader.GetSchemaTable().Rows)
                listColumns.Add(dataRow["DataTypeName"].ToString());
            int len = listColumns.ToArray().Length;
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    // Each value is converted by its column type and then wrapped in quotes;
                    // fields are joined with ",,", so a row holding 1 and a NULL varchar is
                    // written as "1",,"".
                    string[] data =
                        Enumerable.Range(0, len).Select(s => ParseColumnValue(reader.GetValue(s), listColumns[s])).Select(s => "\"" + FormatDataForCsv(s) + "\"").ToArray();
                    swFile.WriteLine(string.Join(",,", data));
                }
            }
        }

        public void WriteSchema(SqlDataReader reader, StreamWriter swSchema)
        {
            // Serialises the reader's schema table, one row per column with its name, type and
            // size details, as XML.
            reader.GetSchemaTable().WriteXml(swSchema);
        }

        /// <summary>
        /// Only the exact type name "datetime" uses the sortable pattern yyyy-MM-ddTHH:mm:ss
        /// without fractions, and NULL dates become empty. Every other type, including date and
        /// datetime2, goes through ToString, where DBNull yields an empty string.
        /// </summary>
        public string ParseColumnValue(Object value, string columnType)
        {
            string ret = string.Empty;
            if (columnType == "datetime")
            {
                ret = value != DBNull.Value ? Convert.ToDateTime(value).ToString("s") : string.Empty;
            }
            else
            {
                ret = value.ToString();
            }

            return ret;
        }


        /// <summary>
        /// Saves the export questionnaire.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="fileName">Name of the file.</param>
        public static void SaveExportQuestionnaire(IQuestionnaireContext context, string fileName, int userID)
        {
            // The widths array sets the third and fifth columns to 50 and autofits the rest.
            CreateWorksheetFromDataTable(new Torrira.SAT.BLL.DataServices.QuestionnaireDataService(context, userID, true).Export(context.QuestionnaireVersion), fileName, "Questionnaire", new int[] { 0, 0, 50, 0, 50 });
        }

        /// <summary>
        /// Saves the export translation.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="languages">The languages.</param>
        /// <param name="fileName">Name of the file.</param>
        public static void SaveExportTranslation(IQuestionnaireContext context, IEnumerable<string> languages, string fileName)
        {
            // Takes the highest-numbered questionnaire version rather than
            // context.QuestionnaireVersion; when there are no versions, this gives null.
            IQuestionnaireVersion version = (from v in context.Questionnaire.Versions orderby v.Version descending select v).FirstOrDefault();
            DataTable table = new Torrira.SAT.BLL.DataServices.TranslationDataService(context, null, true).Export(version);
            // Fixed widths of 25 for the first column and 100 for the fourth and fifth; the second
            // and third are autofitted.
            CreateWorksheetFromDataTable(table, fileName, "Translation", new int[] { 25, 0, 0, 100, 100 });
        }

        /// <summary>
        /// Saves the export look and feel.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="fileName">Name of the file.</param>
        public static void SaveExportLookAndFeel(IQuestionnaireContext context, string fileName)
        {
            var dataTable = new Torrira.SAT.BLL.DataServices.ThemeDataService(context, true).Export();
            // The table name is set before the sheet is built; the sheet itself is named by the
            // argument passed next.
            dataTable.TableName = "Look and Feel";
            CreateWorksheetFromDataTable(dataTable, fileName, "Questionnaire", new int[] { 30, 30, 30 });
        }

        /// <summary>
        /// Create worksheet from dataTable
        /// </summary>
        /// <param name="table">The datatable</param>
        /// <param name="fileName">The physical file</param>
        /// <param name="sheetName">The sheet name</param>
        /// <param name="columnsWidth">The columns width (0 for auto width)</param>
        public static void CreateWorksheetFromDataTable(DataTable table, string fileName, string sheetName, int[] columnsWidth)
        {
            //Setup Excel files
            Workbook workbook = new Workbook();
            // A new workbook starts with one default worksheet, which is reused here rather than
            // adding another.
            Worksheet worksheet = workbook.Worksheets[0];
            worksheet.Name = sheetName;
            ImportTableOptions options = new ImportTableOptions { IsFieldNameShown = true };
            // IsFieldNameShown writes the column names into row 0, so data begins at row 1 and the
            // bold style below hits only the header.
            worksheet.Cells.ImportData(table, 0, 0, options);
            worksheet.Cells.StandardHeight = 15;
            Aspose.Cells.Style newStyle = workbook.CreateStyle();
            newStyle.Font.IsBold = true;
            worksheet.Cells.Rows[0].ApplyStyle(newStyle, new StyleFlag() { All = true });
            // Makes the header row taller than the 15-point standard height set for the other
            // rows.
            worksheet.Cells.SetRowHeight(0, 25.5);
            if (columnsWidth != null)
            {
                for (int i = 0; i < columnsWidth.Length; i++)
                {
                    // A zero entry autofits that column's content. Columns beyond the array keep
                    // the default width, and entries past the last data column still set widths on
                    // empty columns.
                    if (columnsWidth[i] == 0) worksheet.AutoFitColumn(i);
                    else worksheet.Cells.SetColumnWidth(i, columnsWidth[i]);
                }
            }
            OoxmlSaveOptions options2 = new OoxmlSaveOptions(SaveFormat.Xlsx);
            // Writes cell names into the xlsx output; Save overwrites any existing file at
            // fileName.
            options2.ExportCellName = true;
            //Create an xlsx file
            workbook.Save(fileName, options2);
        }
    }
}
