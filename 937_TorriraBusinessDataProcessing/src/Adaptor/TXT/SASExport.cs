/*
 * Writes a SAS program describing the fixed-width data file. It contains a proc format with one
 * value set per question, a data step whose input lists each field's columns, a label section and
 * a format section. CreateFile makes five passes over the non-system variables with nonzero
 * width×mentions, writing each section's header and then one entry per variable. Pass 1 writes
 * nothing and only stores the last variable's PositionRank in lastQuestions, which later writers
 * compare against before appending ';'. previousRecordNumber carries over between variables, so
 * the input section writes a #record prefix only when the record changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Resources;

namespace Torrira.Business.DataProcessing.Adaptor.TXT
{
    #region SAS Export
    public class SASExport : DefinitionFileExport
    {
        #region Variables

        private const string DOL_R = "$R";
        private const char TIRET = '-';
        private const string END_COMMENT = " */";
        private const string COMMENT_SAS = "/* ";
        private const char TERMINATOR_SAS = ';';
        /// <summary>
        /// Counts the value lines written by QuestionToSASFormat and is reset to 0 by CreateFile.
        /// </summary>
        private int writtenCodes;
        /// <summary>
        /// Set in pass 1 to the PositionRank of the last written variable.
        /// </summary>
        private int lastQuestions;
        /// <summary>
        /// Holds the record of the previous data-section variable, which AddRecordPrefix compares
        /// to the current record.
        /// </summary>
        private int previousRecordNumber = 1;
        /// <summary>
        /// Width that names are padded to by FormatTab, so values line up in a column.
        /// </summary>
        private const int TAB2_SAV = 35;
        private const string SuffixeMatrice = "_R";
        private const string SuffixeMention = "M";
        private const string SUFFIX_FORMAT = "_F";

        private const string LABEL_DELIMITOR = "\"";

        #endregion Variables

        /// <summary>
        /// Values 1 to 5 match the section numbers of the loop in CreateFile.
        /// </summary>
        private enum SAS_SECTION
        {
            Unused = 1, ProcFormat, Data, Label, Format
        }

        #region Constructors

        public SASExport(IQuestionnaireContext questionnaireContext, VariablesCache variablesCache, DTSTaskConfiguration config, Encoding encoder)
            : base(questionnaireContext, variablesCache, config, encoder)
        {
        }

        #endregion Constructors

        #region Methods

        public void CreateFile(Stream output, IEnumerable<ExportVariableInfo> exportVariables, int clientId, int projectId, string destinationFile, int respondentCount)
        {
            InitializeProject(clientId, projectId);

            // Reject system vars
            exportVariables = exportVariables.Where(v => !v.IsSystemVariable);

            // A value of 0 means no preference is set, so LRECL is derived from the last variable
            // below.
            int maxRecordWidth = config.GetIntParameter("MaxRecordWidth", 0); // SPSS Preferences

            // Max throws on an empty sequence, as does Last below, so at least one non-system
            // variable is required.
            int nCards = exportVariables.Max(v => v.DTSVariable.PositionRecord);
            writtenCodes = 0;

            string recordInfo = " LRECL=" + maxRecordWidth.ToString() + " ";
            if (maxRecordWidth == 0)
            {
                ExportVariableInfo expVarInfo = exportVariables.Last();
                VariableInfo variableInfo = expVarInfo.VariableInfo;
                // With the last variable at column 120, code width 2 and 3 mentions, LRECL is
                // 120+6-1=125.
                recordInfo = string.Format(" LRECL={0} ", expVarInfo.ColumnPosition + variableInfo.CodeWidth * variableInfo.MaxMention - 1);
            }

            string cardInfo = " N=" + nCards.ToString() + " ";
            // N= is written only when a respondent spans more than one record.
            if (nCards <= 1)
                cardInfo = "";

            for (int section = 1; section <= 5; section++)
            {
                switch (section)
                {
                    case 2:
                    {
                        // ProcFormat 
                        WriteIndent(output, "/*  - Torrira Command Center -  */");
                        WriteIndent(output, COMMENT_SAS + DateTime.Now.ToString() + END_COMMENT);
                        WriteIndent(output, "proc format ;");
                    }
                    break;
                    case 3:
                    {
                        WriteIndent(output, "data " + questionnaireName + ";");
                        // The data file is assumed to sit next to the destination with ".spl"
                        // replaced by ".txt".
                        WriteIndent(output, "  infile  \"" + destinationFile.Replace(".spl", ".txt") + "\"" + recordInfo + cardInfo + ";");
                        WriteIndent(output, "  input");
                    }
                    break;
                    case 4:
                    {
                        WriteIndent(output, "label");
                    }
                    break;
                    case 5:
                    {
                        WriteIndent(output, "format");
                    }
                    break;
                }

                foreach (ExportVariableInfo expVarInfo in exportVariables)
                {
                    VariableInfo variableInfo = expVarInfo.VariableInfo;
                    IVariable variable = variableInfo.Variable;

                    // Variables with zero width or zero mentions are skipped in every pass,
                    // including pass 1.
                    if (variableInfo.CodeWidth * variableInfo.MaxMention == 0)
                        continue;

                    switch (section)
                    {
                        case 1:
                        {
                            lastQuestions = expVarInfo.DTSVariable.PositionRank;
                        }
                        continue;
                        case 2:
                        {
                            QuestionToSASFormat(output, variableInfo);
                        }
                        continue;
                        case 3:
                        {
                            QuestionToSASData(output, expVarInfo);
                        }
                        continue;
                        case 4:
                        {
                            QuestionToSASLabels(output, expVarInfo);
                        }
                        continue;
                        // Only section 5 breaks out of the switch to reach
                        // QuestionToSASDataFormat. Every other section continues to the next
                        // variable.
                        case 5:
                            break;
                        default:
                            continue;
                    }
                    QuestionToSASDataFormat(output, expVarInfo);
                }

                // The input section closes with "#n" for n records before the shared ";" line.
                if (section == (int)SAS_SECTION.Data && nCards > 1)
                {
                    WriteIndent(output, "#" + nCards.ToString() + " ");
                }
                WriteIndent(output, ";");
                // Only the proc format and format sections end with "run ;".
                if (section == (int)SAS_SECTION.ProcFormat || section == (int)SAS_SECTION.Format)
                    WriteIndent(output, "run ;");
            }
        }

        private void QuestionToSASFormat(Stream output, VariableInfo variableInfo)
        {
            IVariable variable = variableInfo.Variable;

            // Questions without choices get no value set.
            if (variable.ChoiceList == null || variable.ChoiceList.Choices.Count() <= 0)
                return;

            IChoice[] orderedChoices =
                    variable.ChoiceList.Choices
                    .Where(c => !string.IsNullOrWhiteSpace(c.Value))
                    .OrderBy(c => c.Position)
                    .ToArray();

            // q_Index ends as the index of the last choice whose trimmed value has no "$R" after
            // position 0. Its line gets " ;", which closes the value statement.
            int q_Index = 0;
            for (int i = 0; i < orderedChoices.Count(); i++)
            {
                string val = orderedChoices[i].Value.Trim();
                if (val.IndexOf(DOL_R) <= 0)
                    q_Index = i;
            }

            int index = 0;
            string text = "  value ";

            // Non-numeric variables get a character format, for example "value $Q1_F".
            if (!IsNumeric(variableInfo))
                text += "$";
            text = FormatTab(text + variableInfo.Variable.Name + SUFFIX_FORMAT, TAB2_SAV);

            for (int i = 0; i < orderedChoices.Count(); i++)
            {
                string val = orderedChoices[i].Value.Trim();
                if (val.IndexOf(DOL_R) <= 0)
                {
                    index += 1;
                    writtenCodes += 1;

                    if (!IsNumeric(variableInfo))
                        val = "\"" + val + "\"";
                    // The first value line carries the padded "value name_F" header. Later lines
                    // are padded with spaces to the same column.
                    if (index == 1)
                        val = text + val;
                    else
                        val = FormatTab("  ", TAB2_SAV) + val;

                    // Since val is already longer than 5 characters, this only adds one space
                    // before " = ".
                    val = FormatTab(val, 5) + " = ";
                    val = val + "\"" + CleanUpLabel(GetChoiceText(orderedChoices[i]) ?? string.Empty) + "\"";

                    if (i == q_Index)
                        val += " ;";

                    WriteIndent(output, val);
                }
            }
        }

        private void QuestionToSASData(Stream output, ExportVariableInfo exportVariableInfo)
        {
            VariableInfo variableInfo = exportVariableInfo.VariableInfo;
            if (variableInfo.CodeWidth <= 0 || variableInfo.MaxMention <= 0)
                return;

            bool isAlpha = !IsNumeric(variableInfo);
            
            ArrayList stringList = new ArrayList();
            // Variables without a valid column or record write nothing but still update
            // previousRecordNumber.
            if (exportVariableInfo.ColumnPosition <= 0 || exportVariableInfo.DTSVariable.PositionRecord <= 0)
            {
                stringList.Clear();
                previousRecordNumber = exportVariableInfo.DTSVariable.PositionRecord;
                return;
            }

            // One input line is written per mention. With Q3 at column 40, width 2 and 2 mentions,
            // the lines are "Q3M1 40-41" and "Q3M2 42-43".
            for (int i = 0; i < variableInfo.MaxMention; i++)
            {
                string text = AddRecordPrefix(exportVariableInfo.DTSVariable.PositionRecord, previousRecordNumber);
                string text2 = variableInfo.Variable.Name;
                if (variableInfo.MaxMention > 1)
                    text2 += SuffixeMention + (i + 1);

                // Variables in looping blocks get "_R" plus their Matrix value, for example
                // "Q3M1_R2".
                if (variableInfo.Variable.Question.Block.EnableLooping)
                    text2 += SuffixeMatrice + exportVariableInfo.Matrix;

                if (isAlpha)
                    text2 += " $ ";

                text = FormatTab(text + text2, TAB2_SAV);
                text += PositionSAS(exportVariableInfo, i);

                if (exportVariableInfo.DTSVariable.PositionRank == lastQuestions &&
                    i == variableInfo.MaxMention && exportVariableInfo.Matrix == variableInfo.MaxLoopSize)
                    text = text + TERMINATOR_SAS;

                WriteIndent(output, text);
            }
            stringList.Clear();
            previousRecordNumber = exportVariableInfo.DTSVariable.PositionRecord;
        }

        private string PositionSAS(ExportVariableInfo exportVariableInfo, int mention)
        {
            int codeWidth = exportVariableInfo.VariableInfo.CodeWidth;

            int colOffsetMention = codeWidth * mention;
            // With column 40, width 2 and mention 1, the position is 42 and the text is "42-43".
            // Width 1 gives just "42".
            int position = exportVariableInfo.ColumnPosition + colOffsetMention;
            string text = position.ToString();

            if (codeWidth > 1)
            {
                text += TIRET + (position + codeWidth - 1).ToString();
            }

            return text;
        }

        private void QuestionToSASLabels(Stream output, ExportVariableInfo exportVariableInfo)
        {
            VariableInfo variableInfo = exportVariableInfo.VariableInfo;
            IVariable variable = variableInfo.Variable;

            string questionText = (GetQuestionText(variable.Question) ?? string.Empty).Trim();
            string questionShortText = (GetQuestionShortText(variable.Question) ?? string.Empty).Trim();

            // Questions with neither text nor short text get no label.
            if (questionText.Count() + questionShortText.Count() <= 0)
            {
                return;
            }
            string matrixVar, mentionText;
            if (variable.Question.Block.EnableLooping)
                matrixVar = SuffixeMatrice + exportVariableInfo.Matrix;
            else
                matrixVar = "";

            for (int i = 0; i < variableInfo.MaxMention; i++)
            {
                if (variableInfo.MaxMention > 1)
                    mentionText = SuffixeMention + (i + 1);
                else
                    mentionText = "";

                string text = FormatTab("  " + variableInfo.Variable.Name + mentionText + matrixVar + " = ", TAB2_SAV);
                // The long and short texts are concatenated with no separator.
                text = text + "\"" + CleanUpLabel(questionText + questionShortText) + "\"";

                if (exportVariableInfo.DTSVariable.PositionRank == lastQuestions && exportVariableInfo.Matrix == variableInfo.MaxLoopSize && i == variableInfo.MaxMention)
                    text = text + TERMINATOR_SAS;

                WriteIndent(output, text);
            }
        }

        private void QuestionToSASDataFormat(Stream output, ExportVariableInfo exportVariableInfo)
        {
            VariableInfo variableInfo = exportVariableInfo.VariableInfo;
            if (variableInfo.Variable.ChoiceList == null || variableInfo.Variable.ChoiceList.Choices.Count() <= 0)
                return;

            string matrixVar;
            if (variableInfo.Variable.Question.Block.EnableLooping)
                matrixVar = SuffixeMatrice + exportVariableInfo.Matrix;
            else
                matrixVar = "";

            var variableNameText = string.Empty;

            if (variableInfo.MaxMention > 1)
            {
                // For Q4 with matrix suffix "_R2" and 3 mentions, this gives the range
                // "Q4M1_R2-Q4M3_R2".
                variableNameText = string.Format("{0}{3}1{1}-{0}{3}{2}{1}", variableInfo.Variable.Name, matrixVar, variableInfo.MaxMention, SuffixeMention);
            }
            else
            {
                variableNameText = variableInfo.Variable.Name + matrixVar;
            }

            string text = FormatTab("  " + variableNameText + " ", TAB2_SAV);
            // The format name is the variable name plus "_F.", prefixed with "$" for non-numeric
            // variables, so it matches the value set written in section 2.
            text = text + (IsNumeric(variableInfo) ? "" : "$") + variableInfo.Variable.Name + SUFFIX_FORMAT + ".";

            if (exportVariableInfo.DTSVariable.PositionRank == lastQuestions && exportVariableInfo.Matrix == variableInfo.MaxLoopSize)
                text = text + TERMINATOR_SAS;

            WriteIndent(output, text);
        }

        private string AddRecordPrefix(int _recordNumber, int _previousRecordNumber)
        {
            // Record 1 or below, or an unchanged record, gives two spaces. A change to record 3
            // gives "#3 ".
            if (_recordNumber <= 1)
                return "  ";

            if (_recordNumber != _previousRecordNumber)
                return "#" + _recordNumber.ToString() + " ";

            return "  ";
        }

        private string FormatTab(string textString, int tabulation)
        {
            string result = textString;

            // Pads to tabulation+1 characters, then adds one space. "ab" with 5 becomes 7
            // characters, and longer text only gains one space.
            for (int index = textString.Length; index <= tabulation; index++)
            {
                result += " ";
            }
            return result + " ";
        }

        private string CleanUpLabel(string label)
        {
            if (stripHtml)
            {
                label = StripHTMLFromText(label);
            }
            // Double quotes become two single quotes so they cannot end the quoted SAS label.
            label = label.Replace(LABEL_DELIMITOR, "''");
            label = label.Replace("¶", " "); // Block access in excel ...
            return label;
        }

        #endregion Methods
    }

    #endregion SAS Export
}
