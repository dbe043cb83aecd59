/*
 * A serializable page in a respondent's history: the question ids shown together with their block
 * and matrix, where Equals treats pages alike when block, matrix and question ids agree.
 */
using System.Collections.Generic;
using System;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    /// <summary>
    /// Represents a page in the respondent's history
    /// </summary>
    [Serializable]
    public class RespondentPage
    {
        public int Position { get; set; }
        public int? LastDisplayOrder { get; set; }
        public List<int> QuestionIds
        {
            get { return _questionIds; }
            set { _questionIds = value; }
        }
        public int BlockId { get; set; }
        public int Matrix
        {
            get { return _matrix; }
            set { _matrix = value; }
        }


        /// <summary>
        /// Question order does not matter: ids [3,5] and [5,3] with the same block and matrix are
        /// equal. Position and LastDisplayOrder are ignored, and subclasses compare by the same
        /// fields; non-page objects fall back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            var page = obj as RespondentPage;
            if (page != null)
            {
                if (BlockId == page.BlockId && Matrix == page.Matrix && QuestionIds.Count == page.QuestionIds.Count)
                {
                    foreach (var questionId in QuestionIds)
                    {
                        if (!page.QuestionIds.Contains(questionId))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// A new page starts with an empty id list and matrix 1.
        /// </summary>
        private List<int> _questionIds = new List<int>();
        private int _matrix = 1;
    }
}
