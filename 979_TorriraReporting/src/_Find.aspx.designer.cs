namespace Torrira.Reporting
{
	public partial class _Find
	{
		protected Telerik.Web.UI.RadAjaxManager FindAjaxManager;
		protected System.Web.UI.WebControls.Label Label6;
		protected Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
		protected System.Web.UI.WebControls.Label Label1;
		protected Telerik.Web.UI.RadComboBox TypeComboBox;
		protected System.Web.UI.WebControls.Label Label2;
		protected Telerik.Web.UI.RadTextBox NameTextBox;
		protected System.Web.UI.WebControls.Button FindButton;
		protected Telerik.Web.UI.RadGrid ResultGrid;
	}
}
