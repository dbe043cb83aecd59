/*
 * Wraps a database question together with its answer choices for definition-file export. The
 * constructor reads the choice rows for one language, strips HTML from each label when asked, and
 * stores label and code pairs in row order. ChoiceCount and Choices expose that list.
 */
using System.Collections.Generic;
using System.Collections;
using System.Data;
using Torrira.Business.Questionnaire;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.TXT
{
    public class QuestionWithChoicesDFN : QuestionDFN
    {
        public int ChoiceCount
        {
            get
            {
                return this.Choices.Count;
            }
        }

        /// <summary>
        /// Taken as given from the constructor argument. The codes loaded below are not examined to
        /// set it.
        /// </summary>
        private bool hasNumericChoices;
        public bool HasNumericChoices
        {
            get { return this.hasNumericChoices; }
        }
        public IList<ChoiceDFN> Choices { get { return this.choices; } }

        private IList<ChoiceDFN> choices = new List<ChoiceDFN>();
        public QuestionWithChoicesDFN(DBQuestion _dbQuestion, DTSExportVariable _exportDFN, string _language, bool _hasNumericChoices, bool _stripHtml)
            : base(_dbQuestion, _exportDFN)
        {
            this.hasNumericChoices = _hasNumericChoices;
            // Choices are appended in the order of the returned rows, so list index i matches row
            // i.
            foreach (DataRow choice in _dbQuestion.GetChoices(_language).Rows)
            {
                string label;
                // Only labels are stripped. Codes are copied as read from the Code column.
                if (_stripHtml)
                {
                    label = DefinitionFileExport.StripHTMLFromText(choice["Label"].ToString());
                }
                else
                {
                    label = choice["Label"].ToString();
                }
                Choices.Add(new ChoiceDFN(label, choice["Code"].ToString()));
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }

    }
}
