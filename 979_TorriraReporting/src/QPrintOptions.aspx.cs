/*
 * Maps the QPrint options of the session's current report request to and from this page's
 * controls. On the first load, the option grid, the elements radio list, the statistics check list
 * and the additional options are filled from SessionInformation.CurrentGenericReportRequest, and
 * then a missing project is reported. In the other direction, UpdateReportRequest clears and
 * rebuilds the option and statistic collections and overwrites the additional flags from the
 * controls. It runs before a save and when an Ajax request arrives with the argument
 * "UpdateReportRequest". Both directions match controls to request data by string: list item
 * values against enum names or statistic names, and grid cell text against option names.
 */
using System;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Torrira.Data.Reporting;
using Torrira.Reporting.GenericReportRequest.xml;
using Statistic = Torrira.Reporting.GenericReportRequest.xml.Statistic;

namespace Torrira.Reporting
{
    public partial class QPrintOptions : QPrintCreationPage
	{
        #region Enum

        enum Statistics
        {
            Frequencies,
            Mean,
            Percentages,
            StdDeviation
        }

        /// <summary>
        /// Only the member names matter here, because they are compared through ToString with the
        /// Value of each chkAdditionalOptions item; renaming a member breaks both reading and
        /// writing of its flag.
        /// </summary>
        enum AdditionalOptions
        {
            PrintScreens,
            ReplaceINT,
            MatrixLines
        }

        #endregion


        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading from the session only on the first request keeps postbacks from overwriting
            // the user's changes in the controls with the stored values.
            if (!IsPostBack)
            {
                InitializeControls();
                ValidateProjectSelection();
                ((MasterPage)Master).MasterpageBodyTag.Attributes.Add("onBeforeUnload", "return UpdateReportRequest();");
            }
        }

        public override bool OnBeforeSaveReport(GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            // Copies the current control state into the session request so the save works on what
            // is on screen, then always returns true.
            UpdateReportRequest();
            return true;
        }

        #endregion


        #region Methods

        /// <summary>
        /// Initialize controls
        /// </summary>
        void InitializeControls()
        {
            RefreshOptionsGrid();
            RefreshElements();
            RefreshStatisticGrid();
            RefreshAdditionalOptions();
        }


        void RefreshAdditionalOptions()
        {
            var request = SessionInformation.CurrentGenericReportRequest;
            foreach (ListItem item in chkAdditionalOptions.Items)
            {

                // Items whose value matches none of the three enum names are left unchanged.
                if (item.Value == AdditionalOptions.PrintScreens.ToString()) item.Selected = request.Report.QPrintRequest.AdditionalOptions.printScreens;
                else if (item.Value == AdditionalOptions.ReplaceINT.ToString()) item.Selected = request.Report.QPrintRequest.AdditionalOptions.replaceINT;
                else if (item.Value == AdditionalOptions.MatrixLines.ToString()) item.Selected = request.Report.QPrintRequest.AdditionalOptions.matrixLines;
            }

            // The base radio list has two values: a true respondentBase selects "Respondent" and
            // false selects "Response".
            if (request.Report.QPrintRequest.AdditionalOptions.respondentBase)
                optBase.SelectedValue = "Respondent";
            else
                optBase.SelectedValue = "Response";
        }

