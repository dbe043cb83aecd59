namespace Torrira.Reporting {

    public partial class ProjectFilter {
        protected global::System.Web.UI.WebControls.ObjectDataSource SelectedFiltersDataSource;
        protected global::System.Web.UI.WebControls.ObjectDataSource AvailableFiltersDataSource;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;
        protected WaitingPanel WaitingPanel;
        protected global::Telerik.Web.UI.RadAjaxPanel MainAjaxPanel;
        protected global::System.Web.UI.WebControls.Label TitleAvailableFilter;
        protected global::Telerik.Web.UI.RadGrid AvailableProjectFiltersGrid;
        protected global::System.Web.UI.WebControls.Panel ButtonSelectionPane;
        protected global::System.Web.UI.WebControls.ImageButton btnAddProjectFilter;
        protected global::System.Web.UI.WebControls.ImageButton btnRemoveProjectFilter;
        protected global::System.Web.UI.WebControls.Label TitleSelectedFilter;
        protected global::Telerik.Web.UI.RadGrid SelectedProjectFiltersGrid;
    }
}
