/*
 * Lets a control be handed the page definition it renders, set-only.
 */
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SurveyEngine.Web
{
    public interface IPageDefinitionControl
    {
        PageDefinition CurrentPage { set; }
    }
}
