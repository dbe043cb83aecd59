/*
 * Writes the responses to one open-ended question as a three-section CSV file: question details,
 * the choice list, then one line per non-blank open-end answer. ExecuteTask reads every setting
 * from the task configuration into fields, loads the response rows with GetRespondents, and then
 * calls BuildOpendEndCsv, which writes the sections in order through WriteHeader, WriteChoices and
 * WriteData. Every line goes through OutputLine and FormatDataForCsv, which quote the values and
 * pad each line to nbColumns, so nbColumns must be widened by the mention count before the first
 * line is written. Labels come from the selected language and fall back to the questionnaire's
 * default language.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Data.Respondent;
using Evsano.Utilities;
using System;
using System.Data;
using System.Linq;
using System.IO;
using System.Text;
using Torrira.Business.DataProcessing;
using Torrira.Diagnostic;

namespace Torrira.Task.Business.Quotas
{
    public class ExportOpenEnd : Torrira.Task.Business.Task
    {
        /// <summary>
        /// Starts at the five fixed data columns (case id, roster row, mention index, code,
        /// open-end text); BuildOpendEndCsv adds one column per mention, so a variable with
        /// MaxMention 3 gives 8 columns on every line.
        /// </summary>
        private int nbColumns = 5;
        /// <summary>
        /// Replaced by the variable's MaxMention in BuildOpendEndCsv; WriteData uses it for the
        /// "Mention n" headers and for filling the mention columns.
        /// </summary>
        private int nbMentions = 1;


        int questionnaireId = -1;
        private string selectedLanguage;
        private string defaultLanguage;
        private DTSTaskConfiguration config;
        private IVariable variable;
        string variableName = string.Empty;
        DataTable dtRespondents;
        string encoding = string.Empty;
        /// <summary>
        /// Placed between fields by OutputLine and also used for the padding columns; read from the
        /// "FieldDelimitor" parameter.
        /// </summary>
        private string separator = ",";
        /// <summary>
        /// When true, every value is quoted, including null ones, which become two quote
        /// characters.
        /// </summary>
        private bool alwaysEncloseFields = true;
        Encoding encoder;
        bool stripHtml;
        string outputFileName;

        public ExportOpenEnd(int clientId, int taskId, int projectId, string taskName, DTSTaskConfiguration config, TaskObserver observer)
            : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
        }

        /// <summary>
        /// Executes the task
        /// </summary>
        protected override void ExecuteTask()
        {
            observer.Message = string.Empty;
            observer.Status = Evsano.API.Enums.TaskStatus.Running;
            observer.Progress = 0.0;
            
            try
            {
                if (config != null)
                {
                    // The output file name
                    string OutputFileDir = config.GetStringParameter("OutputFileDir", TaskFactory.TempFolder);
                    // Guarantees that the file name can be appended directly, so a configured
                    // "C:\out" becomes "C:\out\" before concatenation.
                    if (!OutputFileDir.EndsWith("\\"))
                    {
                        OutputFileDir += "\\";
                    }

                    string OutputFileExtension = ".csv";

                    // The base name is the factory's unique key followed by the task name with
                    // spaces turned into underscores, for example a task named "Open ends" gives
                    // the key plus "Open_ends".
                    string OutputFileName = TaskFactory.UniqueFileKey + Name.Replace(" ", "_");

                    OutputFileExtension = ".csv";
                                            
                    // The full path is written back into the configuration as "OutputFileName" so
                    // that later steps reading the configuration see the real file.
                    outputFileName = OutputFileDir + config.ReplaceFileNameVariables(CreateUniqueFileName(OutputFileName, OutputFileExtension));
                    config.SetParameter("OutputFileName", outputFileName);

                    questionnaireId = config.GetIntParameter("QuestionnaireId", -1);
                    selectedLanguage = config.GetParameter("SelectedLanguage");
                    // Used by the Get...Text helpers as the fall-back language when no text exists
                    // in the selected language.
                    defaultLanguage = Evsano.Data.DataContext.Current.Questionnaire[questionnaireId].GetDefaultLanguage();
                    
                    // Encoding setup
                    encoding = config.GetStringParameter("Encoding", System.Text.Encoding.Default.WebName);

                    // Misc setup
                    separator = config.GetStringParameter("FieldDelimitor", ",");
                    alwaysEncloseFields = config.GetBoolParameter("AlwaysEncloseFields", true);

                    stripHtml = config.GetBoolParameter("StripHtml", false);
                    
                    // PGP
                    EncryptArchiveWithPGP = config.GetBoolParameter("EncryptWithPGP", false);
                    PGPArchivePassword = config.GetParameter("PGPPassphrase");

                    // Get data export configuration
                    DTSBaseExportTaskConfiguration exportConfig = config as DTSBaseExportTaskConfiguration;

                    // Only the first export variable is exported; with an empty list variableName
                    // stays empty and the query matches responses whose question name is empty.
                    if (exportConfig.ExportVariables.Count > 0)
                    {
                        variableName = exportConfig.ExportVariables[0].Name;
                    }

                    // Fetch the open end question's variable
                    variable = DataContext.Current.Questionnaire[questionnaireId].GetVariableByName(variableName);

                    // Progress plan: 15 after loading rows, BuildOpendEndCsv then spends 80 points
                    // (ending at 95), and the final 100 is set after the file is done.
                    GetRespondents(exportConfig.DataFilter);
                    observer.Progress = 15;

                    // Export open end to CSV
                    BuildOpendEndCsv(outputFileName, 80.0);
                    
                    SendOutFile = config.GetBoolParameter("SendOutFile", false);
                    CreateArchive = config.GetBoolParameter("CreateArchive", true);

                    // Only a file written inside the temp folder is registered as a task output; a
                    // file written to a configured directory elsewhere is left where it is.
                    if (outputFileName.StartsWith(TaskFactory.TempFolder))
                    {
                        AddOutputFile(outputFileName);
                    }
                }

                else
                {
                    throw new Exception("Invalid results extraction configuration");
                }

                observer.Progress = 100.0;
                observer.Status = Evsano.API.Enums.TaskStatus.Completed;
                DataContext.SystemTask.UpdateTaskProgress(Id, ClientId, 100);
           }

            catch (Exception ex)
            {
                // Failures end the task as Stopped with the exception message and are logged, not
                // rethrown to the caller.
                observer.Status = Evsano.API.Enums.TaskStatus.Stopped;
                observer.Message = ex.Message;
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Builds open end categories
        /// </summary>
        /// <param name="filePath"></param>
        private void BuildOpendEndCsv(string filePath, double percentFractionOfCaller)
        {
            var startingProgress = observer.Progress;
            try
            {
                
                // nbColumns grows by the mention count here, before any line is written, because
                // OutputLine pads every line to nbColumns.
                nbMentions = variable.MaxMention;
                nbColumns += nbMentions;

                // Setup the file
                File.Delete(filePath);

                // Build data line
                encoder = Encoding.GetEncoding(encoding);

                using (StreamWriter wr = new StreamWriter(filePath, append: false, encoding: encoder))
                {
                    WriteHeader(wr, variableName, selectedLanguage);
                    // With a starting progress of 15 and a fraction of 80, this sets 23, the
                    // choices step sets 31, and WriteData then moves from 31 to 95 using its
                    // 64-point share.
                    observer.Progress = startingProgress + 0.1 * percentFractionOfCaller;

                    WriteChoices(wr);
                    observer.Progress = startingProgress + 0.2 * percentFractionOfCaller;                    

                    // Write open-end values
                    WriteData(wr, variableName, 0.8 * percentFractionOfCaller);

                    // Close output file
                    wr.Close();
                    observer.Progress = startingProgress + percentFractionOfCaller;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Outputs a line the CSVs
        /// </summary>
        /// <param name="wr"></param>
        /// <param name="values"></param>
        private void OutputLine(StreamWriter wr, string[] values)
        {

            string lineContent = string.Empty;
            // Counts the columns already written so the padding loop below can add empty fields;
            // with nbColumns 8 and values {"Alias","Q1"}, two fields are written and six
            // separators are appended.
            int nbOutColumns = 0;
            // A null array writes only nbColumns separators, giving a row whose first cell is
            // empty; ImportOpenEnd treats such a row as the end of a section.
            if (values != null)
            { 
                // Get values
                nbOutColumns = values.Length;
                for (int i = 0; i < values.Length; ++i)
                {
                    if (i > 0)
                    {
                        lineContent += separator;
                    }

                    lineContent += FormatDataForCsv(values[i]);
                }
            }

            // Add missing columns
            while (nbOutColumns < nbColumns)
            {
                lineContent += separator;
                nbOutColumns++;
            }
            
            wr.WriteLine(lineContent);
            wr.Flush();
        }

        /// <summary>
        /// Formats data for CSV
        /// </summary>
        /// <param name="fieldValue">The value to be formatted.</param>
        /// <returns>The formatted value.</returns>
        private string FormatDataForCsv(string fieldValue)
        {
            // Null becomes an empty field, quoted or not according to alwaysEncloseFields.
            if (fieldValue == null)
            {
                return this.alwaysEncloseFields ? "\"\"" : "";
            }
            
            // Line breaks become spaces so each record stays on a single physical line.
            fieldValue = fieldValue.Replace("\n", " ").Replace("\r", " ");

            // A value holding a comma or a double quote is always quoted, whatever
            // alwaysEncloseFields says, and inner quotes are doubled: He said "hi", ok becomes "He
            // said ""hi"", ok".
            if (fieldValue.IndexOfAny(",\"".ToCharArray()) != -1)
            {
                return "\"" + fieldValue.Replace("\"", "\"\"") + "\"";
            }

            return this.alwaysEncloseFields ? "\"" + fieldValue + "\"" : fieldValue;
        }

        /// <summary>
        /// Outputs the header
        /// </summary>
        /// <param name="wr"></param>
        /// <param name="qAlias"></param>
        /// <param name="qLang"></param>
        private void WriteHeader(StreamWriter wr, string qAlias, string qLang)
        {
            // The section marker and the "Alias" row are what ImportOpenEnd looks for; it compares
            // the alias with its configured variable name.
            OutputLine(wr, new string[] { "[QUESTION_SECTION]" });
            OutputLine(wr, new string[] { "Alias", qAlias });
            // Missing labels are written as empty strings rather than null, so FormatDataForCsv
            // sees a value.
            OutputLine(wr, new string[] { "Long Label", GetQuestionText(variable.Question) ?? string.Empty });
            OutputLine(wr, new string[] { "Short Label", GetQuestionShortText(variable.Question) ?? string.Empty });
            OutputLine(wr, new string[] { "Language", qLang });
            // The blank row closes the question section.
            OutputLine(wr, null);
        }

        /// <summary>
        /// Outputs the choice list
        /// </summary>
        /// <param name="wr"></param>
        private void WriteChoices(StreamWriter wr)
        {
            try
            {
                // After the "Code,Label" header, each choice is written with its code value and
                // its label in the selected language.
                OutputLine(wr, new string[] { "[CHOICES_SECTION]" });
                OutputLine(wr, new string[] { "Code", "Label" });
                if (variable.ChoiceList != null)
                {
                    foreach (IChoice choice in variable.ChoiceList.Choices)
                    {
                        OutputLine(wr, new string[] { choice.Value, GetChoiceText(choice) ?? string.Empty });
                    }
                }
                // Two blank rows end the choice section; ImportOpenEnd stops its header reading at
                // the first one and skips the second as an empty line.
                OutputLine(wr, null);
                OutputLine(wr, null);
            }

            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }


        /// <summary>
        /// Saves open ends
        /// </summary>
        /// <param name="wr"></param>
        /// <param name="qAlias"></param>
        private void WriteData(StreamWriter wr, string qAlias, double percentFractionOfCaller)
        {
            var startingProgress = observer.Progress;

            try
            {
                OutputLine(wr, new string[] { "[DATA_SECTION]" });
                // One array of nbColumns entries holds the header row; mention headers start at
                // index 5, so with two mentions the header ends with "Mention 1","Mention 2".
                string[] values = new string[nbColumns];

                // Write headers
                values[0] = "Case Id";
                values[1] = "Roster Row";
                values[2] = "Mention Index";
                values[3] = "Open-end Code";
                values[4] = "Open-end Text";
                for (int i = 1; i <= nbMentions; i++)
                {
                    values[4 + i] = "Mention " + i.ToString();
                }
                OutputLine(wr, values);

                // Group data per respondent and rows
                var filteredData = dtRespondents.AsEnumerable().GroupBy(r => new { RespondentId = r.Field<int>("RpsRespondent"), Matrix = r.Field<int>("RpsMatrix") }).Select(grp => new
                {
                    RespondentId = grp.Key.RespondentId,
                    Matrix = grp.Key.Matrix,
                    Mentions = grp.Select(m => new { Mention = m.Field<int>("RpsMention"), Content = m.Field<string>("RpsContent"), OpenEnd = m.Field<string>("RpsOpened") }).ToArray()
                }).Where(r => r.Mentions.Any(m => !string.IsNullOrWhiteSpace(m.OpenEnd))).ToArray();
                // filteredData holds one entry per respondent and roster row, with all its mention
                // rows, and keeps only groups where at least one mention has non-blank open-end
                // text; groups keep the order of the rows returned by the query.
                int total = filteredData.Length;
                int done = 0;

                // Output data (only for non-blank open ends)
                foreach (var resp in filteredData)
                {
                    done++;
                    // Progress runs from the starting value up to the given fraction as groups are
                    // written; with no groups the loop body never runs, so the division is not
                    // reached.
                    double progress = percentFractionOfCaller * ((double)done / (double)total);
                    observer.Progress = startingProgress + progress;

                    // A fresh array per group keeps mention values from a previous respondent from
                    // leaking into this one's lines.
                    values = new string[nbColumns];
                    values[0] = resp.RespondentId.ToString();
                    values[1] = resp.Matrix.ToString();

                    // Mention columns hold the code stored for each mention number; for mentions 1
                    // (code "A", text "foo") and 2 (code "B", blank text) with two mentions, the
                    // columns read A,B.
                    for (int i = 1; i <= nbMentions; i++)
                    {
                        var m = resp.Mentions.FirstOrDefault(x => x.Mention == i);
                        if (m != null)
                        {
                            values[4 + i] = m.Content;
                        }
                    }

                    var openEnds = resp
                        .Mentions
                        .Where(m => !string.IsNullOrWhiteSpace(m.OpenEnd));

                    if (openEnds.Count() > 0)
                    {
                        foreach (var openEnd in openEnds)
                        {
                            values[2] = openEnd.Mention.ToString();
                            values[3] = openEnd.Content;
                            values[4] = openEnd.OpenEnd;
                            OutputLine(wr, values);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Retrieves the respondents to export
        /// </summary>
        /// <param name="filter"></param>
        private void GetRespondents(RespondentFilter filter)
        {
            string respFilterSql = null;
            if (filter != null)
            {
                // The filter produces a subquery of respondent ids, which is joined below so only
                // filtered respondents' responses are read.
                respFilterSql = filter.GenerateSQLQueryWithIdsOnly();
            }

            string sql = "SELECT r.[RpsRespondent],r.[RpsMatrix],r.[RpsMention],r.[RpsContent],r.[RpsOpened] FROM [Response] AS r";

            if (!String.IsNullOrEmpty(respFilterSql))
            {
                sql += string.Format(" INNER JOIN ({0}) AS c ON c.[ResRespondent]=r.[RpsRespondent]", respFilterSql);
            }

            // Single quotes in the variable name are doubled for the SQL literal; the ordering by
            // respondent, roster row and mention sets the order of groups and lines in the file.
            sql += string.Format(" WHERE r.[RpsQuestion]='{0}' ORDER BY [RpsRespondent],[RpsMatrix],[RpsMention] ASC", (variableName ?? string.Empty).Replace("'", "''"));

            dtRespondents = BLManager.GetRespondentsforOpenEnd(ClientId, ProjectId, sql);

            if(observer != null && observer.DTSObserver != null)
            {
                // The case count reported is the number of response rows returned, one per
                // respondent, roster row and mention.
                observer.DTSObserver.CaseCount = dtRespondents.Rows.Count;
            }
        }

        /// <summary>
        /// Tries the selected language first and, if that gives null and the languages differ, the
        /// default language; HTML tags are stripped afterwards when StripHtml is set.
        /// </summary>
        protected string GetQuestionText(IQuestion question)
        {
            string text = null;

            if (question != null)
            {
                text = question.GetText(selectedLanguage);
                if (text == null && selectedLanguage != defaultLanguage)
                {
                    text = question.GetText(defaultLanguage);
                }
            }

            if (stripHtml)
            {
                text = Html.StripHtmlTags(text);
            }

            return text;
        }

        /// <summary>
        /// Same selected-then-default language lookup as GetQuestionText, for the question's short
        /// text.
        /// </summary>
        protected string GetQuestionShortText(IQuestion question)
        {
            string text = null;

            if (question != null)
            {
                text = question.GetShortText(selectedLanguage);
                if (text == null && selectedLanguage != defaultLanguage)
                {
                    text = question.GetShortText(defaultLanguage);
                }
            }

            if (stripHtml)
            {
                text = Html.StripHtmlTags(text);
            }

            return text;
        }

        /// <summary>
        /// Same selected-then-default language lookup, for a choice label written in the choice
        /// section.
        /// </summary>
        protected string GetChoiceText(IChoice choice)
        {
            string text = null;

            if (choice != null)
            {
                text = choice.GetText(selectedLanguage);
                if (text == null && selectedLanguage != defaultLanguage)
                {
                    text = choice.GetText(defaultLanguage);
                }
            }

            if (stripHtml)
            {
                text = Html.StripHtmlTags(text);
            }

            return text;
        }
    }
}
