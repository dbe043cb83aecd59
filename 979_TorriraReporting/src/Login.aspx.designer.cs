namespace Torrira.Reporting
{
    public partial class Login
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl neutral;
        protected TorriraPageHeader TorriraPageHeader;
        protected System.Web.UI.HtmlControls.HtmlForm LoginForm;
        protected System.Web.UI.WebControls.Literal LoginHeader;
        protected System.Web.UI.WebControls.Label errMsg;
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.TextBox TxtUser;
        protected System.Web.UI.WebControls.Label lblPassword;
        protected System.Web.UI.WebControls.TextBox TxtPassword;
        protected System.Web.UI.WebControls.Label lblContext;
        protected System.Web.UI.WebControls.DropDownList CboContext;
        protected System.Web.UI.WebControls.TextBox TxtContext;
        protected System.Web.UI.WebControls.LinkButton btnLogin;
        protected System.Web.UI.WebControls.Literal LoginBtnText;
        protected System.Web.UI.WebControls.ImageButton imgBtnLogin;
    }
}
