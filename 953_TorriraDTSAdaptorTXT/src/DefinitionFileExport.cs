using System.Text.RegularExpressions;
using Torrira.Business.Questionnaire;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.TXT
{
    /// <summary>
    /// Base of the definition file writers (SPSS, SAS, SPL, Quantum, VarXP...) of the TXT export.
    /// </summary>
    public class DefinitionFileExport
    {
        /// <summary>
        /// Removes the &lt;...&gt; tags, then the {...} blocks, of a label.
        /// </summary>
        public static string StripHTMLFromText(string _label)
        {
            if (_label == null)
            {
                return string.Empty;
            }
            return Regex.Replace(Regex.Replace(_label, "<(.|\\n)*?>", string.Empty), "{(.|\\n)*?}", string.Empty);
        }

        /// <summary>
        /// Column where the open-ends of a question start when they are kept in the record: right
        /// after the codes of all its matrix cells.
        /// </summary>
        protected static int GetOpendStartPosition(DTSExportVariable _variable, DBQuestion _question)
        {
            return _variable.PositionColumn + _question.CodeWidth * _question.MaxAnswers * new MatrixList(_question).Count;
        }
    }

    /// <summary>
    /// A response kept by a definition file writer under its key.
    /// </summary>
    public class TXTResponse
    {
    }
}
