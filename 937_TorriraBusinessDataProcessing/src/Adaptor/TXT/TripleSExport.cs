/*
 * Describes the columns of the fixed-column TXT data file in Triple-S, either as .SSS text
 * (WriteHeader then CreateFile) or as XML (WriteHeaderXML then CreateFileXML, which closes the sss
 * element the header opens). Both bodies call InitializeProject before reading questionnaireName.
 * Both take their variables from GetVariables, which turns each exported column into a name,
 * label, type, column range and coded values. The two writers differ only in syntax and in how
 * they protect text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using Evsano.API.SAT;

namespace Torrira.Business.DataProcessing.Adaptor.TXT
{
    /// <summary>
    /// Writes the Triple-S description of the fixed-column TXT data file, as the classic .SSS text
    /// (WriteHeader + CreateFile) or as Triple-S XML (WriteHeaderXML + CreateFileXML): one
    /// variable per exported column with its positions, and the choices of its variable.
    /// </summary>
    public class TripleSExport : DefinitionFileExport
    {
        public TripleSExport(IQuestionnaireContext questionnaireContext, VariablesCache variablesCache, DTSTaskConfiguration config, System.Text.Encoding encoder)
            : base(questionnaireContext, variablesCache, config, encoder)
        {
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
            /// First and last column of the field in the data record, both inclusive, as
            /// GetVariables derives them.
            /// </summary>
            public int Start;
            public int Finish;
            /// <summary>
            /// Choice code and label pairs in choice position order; empty when the variable has no
            /// choices.
            /// </summary>
            public List<KeyValuePair<string, string>> Values = new List<KeyValuePair<string, string>>();
        }

        public void WriteHeader(Stream output)
        {
            WriteIndent(output, "SSS version 1.1");
            WriteIndent(output, "DATE \"" + DateTime.Now.ToString("dd-MM-yyyy") + "\"");
            WriteIndent(output, "TIME \"" + DateTime.Now.ToString("HH:mm") + "\"");
        }

        public void CreateFile(Stream output, IEnumerable<ExportVariableInfo> exportVariables, int clientId, int projectId)
        {
            InitializeProject(clientId, projectId);
            WriteIndent(output, "SURVEY");
            // The text form delimits strings with double quotes, so double quotes inside the
            // title, labels and value labels become apostrophes; names are written as they are.
            WriteIndent(output, "  TITLE \"" + questionnaireName.Replace("\"", "'") + "\"");
            WriteIndent(output, "  RECORD A");
            // Variables are numbered 1, 2, 3 ... in the order GetVariables returns them.
            int ident = 1;
            foreach (SssVariable variable in GetVariables(exportVariables))
            {
                WriteIndent(output, "    VARIABLE " + ident++ + " " + variable.Type.ToUpperInvariant());
                WriteIndent(output, "      NAME \"" + variable.Name + "\"");
                WriteIndent(output, "      LABEL \"" + variable.Label.Replace("\"", "'") + "\"");
                // A one-column field at column 5 gives POSITION 5; a field four columns wide from
                // column 5 gives POSITION 5 TO 8.
                WriteIndent(output, "      POSITION " + variable.Start + (variable.Finish > variable.Start ? " TO " + variable.Finish : ""));
                if (variable.Values.Count > 0)
                {
                    WriteIndent(output, "      VALUES");
                    foreach (KeyValuePair<string, string> value in variable.Values)
                    {
                        WriteIndent(output, "        " + value.Key + " \"" + value.Value.Replace("\"", "'") + "\"");
                    }
                }
                WriteIndent(output, "    END VARIABLE");
            }
            WriteIndent(output, "  END RECORD");
            WriteIndent(output, "END SURVEY");
        }

        public void WriteHeaderXML(Stream output, int clientId, int projectId)
        {
            // The declared encoding is the WebName of the encoder the export was given, such as
            // utf-8.
            WriteIndent(output, "<?xml version=\"1.0\" encoding=\"" + outputEncoder.WebName + "\"?>");
            WriteIndent(output, "<sss version=\"1.2\">");
            WriteIndent(output, "<date>" + DateTime.Now.ToString("dd-MM-yyyy") + "</date><time>" + DateTime.Now.ToString("HH:mm") + "</time>");
        }

        public void CreateFileXML(Stream output, IEnumerable<ExportVariableInfo> exportVariables, int clientId, int projectId)
        {
            InitializeProject(clientId, projectId);
            // SecurityElement.Escape turns <, >, &, " and ' into entities, so text keeps its
            // quotes here instead of having them swapped as in the .SSS form.
            WriteIndent(output, "<survey><title>" + SecurityElement.Escape(questionnaireName) + "</title><record ident=\"A\">");
            int ident = 1;
            foreach (SssVariable variable in GetVariables(exportVariables))
            {
                // Unlike the text form, the type stays lower case and finish is written even when
                // it equals start; each variable is written as one line.
                string text = "<variable ident=\"" + ident++ + "\" type=\"" + variable.Type + "\">"
                    + "<name>" + SecurityElement.Escape(variable.Name) + "</name>"
                    + "<label>" + SecurityElement.Escape(variable.Label) + "</label>"
                    + "<position start=\"" + variable.Start + "\" finish=\"" + variable.Finish + "\"/>";
                if (variable.Values.Count > 0)
                {
                    text += "<values>" + string.Concat(variable.Values.Select(value => "<value code=\"" + SecurityElement.Escape(value.Key) + "\">" + SecurityElement.Escape(value.Value) + "</value>")) + "</values>";
                }
                WriteIndent(output, text + "</variable>");
            }
            // Closes the record and survey opened above and the sss element that WriteHeaderXML
            // opened.
            WriteIndent(output, "</record></survey></sss>");
        }

        /// <summary>
        /// System variables are character fields of their length; a variable is single (one
        /// answer among choices), multiple (several), quantity (numeric) or character, over the
        /// columns its answers take.
        /// </summary>
        private List<SssVariable> GetVariables(IEnumerable<ExportVariableInfo> exportVariables)
        {
            var result = new List<SssVariable>();
            foreach (ExportVariableInfo exportVariable in exportVariables)
            {
                // System variables get no choices: they are character fields as wide as
                // FieldLength. For example, column 1 with length 10 gives columns 1 to 10, and a
                // length of 0 still takes one column.
                if (exportVariable.IsSystemVariable)
                {
                    result.Add(new SssVariable
                    {
                        Name = exportVariable.VariableName,
                        Label = exportVariable.DTSVariable.DisplayName ?? exportVariable.VariableName,
                        Type = "character",
                        Start = exportVariable.ColumnPosition,
                        Finish = exportVariable.ColumnPosition + Math.Max(1, exportVariable.DTSVariable.FieldLength) - 1
                    });
                    continue;
                }
                VariableInfo info = exportVariable.VariableInfo;
                // Only choices with a non-blank value become codes, ordered by position; a
                // variable without a choice list gets none.
                var choices = info.Variable.ChoiceList == null ? new Evsano.API.Entities.IChoice[0] : info.Variable.ChoiceList.Choices.Where(c => !string.IsNullOrWhiteSpace(c.Value)).OrderBy(c => c.Position).ToArray();
                // The question text labels the variable, falling back to the variable name; HTML
                // is removed only when stripHtml is set.
                string label = GetQuestionText(info.Variable.Question) ?? info.Variable.Name;
                // Any choice makes the variable single, or multiple when more than one mention is
                // kept (MaxMention above 1). Without choices, a numeric variable is quantity and
                // any other is character. Finish uses ColumnWidth the way the system branch uses
                // FieldLength.
                var variable = new SssVariable
                {
                    Name = exportVariable.VariableName,
                    Label = stripHtml ? StripHTMLFromText(label) : label,
                    Type = choices.Length > 0 ? (info.MaxMention > 1 ? "multiple" : "single") : (IsNumeric(info) ? "quantity" : "character"),
                    Start = exportVariable.ColumnPosition,
                    Finish = exportVariable.ColumnPosition + Math.Max(1, info.ColumnWidth) - 1
                };
                foreach (var choice in choices)
                {
                    // A choice without text still gets its code, with an empty label.
                    string choiceLabel = GetChoiceText(choice) ?? string.Empty;
                    variable.Values.Add(new KeyValuePair<string, string>(choice.Value, stripHtml ? StripHTMLFromText(choiceLabel) : choiceLabel));
                }
                result.Add(variable);
            }
            return result;
        }
    }
}
