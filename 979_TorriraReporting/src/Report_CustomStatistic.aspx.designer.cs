namespace Torrira.Reporting {
    
    
    public partial class Report_CustomStatistic {
        
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl neutral;
        
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        
        protected Telerik.Web.UI.RadScriptBlock RadScriptBlock;
        
        protected Telerik.Web.UI.RadAjaxManager MainAjaxManager;
        
        protected System.Web.UI.WebControls.ObjectDataSource SelectedResultCodeDataSource;
        
        protected Telerik.Web.UI.RadScriptManager SciptManager1;
        
        protected Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;
        
        protected WaitingPanel WaitingPanel;
        
        protected Telerik.Web.UI.RadAjaxPanel RadAjaxPanel2;
        
        protected System.Web.UI.WebControls.Panel labelSelectedItems;
        
        protected Telerik.Web.UI.RadTreeView treeSelectedResultCodes;
        
        protected System.Web.UI.WebControls.Label StatisticsNameLabel;
        
        protected Telerik.Web.UI.RadTextBox txtStatisticsName;
        
        protected System.Web.UI.WebControls.ImageButton btnAddNumerator;
        
        protected System.Web.UI.WebControls.Label Label1;
        
        protected Telerik.Web.UI.RadTextBox txtNumerator;

        protected System.Web.UI.WebControls.ImageButton btnAddDenominator;
        
        protected System.Web.UI.WebControls.Label Label2;
        
        protected Telerik.Web.UI.RadTextBox txtDenominator;
        
        protected System.Web.UI.WebControls.CheckBox chkDisplayPercentage;
        
        protected System.Web.UI.WebControls.RadioButtonList DataStastisticOptions;
        
        protected System.Web.UI.WebControls.Label Label3;
        
        protected Telerik.Web.UI.RadTextBox txtNumberOfDecimal;
        
        protected System.Web.UI.WebControls.Button btnCancel;
        
        protected System.Web.UI.WebControls.Button btnSubmit;
    }
}
