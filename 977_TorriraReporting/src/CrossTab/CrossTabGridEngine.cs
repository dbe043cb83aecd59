/*
 * Builds a nested tree of questions and choice codes for a cross-tab grid, then counts respondents
 * into the tree's leaves. CreateTree must run first. It adds one Question per alias at each level
 * and one Code per choice code, recursing under each code until the last level, and advances
 * column indexes by each code's ColumnSpan. IncrementRespondent then follows a respondent's
 * answers down the matching branches and records a hit on each childless code it reaches. TENDENCY
 * answers are turned from dates into bucket numbers before they are matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Torrira.Reporting.GenericReportRequest.xml;

namespace Torrira.Reporting.CrossTab
{
    [Serializable]
    internal class CrossTabGridEngine : CrossTabReport
    {
        public enum CalculationType
        {
            RespondentBase,
            ResponseBase,
        }

        /// <summary>
        /// Set by the constructor and passed to every Question and Code that CreateTree builds, so
        /// the whole tree shares one calculation type.
        /// </summary>
        CalculationType calculationType = CalculationType.ResponseBase;

        #region Members

        /// <summary>
        /// Raised once per IncrementRespondent call, even when none of the respondent's answers
        /// match the tree.
        /// </summary>
        private double sampleSize;

        private string tableTitle = "";
        private string breakdownValue = "";

        public string BreakdownValue
        {
            get
            {
                return breakdownValue;
            }
            set
            {
                breakdownValue = value;
            }
        }

        private readonly Code enginTree;
        private readonly int tableIndex;

        #endregion

        #region Constructor
        public CrossTabGridEngine(GenericReportRequest.xml.Report _config, string _language, int _projectIndex, bool _includeTitleAndDesc, int _tableIndex, CalculationType _calculationType, int _timeZoneId)
            : base(_config, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId)
        {
            // The root has no parent and zero indexes, and CreateTree hangs the first-level
            // questions under it.
            enginTree = new Code("ROOT", "ROOT", 0, 0, 0, null, _calculationType);
            tableIndex = _tableIndex;
            calculationType = _calculationType;
        }
        #endregion

        #region Public Methods
        public string TableTitle
        {
            get
            {
                string title = enginTree.Title;
                // A leading " x " is cut off, so " x Age" is returned as "Age".
                if (title.StartsWith(" x "))
                    title = title.Substring(3);

                return title;
            }
        }

        public int TableIndex
        {
            get
            {
                return this.tableIndex;
            }
        }

        public Code TreeRoot
        {
            get
            {
                return enginTree;
            }
        }

        public double SampleSize
        {
            get
            {
                return sampleSize;
            }
        }

        public void IncrementRespondent(Respondent _resp)
        {
            sampleSize++;
            IncrementRespondentRecurcive(_resp, enginTree);
        }

        /// <summary>
        /// Answers for aliases or codes that are not in the tree are skipped. A matching code with
        /// children continues the search beneath it for the same respondent, while a childless code
        /// records the hit with the respondent id and the question alias.
        /// </summary>
        private void IncrementRespondentRecurcive(Respondent _respondent, Code _leafQuestions)
        {
            foreach (string questionAlias in _respondent.Keys)
            {
                if (!_leafQuestions.ContainsKey(questionAlias)) continue;

                Question currLeafQuestion = _leafQuestions[questionAlias];
                var responses = _respondent.GetResponsesPerQuestion(questionAlias);
                foreach (string responseCode in responses)
                {
                    string leafQuestionResponseCode = responseCode.Trim();

                    if (questionAlias == "TENDENCY")
                    {
                        // TENDENCY codes in the tree are bucket numbers, so the raw date answer
                        // has to be converted before the lookup.
                        leafQuestionResponseCode = ConvertResponseCode(leafQuestionResponseCode);
                    }

                    if (!currLeafQuestion.ContainsKey(leafQuestionResponseCode)) continue;

                    Code val = currLeafQuestion[leafQuestionResponseCode];
                    if (val.Count > 0)
                    {
                        IncrementRespondentRecurcive(_respondent, val);
                    }
                    else
                    {
                        val.IncrementTotalHit(_respondent.RespondentId, currLeafQuestion.Alias);
                    }
                }
            }
        }

        /// <summary>
        /// Gives the number of whole days from the range start (Days), or the months from the first
        /// of the start month (Months), integer-divided by duration. For example, with Days and
        /// duration 7, a date 15 days after the start gives 15 / 7 = 2, which returns "2". Any
        /// other unit leaves converted at 0. An answer that is not a date makes Convert.ToDateTime
        /// throw, and a duration of 0 makes the division throw.
        /// </summary>
        private string ConvertResponseCode(string _responseCode)
        {
            DateTime date = Convert.ToDateTime(_responseCode);
            int duration = config.CrossTable.Tendency.duration;
            int converted = 0;

            FilterDateTimeRange range = FilterDateTimeTools.GetRange(config);

            if (config.CrossTable.Tendency.unit == tendencyUnit.Days)
            {
                converted = (date - range.StartDate).Days;
            }

            if ((config.CrossTable.Tendency.unit == tendencyUnit.Months))
            {
                DateDifference diff = new DateDifference(new DateTime(range.StartDate.Year, range.StartDate.Month, 1), date);
                converted = diff.Years * 12 + diff.Months;
            }

            int calculatedCode = converted / duration;
            return calculatedCode.ToString();
        }

        public void CreateTree(List<List<string>> _questionsByLevel)
        {
            RecurseCreateTree(0, 0, _questionsByLevel, enginTree);
        }

        private void RecurseCreateTree(int _level, int _columnIndex, List<List<string>> _questions, Code _questionsNode)
        {
            // This return stops the recursion once every level in the list has been built.
            if (_level >= _questions.Count) return;

            // are we at leaf
            bool lastLevel = (_level + 1) == _questions.Count; // since we index from 0

            // how many sibling we have seen so far
            int siblingIndex = 0;
            foreach (string qAlias in _questions[_level])
            {
                // Create wrapping question
                Question question = new Question(qAlias, siblingIndex, _columnIndex, _level, _questionsNode, this.calculationType);
                _questionsNode.Add(qAlias, question); // alias , question/parent

                question.IsLastLevel = lastLevel;

                siblingIndex++; // for next question on same level

                int leafIndex = 0;

                // Choice codes are read from the first table of the result, and the first column
                // of each row is the code alias.
                foreach (System.Data.DataRow choiceCodeRow in this.GetChoiceCodes(qAlias).Tables[0].Rows)
                {
                    string leafAlias = (string)choiceCodeRow[0];
                    Code leaf;
                    string label = this.GetCodeLabel(qAlias, leafAlias);

                    if (lastLevel)
                    {
                        // Leaves on the last level take their target index from the parent code's
                        // CodeCount plus the level, so CodeCount 3 at level 1 gives 4.
                        int targetIndex = question.Parent.CodeCount + _level;
                        leaf = new Code(leafAlias, label, leafIndex, _columnIndex, targetIndex, question, this.calculationType);
                        question.Add(leafAlias, leaf);
                    }
                    else
                    {
                        leaf = new Code(leafAlias, label, leafIndex, _columnIndex, _level, question, this.calculationType);
                        question.Add(leafAlias, leaf);
                        // recursion
                        RecurseCreateTree(_level + 1, _columnIndex, _questions, leaf);
                    }

                    // Only non-last levels move the column on by the code's ColumnSpan, so the
                    // next sibling code starts after the columns its subtree takes. Last-level
                    // codes share one column index and are told apart by leafIndex. Because the
                    // column index is passed by value, these changes never reach the caller.
                    if (!lastLevel)
                        _columnIndex += leaf.ColumnSpan;

                    leafIndex++;
                }
            }
        }
        #endregion
    }
}
