/*
 * A serializable stack of respondent pages whose top is the current page and whose next element is
 * the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    /// <summary>
    /// Represents zero to many RespondentPage objects
    /// </summary>
    [Serializable]
    public class RespondentPages : Stack<RespondentPage>
    {
        public void AddPage(List<int> questionIds)
        {
            AddPage(questionIds, 1);
        }

        public void AddPage(List<int> questionIds, int matrix)
        {
            AddPage(new RespondentPage() { QuestionIds = questionIds, Matrix = matrix });
        }

        public void AddPage(RespondentPage page)
        {
            // Skips the push when the page equals the current top, so redisplaying the same page
            // does not grow the history.
            if (this.Count == 0 || !page.Equals(this.Peek()))
            {
                this.Push(page);
            }
        }

        public RespondentPage GetLastPage()
        {
            if (this.Count <= 1)
            {
                return null;
            }
            // Stack enumeration starts at the top, so index 1 is the previous page; fewer than two
            // pages gives null.
            return this.ElementAt(1);
        }
    }

}
