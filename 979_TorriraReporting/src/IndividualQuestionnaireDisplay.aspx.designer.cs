namespace Torrira.Reporting
{
	public partial class IndividualQuestionnaire_IndividualQuestionnaireDisplay
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Telerik.Web.UI.RadScriptManager ScriptManger1;
		protected Telerik.Web.UI.RadAjaxManager ControlAjaxManager;
	}
}
