/*
 * Draws an interactive chart for the report request held in the session, for either a cross-tab
 * report or a question-print report. On the first load it fills the selection lists, then builds
 * the chart. The reload button and graph-type changes rebuild it on postback using the current
 * list selections. Each build fetches a grid from GraphDS, turns matrix rows into chart series,
 * styles the chart from the size, type, skin and checkbox options, then renders it to PNG bytes in
 * the session. The export button then offers those bytes for download. Every request first removes
 * the previous image from the session, so only a freshly rendered chart is offered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Charting;
using Telerik.Charting.Styles;
using Telerik.Web.UI;
using Torrira.Data.Reporting;
using Torrira.Reporting.DataSource;
using Torrira.Reporting.ReportRenderer;


namespace Torrira.Reporting
{
    /// <summary>
    /// Summary description for Graph
    /// </summary>
    public class DisplayReportGraph :
        // Inherit from ReportingBasePage and not WebPageBase:
        // this prevents from updating the last activity on
        // each page load (see ReportingBasePage.LoadPageData)
        ReportingBasePage
    {
        #region VARIABLES
        protected HtmlForm form1;
        protected Telerik.Web.UI.RadScriptBlock RadScriptBlock1;
        protected Telerik.Web.UI.RadScriptManager RadScriptManger1;
        protected Telerik.Web.UI.RadAjaxManager MainAjaxManager;
        protected Telerik.Web.UI.RadAjaxPanel VariablesRadAjaxPanel;
        protected Telerik.Web.UI.RadAjaxLoadingPanel MainAjaxLoadingPanel;
        protected global::Torrira.Reporting.WaitingPanel WaitingPanel;
        protected Button btnRedraw;
        protected HtmlInputButton btnPrint;
        protected HtmlInputButton btnExportImage;
        protected HtmlInputButton btnCopyImage;
        protected Panel VariableSelection;
        protected HtmlTable CrossTabOptionTable;
        protected Label RowVariableLabel;
        protected DropDownList RowVariableList;
        protected Label BannerLabel;
        protected DropDownList BannerList;
        protected Label BannerValueLabel;
        protected DropDownList BannerValueList;
        protected Label BreakdownLabel;
        protected DropDownList BreakdownList;
        protected HtmlTable QPrintOptionTable;
        protected Label QuestionLabel;
        protected DropDownList QuestionList;
        protected Panel OptionsPanel;
        protected Label GraphSizeLabel;
        protected DropDownList GraphSizeList;
        protected Label GraphTypeLabel;
        protected DropDownList GraphTypeList;
        protected Label SkinLabel;
        protected DropDownList SkinList;
        protected CheckBox DisplayLegendChbx;
        protected CheckBox DisplayPlotValuesChbx;
        protected CheckBox AutoShrinkChbx;
        protected Telerik.Web.UI.RadChart GraphRadChart;
        #endregion

        /// <summary>
        /// Runs on every request, postbacks included; the session image is dropped first and only
        /// recreated when GenerateGraph reaches PrepareImageForDownload.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Delete the image from session
            string imageSessionKey = "ReportImage_" + Torrira.Data.Reporting.Manager.SessionInformationProvider.UserId.ToString();
            // The key is per user (ReportImage_ plus the user id) and matches the one built in
            // PrepareImageForDownload, so both places must stay in step.
            Session.Remove(imageSessionKey);
            if (!IsPostBack)
            {
                // Lists must be filled before GenerateGraph, because the graph reads its row,
                // banner, breakdown and question from their selected values.
                InitDropDownList();
                GenerateGraph();
            }
        }

        protected void MainAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            /* event not used */
        }

        protected void RadAjaxPanel_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            /* event not used */
        }

        protected void btnReload_Click(object sender, EventArgs e)
        {
            GenerateGraph();
        }

        /// <summary>
        /// Pie charts need a single banner value. Choosing Pie fills BannerValueList from the
        /// selected banner and enables it; any other type empties and disables it. Both paths then
        /// redraw the chart.
        /// </summary>
        protected void GraphTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.BannerList.SelectedItem != null &&
                this.GraphTypeList.SelectedValue == "Pie")
            {
                // A banner whose text contains " x " resets the type to the first graph type,
                // clears the value list and queues an alert. Execution then continues into the
                // rebinding below.
                if (this.BannerList.SelectedItem.Text.IndexOf(" x ") != -1)
                {
                    this.GraphTypeList.SelectedIndex = 0;
                    this.BannerValueList.Items.Clear();
                    this.BannerValueList.Enabled = false;
                    BuildShowAlertOnLoadScript(Translate("BannerNotValidForPie"));
                }
                // The value list is bound from the banner's display text, not its value.
                BannerValueList.DataSource = Torrira.Reporting.DataSource.GraphDS.GetBannerVariableValues(this.BannerList.SelectedItem.Text);
                BannerValueList.DataBind();
                if (BannerValueList.Items.Count > 0)
                {
                    BannerValueList.SelectedIndex = 0;
                }
                BannerValueList.Enabled = true;
            }
            else
            {
                this.BannerValueList.Items.Clear();
                this.BannerValueList.Enabled = false;
            }
            // Redraws with whatever BannerValueList now holds. GenerateGraph uses a non-empty
            // selection there to pick the single pie series.
            GenerateGraph();
        }

        #region METHODS

        /// <summary>
        /// Description: This method Initializes dropdown
        /// </summary>
        private void InitDropDownList()
        {
            try
            {
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CUSTOM_CROSSTAB.ToString())
                {
                    RowVariableList.DataSource = Torrira.Reporting.DataSource.GraphDS.GetVariables();
                    RowVariableList.DataBind();

                    this.BannerList.DataSource = Torrira.Reporting.DataSource.GraphDS.GetBanners();
                    this.BannerList.DataBind();

                    // BreakdownList is only enabled and bound when the cross table uses page
                    // breakdown; otherwise its count checks below decide whether breakdown
                    // selection is skipped.
                    if (SessionInformation.CurrentGenericReportRequest.Report.CrossTable.usePageBreakdown)
                    {
                        this.BreakdownList.Enabled = true;
                        this.BreakdownList.DataSource = Torrira.Reporting.DataSource.GraphDS.GetBreakdownValues();
                        this.BreakdownList.DataBind();
                    }

                    int index = 0;
                    // SelectedVariable is read as one flat index over row variable, banner and
                    // breakdown. A missing or non-numeric value (TryParse leaves index 0 and
                    // fails) or -1 falls through to selecting the first row and banner.
                    if (!string.IsNullOrEmpty(Request.QueryString["SelectedVariable"]) && int.TryParse(Request.QueryString["SelectedVariable"], out index) && index != -1)
                    {
                        if (RowVariableList.Items.Count > 0)
                        {
                            // Row index is the flat index divided by the banner count, then
                            // reduced modulo the breakdown count. Example: 3 rows, 2 banners, 2
                            // breakdowns, index 7: 7/2 = 3, 3%2 = 1, so row 1 is selected.
                            int i = index;
                            if (this.BannerList.Items.Count > 0)
                            {
                                i /= this.BannerList.Items.Count;
                            }
                            if (this.BreakdownList.Items.Count > 0)
                            {
                                i %= this.BreakdownList.Items.Count;
                            }
                            // Out-of-range results fall back to the first row instead of throwing
                            // on an invalid SelectedIndex.
                            if (i < RowVariableList.Items.Count)
                            {
                                RowVariableList.SelectedIndex = i;
                            }
                            else
                            {
                                RowVariableList.SelectedIndex = 0;
                            }
                        }
                        if (this.BannerList.Items.Count > 0)
                        {
                            // Banner index is the flat index modulo the banner count; with 2
                            // banners, index 7 gives banner 1.
                            int j = index % this.BannerList.Items.Count;
                            this.BannerList.SelectedIndex = j;
                        }
                        if (this.BreakdownList.Items.Count > 0)
                        {
                            // Breakdown index divides by rows times banners, each clamped to at
                            // least 1 to avoid division by zero. With 3 rows and 2 banners, index
                            // 7 gives 7/6 = 1.
                            int k = index / (Math.Max(1, this.RowVariableList.Items.Count) * Math.Max(1, this.BannerList.Items.Count));
                            // Unlike the row index, this result is not range-checked before
                            // assignment.
                            this.BreakdownList.SelectedIndex = k;
                        }
                    }
                    else
                    {
                        if (RowVariableList.Items.Count > 0)
                        {
                            RowVariableList.SelectedIndex = 0;
                        }
                        if (this.BannerList.Items.Count > 0)
                        {
                            this.BannerList.SelectedIndex = 0;
                        }
                    }
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CUSTOM_QUESTION_PRINT.ToString())
                {
                    // Question-print reports show the question selector and hide the cross-tab
                    // row, banner and breakdown selectors.
                    QPrintOptionTable.Visible = true;
                    CrossTabOptionTable.Visible = false;

                    this.QuestionList.DataSource = Torrira.Reporting.DataSource.GraphDS.GetQuestions();
                    this.QuestionList.DataBind();

                    // SelectedVariable is matched against item values here, not used as an index.
                    // An unknown value selects the first question; an empty value leaves the
                    // list's default selection.
                    if (!string.IsNullOrEmpty(Request.QueryString["SelectedVariable"]))
                    {
                        if (this.QuestionList.Items.FindByValue(Request.QueryString["SelectedVariable"]) != null)
                        {
                            this.QuestionList.SelectedValue = Request.QueryString["SelectedVariable"];
                        }
                        else if (this.QuestionList.Items.Count > 0)
                        {
                            QuestionList.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainAjaxManager.Alert(ex.Message);
            }
        }

        /// <summary>
        /// Description: This method generates report graph
        /// </summary>
        private void GenerateGraph()
        {
            try
            {
                // Title is the layout title, with ": description" appended only when a description
                // exists.
                this.GraphRadChart.ChartTitle.TextBlock.Text = SessionInformation.CurrentGenericReportRequest.Report.Layout.title;
                if (!string.IsNullOrEmpty(SessionInformation.CurrentGenericReportRequest.Report.Layout.description))
                {
                    this.GraphRadChart.ChartTitle.TextBlock.Text += string.Format(": {0}", SessionInformation.CurrentGenericReportRequest.Report.Layout.description);
                }

                //responding to default theme change
                this.GraphRadChart.Series.Clear();

                this.GraphRadChart.Appearance.Shadow.Color = System.Drawing.Color.Empty;

                ReportGraphGrid dt = null;
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CUSTOM_CROSSTAB.ToString())
                {
                    // Cross-tab data is looked up by the selected row variable, banner and
                    // breakdown values; question-print data by the selected question value.
                    dt = Torrira.Reporting.DataSource.GraphDS.GetData(RowVariableList.SelectedValue, BannerList.SelectedValue, BreakdownList.SelectedValue);
                }
                else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CUSTOM_QUESTION_PRINT.ToString())
                {
                    dt = Torrira.Reporting.DataSource.GraphDS.GetQuestion(QuestionList.SelectedValue);
                }
                if (dt != null && dt.Matrix != null)
                {
                    // Matrix dimension 0 gives the number of series and dimension 1 the number of
                    // items in each series.
                    int CrosstabRows = dt.Matrix.GetLength(0);
                    int CrosstabColumns = dt.Matrix.GetLength(1);

                    this.GraphRadChart.PlotArea.XAxis.Appearance.ValueFormat = ChartValueFormat.Numeric;
                    this.GraphRadChart.PlotArea.XAxis.Clear();

                    this.GraphRadChart.PlotArea.XAxis.AutoScale = false;
                    this.GraphRadChart.PlotArea.XAxis.LayoutMode = ChartAxisLayoutMode.Between;
                    // Vertical orientation is the default here; only the "Bar" case in the switch
                    // below turns it horizontal.
                    this.GraphRadChart.SeriesOrientation = ChartSeriesOrientation.Vertical;
                    this.GraphRadChart.PlotArea.Appearance.FillStyle.MainColor = System.Drawing.Color.FromArgb(246, 251, 255);
                    this.GraphRadChart.PlotArea.Appearance.Border.Color = System.Drawing.Color.FromArgb(187, 187, 187);
                    this.GraphRadChart.Legend.Appearance.FillStyle.MainColor = System.Drawing.Color.FromArgb(246, 251, 255);
                    this.GraphRadChart.Legend.Appearance.Border.Color = System.Drawing.Color.FromArgb(150, 150, 150);
                    this.GraphRadChart.Legend.Appearance.Corners.RoundSize = 50;

                    this.GraphRadChart.ChartTitle.TextBlock.Appearance.TextProperties.Color = System.Drawing.Color.FromArgb(50, 50, 50);
                    this.GraphRadChart.ChartTitle.Appearance.FillStyle.MainColor = System.Drawing.Color.FromArgb(246, 251, 255);

                    if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CUSTOM_CROSSTAB.ToString())
                    {
                        // rows will be legend
                        for (int r = 0; r < dt.RowLegend.Count; ++r)
                        {
                            // Axis items come from RowLegend. When choices are displayed as
                            // labels, each is cut by LimitStringSize with a limit of 10; otherwise
                            // the legend text is used as is.
                            if (SessionInformation.CurrentGenericReportRequest.Report.Layout.variableChoiceDisplay != "Label")
                            {
                                this.GraphRadChart.PlotArea.XAxis.AddItem(dt.RowLegend[r]);
                            }
                            else
                            {
                                this.GraphRadChart.PlotArea.XAxis.AddItem(Torrira.Reporting.ReportRenderer.GraphRenderer.LimitStringSize(dt.RowLegend[r], 10));
                            }
                        }
                    }
                    else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CUSTOM_QUESTION_PRINT.ToString())
                    {
                        // Question-print axis items come from ColumnName instead of RowLegend,
                        // each passed to LimitStringSize with a limit of 10.
                        for (int r = 0; r < dt.ColumnName.Count; ++r)
                        {
                            this.GraphRadChart.PlotArea.XAxis.AddItem(Torrira.Reporting.ReportRenderer.GraphRenderer.LimitStringSize(dt.ColumnName[r], 10));
                        }
                    }

                    ChartSeriesType SeriesType = ChartSeriesType.Bar;

                    // Maps the graph-type value to a chart series type. "Column" and "Bar" both
                    // use ChartSeriesType.Bar and differ only in orientation. Unknown values fall
                    // back to Bar.
                    switch (this.GraphTypeList.SelectedValue)
                    {
                        case "Area":
                            SeriesType = ChartSeriesType.Area;
                            break;
                        case "Bar":
                            this.GraphRadChart.SeriesOrientation = ChartSeriesOrientation.Horizontal;
                            SeriesType = ChartSeriesType.Bar;
                            break;
                        case "Column":
                            SeriesType = ChartSeriesType.Bar;
                            break;
                        case "Bubble":
                            SeriesType = ChartSeriesType.Bubble;
                            break;
                        case "Line":
                            SeriesType = ChartSeriesType.Line;
                            break;
                        case "Pie":
                            SeriesType = ChartSeriesType.Pie;
                            break;
                        case "Point":
                            SeriesType = ChartSeriesType.Point;
                            break;
                        case "Spline":
                            SeriesType = ChartSeriesType.Spline;
                            break;
                        case "StackedArea":
                            SeriesType = ChartSeriesType.StackedArea;
                            break;
                        case "StackedBar":
                            SeriesType = ChartSeriesType.StackedBar;
                            break;
                        case "StackedArea100":
                            SeriesType = ChartSeriesType.StackedArea100;
                            break;
                        case "StackedBar100":
                            SeriesType = ChartSeriesType.StackedBar100;
                            break;
                        default:
                            SeriesType = ChartSeriesType.Bar;
                            break;
                    }

                    // One series per matrix row. The pie branch below can change the loop variable
                    // and stop early.
                    for (int i = 0; i < CrosstabRows; ++i)
                    {
                        // if we are in pie mode, display only one serie
                        if (SeriesType == ChartSeriesType.Pie)
                        {
                            // In pie mode with a banner value chosen, the loop index jumps to that
                            // value, parsed as an integer row number. The break at the end of the
                            // loop then leaves exactly one series. With no banner value selected,
                            // every row still gets a series.
                            if (!string.IsNullOrEmpty(this.BannerValueList.SelectedValue))
                            {
                                i = int.Parse(this.BannerValueList.SelectedValue);
                            }
                        }

                        #region Series Setup
                        // Colors cycle through the renderer palettes by row index modulo palette
                        // length; with a 5-entry palette, row 7 takes entry 2.
                        System.Drawing.Color MainColor = GraphRenderer.AvailableColor[i % GraphRenderer.AvailableColor.Length];
                        System.Drawing.Color SecondColor = GraphRenderer.AvailableColor2[i % GraphRenderer.AvailableColor2.Length];

                        if (SeriesType == ChartSeriesType.Pie)
                        {
                            // For pies the series main color is black; each slice then gets its
                            // own palette color below.
                            MainColor = System.Drawing.Color.Black;
                        }
                        #endregion

                        ChartSeries series = null;
                        if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CUSTOM_CROSSTAB.ToString())
                        {
                            #region CROSSTAB report series append
                            // Cross-tab series are named from ColumnName at the row index, with
                            // LimitStringSize applied at 30. Each column value of that row becomes
                            // one item.
                            series = this.GraphRadChart.CreateSeries(Torrira.Reporting.ReportRenderer.GraphRenderer.LimitStringSize(dt.ColumnName[i], 30), MainColor, SecondColor, SeriesType);
                            series.Appearance.FillStyle.SecondColor = SecondColor;

                            // columns will be series
                            for (int j = 0; j < CrosstabColumns; ++j)
                            {
                                series.AddItem(dt.Matrix[i, j]);

                                // Pie slices are named "series x legend" and carry the full, uncut
                                // names as tooltip. They are colored by item index instead of row
                                // index so neighboring slices differ.
                                if (SeriesType == ChartSeriesType.Pie) // fill in a different serie for Pie display
                                {
                                    if (SessionInformation.CurrentGenericReportRequest.Report.Layout.variableChoiceDisplay == "Label")
                                    {
                                        series.Items[j].Name = Torrira.Reporting.ReportRenderer.GraphRenderer.LimitStringSize(dt.ColumnName[i], 10) + " x " + Torrira.Reporting.ReportRenderer.GraphRenderer.LimitStringSize(dt.RowLegend[j], 10);
                                    }
                                    else
                                    {
                                        series.Items[j].Name = Torrira.Reporting.ReportRenderer.GraphRenderer.LimitStringSize(dt.ColumnName[i], 10) + " x " + dt.RowLegend[j];
                                    }
                                    series.Items[j].ActiveRegion.Tooltip = dt.ColumnName[i] + " x " + dt.RowLegend[j];
                                    series.Appearance.LabelAppearance.Position.AlignedPosition = AlignedPositions.InsideCenter;

                                    this.GraphRadChart.IntelligentLabelsEnabled = true;

                                    series.Items[j].Appearance.Border.Color = System.Drawing.Color.FromArgb(150, 150, 150);
                                    System.Drawing.Color seriesSecondColor = GraphRenderer.AvailableColor[j % GraphRenderer.AvailableColor.Length];
                                    series.Items[j].Appearance.FillStyle.MainColor = seriesSecondColor;
                                    series.Items[j].Appearance.FillStyle.SecondColor = GraphRenderer.AvailableColor2[j % GraphRenderer.AvailableColor2.Length];
                                    // A zero cell in pie mode turns off labels for the whole
                                    // series; the checkbox assignment after the loop sets the
                                    // value the series keeps.
                                    if (dt.Matrix[i, j] == 0)
                                    {
                                        series.Appearance.ShowLabels = false;
                                    }
                                }
                            }
                            #endregion
                        }
                        else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CUSTOM_QUESTION_PRINT.ToString())
                        {
                            #region QUESTION report series append
                            // Question-print series are named from RowLegend and take their items
                            // from matrix row 0 for every series created.
                            series = this.GraphRadChart.CreateSeries(Torrira.Reporting.ReportRenderer.GraphRenderer.LimitStringSize(dt.RowLegend[i], 30), MainColor, SecondColor, SeriesType);
                            series.Appearance.FillStyle.SecondColor = SecondColor;

                            // columns will be series
                            for (int j = 0; j < CrosstabColumns; ++j)
                            {
                                series.AddItem(dt.Matrix[0, j]);

                                if (SeriesType == ChartSeriesType.Pie) // fill in a different serie for Pie display
                                {
                                    series.Items[j].Name = Torrira.Reporting.ReportRenderer.GraphRenderer.LimitStringSize(dt.ColumnName[j], 15);
                                    series.Items[j].ActiveRegion.Tooltip = dt.ColumnName[j];
                                    series.Appearance.LabelAppearance.Position.AlignedPosition = AlignedPositions.InsideCenter;
                                    series.Appearance.ShowLabelConnectors = true;
                                    System.Drawing.Color seriesSecondColor = GraphRenderer.AvailableColor[j % GraphRenderer.AvailableColor.Length];
                                    series.Items[j].Appearance.FillStyle.MainColor = seriesSecondColor;
                                    // Question-print slices derive their second color with
                                    // GetLighterColor from the slice color, instead of from the
                                    // second palette.
                                    series.Items[j].Appearance.FillStyle.SecondColor = GraphRenderer.GetLighterColor(seriesSecondColor);
                                    if (dt.Matrix[0, j] == 0)
                                    {
                                        series.Appearance.ShowLabels = false;
                                    }
                                }
                            }
                            #endregion
                        }

                        // Assigned after the item loop, so the plot-values checkbox decides the
                        // final label visibility of the series.
                        series.Appearance.ShowLabels = this.DisplayPlotValuesChbx.Checked;
                        this.GraphRadChart.IntelligentLabelsEnabled = true;

                        if (this.GraphTypeList.SelectedValue == "Bar")
                        {
                            // if we are in bar mode, the labels positions must be changed
                            series.Appearance.LabelAppearance.Position.AlignedPosition = AlignedPositions.InsideCenter;
                        }

                        // Custom point marks, shadows, line width and text colors are only applied
                        // when no skin is chosen. With a skin selected, its styles apply instead.
                        if (string.IsNullOrEmpty(this.SkinList.SelectedValue))
                        {
                            // Change default style
                            series.Appearance.PointMark.Border.Color = MainColor;
                            series.Appearance.PointMark.Figure = "Circle";
                            series.Appearance.PointMark.Dimensions.Height = 5;
                            series.Appearance.Shadow.Color = MainColor;
                            series.Appearance.Shadow.Distance = 0;
                            series.Appearance.LineSeriesAppearance.Width = 2;

                            series.Appearance.LegendDisplayMode = ChartSeriesLegendDisplayMode.SeriesName;

                            this.GraphRadChart.IntelligentLabelsEnabled = true;

                            series.Appearance.TextAppearance.TextProperties.Color = MainColor;
                            series.Appearance.LabelAppearance.Dimensions.Paddings.Left = 2;
                        }
                        // Ends the loop after the single selected pie series; without a banner
                        // value the loop continues through all rows.
                        if (SeriesType == ChartSeriesType.Pie && !string.IsNullOrEmpty(this.BannerValueList.SelectedValue))
                        {
                            break;
                        }
                    }

                    // Size values are expected as "AxB". The first part becomes the height and the
                    // second the width, so "300x400" gives 400 wide and 300 high. Any other shape
                    // gives 100% width and 90% height. A non-numeric part throws and is reported
                    // by the catch below.
                    string[] sSize = GraphSizeList.SelectedValue.Split('x');
                    if (sSize.Length == 2)
                    {
                        this.GraphRadChart.Width = int.Parse(sSize[1]);
                        this.GraphRadChart.Height = int.Parse(sSize[0]);
                    }
                    else
                    {
                        this.GraphRadChart.Width = System.Web.UI.WebControls.Unit.Percentage(100);
                        this.GraphRadChart.Height = System.Web.UI.WebControls.Unit.Percentage(90);
                    }
                    this.GraphRadChart.Legend.Visible = this.DisplayLegendChbx.Checked;
                    // Axis layout switches here from Between, set at the start of the build, to
                    // Inside.
                    this.GraphRadChart.PlotArea.XAxis.LayoutMode = ChartAxisLayoutMode.Inside;

                    this.GraphRadChart.PlotArea.XAxis.AutoShrink = true;

                    if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CUSTOM_CROSSTAB.ToString())
                    {
                        // The Y-axis label text depends on the report type; other types leave it
                        // unchanged.
                        this.GraphRadChart.PlotArea.YAxis.AxisLabel.TextBlock.Text = Torrira.Data.Reporting.Manager.Translate("SampleResp");
                    }
                    else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CUSTOM_QUESTION_PRINT.ToString())
                    {
                        this.GraphRadChart.PlotArea.YAxis.AxisLabel.TextBlock.Text = Torrira.Data.Reporting.Manager.Translate("Frequency");
                    }

                    // Set the white color
                    this.GraphRadChart.Chart.Appearance.FillStyle.MainColor = System.Drawing.Color.White;

                    // Set Theme to radchart
                    this.GraphRadChart.Skin = this.SkinList.SelectedValue;

                    // Update the color of the Elements which were styled in C# code
                    this.GraphRadChart.PlotArea.YAxis.AxisLabel.TextBlock.Appearance.TextProperties.Color = this.GraphRadChart.PlotArea.YAxis.Appearance.TextAppearance.TextProperties.Color;
                    if (this.GraphTypeList.SelectedValue != "Bar")
                    {
                        // X-axis labels tilt by 25 degrees, or by -25 when the horizontal "Bar"
                        // orientation is in use.
                        this.GraphRadChart.PlotArea.XAxis.Appearance.LabelAppearance.RotationAngle = 25;
                    }
                    else
                    {
                        this.GraphRadChart.PlotArea.XAxis.Appearance.LabelAppearance.RotationAngle = -25;
                    }
                    // Runs last so the saved PNG reflects every setting applied above.
                    PrepareImageForDownload();
                }
            }
            catch (Exception ex)
            {
                // Any failure during the build, such as a missing session request or a bad size
                // value, is shown in the browser as an alert.
                MainAjaxManager.Alert(ex.Message);
            }
        }

        /// <summary>
        /// This method saves the image of the graph in session
        /// </summary>
        private void PrepareImageForDownload()
        {
            try
            {
                string imageSessionKey = "ReportImage_" + Torrira.Data.Reporting.Manager.SessionInformationProvider.UserId.ToString();
                System.IO.MemoryStream mimage = new System.IO.MemoryStream();
                this.GraphRadChart.Save(mimage, System.Drawing.Imaging.ImageFormat.Png);
                byte[] chartGraph = mimage.ToArray();
                mimage.Close();
                mimage.Dispose();
                mimage = null;
                Session[imageSessionKey] = chartGraph; // now it will be accessible from DownloadReport.aspx
                string downloadUrl = string.Format("DownloadReport.aspx?outputType=png&Key={0}", imageSessionKey);
                // The URL is embedded in a JavaScript call, so the key must contain no quote
                // characters; it is built only from a fixed prefix and the user id.
                btnExportImage.Attributes["onclick"] = "DownloadReport('" + downloadUrl + "');";
            }
            catch (Exception ex)
            {
                MainAjaxManager.Alert(ex.Message);
            }
        }
        #endregion
    }
}
