using System.Collections.Generic;
using Evsano.API;
using Evsano.API.Library;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// What the library browser's questions panel (Views/Shared/LibraryBrowser/_QuestionsPanel) lists: the
    /// questions found and the browser section they come from. Written from the questionnaire controller, which
    /// fills it for a browsed category or block and for a search.
    /// </summary>
    public class LibraryBrowserQuestionPanelDTO
    {
        public IEnumerable<QuestionDTO> Questions { get; set; }

        public QuestionBrowserSections Section { get; set; }
    }
}
