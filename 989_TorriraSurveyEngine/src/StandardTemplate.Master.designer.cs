namespace Torrira.SurveyEngine
{
    /// <summary>
    /// The controls of the desktop survey master that its compiled view (192_ASP
    /// ASP.standardtemplate_master) builds and assigns.
    /// </summary>
    public partial class StandardTemplate
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.WebControls.PlaceHolder MetaPlaceHolder;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        protected global::Torrira.SurveyEngine.UserControls.SkipLink SkipLinkControl;

        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder_BeforeMainPanel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MainPageDiv;

        protected global::Torrira.SurveyEngine.UserControls.SurveyEngineInformation SEInformationControl;

        protected global::Torrira.SurveyEngine.UserControls.PageHeader PageHeaderControl;

        protected global::Torrira.SurveyEngine.UserControls.LanguageSelector LanguageSelectorTopControl;

        protected global::Torrira.SurveyEngine.UserControls.Standard.PrintResponsesButton PrintResponsesButtonTopControl;

        protected global::Torrira.SurveyEngine.UserControls.ProgressBar ProgressBarTopControl;

        protected global::Torrira.SurveyEngine.UserControls.SurveyShortcuts SurveyShortcutsTopControl;

        protected global::Torrira.SurveyEngine.UserControls.SurveyNavigation SurveyNavigationTopControl;

        protected global::Torrira.SurveyEngine.UserControls.ErrorMessage ErrorMessageControl;

        protected global::Torrira.SurveyEngine.UserControls.PageTitle PageTitleControl;

        protected global::Torrira.SurveyEngine.UserControls.QuestionBlockContainer QuestionBlockContainerControl;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder BodyContentPlaceHolder;

        protected global::Torrira.SurveyEngine.UserControls.SurveyNavigation SurveyNavigationBottomControl;

        protected global::Torrira.SurveyEngine.UserControls.SurveyShortcuts SurveyShortcutsBottomControl;

        protected global::Torrira.SurveyEngine.UserControls.ProgressBar ProgressBarBottomControl;

        protected global::Torrira.SurveyEngine.UserControls.Standard.PrintResponsesButton PrintResponsesButtonBottomControl;

        protected global::Torrira.SurveyEngine.UserControls.LanguageSelector LanguageSelectorBottomControl;

        protected global::Torrira.SurveyEngine.UserControls.PageFooter PageFooterControl;

        protected global::Torrira.SurveyEngine.UserControls.Backlink BacklinkControl;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder_AfterMainPanel;
    }
}
