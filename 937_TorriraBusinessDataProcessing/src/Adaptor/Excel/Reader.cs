/*
 * Reads respondents from the first worksheet of an .xls or .xlsx file and exposes one row per Read
 * call as a DTSRespondent. The constructor loads the whole sheet into a DataTable through
 * Aspose.Cells. In loop-and-mention mode, Open also turns the header row's labels into a column
 * map, and FillRespondent splits each label into question, matrix and mention and can merge in
 * open-end text already stored for the case. Outside that mode, each configured map entry simply
 * copies one cell. GetExcelFields is a separate helper that returns a file's sheet with the header
 * row promoted to column names.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using Torrira.Business.DataProcessing.DTS.Adaptor;
using Evsano.Framework.Utilities;
using System.Linq;
using Evsano.API.Entities;
using Evsano.Data;
using Evsano.Data.Facades.Survey;
using Aspose.Cells;

namespace Torrira.Business.DataProcessing.Adaptor.Excel
{
    public class Reader : DTSRespondentReader
    {
        private DTSBaseImportTaskConfiguration config;
        public DataTable ExcelSource { get; set; }
        private DTSImportationDataMapCollection sourceFileDataMap = new DTSImportationDataMapCollection();
        /// <summary>
        /// Index of the current row; -1 means Read has not yet been called.
        /// </summary>
        private int nbr = -1;
        /// <summary>
        /// Null unless the caller supplied variables; it is only read in loop-and-mention mode, by
        /// ExtractFieldInformation and FillRespondent.
        /// </summary>
        private IEnumerable<VariableInfo> questionnaireVariables;
        /// <summary>
        /// Stored respondent data for the project; stays null when projectId is 0, and
        /// FillRespondent then yields empty open-end text.
        /// </summary>
        private RespondentFacade respondentContext;

        private const string PREFIXE_OPENENDS = "O_";

        #region constructor
        public Reader()
        {
        }
        public Reader(string sourceFileName, DTSBaseImportTaskConfiguration config, IEnumerable<VariableInfo> questionnaireVariables, int projectId = 0)
        {
            if(projectId != 0)
            {
                respondentContext = DataContext.Current.Respondent.Get(projectId);
            }

            AssertSourceFilePathIsValide(sourceFileName);
            try
            {
                this.config = config;
                nbr = -1;
                this.SourceName = sourceFileName;
                this.questionnaireVariables = questionnaireVariables;
                // Open needs config and SourceName, so both are assigned before it runs.
                ExcelSource = this.Open();
            }
            catch (ArgumentNullException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new InvalidOperationException(exc.Message, exc);
            }
        }
        #endregion constructor

        #region methods
        public override void Close()
        {
            try
            {
                if (this.ExcelSource != null)
                    this.ExcelSource.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override bool Read()
        {
            try
            {
                DTSRespondent respondent = null;
                // Post-increment: the old index is compared with the last row index, then the new
                // index is used. With 3 rows, -1, 0 and 1 pass and read rows 0, 1 and 2; at 2 the
                // test fails, nbr becomes 3 and Read returns false.
                if (nbr++ < (ExcelSource.Rows.Count - 1))
                {
                    DataRow dr = ExcelSource.Rows[nbr];

                    if (dr != null)
                    {
                        respondent = this.FillRespondent(dr);
                        current = respondent;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Builds the loop-and-mention column map from the labels in row 0, compared after ToLower.
        /// Each English or French braced system label maps to its $ field, e.g. {Email} or
        /// {courriel} to $EMAIL. Any label not starting with { is added upper-cased as a question
        /// field, e.g. q5_r2m3 becomes Q5_R2M3. Other braced labels are skipped. Each entry keeps
        /// the column's ordinal as its source column.
        /// </summary>
        private void GenerateSourceFileDataMap()
        {
            foreach (DataColumn column in ExcelSource.Columns)
            {
                // Requires at least one row; Open only calls this when the table has rows.
                var col = ExcelSource.Rows[0][column].ToString();
                switch (col.ToLower())
                {
                    case "{case id}":
                    case "{id de fiche}":
                        sourceFileDataMap.Add(new DTSImportationDataMap("$Q", column.Ordinal));
                        break;

                    case "{email}":
                    case "{courriel}":
                        sourceFileDataMap.Add(new DTSImportationDataMap("$EMAIL", column.Ordinal));
                        break;


                    case "{phone}":
                    case "{téléphone}":
                        sourceFileDataMap.Add(new DTSImportationDataMap("$PHONE", column.Ordinal));
                        break;

                    case "{language}":
                    case "{langue}":
                        sourceFileDataMap.Add(new DTSImportationDataMap("$L", column.Ordinal));
                        break;

                    case "{pin}":
                    case "{nip}":
                        sourceFileDataMap.Add(new DTSImportationDataMap("$PIN", column.Ordinal));
                        break;

                    case "{time zone}":
                    case "{fuseau horaire}":
                        sourceFileDataMap.Add(new DTSImportationDataMap("$TZONE", column.Ordinal));
                        break;

                    case "{appointment date}":
                    case "{date de rendez-vous}":
                        sourceFileDataMap.Add(new DTSImportationDataMap("$APPOINTMENT", column.Ordinal));
                        break;

                    case "{access expiration date}":
                    case "{date d'expiration de l'accès}":
                        sourceFileDataMap.Add(new DTSImportationDataMap("$ACCESSEXPIRATION", column.Ordinal));
                        break;

                    case "{utilisateur offline}":
                    case "{offline user}":
                        sourceFileDataMap.Add(new DTSImportationDataMap("$OFFLINEUSER", column.Ordinal));
                        break;

                    default:
                        // add QuestionLabels if they do not start witd single bracket
                        if (!col.StartsWith("{"))
                            sourceFileDataMap.Add(new DTSImportationDataMap(col.ToUpper(), column.Ordinal));
                        break;
                }

            }
        }
        /// <summary>
        /// Precondition: config and SourceName are set, as the constructor does before calling it.
        /// </summary>
        public DataTable Open()
        {
            try
            {
                string fileName = SourceName;

                // A .xlsx or _xlsx suffix, in any case, selects the Xlsx loader; every other name
                // is loaded as Excel 97-2003.
                LoadOptions loadOptions = new LoadOptions((fileName.EndsWith(".xlsx", StringComparison.InvariantCultureIgnoreCase)) || (fileName.EndsWith("_xlsx", StringComparison.InvariantCultureIgnoreCase)) ? LoadFormat.Xlsx : LoadFormat.Excel97To2003);
                loadOptions.LoadFilter = new LoadFilter(LoadDataFilterOptions.All);
                var workbook = new Workbook(fileName, loadOptions);
                // Only the first worksheet is read.
                var sheet = workbook.Worksheets[0];

                // MaxRow and MaxColumn are zero-based indexes of the last used cells, so adding
                // one gives counts: data in A1:C10 gives 10 rows by 3 columns. The header row
                // stays in the table as row 0.
                var previewTable = sheet.Cells.ExportDataTable(0, 0, sheet.Cells.MaxRow + 1, sheet.Cells.MaxColumn + 1);

                ExcelSource = previewTable;


                // Cleared first so that reopening rebuilds the map instead of appending
                // duplicates.
                sourceFileDataMap.Clear();

                // support loop and multiple questions import TD-13949
                if (config.ImportLoopMentionMapping && previewTable.Rows.Count > 0)
                {
                    // row 0 contains labels
                    this.GenerateSourceFileDataMap();
                }

                return ExcelSource;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Splits a field name into question, matrix and mention by scanning its last
        /// underscore-separated segment from the end: other characters collect into a sequence, R
        /// assigns it to matrix, M or C assigns it to mention, and reaching the underscore ends the
        /// scan. Trace Q5_R2M3: 3, then M sets mention 3; 2, then R sets matrix 2; at the
        /// underscore both parse, so question is Q5. A name without an underscore past position 0,
        /// or equal to a questionnaire variable, keeps question whole with matrix and mention 1.
        /// </summary>
        private void ExtractFieldInformation(string fieldName, out string question, out string matrix, out string mention)
        {
            // support import of responses for open ends fields
            fieldName = fieldName.StartsWith(PREFIXE_OPENENDS) ? fieldName.Substring(PREFIXE_OPENENDS.Length) : fieldName;

            // O_Q5_M2 is parsed here as Q5_M2, while the caller still sees the prefix on the map
            // name.
            question = fieldName;
            // Whenever the name has an underscore past its first character, questionnaireVariables
            // is searched, so it must not be null then.
            var lastUnderscoreIndex = fieldName.LastIndexOf("_");
            //only need to set the values if there is an underscore
            if (lastUnderscoreIndex > 0 && this.questionnaireVariables.FirstOrDefault(v => v.Variable.Name.Equals(fieldName, StringComparison.InvariantCultureIgnoreCase)) == null)
            {
                //question can contains underscores so we have to check...the code below counts from the last to the first and then if the part is NOT part of question name can set the values in out parameters
                matrix = "";
                mention = "";
                string sequence = string.Empty;
                // The loop runs down to the last underscore inclusive, so it always reaches the
                // underscore branch and returns from there with every out value assigned.
                for (int i = fieldName.Length - 1; i >= lastUnderscoreIndex; i--)
                {
                    if (fieldName[i] == 'M')
                    {
                        mention = sequence;
                        sequence = string.Empty;
                        continue;
                    }

                    if (fieldName[i] == 'C')
                    {
                        mention = sequence;
                        sequence = string.Empty;
                        continue;
                    }

                    if (fieldName[i] == 'R')
                    {
                        matrix = sequence;
                        sequence = string.Empty;
                        continue;
                    }

                    if (fieldName[i] == '_')
                    {
                        // ensure that a matrix or mention column detected is in fact an integer
                        int m = 0;
                        // TryParse leaves m at 0 on failure, so a defaulted "1" still counts as
                        // not found in the test below; Q5_X therefore keeps question Q5_X with
                        // matrix and mention 1.
                        if (!Int32.TryParse(matrix, out m))
                            matrix = "1";

                        int mr = 0;
                        if (!Int32.TryParse(mention, out mr))
                            mention = "1";

                        // Only a positive matrix or mention strips the segment from the question;
                        // Q5_R0M0, for example, keeps the full name as the question.
                        if (m > 0 || mr > 0)
                        {
                            //reinitialize question for correct search in questionnaire
                            question = fieldName.Substring(0, i);
                            return;
                        }
                        question = fieldName;
                        return;
                    }

                    // add element to end of sequence
                    sequence = fieldName[i] + sequence;
                }
            }
            else
            {
                matrix = "1";
                mention = "1";
            }
        }


        /// <summary>
        /// Builds one respondent from a row, using the header-derived map in loop-and-mention mode
        /// and the configured map otherwise; an entry whose column lies past the row's end adds its
        /// field name with an empty value.
        /// </summary>
        public DTSRespondent FillRespondent(DataRow dr)
        {
            var Respondent = new DTSRespondent();

            if (dr == null) { return Respondent; }

            DTSImportationDataMapCollection maps = config.ImportationDataMap;
            if (config.ImportLoopMentionMapping)
            {
                maps = sourceFileDataMap;
            }

            for (int i = 0; i <  maps.Count ; i++)
            {
                DTSImportationDataMap map = maps[i];

                if (config.ImportLoopMentionMapping)
                {
                    // support loop and multiple questions import
                    string question = string.Empty;
                    string matrix = string.Empty;
                    string mention = string.Empty;
                    ExtractFieldInformation(map.InterviewerFieldName, out question, out  matrix, out mention);

                    if (map.SourceColumn < dr.ItemArray.Length)
                    {
                        //find matching variable 
                        var variable = questionnaireVariables.FirstOrDefault(v => v.Variable.Name.Equals(question, StringComparison.InvariantCultureIgnoreCase));

                        if (map.IsSystemInformation)
                        {
                            // System fields such as $Q are stored as raw cell text; $Q must come
                            // earlier in the map than the question columns for the stored open-end
                            // lookup below to find the case.
                            Respondent.Add(map.InterviewerFieldName, dr[map.SourceColumn].ToString());
                        }
                        else if (variable != null)
                        {
                            // support import of responses for open ends fields
                            if (map.InterviewerFieldName.StartsWith(PREFIXE_OPENENDS))
                            {
                                // get the existing response to obtain the value there there because we will want to concatenate existing response with the data from the excel
                                DTSRespondent.ResResponse existingResReponse = Respondent.Responses.FirstOrDefault(x => x.RpsQuestion == question && x.RpsMatrix == matrix && x.RpsMention == mention);
                                // Merges with a response added earlier for the same question,
                                // matrix and mention: its content is kept and this cell becomes
                                // the open-end text, so Q5_M2 followed by O_Q5_M2 yields one
                                // response. If the open-end column comes first, no response is
                                // found and the content is null.
                                Respondent.AddResponse(question, matrix, mention, existingResReponse?.RpsContent, dr[map.SourceColumn].ToString());
                                Respondent.RemoveResponse(existingResReponse); //remove existing response because this is a one and only import, we don't need the response in json form
                                continue;
                            }

                            int q;
                            string openEndValue;
                            // Without a numeric case id already read from $Q, no stored data is
                            // consulted and the open end is empty.
                            if (int.TryParse(Respondent.GetValue("$Q"), out q))
                            {
                                // Matrix and mention are numeric strings here, as
                                // ExtractFieldInformation ensures, so int.Parse does not throw.
                                // Dichotomized multiples match the stored response whose value
                                // equals the mention text; others match on the mention number,
                                // e.g. mention "3" matches Mention 3.
                                if (config.DichotomizedMultiple && variable.IsDichotomizable)
                                    openEndValue = respondentContext?.GetResponse(q, question, int.Parse(matrix))?.FirstOrDefault(x => x.Value == mention)?.OpenEnd;
                                else
                                    openEndValue = respondentContext?.GetResponse(q, question, int.Parse(matrix))?.FirstOrDefault(x => x.Mention == int.Parse(mention))?.OpenEnd;
                            }
                            else
                            {
                                openEndValue = string.Empty;
                            }

                            // A null anywhere in the lookup chain ends up as an empty open-end
                            // string.
                            Respondent.AddResponse(question, matrix, mention, dr[map.SourceColumn].ToString(), openEndValue ?? "");
                        }
                    }
                    else
                    {
                        Respondent.Add(map.InterviewerFieldName, "");
                    }
                }
                else
                {
                      // Without loop-and-mention mapping, each entry copies one cell as text.
                      if (map.SourceColumn < dr.ItemArray.Length)
                          Respondent.Add(map.InterviewerFieldName, dr[map.SourceColumn].ToString());
                      else
                          Respondent.Add(map.InterviewerFieldName, "");
                }
                
            }

            return Respondent;
        }


        /// <summary>
        /// Loads the first worksheet of a file and returns it with the header row promoted to
        /// column names. It uses neither config nor SourceName, so it works on a Reader built with
        /// the parameterless constructor. Here only an exact .xlsx suffix picks the Xlsx loader.
        /// </summary>
        public DataTable GetExcelFields(string sourceName)
        {
            Aspose.Cells.License licence = new Aspose.Cells.License();
            licence.SetLicense("Aspose.Cells.lic");
            string fileName = sourceName;
            try
            {
                //Checks if the file is xlsx or xls
                LoadOptions loadOptions = new LoadOptions(fileName.EndsWith(".xlsx") ? LoadFormat.Xlsx : LoadFormat.Excel97To2003);
                loadOptions.LoadFilter = new LoadFilter(LoadDataFilterOptions.All);
                var workbook = new Workbook(fileName, loadOptions);
                var sheet = workbook.Worksheets[0];

                var previewTable = sheet.Cells.ExportDataTable(0, 0, sheet.Cells.MaxRow + 1, sheet.Cells.MaxColumn + 1);

                //Asposed cells overrides the columns name as A,B,C ... thus it is necessary to place the row(0)
                // as the column and then delete it so that the headers are not detected as row
                //detect till what column the headers exists 
                if (previewTable.Rows.Count > 0)
                {
                    DataRow drowheader = previewTable.Rows[0];
                    for (int k = 0; k < previewTable.Columns.Count; k++)
                    {
                        // Header text is trimmed; two identical headers make the rename throw,
                        // which the catch below turns into a logged null result.
                        previewTable.Columns[k].ColumnName = drowheader[k].ToString().Trim();
                    }
                    drowheader.Delete();
                }
                return previewTable;
            }
            catch (Exception exc)
            {
                // Any failure is logged and null is returned, so callers must check for null.
                Diagnostic.Logger.Error(exc);
                return null;
            }
        }

        #endregion methods

        #region properties

        /// <summary>
        /// Filled by Open only in loop-and-mention mode with a non-empty sheet; otherwise empty.
        /// </summary>
        public DTSImportationDataMapCollection SourceFileDataMap
        {
            get { return sourceFileDataMap; }
        }

        #endregion properties
    }// fin class
}
