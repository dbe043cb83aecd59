/*
 * Imports a zipped survey archive into an existing project. Execute first checks, through
 * ValidateFiles, that the inherited extractedFilesInfo list holds a data file and a schema file
 * for every listed table, plus the questionnaire, theme and translation workbooks. For each table
 * it also dumps the live table's schema from the client database and compares it with the archived
 * one. ImportArchive then loads the workbooks and rebuilds each table from its text file. The
 * column counts and dropped-column lists gathered during validation are read during import, so
 * validation must run first on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Data.DTO;
using Evsano.Resources;
using Evsano.Utilities;
using Torrira.Business.DataProcessing.Adaptor;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;
using Logger = Torrira.Diagnostic.Logger;

namespace Torrira.Business.DataProcessing.Adaptor.Archive
{
    public class ImportTask : DTSBaseImportTask, IDTSImportTask
    {
        /// <summary>
        /// Tables are validated and imported in this array's order. Each table needs
        /// "Survey.&lt;Table&gt;.txt" and "Survey.&lt;Table&gt;Schema.txt" among the extracted
        /// files.
        /// </summary>
        private string[] listTablesToImport = { "ImportHistory", "Respondent", "Historic", "Installation", "Quota", 
                                                "RespondentBlockMatrix","RespondentModifLog", "Response",
                                                "ResponseModifLog","UserQuota", "RespondentActivitySummary" };
        /// <summary>
        /// Holds the names of tables, or workbook suffixes, not found among the extracted files.
        /// Any entry makes validation fail, and the entries are written to the error log.
        /// </summary>
        private List<string> listNonExistInZip;
        private List<string> listNonExistInDB;
        /// <summary>
        /// Column count of each table's archived schema, keyed by table name and filled during
        /// validation.
        /// </summary>
        private Dictionary<string, int> listNumberColumnDefinition;
        /// <summary>
        /// Column count of each table's live schema, filled by GetCurrentTableSchema. ImportData
        /// indexes it by every table name, so each table needs an entry before import.
        /// </summary>
        private Dictionary<string, int> listCurrentNumberColumnDefinition;
        private int clientID;
        private int projectID;
        /// <summary>
        /// Per table, the columns left out of the rebuilt data; it is fixed at construction from
        /// GetListColumnCompute.
        /// </summary>
        private Dictionary<string, List<string>> listColumnCompute;
        /// <summary>
        /// Per table, the columns present in the archived schema but absent from the live table.
        /// GetDynamicTableDefinition leaves these columns out.
        /// </summary>
        private Dictionary<string, List<string>> listDeleteColumn;


        string IDTSTask.SupportedFormat
        {
            // This value marks the task as handling zip sources.
            get { return "zip"; }
        }

        public ImportTask()
        {
            listNonExistInZip = new List<string>();
            listNonExistInDB = new List<string>();
            listNumberColumnDefinition = new Dictionary<string, int>();
            listCurrentNumberColumnDefinition = new Dictionary<string, int>();
            listColumnCompute = GetListColumnCompute();
            listDeleteColumn = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Any failure is recorded on the observer and rethrown, including a validation failure,
        /// which is logged first. The finally block sets the termination time and 100% progress on
        /// every path. Extracted files are deleted only after a successful import.
        /// </summary>
        void IDTSImportTask.Execute(int clientId, int projectId, DTSRespondentImporter respondentImporter, DTSBaseImportTaskConfiguration config, DTSTaskObserver observer)
        {
            base.Execute(clientId, projectId, respondentImporter, config, observer);
            try
            {
                this.clientID = clientId;
                this.projectID = projectId;
                // The IDs are stored before validation because GetCurrentTableSchema builds the
                // database name from projectID.
                if (ValidateFiles(clientId, config))
                {
                    ImportArchive(config, projectId, respondentImporter);
                    foreach (var item in this.extractedFilesInfo)
                    {
                        // The list also holds the live-schema files generated during validation,
                        // so those temp files are removed here as well.
                        File.Delete(item);
                    }
                }
                else
                {
                    var e = new FileNotFoundException(Resources.ErrorMessages.MissingFileInArchive);
                    // The log lists every extracted path and every missing name. The same
                    // exception is then thrown, and the outer catch records it on the observer.
                    Logger.Error(config.TaskId, null, e, "Extracted files: {0}. Missing tables: {1}.", new object[] { string.Join(", ", this.extractedFilesInfo), string.Join(", ", listNonExistInZip) });
                    throw e;
                }                
            }
            catch (Exception e)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(e.Message, e);
                throw;
            }
            finally
            {
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
            }            
        }

        DataSet IDTSImportTask.ExecutePreview(int clientId, int projectId, DTSRespondentImporter respondentImporter, DTSBaseImportTaskConfiguration config)
        {
            throw new NotSupportedException();
        }    

        public Dictionary<string, List<string>> GetListColumnCompute()
        {
            return new Dictionary<string, List<string>>()
            { 
                { "Quota", new List<string>() 
                    { "QtUnused",
		               "QtInactive",
		               "QtTodo",
		               "QtCompletionRate",
		               "QtAchievement"}
                   },
                { "UserQuota", new List<string>() 
                    { "ToDo"}
                   } 
            };
        }

        /// <summary>
        /// Files are matched by substring, so the temp folder and unique-key prefix on each
        /// extracted path do not matter. For example, any path containing "Survey.Quota.txt" counts
        /// for Quota, while "Survey.UserQuota.txt" does not contain that text.
        /// </summary>
        private bool ValidateFiles(int clientId,DTSBaseImportTaskConfiguration config)
        {
            string fileName = "Survey.{0}.txt";
            string schemafileName = "Survey.{0}Schema.txt";

            foreach (String tableName in listTablesToImport)
            {
                var oldFile = String.Format(fileName, tableName);
                var oldSchema = String.Format(schemafileName, tableName);

                //Check tables that not exists in Zip file         
                if (!this.extractedFilesInfo.Any(x => x.Contains(oldFile)) || !this.extractedFilesInfo.Any(x => x.Contains(oldSchema)))
                {
                    // A table counts as missing if either its data file or its schema file is
                    // absent.
                    listNonExistInZip.Add(tableName);
                }
                else
                {
                    // Compare schema: get list column of Schema in file and Schema of Survey I project
                    Dictionary<string, string> listColumnsOfFile = GetListColumnsOfFile(this.extractedFilesInfo.FirstOrDefault(x => x.Contains(oldSchema)));
                    // The live schema is written to a temp file and then parsed by the same
                    // GetDefinitionColumns as the archived schema, so both sides are compared in
                    // the same form.
                    listNumberColumnDefinition.Add(tableName, listColumnsOfFile.Count());
                    List<DataImportSchemaArchive> listCurrentColumns = GetDefinitionColumns(GetCurrentTableSchema(tableName, clientId, config));
                    // This records, by exact name, the archived columns that the live table no
                    // longer has.
                    GetDeleteColumns(listColumnsOfFile, listCurrentColumns, tableName);
                }
            }

            //Check SurveyTheme, QuestionnaireFile, RespondentLanguage file
            if (!listNonExistInZip.Any())
            {
                // The workbooks are checked only when every table was found, so the missing list
                // holds either table names or workbook suffixes, never both.
                var otherFiles = new string[] { "_Questionnaire.xlsx", "_Theme.xlsx", "_Translation.xlsx" };
                foreach (var item in otherFiles)
                {
                    if (!this.extractedFilesInfo.Any(x => x.Contains(item)))
                        listNonExistInZip.Add(item);
                }
            }
            
            // The method returns true only when nothing was recorded as missing.
            return !listNonExistInZip.Any();
        }

        /// <summary>
        /// The method runs SELECT * on the project table only to obtain its reader schema, writes
        /// that schema as XML, records the live column count, and returns the written file's path.
        /// </summary>
        public string GetCurrentTableSchema(string tableName, int clientId, DTSBaseImportTaskConfiguration config)
        {
            string currentFile = "";
            var listColumns = new Dictionary<string, string>();
            try
            {
                using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(clientId)))
                {
                    connection.Open();
                    StreamWriter sw = null;
                    try
                    {
                        // This is the same database name that ImportData builds, so the schema
                        // read here matches the table that is later emptied and refilled.
                        var dbName = string.Format("Survey_{0}_{1}", clientId, this.projectID);
                        string currentSchema = this.UniqueFileKey + "CurrentSurvey";
                        // The name matches fileCurrentSchemaNameFormat in ImportData. For table
                        // Quota it becomes
                        // "<TempFolder><UniqueFileKey>CurrentSurvey.QuotaSchema.txt".
                        currentFile = string.Format(config.TempFolder + "{0}.{1}Schema.txt", currentSchema, tableName);

                        sw = new StreamWriter(new FileStream(currentFile, FileMode.Create), Encoding.UTF8);

                        // The path is registered with the extracted files so that Execute deletes
                        // it after import.
                        this.extractedFilesInfo.Add(currentFile);
                        using (var cmd = new SqlCommand(string.Format("SELECT * FROM {0}.{1}", dbName, tableName), connection))
                        {
                            using (var reader = cmd.ExecuteReader())
                            {
                                // The schema DataTable is named SchemaTable, and it has one row
                                // per column, including ColumnName, DataTypeName, AllowDBNull,
                                // IsReadOnly and ColumnOrdinal. These are exactly the elements
                                // that GetDefinitionColumns reads back.
                                reader.GetSchemaTable().WriteXml(sw);
                                listColumns = GetListColumns(reader);
                                listCurrentNumberColumnDefinition.Add(tableName, listColumns.Count());
                            }
                        }

                        if (sw != null) sw.Close();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return currentFile;
        }

        /// <summary>
        /// The method maps each column name to its SQL type name from the reader's schema rows. A
        /// duplicate column name makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, string> GetListColumns(SqlDataReader reader)
        {
            Dictionary<string, string> results = new Dictionary<string, string>();
            foreach (DataRow row in reader.GetSchemaTable().Rows)
            {
                results.Add(row["ColumnName"].ToString(), row["DataTypeName"].ToString());
            }

            return results;
        }

        public Dictionary<string, string> GetListColumnsOfFile(string fileName)
        {
            // ToDictionary throws if the schema file lists the same column name twice.
            return GetDefinitionColumns(fileName).ToDictionary(o => o.ColumnName, o => o.DataType);
        }

        public List<DataImportSchemaArchive> GetDefinitionColumns(string fileName)
        {
            // Every SchemaTable element must carry all five child elements, and a missing one
            // throws. ColumnOrdinal is later used as the field index into each line of the data
            // file.
            return XDocument.Load(fileName).Root.Descendants("SchemaTable").Select(c => new DataImportSchemaArchive()
            {
                ColumnName = c.Element("ColumnName").Value,
                DataType = c.Element("DataTypeName").Value,
                AllowDBNull = c.Element("AllowDBNull").Value,
                IsReadOnly = c.Element("IsReadOnly").Value,
                ColumnOrdinal = Convert.ToInt32(c.Element("ColumnOrdinal").Value)
            }).ToList();
        }

        /// <summary>
        /// For example, if the archived columns are A, B and C and the live columns are A and C,
        /// the table gets ["B"]. The final Add throws if the table was already recorded, so
        /// validation runs only once per instance.
        /// </summary>
        public void GetDeleteColumns(Dictionary<string, string> oldSchema, List<DataImportSchemaArchive> currentSchema, string tableName)
        {
            List<string> listDelete = new List<string>();
            foreach (var item in oldSchema)
            {
                if (!currentSchema.Any(o => o.ColumnName == item.Key))
                {
                    listDelete.Add(item.Key);
                }
            }
            listDeleteColumn.Add(tableName, listDelete);
        }

        /// <summary>
        /// The questionnaire, theme, translations and data are loaded in that order, all against
        /// one questionnaire context. The surveyId passed in is the projectId from Execute.
        /// </summary>
        public void ImportArchive(DTSBaseImportTaskConfiguration config, int surveyId, DTSRespondentImporter respondentImporter)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(this.clientID, surveyId, config.UserId))
            {
                // The workbook paths are built from TempFolder and UniqueFileKey plus the same
                // suffixes that ValidateFiles checked.
                ImportQuestionnaire(context, context.QuestionnaireId, String.Format("{0}{1}_Questionnaire.xlsx", config.TempFolder, this.UniqueFileKey), config.UserId);
                ImportLookAndFeel(context, String.Format("{0}{1}_Theme.xlsx", config.TempFolder, this.UniqueFileKey));
                string[] listLanguage = context.QuestionnaireVersion.Languages.Select(x => x.Language).ToArray();
                ImportTranslation(context, String.Format("{0}{1}_Translation.xlsx", config.TempFolder, this.UniqueFileKey), listLanguage, this.clientID);
                ImportData(context, this.clientID, surveyId, config, respondentImporter);
            }
        }

        public void ImportQuestionnaire(IQuestionnaireContext context, int questionnaireId, String fileName,int userID)
        {
            DataTable dt = FileImport.LoadExcelSpreadsheet(fileName);
            // The first row must be a header with these five names. Anything else, or a workbook
            // that fails to load, is reported as an invalid questionnaire file.
            if (dt != null && FileImport.ValidHeaderRow(dt.Rows[0], new[] { "Item", "Name", "Text", "Type", "Setting Value" }))
            {
                // The existing version is cleared before a new context is obtained, so the import
                // in overwrite mode works against the cleared state.
                context.ClearQuestionnaireVersion(true);
                context = ContextProvider.GetQuestionnaireContext(this.clientID, questionnaireId, userID);
                var dataService = new QuestionnaireDataService(context, userID, true);
                // The change-log entry records the questionnaire name and the source workbook
                // path.
                DataContext.System.AppendChangeLogWithDescription(questionnaireId, this.clientID, userID, Evsano.Model.ClientDatabase.ChangeLogEventType.Update, Evsano.Model.ClientDatabase.ChangeLogObjectType.Questionnaire, context.Questionnaire.Id, context.Questionnaire.Name, String.Format("##ChangeLog_QuestionnaireImport:{0};{1}##", context.Questionnaire.Name, fileName));
                dataService.Import(dt, QuestionnaireImportMode.Overwrite); 
                context.SaveChanges();
            }
            else
            {
                throw new FileNotFoundException(Resources.ErrorMessages.InvalidFileFormatForQuestionnaire);
            }
        }

        public void ImportLookAndFeel(IQuestionnaireContext context, String fileName)
        {
            // The theme workbook is only null-checked and has no header validation.
            DataTable dt = FileImport.LoadExcelSpreadsheet(fileName, true);
            if (dt != null)
            {
                var dataService = new ThemeDataService(context, false);
                dataService.Import(dt);
                context.SaveChanges();
            }
            else
            {
                throw new FileNotFoundException(Resources.ErrorMessages.InvalidFileFormat);
            }
        }

        public void ImportTranslation(IQuestionnaireContext context, String fileName, IEnumerable<string> languages, int clientId)
        {
            DataTable dt = FileImport.LoadExcelSpreadsheet(fileName);
            var defaultFields = new[] { "Item", "Property", "Id" };
            defaultFields = defaultFields.Concat(languages).ToArray();
            // The expected header is Item, Property and Id, followed by each language of the
            // questionnaire version; for languages ["en", "fr"] that is Item, Property, Id, en,
            // fr. More than three cells are required, so at least one language column must be
            // present.
            if (dt != null && FileImport.ValidHeaderRow(dt.Rows[0], defaultFields, 3) && dt.Rows[0].ItemArray.Count() > 3)
            {
                var projectSettings = new ProjectSettings(clientId, context.QuestionnaireId);
                var dataService = new TranslationDataService(context, projectSettings, false);
                dataService.Import(dt, languages);
                context.SaveChanges();
            }
            else
            {
                throw new FileNotFoundException(Resources.ErrorMessages.InvalidFileFormatForTranslation);
            }
        }

        /// <summary>
        /// For each table in listTablesToImport order, the method empties the live table, builds
        /// rows from the archived text file and imports them. Project statistics are updated once
        /// after all tables.
        /// </summary>
        public void ImportData(IQuestionnaireContext context, int clientID, int surveyID, DTSBaseImportTaskConfiguration config, DTSRespondentImporter respondentImporter)
        {
            string projDB = string.Format("Survey_{0}_{1}", clientID, surveyID);
            string fileNameFormat = "{0}{1}Survey.{2}.txt";
            string fileCurrentSchemaNameFormat = "{0}{1}CurrentSurvey.{2}Schema.txt";
            var dataContentDataService = new DataContentDataService(context, clientID, surveyID);
            foreach (String item in this.listTablesToImport)
            {
                // For item Quota, the data path becomes "<TempFolder><key>Survey.Quota.txt", and
                // the next line's schema path becomes "<TempFolder><key>Survey.QuotaSchema.txt".
                string filePath = String.Format(fileNameFormat, config.TempFolder, this.UniqueFileKey, item);

                string fileSchema = String.Format(fileNameFormat, config.TempFolder, this.UniqueFileKey, item + "Schema");

                string fileCurrentSchema = String.Format(fileCurrentSchemaNameFormat, config.TempFolder, this.UniqueFileKey, item);
                int numberOfColumns = this.listCurrentNumberColumnDefinition[item];

                // The value is null for tables without excluded columns, and
                // GetDynamicTableDefinition treats null as no exclusions.
                List<string> listCurrentCompute = this.listColumnCompute.Any(x => x.Key == item) ? listColumnCompute[item] : null;
                int? importationWaveNo = null;
                if (item.Equals("Respondent"))
                {
                    // Only Respondent gets an importation wave number, which is later written into
                    // its ResWaveImportNo column.
                    importationWaveNo = respondentImporter.InsertImportationWave(clientID, surveyID, filePath, config);
                }

                // The table is emptied first, so the archive's rows replace the existing data
                // instead of being appended.
                dataContentDataService.DeleteTable(projDB, item);
                DataTable dynamicTableDefinition = GetDynamicTableDefinition(filePath, fileSchema, fileCurrentSchema, numberOfColumns, listCurrentCompute, context, item, projDB + "." + item, surveyID, importationWaveNo);
                // Full batches of 100,000 rows may already have been imported inside
                // GetDynamicTableDefinition. This call imports the rows left over.
                dataContentDataService.Import(dynamicTableDefinition, projDB + "." + item);
            }
            dataContentDataService.UpdateProjectStatistic();
        }

        /// <summary>
        /// The columns are the archived schema's columns minus the excluded and dropped ones, typed
        /// through GetTypeColumn. Each file line becomes one row, and every field is picked by its
        /// archived ColumnOrdinal, so positions follow the archived schema, not the DataTable. Rows
        /// are imported in batches of 100,000, and the table returned holds only the remainder.
        /// </summary>
        public DataTable GetDynamicTableDefinition(string filePath, string fileOldSchemaPath, string fileCurrentSchemaPath, int numberOfColumns, List<string> listCurrentCompute, IQuestionnaireContext context, string table, string tableFile, int surveyID, int? importationWaveNo)
        {
            DataTable result = new DataTable();
            List<DataImportSchemaArchive> listCurrentCols = GetDefinitionColumns(fileCurrentSchemaPath);
            List<DataImportSchemaArchive> listOldCols = GetDefinitionColumns(fileOldSchemaPath);
            foreach (var col in listOldCols.Where(
                   o => (listCurrentCompute == null || !listCurrentCompute.Any(y => y == o.ColumnName)) && !listDeleteColumn[table].Any(x => x.Equals(o.ColumnName))))
            {
                result.Columns.Add(new DataColumn
                {
                    ColumnName = col.ColumnName,
                    DataType = GetTypeColumn(col.DataType)
                });
            }
            using (StreamReader reader = new StreamReader(filePath))
            {
                string line;
                String[] parts;
                DataRow row;
                int i;
                while ((line = reader.ReadLine()) != null)
                {
                    // Fields are separated by the three characters quote, comma, comma, quote. For
                    // example, the line "12",,"abc",,"x""y" splits into "12 then abc then x""y"
                    // with its closing quote. The next steps strip the opening quote of the first
                    // part and the closing quote of the last part, giving 12, abc and x""y.
                    parts = line.Split(new string[] { "\",,\"" }, StringSplitOptions.None);
                    if (parts.Length > 0)
                        parts[0] = parts[0].Replace("\"", "");
                    if (parts.Length > 0)
                    {
                        // Everything from the last quote onward is cut from the final field.
                        // Doubled quotes in that field are then collapsed, so x""y becomes x"y.
                        i = parts[parts.Length - 1].LastIndexOf("\"");
                        if (i > -1)
                        {
                            parts[parts.Length - 1] = parts[parts.Length - 1].Remove(i);
                        }
                        parts[parts.Length - 1] = parts[parts.Length - 1].Replace("\"\"", "\"");
                    }
                    row = result.NewRow();
                    foreach (DataColumn col in result.Columns)
                    {
                        // The archived column definition supplies the ordinal into the split
                        // fields and the nullability used for defaults.
                        var currentCol = listOldCols.FirstOrDefault(x => x.ColumnName.Equals(col.ColumnName));
                        var isDelete = listDeleteColumn[table].Any(x => x.Equals(currentCol.ColumnName));
                        if (currentCol != null)
                        {
                            if (listCurrentCompute == null || !listCurrentCompute.Any(xx => xx == currentCol.ColumnName))
                            {
                                if (!isDelete)
                                {
                                    // An ordinal beyond the split fields yields an empty string,
                                    // which ends up as the column's default or DBNull.
                                    string part = currentCol.ColumnOrdinal >= 0 && currentCol.ColumnOrdinal < parts.Length ? parts[currentCol.ColumnOrdinal] : string.Empty;
                                    // Only Response values go through ValidateValue.
                                    string value = table.Equals("Response") ? ValidateValue(part) : part;
                                    string resValue = string.Empty;
                                    int dtVal = 0;
                                    // A numeric ProjectId is replaced with the target survey ID;
                                    // for example, "57" becomes surveyID. A non-numeric value is
                                    // kept as it is.
                                    if (currentCol.ColumnName.Equals("ProjectId", StringComparison.InvariantCultureIgnoreCase)
                                        && Int32.TryParse(value, out dtVal))
                                    {
                                        resValue = surveyID.ToString();
                                    }
                                    else
                                    {
                                        resValue = value;
                                    }
                                    // On Respondent, the wave number created in ImportData
                                    // overrides the archived ResWaveImportNo.
                                    if (table.Equals("Respondent") && currentCol.ColumnName.Equals("ResWaveImportNo", StringComparison.InvariantCultureIgnoreCase) && importationWaveNo.HasValue)
                                    {
                                        resValue = importationWaveNo.ToString();
                                    }
                                    if (table.Equals("Historic") || table.Equals("RespondentActivitySummary"))
                                    {
                                        // A coordinate that already parses with the invariant
                                        // culture is kept unchanged. Otherwise the separator is
                                        // swapped to match the current culture and the value is
                                        // parsed again; for example, "4,35" under a "." culture
                                        // becomes "4.35". A value that still fails, or any culture
                                        // with another separator, gets null, which later becomes
                                        // the default.
                                        if (currentCol.ColumnName.Equals("LocationLongitude", StringComparison.InvariantCultureIgnoreCase) ||
                                            currentCol.ColumnName.Equals("LocationLatitude", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            decimal locVal = default(decimal);
                                            if (!decimal.TryParse(resValue, System.Globalization.NumberStyles.AllowDecimalPoint
                                                | System.Globalization.NumberStyles.AllowTrailingWhite
                                                | System.Globalization.NumberStyles.AllowLeadingWhite
                                                | System.Globalization.NumberStyles.AllowLeadingSign
                                                , System.Globalization.CultureInfo.InvariantCulture, out locVal))
                                            {
                                                if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ".")
                                                {
                                                    resValue = resValue.Replace(",", ".");
                                                }
                                                else if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
                                                {
                                                    resValue = resValue.Replace(".", ",");
                                                }
                                                else
                                                {
                                                    resValue = null;
                                                }
                                                if (resValue != null)
                                                {
                                                    if (!decimal.TryParse(resValue, System.Globalization.NumberStyles.AllowDecimalPoint
                                                        | System.Globalization.NumberStyles.AllowTrailingWhite
                                                        | System.Globalization.NumberStyles.AllowLeadingWhite
                                                        | System.Globalization.NumberStyles.AllowLeadingSign
                                                        , System.Globalization.CultureInfo.InvariantCulture, out locVal))
                                                        resValue = null;
                                                }
                                            }
                                        }
                                    }
                                    // QtOnline is always imported as "0", whatever the archive
                                    // holds.
                                    if (table.Equals("Quota") && currentCol.ColumnName.Equals("QtOnline", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        resValue = "0";
                                    }
                                    // Empty or whitespace values get GetDefaultOrNullValue. Every
                                    // other value has its doubled quotes collapsed, which covers
                                    // the middle fields that the split left untouched.
                                    if (!string.IsNullOrWhiteSpace(resValue))
                                    {
                                        row[col.Ordinal] = resValue.Replace("\"\"", "\"");
                                    }
                                    else
                                    {
                                        row[col.Ordinal] = GetDefaultOrNullValue(currentCol);
                                    }
                                }
                            }
                        }
                    }
                    result.Rows.Add(row);
                    // Every 100,000 rows, the batch is imported into the same target table and
                    // cleared. The columns stay, so reading continues into the same DataTable.
                    if (result.Rows.Count == 1000 * 100)
                    {
                        var dataContentDataService = new DataContentDataService(context, this.clientID, surveyID);
                        dataContentDataService.Import(result, tableFile);
                        result.Rows.Clear();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The mapping is an exact, case-sensitive match on SQL type names. Decimal and every
        /// unlisted type, for example "bigint", stay as strings.
        /// </summary>
        public Type GetTypeColumn(string typeColumn)
        {
            switch (typeColumn)
            {
                case "int":
                case "tinyint":
                    return Type.GetType("System.Int32");

                case "varchar":
                case "nvarchar":
                    return Type.GetType("System.String");

                case "datetime":
                    return Type.GetType("System.DateTime");

                case "float":
                    return Type.GetType("System.Double");

                case "decimal":
                    return Type.GetType("System.String");

                case "bit":
                    return Type.GetType("System.Boolean");

                case "uniqueidentifier":
                    return Type.GetType("System.Guid");

                default:
                    return Type.GetType("System.String");
            }
        }

        public object GetDefaultOrNullValue(DataImportSchemaArchive currentCol)
        {
            // Only a column whose AllowDBNull text is exactly "false" and whose type contains
            // "varchar" (covering nvarchar) gets an empty string. Every other column gets DBNull.
            if (currentCol.AllowDBNull == "false" && currentCol.DataType.IndexOf("varchar") >= 0) return String.Empty;
            return DBNull.Value;
        }

        /// <summary>
        /// A field is blanked when its lowercased text contains all of "filename", "mimetype" and
        /// "size". Any other value is returned unchanged, with its case kept.
        /// </summary>
        public string ValidateValue(string colPreParse)
        {
            string inputParsed = colPreParse.ToLower();
            if (inputParsed.Contains("filename") && inputParsed.Contains("mimetype") && inputParsed.Contains("size"))
                return "";
            return colPreParse;                        
        }

    }
}
