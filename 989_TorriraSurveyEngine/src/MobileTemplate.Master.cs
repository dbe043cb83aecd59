/*
 * Master page for mobile rendering that implements IStandardPageLayout, so the hosting survey page
 * can reach the header, footer, question container and bars by role. On every load it dispatches
 * postbacks by the __EVENTTARGET control name to navigation methods on the hosting
 * SurveyPageInterview, then adds Open Graph and Twitter meta tags. Theme visibility, page title,
 * block name, errors and skip-link text are applied only when the page calls the public update
 * methods.
 */
using System;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.SurveyEngine.Web;
using Evsano.API.SurveyEngine;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using System.Web.UI.HtmlControls;
using Evsano.API;

namespace Torrira.SurveyEngine
{
    public partial class MobileTemplate : System.Web.UI.MasterPage, IStandardPageLayout
    {
        #region Properties

        /// <summary>
        /// Get a reference to the Header Control
        /// </summary>
        public Control HeaderBar => PageHeaderControl.HeaderBar;

        /// <summary>
        /// Get a reference to the Footer Control
        /// </summary>
        public Control FooterBar => PageFooterControl.FooterBar;

        /// <summary>
        /// These properties expose the mobile user controls declared in the markup through the
        /// layout interface, so page code never depends on their concrete types.
        /// </summary>
        public IContentControl PageHeader => PageHeaderControl;

        public IContentControl PageFooter => PageFooterControl;

        public IContentControl QuestionContainer => QuestionBlockContainerControl;

        public SurveyBaseControl ProgressBarTop => ProgressBarTopControl;

        public SurveyBaseControl ProgressBarBottom => ProgressBarBottomControl;

        public SurveyBaseControl LanguageSelectorTop => SurveyLanguageSelectorTopControl;
        public SurveyBaseControl LanguageSelectorBottom => SurveyLanguageSelectorBottomControl;

        public SurveyBaseControl NavigationBarTop => SurveyNavigationTopControl;
        public SurveyBaseControl NavigationBarBottom => SurveyNavigationBottomControl;

        public SurveyBaseControl ShortcutsBarTop => SurveyShortcutsTopControl;
        public SurveyBaseControl ShortcutsBarBottom => SurveyShortcutsBottomControl;

        public SurveyBaseControl PrintResponsesButtonTop => PrintResponsesButtonTopControl;
        public SurveyBaseControl PrintResponsesButtonBottom => PrintResponsesButtonBottomControl;

        public ISurveyEngineInformationControl SurveyEngineInformation => SEInformation;

        /// <summary>
        /// This is a direct cast, so using this master under a page that does not derive from
        /// SurveyPageInterview throws when the property is read.
        /// </summary>
        protected SurveyPageInterview SurveyPage => ((SurveyPageInterview)Page);


        /// <summary>
        /// Get a reference to the meta og:title
        /// </summary>
        public string SocialMediaTitle => SurveyPage.SocialMediaTitle;

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Navigation runs during the master's Load, so the chosen page method acts on the
            // posted request before rendering.
            HandlePostBack();
        }

        /// <summary>
        /// Handle postback
        /// </summary>
        protected void HandlePostBack()
        {
            if (IsPostBack)
            {
                string ctrlname = Page.Request.Params["__EVENTTARGET"];
                // A post without an event target, such as one from an ordinary submit button, is
                // treated as Next. Checks use substring matching in this order, so the first
                // fragment found in the control name wins.
                if (string.IsNullOrWhiteSpace(ctrlname) || ctrlname.Contains("Next"))
                {
                    SurveyPage.DisplayNextPage();
                }
                else if (ctrlname.Contains("Back"))
                {
                    SurveyPage.DisplayPreviousPage();
                }
                else if (ctrlname.Contains("Quit"))
                {
                    SurveyPage.QuitSurvey();
                }
                else if (ctrlname.Contains("LanguageSelector"))
                {
                    // The event argument carries the chosen language; the current page is then
                    // shown again in that language instead of moving on.
                    SurveyPage.UpdateRespondentLanguage(this.Request["__EVENTARGUMENT"]);
                    SurveyPage.DisplayCurrentPage();
                }
                else if (ctrlname.Contains("TimeZoneId"))
                {
                    // After a time zone change the survey restarts at its first page.
                    SurveyPage.UpdateRespondentTimeZone(this.Request["__EVENTARGUMENT"]);
                    SurveyPage.DisplayFirstPage();
                }
            }


            // Open GRAPH META

            var ogTitleMeta = new HtmlMeta();
            // The meta tags are added on every request, postback or not, into MetaPlaceHolder.
            ogTitleMeta.Name = "og:title";
            // A missing or empty title falls back to the literal "default".
            ogTitleMeta.Content = string.IsNullOrEmpty(SocialMediaTitle) ? "default" : SocialMediaTitle;
            this.MetaPlaceHolder.Controls.Add(ogTitleMeta);

            var ogImageMeta = new HtmlMeta();
            ogImageMeta.Name = "og:image";
            ogImageMeta.Content = "http://";
            this.MetaPlaceHolder.Controls.Add(ogImageMeta);

            var ogUrlMeta = new HtmlMeta();
            ogUrlMeta.Name = "og:secure_url";
            ogUrlMeta.Content = "http://";
            this.MetaPlaceHolder.Controls.Add(ogUrlMeta);

            // Twitter META
            var twitterImage = new HtmlMeta();
            twitterImage.Name = "twitter:image";
            twitterImage.Content = "http://";
            this.MetaPlaceHolder.Controls.Add(twitterImage);

            var twitterCard = new HtmlMeta();
            twitterCard.Name = "twitter:card";
            twitterCard.Content = "summary";
            this.MetaPlaceHolder.Controls.Add(twitterCard);
        }


