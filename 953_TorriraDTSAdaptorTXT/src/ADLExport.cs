using System;
using System.IO;
using System.Text;
using Torrira.Business.Questionnaire;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.TXT
{
    /// <summary>
    /// Writes the data layout (.adl) of the fixed-column data file from what its caller hands it:
    /// the number of cases and the record width, then one line per variable with its record,
    /// first and last column and label, and the open-ends when they are exported.
    /// </summary>
    public class ADLExport : DefinitionFileExport
    {
        private readonly Encoding outputEncoder;

        public ADLExport(Encoding _encoder)
        {
            outputEncoder = _encoder;
        }

        public void CreateFile(string _fileName, DTSExportVariables _variables, int _projectId, bool _openEnds, string _language,
            int _maxRecordWidth, bool _stripHtml, int _respondentCount)
        {
            DBQuestionnaire questionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);
            using (StreamWriter writer = new StreamWriter(_fileName, false, outputEncoder))
            {
                writer.NewLine = "\r\n";
                writer.WriteLine("SURVEY \"" + questionnaire.Name + "\"");
                writer.WriteLine("CASES " + _respondentCount);
                writer.WriteLine("RECORDWIDTH " + _maxRecordWidth);
                for (int i = 0; i < _variables.Count; i++)
                {
                    DTSExportVariable variable = _variables[i];
                    DBQuestion question = variable is DTSExportSystemInformationVariable ? null : questionnaire.GetQuestionByAlias(variable.Name);
                    int width = question == null ? Math.Max(1, variable.FieldLength) : Math.Max(1, question.CodeWidth * question.MaxAnswers * new MatrixList(question).Count);
                    string label = question == null ? variable.ShortName ?? variable.Name : question.GetLongLabel(_language);
                    writer.WriteLine(string.Format("VARIABLE {0} RECORD {1} COLUMNS {2}-{3} \"{4}\"", variable.Name, Math.Max(1, variable.PositionRecord),
                        variable.PositionColumn, variable.PositionColumn + width - 1, (_stripHtml ? StripHTMLFromText(label) : label).Replace("\"", "'")));
                    if (_openEnds && question != null && question.HasOpenEnds)
                    {
                        writer.WriteLine("OPENEND O_" + question.Alias);
                    }
                }
            }
        }
    }
}
