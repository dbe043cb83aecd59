/*
 * Question node of the cross-tab tree, holding its codes keyed by string and a link to its parent
 * code. It counts hits per alias the same way Code does and passes each one upward. IsLastLevel
 * marks the innermost question, which cuts Title to "" and ColumnSpan to 1.
 */
using System.Collections.Generic;

namespace Torrira.Reporting.CrossTab
{
    internal class Question : Dictionary<string, Code>
    {
        private string alias;
        private int columnIndex;
        private int rowIndex;
        private Code parent;
        private int siblingIndex;
        private bool isLastLevel = false;
        private CrossTabGridEngine.CalculationType calculationType = CrossTabGridEngine.CalculationType.ResponseBase;
        private Totals totals = new Totals();
        private Dictionary<string, string> previousRespondentForQuestion = new Dictionary<string, string>();


        public Question(string _alias, int _siblingIndex, int _columnIndex, int _rowIndex, Code _parent, CrossTabGridEngine.CalculationType _calculationType)
        {
            this.alias = _alias;
            this.columnIndex = _columnIndex;
            this.rowIndex = _rowIndex;
            this.parent = _parent;
            this.calculationType = _calculationType;
            this.siblingIndex = _siblingIndex;
        }

        /// <summary>
        /// Aliases along the first branch joined by " x ", where the last-level question adds
        /// nothing. Example: root → Q1 → code → Q2 (last level) gives " x Q1".
        /// </summary>
        public string Title
        {
            get
            {
                if (this.isLastLevel) return "";

                if (this.Count == 0) return " x " + this.alias;
                foreach (Code c in this.Values)
                {
                    return " x " + this.alias + c.Title;
                }
                return " x " + this.alias;
            }
        }

        public string CodeChaine
        {
            get
            {
                if (this.parent != null)
                {
                    return this.parent.CodeChaine;
                }

                return "";
            }
        }

        /// <summary>
        /// Delegates to the parent code, so a question without a parent throws.
        /// </summary>
        public Code GetRoot
        {
            get { return this.Parent.GetRoot; }
        }

        public int SiblingIndex
        {
            get
            {
                return this.siblingIndex;
            }
        }

        public string Alias
        {
            get { return this.alias; }
        }

        public int ColumnIndex
        {
            get { return this.columnIndex; }
        }

        public int RowIndex
        {
            get { return this.rowIndex; }
        }

        public bool IsLastLevel
        {
            get { return this.isLastLevel; }
            set { this.isLastLevel = value; }
        }

        /// <summary>
        /// Direct codes only, not deeper ones.
        /// </summary>
        public int CodeCount
        {
            get
            {
                return this.Count;
            }
        }

        /// <summary>
        /// Example: a non-last question with 3 codes, each holding one last-level question, spans
        /// 3.
        /// </summary>
        public int ColumnSpan
        {
            get
            {
                if (this.IsLastLevel) return 1;
                int ret = 0;

                foreach (Code code in Values)
                {
                    ret += code.ColumnSpan;
                }
                return ret;
            }
        }

        /// <summary>
        /// Same rule as Code.TotalHit: a lazy zero Total, with mentions under ResponseBase and
        /// respondents otherwise.
        /// </summary>
        public double TotalHit(string _questionAlias)
        {
            if (!this.totals.ContainsKey(_questionAlias))
            {
                this.totals.Add(_questionAlias, new Total());
            }
            if (this.calculationType == CrossTabGridEngine.CalculationType.ResponseBase) return this.totals[_questionAlias].TotalMention;

            return this.totals[_questionAlias].TotalRespondent;
        }

        /// <summary>
        /// A mention is always added, and a respondent only when the id changes from the previous
        /// call for this alias. The hit then goes on to the parent code.
        /// </summary>
        public void IncrementTotalHit(string _respondentId, string _questionAlias)
        {
            if (!this.totals.ContainsKey(_questionAlias))
            {
                this.previousRespondentForQuestion.Add(_questionAlias, "");
                this.totals.Add(_questionAlias, new Total());
            }

            this.totals[_questionAlias].TotalMention++;


            if (this.previousRespondentForQuestion[_questionAlias] != _respondentId)
            {
                this.totals[_questionAlias].TotalRespondent++;
            }

            this.previousRespondentForQuestion[_questionAlias] = _respondentId;

            if (this.Parent != null)
            {
                this.Parent.IncrementTotalHit(_respondentId, _questionAlias);
            }
        }

        public override string ToString()
        {
            double nbRespondent = 0;
            foreach (Total total in this.totals.Values)
            {
                nbRespondent += total.TotalRespondent;
            }

            return this.alias + "[" + nbRespondent.ToString() + "]";

        }

        /// <summary>
        /// Sums the codes' column spans, so it equals ColumnSpan except at the last level, where
        /// ColumnSpan is 1.
        /// </summary>
        public int RowCount
        {
            get
            {
                int ret = 0;

                foreach (Code code in Values)
                {
                    ret += code.ColumnSpan;
                }
                return ret;
            }
        }

        public Code Parent
        {
            get
            {
                return this.parent;
            }
        }
    }
}
