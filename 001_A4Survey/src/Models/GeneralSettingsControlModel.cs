using Evsano.API.Entities;

namespace A4Survey.Models
{
    /// <summary>
    /// The theme editor's display elements panel: which page elements the theme shows, and where it places the
    /// progress bar, the language selector, the navigation buttons, the survey shortcuts and the print responses button.
    /// A hidden element reads as 0, the None of its position or location.
    /// </summary>
    public class GeneralSettingsControlModel
    {
        public GeneralSettingsControlModel(ITheme theme)
        {
            PageHeaderShow = theme.PageHeaderVisible;
            PageFooterShow = theme.PageFooterVisible;
            PageTitleShow = theme.PageTitleVisible;
            QuestionNameShow = theme.QuestionNameVisible;
            QuestionTextShow = theme.QuestionLabelVisible;
            TooltipsShow = theme.TooltipsVisible;

            ProgressBarDropDownList = theme.ProgressBarVisible ? (int)theme.ProgressBarLocation : 0;
            LanguageSelectorDropDownList = theme.LanguageSelectorVisible ? (int)theme.LanguageSelectorLocation : 0;
            BackButtonDropDownList = theme.BackButtonVisible ? (int)theme.BackButtonDisplayPosition : 0;
            NextButtonDropDownList = theme.NextButtonVisible ? (int)theme.NextButtonDisplayPosition : 0;
            QuitButtonDropDownList = theme.QuitButtonVisible ? (int)theme.QuitButtonDisplayPosition : 0;
            ShortcutDropDownList = theme.SurveyShortcutVisible ? (int)theme.SurveyShorcutsLocation : 0;
            PrintResponsesDropDownList = theme.PrintResponsesButtonVisible ? (int)theme.PrintResponsesButtonLocation : 0;
        }

        public bool PageHeaderShow { get; set; }
        public bool PageFooterShow { get; set; }
        public bool PageTitleShow { get; set; }
        public bool QuestionNameShow { get; set; }
        public bool QuestionTextShow { get; set; }
        public bool TooltipsShow { get; set; }

        public int ProgressBarDropDownList { get; set; }
        public int LanguageSelectorDropDownList { get; set; }
        public int BackButtonDropDownList { get; set; }
        public int NextButtonDropDownList { get; set; }
        public int QuitButtonDropDownList { get; set; }
        public int ShortcutDropDownList { get; set; }
        public int PrintResponsesDropDownList { get; set; }
    }
}
