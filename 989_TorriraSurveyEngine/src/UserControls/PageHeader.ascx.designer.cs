namespace Torrira.SurveyEngine.UserControls
{
    public partial class PageHeader
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl PageHeaderDiv;
    }
}
