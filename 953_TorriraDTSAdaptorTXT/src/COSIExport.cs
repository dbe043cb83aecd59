/*
 * Builds a COSI script that describes the columns of a fixed-column data file and writes it to a
 * caller-supplied stream. CreateFile walks the export variables in order, looks up each one's
 * question, and collects a plan line and a variable block into two lists. It then writes a header,
 * the [PlanSaisie] section and the [Variable] section, each line encoded with the given encoding
 * and ended with CRLF. The per-call stripHtml field is shared with CleanString, so it is set at
 * the start of CreateFile before any label is cleaned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Torrira.Business.Questionnaire;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.TXT
{
    /// <summary>
    /// Writes the COSI script (.sct) of the fixed-column data file: a [PlanSaisie] section giving
    /// each variable's columns, then a [Variable] section with its type (S single, M multiple,
    /// Q real, L text), title, columns and coded values.
    /// </summary>
    public class COSIExport : DefinitionFileExport
    {
        private const int MaxVariableLength = 35;
        private readonly Encoding outputEncoder;
        private bool stripHtml;

        public COSIExport(Encoding _encoder)
        {
            outputEncoder = _encoder;
        }

        public void CreateFile(Stream _output, DTSExportVariables _variables, int _projectId, string _destinationFile, int _respondentCount,
            bool _openEnds, string _language, bool _stripHtml, int _openEndLength, ExportTask.OpenEndDisposition _openEndDisposition)
        {
            stripHtml = _stripHtml;
            DBQuestionnaire questionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);
            var plan = new List<string>();
            var variables = new List<string>();
            for (int i = 0; i < _variables.Count; i++)
            {
                DTSExportVariable exportVariable = _variables[i];
                // System-information variables are never looked up, and a name that matches no
                // question alias gives null and is skipped below.
                DBQuestion question = exportVariable is DTSExportSystemInformationVariable ? null : questionnaire.GetQuestionByAlias(exportVariable.Name);
                // Questions without codes, and system variables, are not described.
                if (question == null || question.CodeWidth == 0 || question.MaxAnswers == 0)
                {
                    continue;
                }
                string type = FindVariableType(question);
                int first = exportVariable.PositionColumn;
                int width = question.CodeWidth;
                // Text variables carry their width, choice questions the range of their numeric
                // codes, and others nothing. For example, codes "1","2","9" give "1 - 9", written
                // "(1-9)" in the V line but with spaces in the L line.
                string interval = type == "L" ? width.ToString() : (question.ChoiceCount == 0 ? "" : GetInterval(question));
                string position = "(" + first;
                // For example, with first 10, width 2 and MaxAnswers 3, type M gives "(10-11 *
                // 3)", width 1 gives "(10 *3)", and type S with width 2 gives "(10-11)".
                if (type == "M" && width <= 1)
                {
                    position += " *" + question.MaxAnswers;
                }
                else if (type == "M")
                {
                    position += "-" + (first + width - 1) + " * " + question.MaxAnswers;
                }
                else
                {
                    position += "-" + (first + width - 1);
                }
                position += ")";

                variables.Add("V = " + question.Alias + " " + type + "(" + interval.Replace(" ", "") + ") \"" + CleanString(question.GetLongLabel(_language)) + "\"");
                variables.Add("F = Saisie" + position);
                if (question.ChoiceCount > 0)
                {
                    variables.Add("L = " + interval);
                    for (int c = 0; c < question.ChoiceCount; c++)
                    {
                        string choiceText = CleanString(question.GetChoiceLabel(c, _language));
                        if (choiceText.Length >= 5 && choiceText.StartsWith("Rebut"))
                        {
                            // The text after the sixth character follows "Rebut / ". For example,
                            // "Rebut autre" gives "Rebut / autre", and "Rebut" alone gives an
                            // empty remainder.
                            variables.Add("    Rebut / " + choiceText.Substring(Math.Min(6, choiceText.Length)));
                        }
                        else
                        {
                            variables.Add("     " + question.GetChoiceCode(c) + "  / " + choiceText);
                        }
                    }
                }
                variables.Add("");
                // Aliases are padded to 35 characters but never cut, so a longer alias shifts its
                // "=".
                plan.Add(question.Alias.PadRight(MaxVariableLength) + "= Saisie" + position);
            }

            Write(_output, ";========================================================================");
            // The current local time is written in the current culture's format.
            Write(_output, "; Script généré par Torrira Command Center   " + DateTime.Now.ToString());
            Write(_output, "; Questionnaire: " + questionnaire.Name);
            Write(_output, ";========================================================================");
            Write(_output, "[PlanSaisie]");
            plan.ForEach(line => Write(_output, line));
            Write(_output, "");
            Write(_output, ";========================================================================");
            Write(_output, "[Variable]");
            variables.ForEach(line => Write(_output, line));
        }

        /// <summary>
        /// M: several answers among choices; S: one answer among choices or an integer mask ($E);
        /// Q: a real mask ($R) without choices; L: text.
        /// </summary>
        private static string FindVariableType(DBQuestion _question)
        {
            // Only a mask longer than two characters yields a prefix, so a mask of exactly two
            // characters reads as having none.
            string mask = _question.Mask.Length > 2 ? _question.Mask.Substring(0, 2) : "";
            if (_question.MaxAnswers > 1 && _question.ChoiceCount > 0)
            {
                return "M";
            }
            if (_question.MaxAnswers == 1 && (_question.ChoiceCount > 0 || mask == "$E"))
            {
                return "S";
            }
            if (_question.ChoiceCount == 0)
            {
                return mask == "$R" ? "Q" : "L";
            }
            // Reached only when choices exist and MaxAnswers is below 1. The caller already skips
            // 0, so that leaves a negative count.
            return "X";
        }

        /// <summary>
        /// Lowest and highest numeric codes, e.g. "1 - 3".
        /// </summary>
        private static string GetInterval(DBQuestion _question)
        {
            int min = int.MaxValue;
            int max = int.MinValue;
            for (int c = 0; c < _question.ChoiceCount; c++)
            {
                int code;
                if (int.TryParse(_question.GetChoiceCode(c), out code))
                {
                    min = Math.Min(min, code);
                    max = Math.Max(max, code);
                }
            }
            // With no numeric code at all, the interval is "0 - 0".
            if (min == int.MaxValue)
            {
                min = 0;
                max = 0;
            }
            return min + " - " + max;
        }

        private string CleanString(string _text)
        {
            if (string.IsNullOrWhiteSpace(_text))
            {
                return string.Empty;
            }
            // Double quotes become "^" so they cannot end the quoted title. Tabs become spaces,
            // and brace groups such as "{Q1}" are removed, so "Age {Q1} ans" becomes "Age  ans".
            string text = new Regex(@"{.[^}]*}").Replace(_text.Replace("\"", "^").Replace("\t", " "), "");
            return (stripHtml ? StripHTMLFromText(text) : text).Trim();
        }

        private void Write(Stream _output, string _line)
        {
            // Each line is encoded on its own with GetBytes, which writes no byte-order mark. The
            // stream is neither flushed nor closed here.
            byte[] bytes = outputEncoder.GetBytes(_line + "\r\n");
            _output.Write(bytes, 0, bytes.Length);
        }
    }
}
