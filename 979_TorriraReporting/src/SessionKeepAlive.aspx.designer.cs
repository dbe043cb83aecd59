public partial class SessionKeepAlive
{
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden SessionTimeoutWarningTime;
}
