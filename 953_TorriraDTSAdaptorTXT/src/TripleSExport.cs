/*
 * Describes the layout of a fixed-column data file in Triple-S, either as .SSS text lines written
 * to a stream or as XML appended to a StringBuilder. Both paths share GetVariables, which turns
 * each matched export variable into one Triple-S variable with its first and last column and its
 * choice codes. A question's open-ends kept in the record add a further character variable. On
 * each path the header call comes first: WriteHeaderXML opens the sss element that CreateFileXML
 * closes, and WriteHeader writes the version lines that CreateFile's SURVEY block follows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using Torrira.Business.Questionnaire;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.TXT
{
    /// <summary>
    /// Writes the Triple-S description of the fixed-column data file, as the classic .SSS text
    /// (WriteHeader + CreateFile) or as Triple-S XML (WriteHeaderXML + CreateFileXML): one
    /// variable per export variable with its columns, and the choices of its question.
    /// </summary>
    public class TripleSExport : DefinitionFileExport
    {
        /// <summary>
        /// Encoding of every line that Write puts on the stream; the XML path does not use it,
        /// since it only appends to the caller's StringBuilder.
        /// </summary>
        private readonly Encoding outputEncoder;

        public TripleSExport(Encoding _encoder)
        {
            outputEncoder = _encoder;
        }

        /// <summary>
        /// One Triple-S variable: name, label, type, first and last column, and coded values.
        /// </summary>
        private class SssVariable
        {
            public string Name;
            public string Label;
            public string Type;
            /// <summary>
            /// Start and Finish are inclusive columns, so a one-column field has Finish equal to
            /// Start.
            /// </summary>
            public int Start;
            public int Finish;
            public List<KeyValuePair<string, string>> Values = new List<KeyValuePair<string, string>>();
        }

        public void WriteHeader(Stream _output, DTSExportVariables _variables)
        {
            Write(_output, "SSS version 1.1");
            Write(_output, "DATE \"" + DateTime.Now.ToString("dd-MM-yyyy") + "\"");
            Write(_output, "TIME \"" + DateTime.Now.ToString("HH:mm") + "\"");
            Write(_output, "ORIGIN \"Torrira Command Center\"");
        }

        public void CreateFile(Stream _output, DTSExportVariables _variables, int _projectId, string _language, bool _stripHtml,
            int _openEndLength, ExportTask.OpenEndDisposition _openEndDisposition, bool _openEnds)
        {
            DBQuestionnaire questionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);
            Write(_output, "SURVEY");
            Write(_output, "  TITLE \"" + questionnaire.Name + "\"");
            Write(_output, "  RECORD A");
            // Variables are numbered from 1 in output order, open-end variables included, so the
            // numbers of later variables shift when a question gains or loses its open-end
            // variable.
            int ident = 1;
            foreach (SssVariable variable in GetVariables(questionnaire, _variables, _language, _stripHtml, _openEndLength, _openEndDisposition, _openEnds))
            {
                Write(_output, "    VARIABLE " + ident++ + " " + variable.Type.ToUpperInvariant());
                Write(_output, "      NAME \"" + variable.Name + "\"");
                // The label sits between double quotes, so any double quote inside it becomes a
                // single quote; choice labels below get the same treatment.
                Write(_output, "      LABEL \"" + variable.Label.Replace("\"", "'") + "\"");
                // The TO part is left out for a one-column field: Start 10 and Finish 12 give
                // POSITION 10 TO 12, while Start and Finish both 10 give POSITION 10.
                Write(_output, "      POSITION " + variable.Start + (variable.Finish > variable.Start ? " TO " + variable.Finish : ""));
                if (variable.Values.Count > 0)
                {
                    Write(_output, "      VALUES");
                    foreach (KeyValuePair<string, string> value in variable.Values)
                    {
                        Write(_output, "        " + value.Key + " \"" + value.Value.Replace("\"", "'") + "\"");
                    }
                }
                Write(_output, "    END VARIABLE");
            }
            Write(_output, "  END RECORD");
            Write(_output, "END SURVEY");
        }

        public void WriteHeaderXML(StringBuilder _xml, DTSExportVariables _variables, int _projectId)
        {
            _xml.Append("<sss version=\"1.2\"><date>").Append(DateTime.Now.ToString("dd-MM-yyyy")).Append("</date><time>")
                .Append(DateTime.Now.ToString("HH:mm")).Append("</time><origin>Torrira Command Center</origin>");
        }

        public void CreateFileXML(StringBuilder _xml, DTSExportVariables _variables, int _projectId, string _language, bool _stripHtml,
            int _openEndLength, ExportTask.OpenEndDisposition _openEndDisposition, bool _openEnds)
        {
            DBQuestionnaire questionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);
            // SecurityElement.Escape replaces the XML special characters of names and labels, so
            // quotes are kept here rather than swapped. Unlike the text form, the XML position
            // always carries both start and finish.
            _xml.Append("<survey><title>").Append(SecurityElement.Escape(questionnaire.Name)).Append("</title><record ident=\"A\">");
            int ident = 1;
            foreach (SssVariable variable in GetVariables(questionnaire, _variables, _language, _stripHtml, _openEndLength, _openEndDisposition, _openEnds))
            {
                _xml.Append("<variable ident=\"").Append(ident++).Append("\" type=\"").Append(variable.Type).Append("\">")
                    .Append("<name>").Append(SecurityElement.Escape(variable.Name)).Append("</name>")
                    .Append("<label>").Append(SecurityElement.Escape(variable.Label)).Append("</label>")
                    .Append("<position start=\"").Append(variable.Start).Append("\" finish=\"").Append(variable.Finish).Append("\"/>");
                if (variable.Values.Count > 0)
                {
                    _xml.Append("<values>");
                    foreach (KeyValuePair<string, string> value in variable.Values)
                    {
                        _xml.Append("<value code=\"").Append(SecurityElement.Escape(value.Key)).Append("\">").Append(SecurityElement.Escape(value.Value)).Append("</value>");
                    }
                    _xml.Append("</values>");
                }
                _xml.Append("</variable>");
            }
            // Closes the record and survey opened here and the sss element opened by
            // WriteHeaderXML.
            _xml.Append("</record></survey></sss>");
        }

        /// <summary>
        /// System variables are character fields of their length; a question is single (one
        /// answer with choices), multiple (several answers), quantity (numeric mask) or character,
        /// over all its matrix cells, followed by its open-ends when they are kept in the record.
        /// </summary>
        private static List<SssVariable> GetVariables(DBQuestionnaire _questionnaire, DTSExportVariables _variables, string _language,
            bool _stripHtml, int _openEndLength, ExportTask.OpenEndDisposition _openEndDisposition, bool _openEnds)
        {
            var result = new List<SssVariable>();
            for (int i = 0; i < _variables.Count; i++)
            {
                DTSExportVariable exportVariable = _variables[i];
                // System information variables never look up a question; any other export variable
                // whose name matches no question alias gets a null question and produces no
                // Triple-S variable.
                DBQuestion question = exportVariable is DTSExportSystemInformationVariable ? null : _questionnaire.GetQuestionByAlias(exportVariable.Name);
                if (question == null)
                {
                    if (exportVariable is DTSExportSystemInformationVariable)
                    {
                        // A system variable takes its ShortName, or its Name when that is null, as
                        // label; column 1 with field length 8 spans columns 1 to 8, and a length
                        // of 0 or less still takes one column.
                        result.Add(new SssVariable { Name = exportVariable.Name, Label = exportVariable.ShortName ?? exportVariable.Name, Type = "character",
                            Start = exportVariable.PositionColumn, Finish = exportVariable.PositionColumn + Math.Max(1, exportVariable.FieldLength) - 1 });
                    }
                    continue;
                }
                // A question's columns are its code width times its answer count times its matrix
                // cells: width 2, 3 answers and 4 cells give 24 columns, so a question starting at
                // column 10 ends at 33.
                int width = question.CodeWidth * question.MaxAnswers * new MatrixList(question).Count;
                string label = question.GetLongLabel(_language);
                // Any choices make the question single, or multiple when MaxAnswers is above 1;
                // without choices it is quantity when numeric, else character.
                var variable = new SssVariable
                {
                    Name = question.Alias,
                    Label = _stripHtml ? StripHTMLFromText(label) : label,
                    Type = question.ChoiceCount > 0 ? (question.MaxAnswers > 1 ? "multiple" : "single") : (question.IsNumeric ? "quantity" : "character"),
                    Start = exportVariable.PositionColumn,
                    Finish = exportVariable.PositionColumn + Math.Max(1, width) - 1
                };
                // Each choice becomes one coded value: its code and its label in the export
                // language, stripped like the question label.
                for (int c = 0; c < question.ChoiceCount; c++)
                {
                    string choiceLabel = question.GetChoiceLabel(c, _language);
                    variable.Values.Add(new KeyValuePair<string, string>(question.GetChoiceCode(c), _stripHtml ? StripHTMLFromText(choiceLabel) : choiceLabel));
                }
                result.Add(variable);
                // Open-ends get their own variable only when they are exported, the question has
                // them and they are placed in the record.
                if (_openEnds && question.HasOpenEnds && _openEndDisposition == ExportTask.OpenEndDisposition.InTheRecord)
                {
                    // They start right after the question's codes, column 34 in the example above;
                    // with 50 characters an open-end, 3 answers and 4 cells they span 600 columns,
                    // 34 to 633, under the name O_ plus the alias.
                    int start = GetOpendStartPosition(exportVariable, question);
                    result.Add(new SssVariable { Name = "O_" + question.Alias, Label = variable.Label, Type = "character",
                        Start = start, Finish = start + Math.Max(1, _openEndLength * question.MaxAnswers * new MatrixList(question).Count) - 1 });
                }
            }
            return result;
        }

        /// <summary>
        /// Encodes the line with the encoding given to the constructor and ends it with CRLF.
        /// </summary>
        private void Write(Stream _output, string _line)
        {
            byte[] bytes = outputEncoder.GetBytes(_line + "\r\n");
            _output.Write(bytes, 0, bytes.Length);
        }
    }
}
