namespace Torrira.SurveyEngine
{
    public partial class MobileTemplate
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.WebControls.PlaceHolder MetaPlaceHolder;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Body1;

        protected global::Torrira.SurveyEngine.UserControls.SkipLink SkipLinkControl;

        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::Torrira.SurveyEngine.UserControls.SurveyEngineInformation SEInformation;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MainPageDiv;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder_BeforeMainPanel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl viewstateManager;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.PageHeader PageHeaderControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.PrintResponsesButton PrintResponsesButtonTopControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.LanguageSelector SurveyLanguageSelectorTopControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.SurveyShortcuts SurveyShortcutsTopControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.SurveyNavigation SurveyNavigationTopControl;

        protected global::Torrira.SurveyEngine.UserControls.ErrorMessage ErrorMessageControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.ProgressBar ProgressBarTopControl;

        protected global::Torrira.SurveyEngine.UserControls.PageTitle PageTitleControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.QuestionBlockContainer QuestionBlockContainerControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.ProgressBar ProgressBarBottomControl;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder BodyContentPlaceHolder;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.SurveyNavigation SurveyNavigationBottomControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.SurveyShortcuts SurveyShortcutsBottomControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.LanguageSelector SurveyLanguageSelectorBottomControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.PrintResponsesButton PrintResponsesButtonBottomControl;

        protected global::Torrira.SurveyEngine.UserControls.Mobile.PageFooter PageFooterControl;

        protected global::Torrira.SurveyEngine.UserControls.Backlink BackLinkControl;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder_AfterMainPanel;
    }
}
