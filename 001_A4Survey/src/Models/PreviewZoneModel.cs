/*
 * Builds the model for the theme preview zone. It renders the theme's CSS and each question's
 * custom CSS, wraps each question in a PreviewZoneQuestionModel, and resolves the translated
 * title, header, footer and error label. It also derives layout values: container width and
 * horizontal position, plus the four frames for theme id 0. Everything is computed once in the
 * constructor, using a ThemeManager built over the theme. Both CSS builders scope rules by
 * rewriting every newline followed by "." into a prefix with the class "theme" plus the theme id.
 * For example, ".question" on a new line becomes ".theme5 .question", so the rules match only
 * inside an element carrying that class.
 */
using System;
using Evsano.API;
using System.Collections.Generic;
using System.Linq;
using Evsano.Data;
using Evsano.API.Entities;
using Evsano.API.SAT;
using A4Survey.StateManagement;
using Torrira.SAT.BLL;
using Evsano.API.Themes;
using Evsano.API.Enums;
using A4Survey.Helpers;
using MelviVio.Web.Controls.Manager;
using MelviVio.Web.Controls;
using Evsano.API.SurveyControls;
using System.Text;
using System.Text.RegularExpressions;
using Evsano.API.SurveyEngine;
using System.Web;
namespace A4Survey.Models
{
    public class PreviewZoneModel
    {
        /// <summary>
        /// A displayBlockId of 0 shows every question; otherwise only questions in that block are
        /// rendered. A null question list leaves Questions null and QuestionCSS empty.
        /// </summary>
        public PreviewZoneModel(int surveyId, List<IQuestion> questions, int displayBlockId, ITheme theme, bool displayBlockThemeOverridden, string language)
        {
            // The manager and the PageSetup properties are read first because the page position,
            // the container width and, for theme 0, the frames all come from them.
            Manager = new ThemeManager(theme, false);
            ThemeProperties properties = Manager.GetThemeProperties(ThemeElementType.PageSetup);
            
            // Each question model renders its HTML only when its block is displayed.
            if (questions != null) { Questions = questions.Select(question => new PreviewZoneQuestionModel(question, displayBlockId, language)).ToArray(); }
            Language = language;
            ThemeId = theme.Id;
         
            ThemeCSS = GetThemeCss(theme, language);
            QuestionCSS = GetQuestionCss(questions, theme, language);
            Theme = theme;
            // May open a questionnaire context when the theme has no title text.
            PageTitleLabel = GetSurveyTitle(surveyId, theme, language);
            PageHeaderLabel = LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.PageHeader, language, true);
            PageFooterLabel = LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.PageFooter, language, true);
            PageHeaderLabelMobile = LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.PageHeaderMobile, language, true);
            PageFooterLabelMobile = LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.PageFooterMobile, language, true);
            PageHeaderShow = theme.PageHeaderVisible;
            PageTitleShow = theme.PageTitleVisible;
            PageFooterShow = theme.PageFooterVisible;
            UsePageHeaderMobile = theme.UsePageHeaderMobile;
            UsePageFooterMobile = theme.UsePageFooterMobile;
            EnableBacklink = theme.EnableBacklink;
            // Falls back to "none" when the page setup has no float.
            PageSetupHorizontalPosition = properties.GetPropertyValue("float", "none");
            DisplayBlockThemeOverridden = displayBlockThemeOverridden;

            int width;
            // Only a whole number counts as a width: "800" gives "800px", while a missing value or
            // something like "80%" gives "100%".
            if (properties.GetPropertyValue("width") != null && Int32.TryParse(properties.GetPropertyValue("width"), out width))
            {
                PreviewZoneContainerWidth = width.ToString() + "px";
            }
            else
            {
                PreviewZoneContainerWidth = "100%";
            }
            string errorMessageUrl = LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.ErrorMessageImage, language, false);
            // With no error image, the error element gets a hidden class and ErrorMessageImageSrc
            // stays null. Otherwise only the source is set and the class stays null.
            if (String.IsNullOrEmpty(errorMessageUrl))
            {
                ErrorMessageImageClass = "errorMessage mustToggle hidden";
            }
            else
            {
                ErrorMessageImageSrc = errorMessageUrl;
            }

            // The culture is built from the language name, and CultureInfo throws
            // CultureNotFoundException for a name it does not recognise.
            ErrorMessageLabel = Resources.Labels.ResourceManager.GetString("Theme_ErrorMessage", new System.Globalization.CultureInfo(language, true));

            // Frames are read only for theme id 0. Other themes leave every frame property null.
            if (ThemeId == 0)
            {
                //LS-17499 - Get themeproperties for frame
                properties = Manager.GetThemeProperties(ThemeElementType.FrameTop);
                TopFrameContent = properties.GetPropertyValue("html", String.Empty); ;
                // The size defaults to "0", so a missing size gives "0px" and "40" gives "40px".
                TopFrameSize = properties.GetPropertyValue("size", "0") + "px";

                properties = Manager.GetThemeProperties(ThemeElementType.FrameRight);
                RightFrameContent = properties.GetPropertyValue("html", String.Empty);
                RightFrameSize = properties.GetPropertyValue("size", "0") + "px";

                properties = Manager.GetThemeProperties(ThemeElementType.FrameBottom);
                BottomFrameContent = properties.GetPropertyValue("html", String.Empty);
                BottomFrameSize = properties.GetPropertyValue("size", "0") + "px";

                properties = Manager.GetThemeProperties(ThemeElementType.FrameLeft);
                LeftFrameContent = properties.GetPropertyValue("html", String.Empty);
                LeftFrameSize = properties.GetPropertyValue("size", "0") + "px";
            }
        }

        /// <summary>
        /// Asks each question's standard control for custom CSS, but only when the control reports
        /// SupportQuestionCss, and initializes it with the question and language first. The chunks
        /// are joined, each ending in a newline, and wrapped in a style tag. The scoping replace
        /// then prefixes every rule that starts a line.
        /// </summary>
        public string GetQuestionCss(List<IQuestion> questions, ITheme theme, string language)
        {
            string cssString = string.Empty;
            if (questions != null)
            {                
                foreach (IQuestion question in questions)
                {
                    IWebSurveyControl surveyControl = QuestionTypeManagerFactory.Instance.GetManager(question.Type).GetStandardControl() as IWebSurveyControl;
                    if (surveyControl.SupportQuestionCss)
                    {
                        surveyControl.Initialize(new DefaultControlDataProvider(question, language));
                        var customCss = surveyControl.RenderQuestionCss() ?? string.Empty;
                        if (!string.IsNullOrEmpty(customCss))
                        {
                            // Adds a newline only when one is missing, so the next chunk's first
                            // selector starts a line and the scoping replace catches it.
                            cssString += customCss + (customCss.EndsWith("\n") ? "" : "\n");
                        }
                    }

                }
                if (!string.IsNullOrEmpty(cssString))
                {
                    // The opening tag ends in a newline so the first rule also starts a line and
                    // gets scoped. The closing tag's line does not start with "." and is left
                    // alone.
                    cssString = "<style type='text/css' class='customQuestionStyle'>\n" + cssString + "\n</style>";
                }

            }


            // Example: "\n.answer {" becomes " \n .theme7 .answer {" for theme 7. An empty string
            // passes through as empty.
            return cssString.Replace("\n.", " \n ." + "theme" + theme.Id.ToString() + " .");
        }

        /// <summary>
        /// Returns empty for a null theme. Otherwise it renders the theme's stylesheet with the
        /// session language and the requested language, then retargets and scopes it for the
        /// preview.
        /// </summary>
        private string GetThemeCss(ITheme theme, string language)
        {
            var cssString = String.Empty;

            if (theme != null)
            {
                cssString = new ThemeRenderer(theme, StateManagement.Context.Current.Session.Language, language).Render();

                // Rules for "body" at the start of a line are moved onto the #previewZone element,
                // so page-level theme styles land on the preview container. The other rules
                // starting with "." get the theme class prefix.
                cssString = cssString.Replace("\nbody", "\n #previewZone")  //LS-16500
                                     .Replace("\n.", " \n ." + "theme" + theme.Id.ToString() + " .");

                // For module themes, each image-folder path in the CSS is replaced,
                // case-insensitively, by an absolute path under the image manager. That base is
                // derived from the survey site URL, with "/A4S" swapped for "/".
                if (theme.IsModule)
                {
                    //LS-20246
                    var path = Regex.Replace(SitesInfo.Current.A4SurveyUrl, "/A4S", "/", RegexOptions.IgnoreCase) + "Torrira.Image.Manager/Torrira/Images/";
                    cssString = Regex.Replace(cssString, "Torrira/Images/", path, RegexOptions.IgnoreCase);
                }
            }

            return cssString;
        }

        /// <summary>
        /// Starts from the theme's title text. If that is empty and both the session client id and
        /// surveyId are non-zero, it opens a questionnaire context, disposed by the using block. It
        /// then tries the project settings title in the session language, and finally the
        /// questionnaire name. With client or survey id 0 it returns the theme text, even if empty.
        /// </summary>
        private string GetSurveyTitle(int surveyId, ITheme theme, string language)
        {
            var titleString = LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.SurveyTitle, language, true);

            if (A4Survey.StateManagement.Context.Current.Session.ClientId != 0 && surveyId != 0 && string.IsNullOrEmpty(titleString))
            {
                using (IQuestionnaireContext surveyContext = ContextProvider.GetQuestionnaireContext(A4Survey.StateManagement.Context.Current.Session.ClientId, surveyId, A4Survey.StateManagement.Context.Current.Session.User.Id))
                {                    
                    if (string.IsNullOrEmpty(titleString))
                    {
                        titleString = DataContext.Current.Survey.GetProjectSettings(surveyContext.QuestionnaireId).GetSurveyTitle(A4Survey.StateManagement.Context.Current.Session.Language);
                    }
                    if (string.IsNullOrEmpty(titleString))
                    {
                        titleString = surveyContext.Questionnaire.Name;
                    }
                }
            }

            return titleString;
        }

        public IEnumerable<PreviewZoneQuestionModel> Questions { get; set; }
        public string Language { set; get; }
        public int ThemeId { get; set; }
        public string ThemeCSS { get; set; }
        public string QuestionCSS { get; set; }
        /// <summary>
        /// Kept so the view can read further element properties from the same theme.
        /// </summary>
        public ThemeManager Manager { get; set; }
        public ITheme Theme { get; set; }
        public string PageTitleLabel { get; set; }
        public string PageHeaderLabel { get; set; }
        public string PageFooterLabel { get; set; }
        public string PageHeaderLabelMobile { get; set; }
        public string PageFooterLabelMobile { get; set; }
        public string PreviewZoneContainerWidth { get; set; }
        /// <summary>
        /// Exactly one of ErrorMessageImageSrc and ErrorMessageImageClass is set by the
        /// constructor.
        /// </summary>
        public string ErrorMessageImageSrc { get; set; }
        public string ErrorMessageImageClass { get; set; }
        public string ErrorMessageLabel { get; set; }
        public string PageSetupHorizontalPosition { get; set; }
        public bool PageHeaderShow { get; set; }
        public bool PageTitleShow { get; set; }
        public bool PageFooterShow { get; set; }
        public bool DisplayBlockThemeOverridden { get; set; }

        //LS-17499 - Added Support for Survey Frame
        public string TopFrameContent { get; set; }
        /// <summary>
        /// Frame sizes carry a "px" suffix; the content values are raw HTML from the theme.
        /// </summary>
        public string TopFrameSize { get; set; }

        public string RightFrameContent { get; set; }
        public string RightFrameSize { get; set; }

        public string BottomFrameContent { get; set; }
        public string BottomFrameSize { get; set; }

        public string LeftFrameContent { get; set; }
        public string LeftFrameSize { get; set; }

        public bool UsePageHeaderMobile { get; set; }
        public bool UsePageFooterMobile { get; set; }
        public bool EnableBacklink { get; set; }
    }
}