        /// <summary>
        /// Refreshes options grid
        /// </summary>
        void RefreshOptionsGrid()
        {
            // Binding first creates the grid rows that the loops below mark as selected.
            grdOptions.DataBind();
            // Rows are matched by the text in the OptionName column, so the column's position is
            // looked up by its unique name rather than fixed.
            var columnIndex = grdOptions.Columns.FindByUniqueName("OptionName").OrderIndex;

            foreach (Option option in SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.Options.QuestionOptions)
            {
                foreach (GridItem item in grdOptions.Items)
                {
                    // Question and choice options are matched against the same rows; the first row
                    // whose text equals the option name is selected, and the search for that
                    // option stops there.
                    if (item.Cells[columnIndex].Text == option.name)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
            foreach (Option option in SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.Options.ChoiceOptions)
            {
                foreach (GridItem item in grdOptions.Items)
                {
                    if (item.Cells[columnIndex].Text == option.name)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Refresh elements 
        /// </summary>
        void RefreshElements()
        {
            // The elements value is turned into its name, e.g. Elements.PageStatistic gives
            // "PageStatistic", and the radio item with that value is selected; if no item matches,
            // the selection is left unchanged.
            string val = SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.Statistics.elements.ToString();

            foreach (System.Web.UI.WebControls.ListItem item in optElements.Items)
            {
                if (item.Value == val)
                {
                    item.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Refreshes statistic grid
        /// </summary>
        void RefreshStatisticGrid()
        {
            foreach (Statistic statistic in SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.Statistics)
            {
                foreach (System.Web.UI.WebControls.ListItem item in chkStatisticsList.Items)
                {
                    // Statistics are stored by name, so each saved name selects the check item
                    // with the same value, and names with no matching item are skipped.
                    if (item.Value == statistic.name)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
        }

        void ValidateProjectSelection()
        {
            // A request counts as having no project when its collection is empty or its first
            // project has id 0.
            if (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count == 0 || SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id == 0)
            {
                DisplayMessage(Translate("NoProjectSelected"));
            }
        }

        protected void MainAjaxPanel_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // Any other argument is ignored.
            if (e.Argument == "UpdateReportRequest")
            {
                UpdateReportRequest();
            }
        }

        #region Request updation

        /// <summary>
        /// Update report request
        /// </summary>
        void UpdateReportRequest()
        {
            var request = SessionInformation.CurrentGenericReportRequest;
            SetSelectedOptions(request);
            SetAdditionalOptions(request);
            SetStatisticsOptions(request);
        }

        /// <summary>
        /// Sets selected options
        /// </summary>
        /// <param name="_request">Report request</param>
        void SetSelectedOptions(GenericReportRequest.xml.ReportRequest _request)
        {
            // Both collections are emptied first so that options deselected in the grid disappear
            // from the request instead of remaining from an earlier update.
            _request.Report.QPrintRequest.Options.QuestionOptions.OptionCollection.Clear();
            _request.Report.QPrintRequest.Options.ChoiceOptions.OptionCollection.Clear();

            foreach (GridItem item in grdOptions.SelectedItems)
            {
                int columnNumber = grdOptions.Columns.FindByUniqueName("OptionName").OrderIndex;

                // The first character of the row's group index picks the target: '0' adds the
                // option to the question options, '1' adds it to the choice options, and any other
                // character drops the row.
                char _itemLayer = item.GroupIndex[0];
                var option = new Option();
                option.name = item.Cells[columnNumber].Text;
                if (_itemLayer == '0')  // question layer
                {
                    _request.Report.QPrintRequest.Options.QuestionOptions.OptionCollection.Add(option);
                }
                else if (_itemLayer == '1')
                {
                    _request.Report.QPrintRequest.Options.ChoiceOptions.OptionCollection.Add(option);
                }
            }
        }

        /// <summary>
        /// Sets additional options
        /// </summary>
        /// <param name="_request">Report request</param>
        void SetAdditionalOptions(GenericReportRequest.xml.ReportRequest _request)
        {
            foreach (ListItem item in chkAdditionalOptions.Items)
            {
                if (item.Value == AdditionalOptions.PrintScreens.ToString()) _request.Report.QPrintRequest.AdditionalOptions.printScreens = item.Selected;
                else if (item.Value == AdditionalOptions.ReplaceINT.ToString()) _request.Report.QPrintRequest.AdditionalOptions.replaceINT = item.Selected;
                else if (item.Value == AdditionalOptions.MatrixLines.ToString()) _request.Report.QPrintRequest.AdditionalOptions.matrixLines = item.Selected;
            }
            // Any value other than "Respondent", including no selection, stores false.
            if (optBase.SelectedValue == "Respondent")
            {
                _request.Report.QPrintRequest.AdditionalOptions.respondentBase = true;
            }
            else
            {
                _request.Report.QPrintRequest.AdditionalOptions.respondentBase = false;
            }
        }

        /// <summary>
        /// Sets statistics options
        /// </summary>
        /// <param name="_request">Report request</param>
        void SetStatisticsOptions(GenericReportRequest.xml.ReportRequest _request)
        {
            // The collection is rebuilt from scratch so it holds exactly the checked items, in
            // list order.
            _request.Report.QPrintRequest.Statistics.StatisticCollection.Clear();
            foreach (ListItem item in chkStatisticsList.Items)
            {
                if (item.Selected)
                {
                    var stat = new Statistic();
                    stat.name = item.Value;
                    _request.Report.QPrintRequest.Statistics.StatisticCollection.Add(stat);
                }
            }
            // Only None and PageStatistic are written; any other selected value leaves elements as
            // it was.
            if (optElements.SelectedValue == Elements.None.ToString())
                _request.Report.QPrintRequest.Statistics.elements = Elements.None;
            else if (optElements.SelectedValue == Elements.PageStatistic.ToString())
                _request.Report.QPrintRequest.Statistics.elements = Elements.PageStatistic;
        }
        #endregion
        #endregion
		
	}




}
