/*
 * Builds history pages for a project, choosing RespondentQuitPage when the page opens on the
 * project's quit-button branch question and a plain RespondentPage otherwise.
 */
using System.Collections.Generic;
using Torrira.SurveyEngine.BLL.Context;
using System.Linq;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    public class RespondentPageFactory
    {
        IProject project;

        public RespondentPageFactory(IProject project)
        {
            this.project = project;
        }
        /// <summary>
        /// Creates a RespondentPage object, or a RespondentQuitPage when the first question is the quit button's target.
        /// </summary>
        public RespondentPage Create(List<int> questionIds, int blockId, int matrix)
        {
            RespondentPage p = null;

            // Only the first id is checked; an empty list yields 0 from FirstOrDefault, so it
            // becomes a quit page when the setting is also 0.
            if (questionIds.FirstOrDefault() == project.Settings.QuitButtonBranchToQuestionId)
            {
                p = new RespondentQuitPage();
            }

            if (p == null)
            {
                p = new RespondentPage();
            }

            // The caller's list is stored by reference, not copied.
            p.QuestionIds = questionIds;
            p.BlockId = blockId;
            p.Matrix = matrix;

            return p;

        }
    }
}
