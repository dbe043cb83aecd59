namespace Torrira.Reporting
{
    public partial class ReportSettingstDateTimes
    {
        protected global::Telerik.Web.UI.RadScriptBlock RadSCriptBlock1;
        protected global::System.Web.UI.WebControls.ObjectDataSource SelectedDateDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource SelectedTimeSliceDataSource;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel2;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;
        protected WaitingPanel WaitingPanel;
        protected global::System.Web.UI.WebControls.Panel RadSplitter1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RadPaneLeft;
        protected global::System.Web.UI.WebControls.Label TitleDate;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.RadioButtonList radioFilterOption;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::Telerik.Web.UI.RadDatePicker RadStartFilterDatepicker;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::Telerik.Web.UI.RadDatePicker RadEndFilterDatepicker;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SelectedDates;
        protected global::System.Web.UI.WebControls.Label TitleSelectedDates;
        protected global::Telerik.Web.UI.RadGrid grdDates;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RadPaneRight;
        protected global::System.Web.UI.WebControls.Label TitleTimeRange;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::Telerik.Web.UI.RadTimePicker RadStartFilterTimePicker;
        protected global::System.Web.UI.WebControls.Label Label10;
        protected global::Telerik.Web.UI.RadTimePicker RadEndFilterTimePicker;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SelectedTimeSlice;
        protected global::System.Web.UI.WebControls.Label TitleSelectedTimeRanges;
        protected global::System.Web.UI.WebControls.Label lbFrom;
        protected global::Telerik.Web.UI.RadTimePicker RadStartTimePicker;
        protected global::System.Web.UI.WebControls.Label lbTo;
        protected global::Telerik.Web.UI.RadTimePicker RadEndTimePicker;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
        protected global::Telerik.Web.UI.RadTextBox TxtInterval;
        protected global::System.Web.UI.WebControls.Label Label13;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl GrdDisplayTimeSlice;
        protected global::Telerik.Web.UI.RadGrid grdTimeSlice;
    }
}
