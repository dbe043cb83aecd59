namespace Torrira.Reporting
{
    public partial class _Error
    {
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label LabelVersionInfo;
        protected System.Web.UI.WebControls.Label LabelVersionInfoValue;
        protected System.Web.UI.WebControls.Label LabelTimeStamp;
        protected System.Web.UI.WebControls.Label LabelTimeStampValue;
        protected System.Web.UI.WebControls.Label LabelErrorURL;
        protected System.Web.UI.WebControls.HyperLink LabelErrorURLValue;
        protected System.Web.UI.WebControls.Label LabelErrorMsg;
        protected System.Web.UI.WebControls.Label LabelErrorMsgValue;
        protected Common_ToggleHeader ToggleHeader1;
        protected Telerik.Web.UI.RadTextBox TextBoxError;
    }
}