        /// <summary>
        /// Select user controls to use based on the theme.
        /// </summary>
        /// <param name="theme"></param>
        public void ChangeUserControlsVisibility(ITheme theme)
        {
            //Update header/footer – for themes which do not use headers/footers
            HeaderBar.Visible = theme.PageHeaderVisible;
            FooterBar.Visible = theme.PageFooterVisible;

            // The three button positions are OR-ed together, so a bar shows if any button uses
            // that edge. For example, Back at Top and Next at Bottom makes both bars visible.
            ThemeElementDisplayPosition navBarPosition = theme.BackButtonDisplayPosition | theme.NextButtonDisplayPosition | theme.QuitButtonDisplayPosition;
            NavigationBarTop.Visible = (navBarPosition & ThemeElementDisplayPosition.Top) > 0;
            NavigationBarBottom.Visible = (navBarPosition & ThemeElementDisplayPosition.Bottom) > 0;

            // query where the surveykey has to be
            ShortcutsBarTop.Visible = IsVisibleControl(theme.SurveyShorcutsLocation, true);
            // The same location value drives both bars, so at most one of them is shown, and a
            // location outside the six top or bottom values hides both.
            ShortcutsBarBottom.Visible = IsVisibleControl(theme.SurveyShorcutsLocation, false);


            // remove the divs container
            // if no elements are visible in the div
            if (!HeaderBar.Visible
                && !NavigationBarTop.Visible
                && !ShortcutsBarTop.Visible
                )
            {
                // The wrapping container is hidden only when the header, top navigation and top
                // shortcuts are all hidden; other controls inside it are not checked.
                HeaderBar.Parent.Visible = false;
            }

            if (!FooterBar.Visible
                && !NavigationBarBottom.Visible
                && !ShortcutsBarBottom.Visible)
            {
                FooterBar.Parent.Visible = false;
            }
            // The print button uses the same top/bottom mapping as the shortcuts bar.
            PrintResponsesButtonTop.Visible = IsVisibleControl(theme.PrintResponsesButtonLocation, true);
            PrintResponsesButtonBottom.Visible = IsVisibleControl(theme.PrintResponsesButtonLocation, false);
            BackLinkControl.Visible = theme.EnableBacklink;

        }


        /// <summary>
        /// Maps a theme location to one edge: TopLeft, TopCenter and TopRight count as top, and
        /// BottomLeft, BottomCenter and BottomRight count as bottom.
        /// </summary>
        private bool IsVisibleControl(ThemeElementLocation location, bool isTopLocation)
        {
            bool display = false;
            if (isTopLocation)
            {
                display = location == ThemeElementLocation.TopCenter || location == ThemeElementLocation.TopLeft || location == ThemeElementLocation.TopRight;
            }
            else
            {
                display = location == ThemeElementLocation.BottomCenter || location == ThemeElementLocation.BottomLeft || location == ThemeElementLocation.BottomRight;
            }
            return display;
        }

        /// <summary>
        /// Update Page title control
        /// </summary>
        /// <param name="title">Title html</param>
        public void UpdatePageTitle(string title)
        {
            // A blank title changes nothing, so the title control keeps whatever visibility it
            // already had.
            if (!string.IsNullOrWhiteSpace(title))
            {
                PageTitleControl.Visible = true;
                PageTitleControl.SetHtml(title);
                // The raw title is also copied to a data attribute on the main div, where client
                // script or styling can read it.
                MainPageDiv.Attributes["data-title"] = title;
            }
        }

        public void UpdatePageBlockName(string blockName)
        {
            if (!string.IsNullOrWhiteSpace(blockName))
            {
                // The block name goes on the body element as data-block; a blank name leaves any
                // existing value in place.
                Body1.Attributes["data-block"] = blockName;
            }
        }

        /// <summary>
        /// Update errors messages control
        /// </summary>
        /// <param name="errors">Errors html</param>
        public void UpdateErrors(string errors, string errorImage)
        {
            // Blank errors leave the error control unchanged, so it is never hidden from here.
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

        /// <summary>
        /// Get a reference to the Skip Link Control
        /// </summary>
        public void UpdateSkipLinkText(string skipLinkText)
        {
            // A blank value falls back to the fixed text "Skip to main content".
            if (!string.IsNullOrWhiteSpace(skipLinkText))
            {
                SkipLinkControl.SetHtml(skipLinkText);
            }
            else
            {
                SkipLinkControl.SetHtml("Skip to main content");
            }
        }
    }
}
