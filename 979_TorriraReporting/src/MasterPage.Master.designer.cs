namespace Torrira.Reporting
{
    public partial class MasterPage
    {
        protected System.Web.UI.HtmlControls.HtmlHead MasterHead;
        protected System.Web.UI.HtmlControls.HtmlGenericControl MainBody;
        protected System.Web.UI.HtmlControls.HtmlForm MasterPageForm;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected Telerik.Web.UI.RadScriptBlock RadScriptCodeBlock1;
        protected Telerik.Web.UI.RadAjaxLoadingPanel MasterAjaxLoadingPanel;
        protected System.Web.UI.WebControls.Label AjaxLoadingText;
        protected Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected Telerik.Web.UI.RadWindow ClientPortalUrlCreation;
        protected Telerik.Web.UI.RadWindow SaveAsWindow;
        protected Telerik.Web.UI.RadWindow SaveAsWindowForPortalUser;
        protected Telerik.Web.UI.RadAjaxManager MasterAjaxManager;
        protected Telerik.Web.UI.RadAjaxPanel MasterAjaxPanel;
        protected Telerik.Web.UI.RadMenu Menu;
        protected Telerik.Web.UI.RadToolBar MenuToolbar;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ReportingLabel;
        protected Telerik.Web.UI.RadMenu ActionsMenu;
        protected System.Web.UI.WebControls.Table TableReportHeader;
        protected System.Web.UI.WebControls.TableRow RowReportName;
        protected System.Web.UI.WebControls.TableCell TableCell1;
        protected System.Web.UI.WebControls.Label LabelReportType;
        protected System.Web.UI.WebControls.Label LabelReportName;
        protected System.Web.UI.WebControls.Label TxtReportName;
        protected System.Web.UI.WebControls.TableRow RowReportMenu;
        protected System.Web.UI.WebControls.TableCell TableCell2;
        protected System.Web.UI.WebControls.Menu ReportCreationMenu;
        protected System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
