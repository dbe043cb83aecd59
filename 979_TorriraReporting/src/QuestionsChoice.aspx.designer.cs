namespace Torrira.Reporting
{
    public partial class QuestionsChoice
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl QuestionsPanel;
        protected global::System.Web.UI.WebControls.DropDownList cboStartQuestion;
        protected global::System.Web.UI.WebControls.DropDownList cboEndQuestion;
    }
}
