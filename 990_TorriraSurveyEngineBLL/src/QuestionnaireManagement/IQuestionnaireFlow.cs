/*
 * Moves a respondent through the questionnaire. Each navigation call (next, previous, shortcut, a
 * given question, current page, recalculated flow) returns the PageDefinition to show, and the
 * sequence and per-respondent flow are also exposed.
 */
using System.Collections.Generic;
using Torrira.SurveyEngine.BLL.SessionManagement;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
    public interface IQuestionnaireFlow
    {
        IQuestionnaireSequence QuestionnaireSequence { get; }

        IEnumerable<SequenceElement> GetRespondentQuestionnaireFlow(int respondentId);

        PageDefinition GoToNextPage();

        PageDefinition GoToPreviousPage();

        PageDefinition GoToShortcutPage(int shortcutId);

        PageDefinition GetCurrentPage();

        PageDefinition RecalculateRespondentQuestionsFlow(SequenceQuestion sequenceQuestion, RespondentQuestionSequence respondentSequence, bool returnNextPage, bool isStartOrResumeQuestion);

        PageDefinition GoToQuestionPage(SequenceQuestion question);

        string Compiled { get; }
    }
}
