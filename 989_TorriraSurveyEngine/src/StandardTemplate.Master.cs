using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine
{
    /// <summary>
    /// The desktop survey master (~/StandardTemplate.Master), the layout every desktop survey, test,
    /// preview and debug page fills in; MobileTemplate plays the same role on mobile. Its compiled
    /// view builds the controls; the navigation bars and shortcuts handle their own clicks, so the
    /// master handles only the language and time zone posts.
    /// </summary>
    public partial class StandardTemplate : System.Web.UI.MasterPage, IStandardPageLayout
    {
        #region Properties

        /// <summary>
        /// The desktop header and footer stand directly in the main div, so the bars are the
        /// controls themselves.
        /// </summary>
        public Control HeaderBar => PageHeaderControl;

        public Control FooterBar => PageFooterControl;

        public IContentControl PageHeader => PageHeaderControl;

        public IContentControl PageFooter => PageFooterControl;

        public IContentControl QuestionContainer => QuestionBlockContainerControl;

        public SurveyBaseControl ProgressBarTop => ProgressBarTopControl;

        public SurveyBaseControl ProgressBarBottom => ProgressBarBottomControl;

        public SurveyBaseControl LanguageSelectorTop => LanguageSelectorTopControl;
        public SurveyBaseControl LanguageSelectorBottom => LanguageSelectorBottomControl;

        public SurveyBaseControl NavigationBarTop => SurveyNavigationTopControl;
        public SurveyBaseControl NavigationBarBottom => SurveyNavigationBottomControl;

        public SurveyBaseControl ShortcutsBarTop => SurveyShortcutsTopControl;
        public SurveyBaseControl ShortcutsBarBottom => SurveyShortcutsBottomControl;

        public SurveyBaseControl PrintResponsesButtonTop => PrintResponsesButtonTopControl;
        public SurveyBaseControl PrintResponsesButtonBottom => PrintResponsesButtonBottomControl;

        public ISurveyEngineInformationControl SurveyEngineInformation => SEInformationControl;

        protected SurveyPageInterview SurveyPage => ((SurveyPageInterview)Page);

        /// <summary>
        /// Get a reference to the meta og:title
        /// </summary>
        public string SocialMediaTitle => SurveyPage.SocialMediaTitle;

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            HandlePostBack();
        }

        /// <summary>
        /// Handle the posts no control of the page handles: the language selector's and the time
        /// zone's (the back, next, quit and shortcut buttons raise their own click events).
        /// </summary>
        protected void HandlePostBack()
        {
            if (IsPostBack)
            {
                string ctrlname = Page.Request.Params["__EVENTTARGET"];
                if (!string.IsNullOrWhiteSpace(ctrlname) && ctrlname.Contains("LanguageSelector"))
                {
                    SurveyPage.UpdateRespondentLanguage(this.Request["__EVENTARGUMENT"]);
                    SurveyPage.DisplayCurrentPage();
                }
                else if (!string.IsNullOrWhiteSpace(ctrlname) && ctrlname.Contains("TimeZoneId"))
                {
                    SurveyPage.UpdateRespondentTimeZone(this.Request["__EVENTARGUMENT"]);
                    SurveyPage.DisplayFirstPage();
                }
            }

            // Open GRAPH META
            var ogTitleMeta = new HtmlMeta();
            ogTitleMeta.Name = "og:title";
            ogTitleMeta.Content = string.IsNullOrEmpty(SocialMediaTitle) ? "default" : SocialMediaTitle;
            this.MetaPlaceHolder.Controls.Add(ogTitleMeta);
        }

        /// <summary>
        /// Select user controls to use based on the theme.
        /// </summary>
        public void ChangeUserControlsVisibility(ITheme theme)
        {
            HeaderBar.Visible = theme.PageHeaderVisible;
            FooterBar.Visible = theme.PageFooterVisible;

            ThemeElementDisplayPosition navBarPosition = theme.BackButtonDisplayPosition | theme.NextButtonDisplayPosition | theme.QuitButtonDisplayPosition;
            NavigationBarTop.Visible = (navBarPosition & ThemeElementDisplayPosition.Top) > 0;
            NavigationBarBottom.Visible = (navBarPosition & ThemeElementDisplayPosition.Bottom) > 0;

            ShortcutsBarTop.Visible = IsVisibleControl(theme.SurveyShorcutsLocation, true);
            ShortcutsBarBottom.Visible = IsVisibleControl(theme.SurveyShorcutsLocation, false);

            PrintResponsesButtonTop.Visible = IsVisibleControl(theme.PrintResponsesButtonLocation, true);
            PrintResponsesButtonBottom.Visible = IsVisibleControl(theme.PrintResponsesButtonLocation, false);
            BacklinkControl.Visible = theme.EnableBacklink;
        }

        private bool IsVisibleControl(ThemeElementLocation location, bool isTopLocation)
        {
            if (isTopLocation)
            {
                return location == ThemeElementLocation.TopCenter || location == ThemeElementLocation.TopLeft || location == ThemeElementLocation.TopRight;
            }
            return location == ThemeElementLocation.BottomCenter || location == ThemeElementLocation.BottomLeft || location == ThemeElementLocation.BottomRight;
        }

        /// <summary>
        /// Update Page title control
        /// </summary>
        public void UpdatePageTitle(string title)
        {
            if (!string.IsNullOrWhiteSpace(title))
            {
                PageTitleControl.Visible = true;
                PageTitleControl.SetHtml(title);
                MainPageDiv.Attributes["data-title"] = title;
            }
        }

        public void UpdatePageBlockName(string blockName)
        {
            if (!string.IsNullOrWhiteSpace(blockName))
            {
                Body1.Attributes["data-block"] = blockName;
            }
        }

        /// <summary>
        /// Update errors messages control
        /// </summary>
        public void UpdateErrors(string errors, string errorImage)
        {
            if (!string.IsNullOrWhiteSpace(errors))
            {
                ErrorMessageControl.Visible = true;
                ErrorMessageControl.SetHtml(errors);
                ErrorMessageControl.ErrorImageBackground = errorImage;
            }
        }

        public void ApplyMainDivAdvancedSettings(PageDefinition page)
        {
        }

        public void UpdateSkipLinkText(string skipLinkText)
        {
            SkipLinkControl.SetHtml(string.IsNullOrWhiteSpace(skipLinkText) ? "Skip to main content" : skipLinkText);
        }
    }
}
