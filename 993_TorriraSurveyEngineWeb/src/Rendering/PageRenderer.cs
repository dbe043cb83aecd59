/*
 * Builds the HTML pieces of one survey page from a page definition, its theme and the current
 * respondent context: head content (meta tags, scripts, styles, theme and question CSS), header,
 * title, footer, error banner and the question body. Each question becomes a control through the
 * rendering engine, fed by a freshly built RenderingDataProvider. This is done separately for
 * script prerequisites, for per-question CSS and for the body, so each question's control is
 * created several times per page. Theme texts go through GetTranslatableText, and theme-supplied
 * text passes through the recall evaluator before output. The survey title is computed once and
 * cached on the instance.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Settings;
using Evsano.API.SurveyEngine;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.UI;
using Torrira.Diagnostic;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Logic;
using MelviVio.Web.Controls.Manager;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SurveyEngine.Web.Rendering
{
    public class PageRenderer
    {
        #region Fields

        protected PageDefinition page = null;
        protected Page parent = null;
        protected bool isMobile = false;
        /// <summary>
        /// Keyed question errors; a non-empty dictionary makes RenderErrors produce the page-level
        /// banner. The same dictionary is passed to every data provider built here.
        /// </summary>
        protected IDictionary<string, ICollection<AnswerError>> errors = null;
        private RecallEvaluator recallEvaluator;
        private PageAnswers pageAnswers;

        #endregion

        #region Properties

        #region Private

        /// <summary>
        /// Stays null until GetSurveyTitle runs. If the last fallback (the project name) is null,
        /// the title is computed again on the next call.
        /// </summary>
        private string surveyTitle = null;
        #endregion

        #endregion

        #region Interface

        public PageRenderer(PageDefinition page, Page parent, bool isMobile, IDictionary<string, ICollection<AnswerError>> errors, PageAnswers answers)
        {
            this.page = page;
            this.parent = parent;
            this.isMobile = isMobile;
            this.errors = errors;
            recallEvaluator = new RecallEvaluator(Evsano.API.Enums.RecallMode.Default);
            this.pageAnswers = answers;
        }

        #region Renderers
        #region HTML

        /// <summary>
        /// The order follows the CSS cascade: library styles, then theme, then custom CSS, so later
        /// rules override earlier ones. Scripts come before the theme's custom script so it can use
        /// them. The theme's HEAD text is appended last, and page.Theme must not be null here.
        /// </summary>
        public virtual string RenderHead()
        {
            StringBuilder html = new StringBuilder();
            html.AppendLine(RenderMeta());
            html.AppendLine(RenderJavascript());
            html.AppendLine(RenderCustomJavascript());
            html.AppendLine(RenderCSS());
            html.AppendLine(RenderThemeCSS());
            html.AppendLine(RenderCustomCSS());
            html.AppendLine(recallEvaluator.TransformRecalls(page.Theme.HEAD));

            return html.ToString();
        }

        public virtual string RenderMeta()
        {
            StringBuilder html = new StringBuilder();

            // Emits both noindex and nofollow robots tags only when the project asks to keep the
            // survey out of search indexes.
            if (RespondentContext.Current.Project.Settings.PreventSurveyIndexing)
            {
                html.AppendLine("<meta name=\"robots\" content=\"noindex\" />");
                html.AppendLine("<meta name=\"robots\" content=\"nofollow\" />");
            }

            return html.ToString();
        }

        /// <summary>
        /// Builds one script bundle: jQuery first, then jQuery UI, and the RTL slider only for a
        /// right-to-left UI culture. autoadvance.js is added only when auto-advance applies to this
        /// page. Question-specific prerequisites go in before the timezone data script. The
        /// button-image script block is appended after the rendered bundle.
        /// </summary>
        protected virtual string RenderJavascript()
        {
            IResourceRenderer scriptRenderer = new ScriptBundleResourceRenderer();
            scriptRenderer.Add("jquery-1.11.1.min.js");
            scriptRenderer.Add("jquery-ui.min.js");

            if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                scriptRenderer.Add("jquery.ui.slider-rtl.min.js");
            }

            scriptRenderer.Add("underscore-min.js");
            scriptRenderer.Add("imagesloaded.pkgd.js");
            scriptRenderer.Add("jquery.ui.touch-punch.min.js");
            scriptRenderer.Add("json2.js");
            scriptRenderer.Add("default.js");
            scriptRenderer.Add("custom-standard.js");
            scriptRenderer.Add("custom-mobile.js");
            scriptRenderer.Add("expressionEvaluator.js");
            scriptRenderer.Add("a4.se.util.js");
            scriptRenderer.Add("a4.date.helper.js");
            scriptRenderer.Add("mobiscroll.javascript.min.js");
            scriptRenderer.Add("moment.min.js");
            if (IsAutoAdvanceEnabled())
            {
                scriptRenderer.Add("autoadvance.js");
            }
            RenderJavascriptPrerequisites(scriptRenderer);
            scriptRenderer.Add("moment-timezone-with-data.min.js");

            StringBuilder html = scriptRenderer.Render();
            RenderButtonImages(html);

            return html.ToString();
        }

        protected virtual string RenderLegacyJquery()
        {
            IResourceRenderer scriptRenderer = new ScriptBundleResourceRenderer();
            scriptRenderer.Add("jquery-1.11.1.min.js");

            StringBuilder html = scriptRenderer.Render();
            // noConflict without arguments gives $ back to whatever held it before, and this copy
            // stays reachable as $jq111.
            html.AppendLine("<script type='text/javascript'>var $jq111 = jQuery.noConflict();</script>");

            return html.ToString();
        }

        /// <summary>
        /// Writes one script block that sets JavaScript globals with button image URLs from the
        /// theme. Nothing is written when the page has no theme. The Submit button follows the Next
        /// button's type setting.
        /// </summary>
        protected void RenderButtonImages(StringBuilder html)
        {
            if (page.Theme != null)
            {
                html.AppendLine("<script type='text/javascript'>");
                RenderButtonImages(html, page.Theme.RadioButtonType, ThemeDefaultTextItem.RadioButtonImage, ThemeDefaultTextItem.RadioButtonSelectedImage, "Radio");
                RenderButtonImages(html, page.Theme.CheckBoxButtonType, ThemeDefaultTextItem.CheckBoxImage, ThemeDefaultTextItem.CheckBoxSelectedImage, "CheckBox");
                RenderButtonImages(html, page.Theme.NextButtonType, ThemeDefaultTextItem.NextButton, ThemeDefaultTextItem.NextButtonImage, "NextButton");
                RenderButtonImages(html, page.Theme.BackButtonType, ThemeDefaultTextItem.BackButton, ThemeDefaultTextItem.BackButtonImage, "BackButton");
                RenderButtonImages(html, page.Theme.QuitButtonType, ThemeDefaultTextItem.QuitButton, ThemeDefaultTextItem.QuitButtonImage, "QuitButton");
                RenderButtonImages(html, page.Theme.NextButtonType, ThemeDefaultTextItem.SubmitButton, ThemeDefaultTextItem.SubmitButtonImage, "SubmitButton");
                html.AppendLine("</script>");
            }
        }

        /// <summary>
        /// Acts only for buttons whose theme type is Image. Texts are read with checkResourceTexts
        /// false, so only theme texts count, and blank values are skipped. Example: buttonName
        /// "Radio" with a theme image produces the line defaultRadioImage = "&lt;text&gt;";.
        /// </summary>
        void RenderButtonImages(StringBuilder html, byte? themeType, ThemeDefaultTextItem defaultImage, ThemeDefaultTextItem alternateImage, string buttonName)
        {
            if (themeType == (byte)ThemeButtonType.Image)
            {
                string defaultButtonImage = GetTranslatableText(defaultImage, false);
                string alternateButtonImage = GetTranslatableText(alternateImage, false);

                if (!(String.IsNullOrWhiteSpace(defaultButtonImage)))
                {
                    html.AppendFormat("default{0}Image = \"{1}\";\n", buttonName, defaultButtonImage);
                }
                if (!(String.IsNullOrWhiteSpace(alternateButtonImage)))
                {
                    html.AppendFormat("alternate{0}Image = \"{1}\";\n", buttonName, alternateButtonImage);
                }
            }
        }

        protected virtual string RenderCustomJavascript()
        {
            string js = string.Empty;

            // Custom JavaScript is emitted only when it contains non-whitespace text, and it is
            // wrapped in its own script tag after recall transformation.
            if ((page.Theme != null) && (!string.IsNullOrEmpty(page.Theme.CustomJavascript) && !string.IsNullOrWhiteSpace(page.Theme.CustomJavascript)))
            {
                js = "<script type='text/javascript'>" + recallEvaluator.TransformRecalls(page.Theme.CustomJavascript) + "</script>";

            }
            return js;
        }

        protected virtual string RenderCSS()
        {
            IResourceRenderer styleRenderer = new StyleBundleResourceRenderer();
            // The right-to-left variant of the jQuery Mobile stylesheet replaces the normal one.
            // The RTL slider sheet is added in addition to it.
            styleRenderer.Add(Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? "rtl.jquery.mobile-1.4.0.css" : "jquery.mobile-1.4.0.css");
            styleRenderer.Add("survey.css");
            styleRenderer.Add("accordion.css");
            styleRenderer.Add("jquery.ui.custom.css");
            styleRenderer.Add("controls.css");
            styleRenderer.Add("font-awesome.min.css");
            styleRenderer.Add("mobiscroll.javascript.min.css");
            if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                styleRenderer.Add("jquery.ui.slider-rtl.css");
            }
            return styleRenderer.Render().ToString();
        }

        protected virtual string RenderThemeCSS()
        {
            #region Standard page theme

            // Starts from the theme renderer's output for the page language, the project's main
            // language and the mobile flag. Question CSS is then spliced into it.
            StringBuilder css = new StringBuilder(WebPageThemeRenderer.Instance.Render(page.Theme, page.Language, RespondentContext.Current.Project.Settings.Language, isMobile));

            #endregion

            #region Question Theme

            foreach (PageQuestion dq in page.Questions)
            {
                IQuestion q = dq.DataQuestion;

                // The question-type overload returns an uninitialized control. It is used only to
                // ask SupportQuestionCss before building a full data provider.
                IWebSurveyControl control = RenderingProvider.Instance.Engine.GetSurveyControl(q.Type) as IWebSurveyControl;
                if (control.SupportQuestionCss)
                {
                    IControlDataProvider dataProvider = new RenderingDataProvider(RespondentContext.Current.Project, RespondentContext.Current.Session, RespondentContext.Current.Project.LogicProvider, RespondentContext.Current.CurrentPage, q, page.Theme, errors, page.Language);
                    IControlDataProvider provider = QuestionTypeManagerFactory.Instance.GetManager(q.Type).GetDataProvider(dataProvider);
                    control.Initialize(provider);
                    string questionCss = control.RenderQuestionCss() ?? string.Empty;

                    if (!string.IsNullOrEmpty(questionCss))
                    {
                        if (!(questionCss.EndsWith(Environment.NewLine)))
                        {
                            questionCss = questionCss + Environment.NewLine;
                        }
                        // StringBuilder.Replace touches every occurrence. If the theme CSS holds
                        // two style blocks, the question CSS lands in both. If it holds none, the
                        // question CSS is dropped. The trailing newline keeps the next question's
                        // CSS on its own line.
                        css.Replace("</style>",(questionCss + "</style>"));
                    }
                }
            }

            #endregion

            return css.ToString();
        }

        protected virtual string RenderCustomCSS()
        {
            StringBuilder html = new StringBuilder();
            // Unlike custom JavaScript, any non-empty CustomCSS is emitted, even whitespace,
            // inside a style block after recall transformation.
            if (page.Theme != null && !string.IsNullOrEmpty(page.Theme.CustomCSS))
            {
                html.AppendLine("<style type='text/css'>");
                html.AppendLine(recallEvaluator.TransformRecalls(page.Theme.CustomCSS));
                html.AppendLine("</style>");
            }
            return html.ToString();
        }

        /// <summary>
        /// Requires a non-null theme. The mobile header text is used only when rendering for mobile
        /// and the theme opts into a separate mobile header. Otherwise the standard header is used,
        /// with resource fallback.
        /// </summary>
        public virtual string RenderHeader()
        {
            string html = string.Empty;

            if (page.Theme.PageHeaderVisible)
            {
                ThemeDefaultTextItem key = ThemeDefaultTextItem.PageHeader;
                if (isMobile && page.Theme.UsePageHeaderMobile)
                {
                    key = ThemeDefaultTextItem.PageHeaderMobile;
                }

                html = GetTranslatableText(key);
            }

            return html;
        }

        /// <summary>
        /// Fallback chain: theme SurveyTitle text (no resource fallback), then the project's title
        /// for the page language after recall transformation, then the project name. Example: theme
        /// text empty and settings title null, then ?? gives "", so the project name is used.
        /// </summary>
        public string GetSurveyTitle()
        {
            if (surveyTitle == null)
            {
                surveyTitle = GetTranslatableText(ThemeDefaultTextItem.SurveyTitle, false);

                if (string.IsNullOrEmpty(surveyTitle))
                {
                    surveyTitle = (recallEvaluator.TransformRecalls(RespondentContext.Current.Project.Settings.GetSurveyTitle(page.Language))) ?? String.Empty;
                }

                if (string.IsNullOrEmpty(surveyTitle))
                {
                    surveyTitle = RespondentContext.Current.Project.Settings.Name;
                }
            }

            return surveyTitle;
        }

        public virtual string RenderTitle()
        {
            // Requires a non-null theme. A hidden title yields an empty string without computing
            // or caching the survey title.
            if (!page.Theme.PageTitleVisible)
            { 
                return String.Empty;
            }

            return GetSurveyTitle();
        }

        public virtual string RenderFooter()
        {
            string html = string.Empty;

            // Mirrors RenderHeader for the footer, with its own visibility and mobile-variant
            // flags.
            if (page.Theme.PageFooterVisible)
            {
                ThemeDefaultTextItem key = ThemeDefaultTextItem.PageFooter;
                if (isMobile && page.Theme.UsePageFooterMobile)
                {
                    key = ThemeDefaultTextItem.PageFooterMobile;
                }

                html = GetTranslatableText(key);
            }
            return html;
        }
        public virtual string RenderErrors()
        {
            string html = string.Empty;

            // Only the presence of errors matters here. The banner is one PageHasErrors message in
            // the page language, whatever the individual errors are.
            if (errors != null && errors.Count > 0)
            {
                try
                {
                    html = RespondentContext.Current.Project.Messages.GetMessage(page.Language, MessageCodeType.PageHasErrors);
                }
                catch (ErrorMessageNotFoundException er)
                {
                    // A missing message is logged as a warning and the page renders without a
                    // banner instead of failing.
                    Logger.Warning(er.Message);
                    return String.Empty;
                }
            }

            return html;
        }
        #endregion

        #region Content

        /// <summary>
        /// Questions first, then the system block, then a clearing div, so floated question markup
        /// does not wrap around later content.
        /// </summary>
        internal string RenderContent(bool answersInForm, bool isNewSession, string renderLanguage)
        {
            StringBuilder html = new StringBuilder();
            RenderQuestions(html, answersInForm, renderLanguage);

            RenderSysHtml(html, isNewSession);

            html.AppendLine("<div class=\"clear\"></div>");

            return html.ToString();
        }
        public string RenderQuestions(bool answersInForm, string renderLanguage)
        {
            StringBuilder html = new StringBuilder();
            RenderQuestions(html, answersInForm, renderLanguage);
            return html.ToString();
        }
        /// <summary>
        /// One LogicRenderer is shared by all questions so it can gather every logic variable on
        /// the page. Each question gets its own data provider carrying the server-side skip flag,
        /// the form-only answer switch and the page answers. Each is wrapped in a section with the
        /// control markup followed by its client-side skip script.
        /// </summary>
        public void RenderQuestions(StringBuilder sb, bool answersInForm, string renderLanguage)
        {
            LogicRenderer logicRenderer = new LogicRenderer(RespondentContext.Current.Project.LogicProvider);
            foreach (PageQuestion pq in page.Questions)
            {
                RenderingDataProvider dataProvider = new RenderingDataProvider(RespondentContext.Current.Project, RespondentContext.Current.Session, logicRenderer, RespondentContext.Current.CurrentPage, pq.DataQuestion, page.Theme, errors, page.Language, renderLanguage,new PageUrlProvider(parent))
                {
                    GetAnswersInFormOnly = answersInForm
                };
                dataProvider.IsServerSideSkipped = pq.IsSkipped;
                dataProvider.IsLogicEvaluationExecutedServerSide = false;
                dataProvider.PageAnswers = pageAnswers;
                IControlDataProvider provider = dataProvider;
                // The manager turns the generic provider into its type-specific one.
                // Engine.GetSurveyControl then applies the manager's GetDataProvider again to this
                // provider before initializing the control.
                provider = QuestionTypeManagerFactory.Instance.GetManager(pq.DataQuestion.Type).GetDataProvider(provider);
                 
                IWebSurveyControl control = RenderingProvider.Instance.Engine.GetSurveyControl(provider) as IWebSurveyControl;
                sb.Append("<section>");
                sb.Append(control.Render());
                sb.Append(RenderClientSideLogic(control));

                sb.Append("</section>");
            }
            // The variables matrix is written only after the loop, once every question has
            // registered its variables. The JSON goes inside a single-quoted value attribute.
            if (logicRenderer.HasLogicVariables)
            {
                sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\" value='{1}'>", "VariablesMatrix", logicRenderer.GetVariablesMatrixJson());                
            }
        }

        private string RenderClientSideLogic(IWebSurveyControl webSurveyControl)
        {
            // Questions without client-side logic definitions contribute no script.
            if(webSurveyControl.GetClientSideLogicDefinitions()!=null)
            { 
                ClientSideSkipLogicGenerator sLogicGenerator = new ClientSideSkipLogicGenerator(page, webSurveyControl.GetClientSideLogicDefinitions());
                return sLogicGenerator.GenerateSkipLogicScript();
            }
            return string.Empty;
        }
        /// <summary>
        /// Writes the same markup as the literal clear div in RenderContent, but through an
        /// HtmlTextWriter.
        /// </summary>
        protected void RenderClearDiv(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "clear");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();	// Div            
        }

        #endregion

        #endregion

        #endregion

        #region Helpers

        /// <summary>
        /// Lookup order: theme text in the page language, then theme text in the project's main
        /// language, then the Themes resource string if checkResourceTexts is set. Example: page
        /// "fr", main "en", no French text gives the English theme text. A found text with empty
        /// Text is returned as empty without resource fallback. Without a page or theme, only
        /// resources are tried.
        /// </summary>
        public string GetTranslatableText(ThemeDefaultTextItem item, bool checkResourceTexts = true)
        {
            ILocalizableText text = null;
            string mainLanguage = RespondentContext.Current.Project.Settings.Language;

            if (page != null && page.Theme != null)
            {
                text = page.Theme.GetThemeTextByItem((int)item, page.Language, false);

                if (text == null && page.Language != mainLanguage)
                {
                    text = page.Theme.GetThemeTextByItem((int)item, mainLanguage, false);
                }
            }

            string resource = string.Empty;

            if (text != null)
            {
                resource = text.Text;
            }
            else
            {
                if (checkResourceTexts)
                {
                    resource = GetDefaultResourceText(item);
                }
            }

            return recallEvaluator.TransformRecalls(resource);
        }

        protected string GetDefaultResourceText(ThemeDefaultTextItem item)
        {
            // The key is built from the enum name. Example: ThemeDefaultTextItem.PageFooter gives
            // "TranslateTheme_PageFooterText".
            return GetDefaultResourceText(String.Format("TranslateTheme_{0}Text", item.ToString()));
        }

        protected string GetDefaultResourceText(string resourceKey)
        {
            // ResourceManager.GetString returns null for an unknown key and resolves against the
            // current UI culture.
            return global::Resources.Themes.ResourceManager.GetString(resourceKey);
        }

        /// <summary>
        /// The sys div is always emitted. Geolocation fields and script are added only on a new
        /// session when the project collects respondent locations, and the bundle is rendered after
        /// those fields.
        /// </summary>
        private void RenderSysHtml(StringBuilder sb, bool isNewSession)
        {
            IResourceRenderer scriptRenderer = new ScriptBundleResourceRenderer();

            sb.AppendLine("<div class=\"sys\">");
            // Render Geo location for the respondent first time only
            if (isNewSession && RespondentContext.Current.Project.Settings.CollectRespondentGeoLocation)
            {
                RenderGeoLocation(scriptRenderer, sb);
            }
            sb.Append(scriptRenderer.Render());

            sb.AppendLine("</div>");
        }

        /// <summary>
        /// Only the empty hidden fields are written here. The script is queued on the caller's
        /// renderer, so its tag appears after the fields once the caller renders the bundle.
        /// </summary>
        private void RenderGeoLocation(IResourceRenderer resourceRenderer, StringBuilder sb)
        {
            // Latitude
            sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\">", "Sys_RespGeoLoc_Lat");
            // Longitude
            sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\">", "Sys_RespGeoLoc_Lon");

            resourceRenderer.Add("respondentGeoLoc.js");
        }

        /// <summary>
        /// These providers use the project's LogicProvider directly and carry no render language or
        /// URL provider, which is enough for controls to report their scripts. Scripts from all
        /// questions are gathered and duplicates are removed before they are added to the bundle.
        /// </summary>
        protected void RenderJavascriptPrerequisites(IResourceRenderer scriptRenderer)
        {
            List<string> scripts = new List<string>();

            foreach (PageQuestion pq in page.Questions)
            {
                /**** In some cases we need to have a data provider with full data so that internal controls are rendered ****/
                IControlDataProvider dataProvider = new RenderingDataProvider(RespondentContext.Current.Project, RespondentContext.Current.Session, RespondentContext.Current.Project.LogicProvider, RespondentContext.Current.CurrentPage, pq.DataQuestion, page.Theme, errors, page.Language);
                IControlDataProvider provider = QuestionTypeManagerFactory.Instance.GetManager(pq.DataQuestion.Type).GetDataProvider(dataProvider);

                IWebSurveyControl control = RenderingProvider.Instance.Engine.GetSurveyControl(provider) as IWebSurveyControl;
                scripts.AddRange(control.GetJavascriptPrerequisites());
            }

            scriptRenderer.Add(scripts.Distinct());
        }

        public bool IsAutoAdvanceEnabled()
        {
            bool isEnabled = false;
            // ByBlock uses the block of the first question only; a page without questions never
            // auto-advances.
            if (RespondentContext.Current.Project.Settings.SurveyAutoAdvanceMode == SurveyAutoAdvanceModes.ByBlock)
            {
                PageQuestion pageQuestion = page.Questions.FirstOrDefault();
                if (pageQuestion != null)
                {
                    isEnabled = pageQuestion.DataQuestion.Block.AutoAdvance;
                }
            }
            else
            {
                // Outside ByBlock, only the Enabled mode turns auto-advance on, and any other mode
                // leaves it off.
                isEnabled = RespondentContext.Current.Project.Settings.SurveyAutoAdvanceMode == SurveyAutoAdvanceModes.Enabled; 
            }
            return isEnabled;
        }


        #endregion
    }
}
