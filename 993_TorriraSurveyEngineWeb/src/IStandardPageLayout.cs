/*
 * Describes the regions of a standard survey page layout. It has header and footer bars, slots
 * that take HTML content, and top and bottom pairs of navigation, shortcut, progress, language and
 * print controls, plus engine information. Its methods push the page title, block name, errors and
 * skip-link text into the layout. They also let a theme change which controls are visible and let
 * page settings adjust the main div.
 */
namespace Torrira.SurveyEngine.Web
{
    using System.Web.UI;
    using BLL.QuestionnaireManagement;
    using Evsano.API.Entities;

    public interface IStandardPageLayout
    {
        Control HeaderBar { get; }
        Control FooterBar { get; }

        IContentControl PageHeader { get; }
        IContentControl PageFooter { get; }
        IContentControl QuestionContainer { get; }

        SurveyBaseControl NavigationBarTop { get; }
        SurveyBaseControl NavigationBarBottom { get; }

        SurveyBaseControl ShortcutsBarTop { get; }
        SurveyBaseControl ShortcutsBarBottom { get; }

        SurveyBaseControl ProgressBarTop { get; }
        SurveyBaseControl ProgressBarBottom { get; }
        SurveyBaseControl LanguageSelectorTop { get;}
        SurveyBaseControl LanguageSelectorBottom { get;}

        SurveyBaseControl PrintResponsesButtonTop { get; }
        SurveyBaseControl PrintResponsesButtonBottom { get; }
        ISurveyEngineInformationControl SurveyEngineInformation { get; }

        void ApplyMainDivAdvancedSettings(PageDefinition page);
        void ChangeUserControlsVisibility(ITheme theme);
        void UpdatePageTitle(string title);
        void UpdatePageBlockName(string blockName);
        void UpdateErrors(string errors, string errorImage);
        void UpdateSkipLinkText(string text);
    }
}
