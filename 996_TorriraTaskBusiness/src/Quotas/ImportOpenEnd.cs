/*
 * Loads coded open-end answers from a CSV file in the three-section layout that ExportOpenEnd
 * writes, back into the stored responses for one variable. GetCodesAndQuestionInfo reads the
 * question and choice sections, checking that the file's alias matches the configured variable and
 * collecting code/label pairs; CheckCodes adds any code not yet in the choice list as a hidden
 * choice and saves it. ReadResponses then continues on the same reader through the data section,
 * merging each line into that respondent's stored answers and saving one respondent at a time. The
 * calls must run in that order, since each picks up the reader where the previous one stopped, and
 * lineCounter and totalCharsRead carry over between them for error messages and progress.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Data.Respondent;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Torrira.Business.DataProcessing;
using Torrira.Diagnostic;


namespace Torrira.Task.Business.Quotas
{
    public class ImportOpenEnd : Torrira.Task.Business.Task
    {
        IUnitOfWork unitOfWork;
        DTSBaseImportTaskConfiguration config = null;
        int questionnaireId = -1;
        /// <summary>
        /// Language in which labels of newly added choices are set; overwritten by the
        /// "QuestionnaireLang" parameter.
        /// </summary>
        string questionnaireLang = "EN";
        string variableName = string.Empty;
        bool abortDuplicateCode = true;
        Encoding encoder;
        /// <summary>
        /// Running count of lines read across both reading methods, so error messages give the line
        /// number within the whole file.
        /// </summary>
        int lineCounter;
        string separator = ",";

        #region File Sections
        private const string questionSection = "[QUESTION_SECTION]";
        private const string choicesSection = "[CHOICES_SECTION]";
        private const string dataSection = "[DATA_SECTION]";
        #endregion

        #region Progress Computation
        /// <summary>
        /// Characters consumed so far, counted as line length plus two for the line ending;
        /// compared with streamLength, which is in bytes, so progress is an estimate.
        /// </summary>
        long totalCharsRead;
        long streamLength;
        #endregion

        public ImportOpenEnd(int clientId, int taskId, int projectId, string taskName, DTSBaseImportTaskConfiguration config, TaskObserver observer)
            : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
        }

        /// <summary>
        /// Executes the task
        /// </summary>
        protected override void ExecuteTask()
        {
            var codes = new Dictionary<string, string>();
            IVariable var = null;

            // The unit of work is shared by the variable lookup in GetCodesAndQuestionInfo and the
            // save in CheckCodes, so new choices are saved through the same context that loaded
            // the variable.
            unitOfWork = Evsano.Data.DataContext.Config.GetQuestionnaireDataEntities(ClientId);
            
            try
            {
                observer.Message = string.Empty;
                observer.Status = Evsano.API.Enums.TaskStatus.Running;
                observer.Progress = 0.0;

                // A missing configuration stops the task with a message and no exception.
                if (config == null)
                {
                    observer.Status = Evsano.API.Enums.TaskStatus.Stopped;
                    observer.Message = "Invalid config file";
                    return;                                        
                }

                questionnaireId = config.GetIntParameter("QuestionnaireId", -1);
                questionnaireLang = config.GetParameter("QuestionnaireLang");
                variableName = config.GetParameter("VariableName");
                abortDuplicateCode = config.GetBoolParameter("AbortDuplicateCode", true);
                // SplitCSV builds its pattern from this delimiter, so it must be set before any
                // line is split.
                separator = config.FieldDelimitor;

                string fileName = config.SourceFileName;

                // Unpack the source file (only read the first file inside the archive)
                List<string> lstSourceFiles = ExtractArchive(fileName);
                // When the source is an archive, only its first extracted file is read; when
                // nothing is extracted, the configured file name is used as is.
                if (lstSourceFiles.Count > 0)
                {
                    fileName = lstSourceFiles[0];
                }

                // Use the system default encoding
                encoder = Encoding.GetEncoding(Encoding.Default.WebName);

                using (StreamReader rd = new StreamReader(fileName, encoder))
                {
                    // Total length is kept so ReadResponses can scale progress by how much of the
                    // file remains.
                    streamLength = rd.BaseStream.Length;

                    // First read the data file up to the Values section
                    while (!rd.EndOfStream)
                    {
                        // ReadResponses reads until ReadLine returns null, so in a normal run this
                        // loop body runs once.
                        GetCodesAndQuestionInfo(rd, out codes, out var);
                        observer.Progress = 5.0;

                        // Check against the choice lists
                        CheckCodes(codes, var);
                        observer.Progress = 10.0;

                        // ReadResponses spreads its 93-point share over the part of the file still
                        // unread, starting from the 10 set above.
                        ReadResponses(rd, var, 93.0);
                    }
                }

                observer.Progress = 100.0;
                observer.Status = Evsano.API.Enums.TaskStatus.Completed;
                DataContext.SystemTask.UpdateTaskProgress(Id, ClientId, 100);
            }

            catch (Exception ex)
            {
                observer.Status = Evsano.API.Enums.TaskStatus.Stopped;
                observer.Message = ex.Message;
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reads lines until the first blank line after the choice section or until the data
        /// section marker, returning the code/label pairs and the variable found when the choice
        /// section starts.
        /// </summary>
        private void GetCodesAndQuestionInfo(StreamReader rd, out Dictionary<string, string> codes, out IVariable variable)
        {
            codes = new Dictionary<string, string>();
            variable = null;
            string textLine = null;
            // True while inside the question section, where only the "Alias" row is checked.
            bool sectionStarted = false;
            // True once the choice section marker is seen; each later non-blank row except the
            // "Code" header is a code/label pair.
            bool choiceSectionStarted = false;

            try
            {
                // Read all the open end codes and labels
                while ((textLine = rd.ReadLine()) != null)
                {
                    // Count the number of lines
                    lineCounter++;

                    // Compute approximate number of chars read
                    totalCharsRead += textLine.Length + 2;

                    // Split the line with a comma separator (doesn't split if comma is inside double quotes)
                    string[] tokens = SplitCSV(textLine);

                    // Process the line
                    if (tokens.Length > 0)
                    {
                        // Trim double quotes
                        tokens[0] = tokens[0].Replace("\"", "");

                        // The blank row that ExportOpenEnd writes after a section has an empty
                        // first cell; after the choice section it ends reading, elsewhere it just
                        // resets both flags.
                        if (tokens[0].Length == 0)
                        {
                            // Empty first cell marks the end of the section
                            // If choice section was read, end reading and start processing.
                            if (choiceSectionStarted)
                            {
                                break;
                            }
                            else
                            {
                                sectionStarted = false;
                                choiceSectionStarted = false;
                            }
                        }
                        // Break if the data section is encountered
                        else if (String.Compare(dataSection, tokens[0], true) == 0)
                        {
                            // The data section marker also ends reading, and that line is consumed
                            // here.
                            break;
                        }
                        // Enter a section if flagged with its id
                        else if (!sectionStarted)
                        {
                            // Detect section start
                            if (!choiceSectionStarted)
                            {
                                if (String.Compare(questionSection, tokens[0], true) == 0)
                                {
                                    sectionStarted = true;
                                }
                                else if (String.Compare(choicesSection, tokens[0], true) == 0)
                                {
                                    choiceSectionStarted = true;
                                    // The variable is looked up by the configured questionnaire id
                                    // and variable name, not by the file's alias; it stays null if
                                    // the choice section never appears.
                                    variable = unitOfWork.Variables.FindWhere(v => v.Question.Block.QuestionnaireId == questionnaireId && v.Name == variableName).FirstOrDefault();
                                }
                            }
                            // Read section content
                            else
                            {
                                // The "Code,Label" header row is skipped; a code with no label
                                // column gets an empty label.
                                if (String.Compare("Code", tokens[0], true) != 0)
                                {
                                    string currentCode = tokens[0];
                                    if (!codes.ContainsKey(currentCode))
                                    {
                                        string label = tokens.Count() > 1 ? tokens[1] : String.Empty;
                                        codes.Add(currentCode, label);
                                    }
                                    else 
                                    {
                                        // A code repeated in the choice section aborts the import
                                        // with the line where it was found.
                                        throw new Exception("Duplicate code '" + currentCode + "' found at line " + lineCounter + ".");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Variable alias
                            if (String.Compare("Alias", tokens[0], true) == 0)
                            {
                                if (tokens.Length > 1)
                                {
                                    // The alias comparison ignores case, so "q1" in the file
                                    // matches a configured "Q1"; any other name aborts before
                                    // choices or responses change.
                                    string currentVarName = tokens[1].Replace("\"", "");
                                    if (String.Compare(currentVarName, variableName, true) != 0)
                                    {
                                        throw new Exception("The import file is for the variable '" + currentVarName + ", not '" + variableName + "'.");
                                    }
                                }
                            }
                        }
                    }

                    else
                    {
                        // If the choice section was read completely, break, reading is complete
                        if (choiceSectionStarted)
                        {
                            break;
                        }
                        // Else it is just an empty separating line, continue on.
                        else
                        {
                            sectionStarted = false;
                            choiceSectionStarted = false;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks variable
        /// </summary>
        /// <param name="codes"></param>
        /// <param name="variable"></param>
        private void CheckCodes(Dictionary<string, string> codes, IVariable variable)
        {
            if (codes.Keys.Distinct().Count() != codes.Keys.Count)
            {
                throw new Exception("Duplicate codes were found.");
            }

            // A code matches an existing choice when its trimmed value equals the choice value
            // ignoring case, so " 7 " in the file matches choice "7" and adds nothing.
            if (variable.ChoiceList != null)
            {
                foreach (string code in codes.Keys)
                {
                    // Add a choice if none matches.
                    if (variable.ChoiceList.Choices.FirstOrDefault(c => c.Value.Equals(code.Trim(), StringComparison.InvariantCultureIgnoreCase)) == null)
                    {
                        // An unmatched code is added with its label in questionnaireLang and
                        // hidden, so it exists for coding without being visible.
                        IChoice newChoice = variable.ChoiceList.AddChoice(code);
                        newChoice.SetText(questionnaireLang, codes[code].Trim());
                        newChoice.Visible = false;
                    }
                }
            }

            // Save new choices
            unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Unescapes the field's content
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        /// <remarks>From http://stackoverflow.com/questions/6542996/how-to-split-csv-whose-columns-may-contain-comma-in-c</remarks>
        public static string UnescapeCSVField(string field)
        {
            string escapeFieldQuote = "\"";
            string escapeQuote = "\"\"";

            // Only a field that begins and ends with a quote and has at least two characters is
            // unwrapped, with doubled quotes collapsed: "a ""b""" becomes a "b"; a lone quote
            // character is returned unchanged.
            if (field.Length >= 2 * escapeFieldQuote.Length && field.StartsWith(escapeFieldQuote) && field.EndsWith(escapeFieldQuote))
            {
                field = field.Substring(escapeFieldQuote.Length, field.Length - 2 * escapeFieldQuote.Length);
                if (field.Contains(escapeQuote))
                {
                    field = field.Replace(escapeQuote, escapeFieldQuote);
                }
            }
            return field;
        }

        /// <summary>
        /// Splits a CSV string
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        /// <remarks>From http://stackoverflow.com/questions/6542996/how-to-split-csv-whose-columns-may-contain-comma-in-c</remarks>
        public string[] SplitCSV(string input)
        {
            // The pattern matches the separator only when an even number of quotes follows it up
            // to the end of the line, meaning it is outside a quoted field; the separator text is
            // inserted into the pattern as is, so it is read as regular-expression syntax.
            Regex csvSplit = new Regex
            (
                separator + @"(?=(?:[^""]*""[^""]*"")*(?![^""]*""))",
                RegexOptions.Compiled
            );

            // For a,"b,c",d the comma inside quotes is not matched, giving a, b,c and d after
            // unescaping.
            return csvSplit.Split(input).Select(field => UnescapeCSVField(field)).ToArray();
        }

        /// <summary>
        /// Reads open ends responses and loads them
        /// </summary>
        /// <param name="rd"></param>
        /// <param name="variable"></param>
        /// <param name="percentFractionOfCaller"></param>
        private void ReadResponses(StreamReader rd, IVariable variable, double percentFractionOfCaller)
        {
            string textLine = null;
            bool dataSectionStarted = false;
            // Number of columns in the data header row, used to detect records that continue on
            // the next line.
            int columns = 0;
            // Number of mention columns in each data row, taken from the header row.
            int mentionIdx = 0;
            int nbMatrixRows = 1;
            int nbMentions = 1;
            string lastLine = string.Empty;
            // Respondent whose answers are loaded in dtOpenEnd; null until the first data row, so
            // nothing is saved before it.
            int? currentRespondent = null;
            DataTable dtOpenEnd = null;

            // For progress reporting.
            double pctStep = 0;
            // Offset that makes progress equal the caller's current value at the point where this
            // method starts reading.
            double pctBase = 0;

            // Per roster row, the mention numbers already given by an open-end row for the current
            // respondent; reset for each new respondent.
            Dictionary<int, List<int>> usedMentionsPerMatrix = null;

            var codes = new List<string>();

            try
            {
                // Compute the percentage of progress width for the part of the task that corresponds to the %
                pctStep = percentFractionOfCaller / (streamLength - totalCharsRead);
                // Example: a 10,000-byte file with 1,000 characters already read and a share of 93
                // gives a step of about 0.01033 per character, so after 5,500 characters in total
                // progress is about 10 + 4,500 x 0.01033, roughly 56.5.
                pctBase = observer.Progress - pctStep * totalCharsRead;

                // Roster rows allowed in the file: the block's maximum loop size when looping is
                // enabled, otherwise 1.
                nbMatrixRows = variable.Question.Block.EnableLooping ? variable.Question.Block.MaxLoopSize : 1;
                nbMentions = variable.MaxMention;

                // Save codes for quick ref
                if (variable.ChoiceList != null)
                {
                    codes = variable.ChoiceList.Choices.Select(c => c.Value).ToList();
                }

                Dictionary<int, string> firstMention = new Dictionary<int, string>();
                
                // Read all the open end responses
                while ((textLine = rd.ReadLine()) != null)
                {
                    // Count the number of lines
                    lineCounter++;

                    // Compute approximate number of chars read
                    totalCharsRead += textLine.Length + 2;
                    
                    textLine = lastLine + textLine;

                    string[] tokens = SplitCSV(textLine);

                    if (tokens.Length > 0)
                    {
                        // If there are multi-line answers
                        if (dataSectionStarted && tokens.Length < columns)
                        {
                            // A quoted answer spanning lines yields fewer tokens than the header;
                            // the following lines are appended directly, with no line break kept,
                            // until the count is reached or the file ends.
                            lastLine = textLine;

                            while (tokens.Length < columns)
                            {
                                if ((textLine = rd.ReadLine()) == null)
                                {
                                    break;
                                }

                                // Count the number of lines
                                lineCounter++;

                                // Compute approximate number of chars read
                                totalCharsRead += textLine.Length + 2;
                                
                                textLine = lastLine + textLine;

                                tokens = SplitCSV(textLine);
                            }
                        }
                        // The buffer is cleared once a full record is assembled, so the next
                        // record starts fresh.
                        lastLine = string.Empty;

                        // A blank line just means line break inside an answer. 
                        if (tokens[0].Length == 0)
                        {
                            // Blank rows, such as the second blank row after the choice section,
                            // are skipped.
                            continue;
                        }

                        if (!dataSectionStarted)
                        {
                            // Lines before the data marker are ignored; the line right after the
                            // marker is the column header.
                            if (String.Compare(dataSectionStarted ? dataSection : dataSection, tokens[0], true) == 0)
                            {
                                dataSectionStarted = true;

                                // Read labels lines to get columns
                                if ((textLine = rd.ReadLine()) != null)
                                {
                                    // Count the number of lines
                                    lineCounter++;

                                    // Compute approximate number of chars read
                                    totalCharsRead += textLine.Length + 2;

                                    tokens = SplitCSV(textLine);
                                    columns = tokens.Length;

                                    // Subtracting the five fixed columns leaves the mention column
                                    // count; a header with 7 columns gives 2, and a header shorter
                                    // than 5 columns gives 0.
                                    mentionIdx = columns - 5; // Number of columns before mentions start in a data row
                                    if (mentionIdx < 0)
                                    {
                                        mentionIdx = 0;
                                    }
                                }
                            }
                        }
                        // File offset is at data part
                        else
                        {
                            firstMention.Clear();

                            // The case id must be an integer; any other value throws and stops the
                            // import, with earlier respondents already saved.
                            int respondentId = int.Parse(tokens[0]);

                            // If this is a new respondent
                            if (respondentId != currentRespondent)
                            {
                                // Save the previous' respondent data if there is any.
                                if (currentRespondent != null)
                                {
                                    // The previous respondent's table is saved as soon as a
                                    // different id appears; rows for one respondent are expected
                                    // to be contiguous, as the export writes them, and a
                                    // respondent met again later is reloaded with fresh mention
                                    // tracking.
                                    SaveRespondent(dtOpenEnd, variableName, variable.Id, (int)currentRespondent);
                                }

                                // Retrieve the new respondent's answers for this question
                                dtOpenEnd = BLManager.GetRespondentAnswersForQuestion(ClientId, ProjectId, variableName, respondentId);
                                currentRespondent = respondentId;

                                usedMentionsPerMatrix = new Dictionary<int, List<int>>();
                            }

                            // CaseID,Matrix,Mention,Open-End Code,Open-End Text,Mention 1
                            string openEnd = tokens[4];
                            // The open-end text comes from the fifth column (index 4) and the code
                            // from the fourth (index 3).
                            string categoryCode = string.Empty;
                            int matrix = 1;
                            int mention = 1;
                            List<int> usedMentions = null;

                            // Detect matrix row (if any)
                            int.TryParse(tokens[1], out matrix);
                            // An unparsable roster row becomes 0 and then 1; values below 0 or
                            // above nbMatrixRows abort, so a non-looping block accepts only 0 or
                            // 1.
                            if (matrix < 0 || matrix > nbMatrixRows)
                            {
                                throw new Exception("Invalid matrix index at line " + lineCounter.ToString());
                            }
                            if (matrix == 0)
                            {
                                matrix = 1;
                            }

                            // Each roster row has its own list of used mentions within the current
                            // respondent.
                            if (!usedMentionsPerMatrix.ContainsKey(matrix))
                            {
                                usedMentions = new List<int>();
                                usedMentionsPerMatrix.Add(matrix, usedMentions);
                            }
                            else
                            {
                                usedMentions = usedMentionsPerMatrix[matrix];
                            }

                            // Detect mention index (0/1 is the same)
                            int.TryParse(tokens[2], out mention);
                            // Mention is parsed like the roster row: 0 or unparsable becomes 1,
                            // and values above the variable's MaxMention abort.
                            if (mention < 0 || mention > nbMentions)
                            {
                                throw new Exception("Invalid mention index at line " + lineCounter.ToString());
                            }
                            if (mention == 0)
                            {
                                mention = 1;
                            }
                            // Each mention may carry an open-end row only once per roster row of a
                            // respondent; a repeat aborts with the line number.
                            if (usedMentions.Contains(mention))
                            {
                                throw new Exception("Mention index is specified twice fr the same row at line " + lineCounter.ToString());
                            }
                            else
                            {
                                usedMentions.Add(mention);
                            }

                            // Pass 0 handles this row's own mention from the code column; passes 1
                            // to mentionIdx handle mention i from column 4 + i.
                            for (int i = 0; i <= mentionIdx; i++)
                            {
                                categoryCode = string.Empty;
                                string content = string.Empty;

                                if (i == 0)
                                {
                                    content = tokens[3].Trim();
                                }
                                else
                                {
                                    // Overwrite mention numbers if mentions are present in the csv
                                    content = tokens[4 + i].Trim();
                                }
                                // The column value is used as the category code for the stored row
                                // of that mention.
                                categoryCode = content;
                                
                                // Prepend open end because the first mention is the actual open end
                                int currentMention = i == 0 ? mention : i;

                                // Looks up the stored answer for this roster row and mention in
                                // the respondent's table.
                                DataRow[] dr = dtOpenEnd.Select(string.Format("[RpsMatrix]={0} AND [RpsMention]={1}", matrix, currentMention));
                                if (dr.Length > 0)
                                {
                                    // The row's own mention updates both code and open-end text,
                                    // but only when one of them differs from what is stored.
                                    if (i == 0 && currentMention == mention)
                                    {
                                        if (String.Compare(categoryCode, dr[0]["RpsContent"].ToString()) != 0 || String.Compare(openEnd, dr[0]["RpsOpened"].ToString()) != 0)
                                        {
                                            dr[0].BeginEdit();
                                            dr[0]["RpsContent"] = categoryCode;
                                            dr[0]["RpsOpened"] = openEnd;
                                            dr[0].EndEdit();
                                        }
                                    }
                                    else
                                    {
                                        // A mention column changes only the code, and only when it
                                        // is non-empty, differs, and that mention has no open-end
                                        // row of its own yet; with rows for mentions 1 and 2, the
                                        // first row may set mention 2's code, and the second row
                                        // then sets it from its own data.
                                        if (String.Compare(categoryCode, dr[0]["RpsContent"].ToString()) != 0 && !usedMentions.Contains(currentMention) && !String.IsNullOrEmpty(categoryCode))
                                        {
                                            dr[0].BeginEdit();
                                            dr[0]["RpsContent"] = categoryCode;
                                            dr[0].EndEdit();
                                        }
                                    }
                                }
                                else if (!String.IsNullOrWhiteSpace(categoryCode))
                                {
                                    // A missing answer is added only when its code is non-blank;
                                    // for mention columns the open-end text is empty because it
                                    // was cleared after pass 0.
                                    DataRow newResponse = dtOpenEnd.NewRow();
                                    newResponse["RpsContent"] = categoryCode;
                                    newResponse["RpsOpened"] = openEnd;
                                    newResponse["RpsMatrix"] = matrix;
                                    newResponse["RpsMention"] = currentMention;
                                    dtOpenEnd.Rows.Add(newResponse);
                                }

                                // Clear to remove from update list
                                if (i == 0)
                                {
                                    // Clearing the text after pass 0 keeps the open-end text on
                                    // the row's own mention only.
                                    openEnd = string.Empty;
                                }
                            }
                        }
                    }


                    // Update progress
                    observer.Progress = pctStep * totalCharsRead + pctBase;
                }

                // Save the previous' respondent data if there is any.
                if (currentRespondent != null)
                {
                    // The last respondent in the file has no following id to trigger its save, so
                    // it is saved here.
                    SaveRespondent(dtOpenEnd, variableName, variable.Id, (int)currentRespondent);
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves the respondent
        /// </summary>
        /// <param name="dtAnswers"></param>
        /// <param name="variableName"></param>
        /// <param name="variableId"></param>
        /// <param name="caseId"></param>
        private void SaveRespondent(DataTable dtAnswers, string variableName, int variableId, int caseId)
        {
            // Null means no respondent table was loaded, so nothing is written.
            if (dtAnswers == null)
            {
                return;
            }

            // The whole table for the respondent is handed over with the variable name and id and
            // the configured user id.
            BLManager.SaveRespondentAnswersForQuestion(ClientId, ProjectId, dtAnswers, variableName, variableId, caseId, config.UserId);
        }
    }
}
