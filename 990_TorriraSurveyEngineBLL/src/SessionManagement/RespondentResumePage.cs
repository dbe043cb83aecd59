/*
 * Resume page built from an existing page, sharing its block, matrix and question id list;
 * Position and LastDisplayOrder keep their defaults.
 */
using System;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    /// <summary>
    /// Represents the resume page
    /// </summary>
    [Serializable]
    public class RespondentResumePage : RespondentPage
    {
        public RespondentResumePage(RespondentPage page)
        {
            this.BlockId = page.BlockId;
            this.Matrix = page.Matrix;
            this.QuestionIds = page.QuestionIds;
        }
    }
}
