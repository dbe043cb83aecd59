/*
 * Holds a string-keyed table of respondent values and walks the export variables to build StatXP
 * variable definitions through VarSysteme and QueToVar. CreateFile first calls VarSysteme for
 * fourteen system slots numbered 2 through 15. It then visits variables from index 1 onward,
 * skipping system-information variables and questions with zero code width or answer count.
 */
using System.Collections;
using System.IO;
using System.Text;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.TXT
{
    public class StatXPExport
    {
        VarXP LaVariable;
        private Encoding outputEncoder;
        bool stripHtml = false;

        /// <summary>
        /// Hashtable.Add throws on a duplicate key, and Get's string cast fails for TXTResponse
        /// values.
        /// </summary>
        private Hashtable respondentItem = new Hashtable();

        public StatXPExport(Encoding _encoder)
        {
            this.outputEncoder = _encoder;
        }

        // Indexer declaration. 
        public object this[string _index]
        {
            get { return this.respondentItem[_index]; }
        }

        public bool ContainsKey(string _key)
        {
            return respondentItem.ContainsKey(_key);
        }

        public void Add(string _key, string _value)
        {
            respondentItem.Add(_key, _value);
        }

        public void Add(string _key, TXTResponse _value)
        {
            respondentItem.Add(_key, _value);
        }

        public string Get(string key)
        {
            return (string)respondentItem[key];
        }

        public void Clear()
        {
            respondentItem.Clear();
        }

        /// <summary>
        /// Questions are found by DisplayName, whereas the SPSS export uses Name. A matrix question
        /// gets one QueToVar call per row with 1-based indexes, so MatrixLength 3 gives 1, 2, 3;
        /// other questions get a single call with 0.
        /// </summary>
        public void CreateFile(Stream _output, DTSExportVariables _variables, int _projectId, string _destinationFile, int _repondantCount, bool _openEnds, string _selectedLanguage, bool _stripHtml)
        {
            stripHtml = _stripHtml;

            int Longueur, No;
            DBQuestion question;
            DBQuestionnaire lofDBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);

            Longueur = _variables.Count;

            No = 0;
            const int num_first_int_var = 1;
            int offset_first_q = 2;

            // i starts at offset_first_q and runs for 14 iterations, each passing the first
            // interview variable number, 1, to VarSysteme.
            for (int i = offset_first_q; i < offset_first_q + 14; i++)
            {
                No++;
                this.VarSysteme(i, num_first_int_var);
            }

            for (int i = num_first_int_var; i < Longueur; i++)
            {
                if (!(_variables[i] is DTSExportSystemInformationVariable))
                {
                    question = lofDBQuestionnaire.GetQuestionByAlias(_variables[i].DisplayName);
                    var variable = _variables[i];
                    if (question.CodeWidth != 0 && question.MaxAnswers != 0)
                    {
                        if (question.MatrixLength > 0)
                        {
                            for (int j = 0; j < question.MatrixLength; j++)
                            {
                                this.QueToVar(j + 1, question);
                            }
                        }
                        else
                        {
                            this.QueToVar(0, question);
                        }
                        No++;
                    }
                }
            }
        }

        public void VarSysteme(int NoSysteme, int NoINT)
        {
        }

        public void QueToVar(int IndiceMatrice, DBQuestion _question)
        {
        }
    }
}
