namespace Torrira.Agent
{
    public partial class MessageEditor
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead MessageEditorHederId;

        protected global::Telerik.Web.UI.RadCodeBlock RadCodeBlock1;

        protected global::System.Web.UI.HtmlControls.HtmlForm formewMail;

        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivNewMsg;

        protected global::System.Web.UI.WebControls.Button btnSendMsg;

        protected global::System.Web.UI.WebControls.Button btnTo;

        protected global::System.Web.UI.WebControls.Label lblTo;

        protected global::System.Web.UI.WebControls.TextBox textBoxTo;

        protected global::System.Web.UI.WebControls.Label lblDate;

        protected global::System.Web.UI.WebControls.HiddenField FieldUserID;

        protected global::System.Web.UI.WebControls.HiddenField FieldUserName;

        protected global::System.Web.UI.WebControls.HiddenField FieldFullName;

        protected global::System.Web.UI.WebControls.HiddenField FieldCreationDate;

        protected global::System.Web.UI.WebControls.Label lblSubject;

        protected global::System.Web.UI.WebControls.TextBox TextSubject;

        protected global::System.Web.UI.WebControls.TextBox TextBody;

        protected global::Telerik.Web.UI.RadWindowManager RadWMNewAgMsg;

        protected global::Telerik.Web.UI.RadWindow radCreateMsgWindow;
    }
}
