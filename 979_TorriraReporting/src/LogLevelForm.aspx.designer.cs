public partial class LogLevel_Form
{
    protected global::System.Web.UI.WebControls.DropDownList ddlLogLevel;
}
