/*
 * Lets a user edit the layout settings of the report held in the session's current generic report
 * request. On the first request, InitializeControls copies the Layout values into the form, and
 * shows or hides option panels based on the report's reportType string. The master page body also
 * gets an onBeforeUnload handler that returns the result of the client function
 * UpdateReportRequest. Postback handlers adjust dependent controls or write single values back at
 * once. UpdateReportRequest copies the whole form back into the same session Layout under a lock;
 * it runs for the "UpdateReportRequest" AJAX argument and from OnBeforeSaveReport, except that
 * right after a new report is flagged it only clears the flag.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NLog;
using Telerik.Web.UI;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Data.Reporting;
using Report = Torrira.Data.Reporting.Report;

namespace Torrira.Reporting
{
    public partial class ReportLayout_Form : ReportSettingBasePage
    {
        private const string MONITORINGREPORT_TYPE = "MONITORING";
        private const string QUOTAREPORT_TYPE = "QUOTAS";

        /// <summary>
        /// Page entry point: controls are filled from the session request only on the first GET; on
        /// postbacks ASP.NET view state keeps the user's edits, so reloading here would overwrite
        /// them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportLayout_Form.Page_Load");

            if (!IsPostBack)
            {
                ReportLog.Logger.Trace("ReportLayout_Form.Page_Load before ValidateProjectSelection");
                // The project check runs before any control is filled, so InitializeControls only
                // reads the session request after this call returns.
                ValidateProjectSelection();
                InitializeControls();

                ((MasterPage)Master).MasterpageBodyTag.Attributes.Add("onBeforeUnload", "return UpdateReportRequest();");
            }

            // Runs on every request, postbacks included, unlike the one-time initialization above,
            // so the inherited AjaxManager always refers to this panel.
            AjaxManager = RadAjaxPanel2;

            ReportLog.Logger.Trace("ReportLayout_Form.Page_Load exit");
        }

        #region initallization
        /// <summary>
        /// Fills the form from SessionInformation.CurrentGenericReportRequest.Report.Layout. Shared
        /// options come first; then reportType, compared against ReportTypes names via ToString(),
        /// decides which panels are visible and which type-specific values are loaded. The type
        /// branches below form an if/else-if chain, so only the first matching type applies.
        /// </summary>
        private void InitializeControls()
        {
            ReportLog.Logger.Trace("ReportLayout_Form.InitializeControls");

            // Wires the handler that writes each new language choice straight into
            // Layout.dataLanguage; the initial selection itself is made in
            // DataLanguageList_DataBound.
            DataLanguageList.SelectedIndexChanged += DataLanguageList_IndexChanged;
            // All reads below go through this one Report object from the session, the same object
            // that UpdateReportRequest later writes back into.
            Torrira.Reporting.GenericReportRequest.xml.Report currentReport = SessionInformation.CurrentGenericReportRequest.Report;

            // Controls on left pan ========================================
            TxtReportTitle.Text = currentReport.Layout.title;
            TxtReportDescription.Text = currentReport.Layout.description;

            // Display Options tab
            HideQuotasDefinitionChbx.Checked = currentReport.Layout.hideQuotasDefinition;
            DisplayEmptyLinesChbx.Checked = currentReport.Layout.hasEmptyLines;
            DisplayEmptyColumnsChbx.Checked = currentReport.Layout.hasEmptyColumns;
            DisplayRTFFormatChbx.Checked = currentReport.Layout.DisplayRTFFormat;

            // Setting SelectedValue to a value the list does not contain throws in ASP.NET, so the
            // stored enum name is looked up first; if it is missing, the first item is selected.
            if (DisplayFilterOptions.Items.FindByValue(currentReport.Layout.filterDefinitionDisplay.ToString()) != null)
            {
                DisplayFilterOptions.SelectedValue = currentReport.Layout.filterDefinitionDisplay.ToString();
            }
            else
            {
                DisplayFilterOptions.SelectedIndex = 0;
            }

            // Page layout
            if (!string.IsNullOrEmpty(currentReport.Layout.logoImageUrl))
            {
                LogoImageUrlTxt.Text = currentReport.Layout.logoImageUrl;
                // The URL is attribute-encoded before it goes into the img src, so quotes or angle
                // brackets in the stored URL cannot break out of the attribute. The "Preview"
                // label comes from Manager.Translate.
                LogoImagePreview.Text = string.Format("<br><div style=\"text-align:center; margin: 3px 0px 0px 0px; overflow:auto; width:325px; background-color:transparent; \">{0}:" +
                                                      "<br><img src=\"{1}\"><div>", Manager.Translate("Preview"),
                                                      HttpUtility.HtmlAttributeEncode(currentReport.Layout.logoImageUrl));
            }

            // Cross-tab (TableWithGraph) reports hide the quota-definition and empty-column
            // options and show the percentage and total toggles, each loaded from its own Layout
            // flag.
            if (currentReport.reportType == Torrira.Data.Reporting.Report.ReportTypes.TableWithGraph.ToString())
            {
                HideQuotasDefinitionSection.Visible = false;
                DisplayEmptyColumnsChbx.Visible = false;

                DisplayVerticalPercentageSection.Visible = true;
                DisplayVerticalPercentageChbx.Checked = currentReport.Layout.hasVerticalPercentage;

                DisplayHorizontalPercentageSection.Visible = true;
                DisplayHorizontalPercentageChbx.Checked = currentReport.Layout.hasHorizontalPercentage;

                DisplayVerticalTotalSection.Visible = true;
                DisplayVerticalTotalChbx.Checked = currentReport.Layout.hasVerticalTotal;

                DisplayHorizontalTotalSection.Visible = true;
                DisplayHorizontalTotalChbx.Checked = currentReport.Layout.hasHorizontalTotal;

                // cross tab options
                GenerateTablePerCrossingChbx.Checked = currentReport.Layout.hasTablePerCrossing;
                // The header-label choice only applies when a table is generated per crossing, so
                // it is enabled only when that flag is set;
                // GenerateTablePerCrossingChbx_OnCheckedChanged keeps the same rule on later
                // clicks.
                DisplayVariableLabelInTableHeaderOptions.Enabled = currentReport.Layout.hasTablePerCrossing;

                if (DisplayVariableLabelInTableHeaderOptions.Items.FindByValue(currentReport.Layout.crossTabLabelOption.ToString()) != null)
                {
                    DisplayVariableLabelInTableHeaderOptions.SelectedValue = currentReport.Layout.crossTabLabelOption.ToString();
                }
                else
                {
                    DisplayVariableLabelInTableHeaderOptions.SelectedIndex = 0;
                }

                // The orientation must be selected before the HTML option block below, because the
                // handler called there reads TableBannerOrientationOptions.SelectedIndex.
                if (TableBannerOrientationOptions.Items.FindByValue(currentReport.Layout.tableBannerOrientation.ToString()) != null)
                {
                    TableBannerOrientationOptions.SelectedValue = currentReport.Layout.tableBannerOrientation.ToString();
                }
                else
                {
                    TableBannerOrientationOptions.SelectedIndex = 0;
                }

                // When the stored HTML option is found, the orientation handler is also run with
                // null arguments; it reads neither argument. With index 0 (vertical) it checks and
                // locks DisplayEmptyLinesChbx, overriding the stored hasEmptyLines value loaded
                // earlier.
                if (optHTMLOptions.Items.FindByValue(currentReport.Layout.htmlOption.ToString()) != null)
                {
                    optHTMLOptions.SelectedValue = currentReport.Layout.htmlOption.ToString();
                    // re-arrange the check status to get the appropriate layout as per settings
                    TableBannerOrientationOptions_SelectedIndexChanged(null, null);
                }
                else
                {
                    optHTMLOptions.SelectedIndex = 0;
                }

                // No fallback here: if the stored value is not in the list, the list keeps
                // whatever item its markup selects by default.
                if (DisplayVariableChoiceList.Items.FindByValue(currentReport.Layout.variableChoiceDisplay) != null)
                {
                    DisplayVariableChoiceList.SelectedValue = currentReport.Layout.variableChoiceDisplay;
                }
                // display options
                CrossTabOptionsPanel.Visible = true; // crosstab
                panHTMLOptions.Visible = true;
                panRtfOption.Visible = true;
                ReplaceZeroValuesByBlanksSection.Visible = true;
                ReplaceZeroValuesByBlanksChbx.Checked = currentReport.Layout.replaceZeroValuesByBlanks;
            }

            // Shown by default before the type checks; the InterviewReport and CallHistoryStat
            // branches hide it again.
            HideQuotasDefinitionChbx.Visible = true;
            // hide questionnaire option if the report type is monitoring
            if (SessionInformation.CurrentGenericReportRequest.Report.reportType ==
                Torrira.Data.Reporting.Report.ReportTypes.Monitoring.ToString())
            {
                // Monitoring reports keep only the shared title, description, language and filter
                // options; the display and questionnaire panels are hidden.
                DisplayOptions.Visible = false;
                QuestionnaireOptionsPanel.Visible = false;
            }
            else if (SessionInformation.CurrentGenericReportRequest.Report.reportType ==
                Torrira.Data.Reporting.Report.ReportTypes.Coding.ToString())
            {
                // Coding reports hide the empty line/column options, questionnaire options and
                // page layout, but keep the general display options.
                DisplayEmptyLinesChbx.Visible = false;
                DisplayEmptyColumnsSection.Visible = false;
                QuestionnaireOptionsPanel.Visible = false;
                PageLayoutOptions.Visible = false;
            }
            else if (SessionInformation.CurrentGenericReportRequest.Report.reportType ==
                Torrira.Data.Reporting.Report.ReportTypes.CAPITracking.ToString())
            {
                DisplayEmptyLinesChbx.Visible = false;
                DisplayEmptyColumnsSection.Visible = false;
                QuestionnaireOptionsPanel.Visible = false;
                PageLayoutOptions.Visible = false;
                // CAPI tracking swaps the general display options for its own panel, loading four
                // Layout flags that UpdateReportRequest writes back in its CAPITracking block.
                DisplayOptions.Visible = false;
                CAPITrackingOptions.Visible = true;
                DailyTrackingChbx.Checked = currentReport.Layout.DisplayDailyTracking;
                Top5ResultCodeChbx.Checked = currentReport.Layout.DisplayTop5ResultCode;
                Top5InterviewerChbx.Checked = currentReport.Layout.DisplayTop5Interviewer;
                Bot5InterviewerChbx.Checked = currentReport.Layout.DisplayBot5Interviewer;
            }
            // display the rtf / html options when report type is SimpleReport
            else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.SimpleReport.ToString())
            {
                DisplayRTFFormatChbx.Checked = currentReport.Layout.DisplayRTFFormat;
                // SimpleReport reuses the same HTML and RTF panels as cross-tab reports, with the
                // same fallback to the first HTML option when the stored name is missing.
                if (optHTMLOptions.Items.FindByValue(currentReport.Layout.htmlOption.ToString()) != null)
                {
                    optHTMLOptions.SelectedValue = currentReport.Layout.htmlOption.ToString();
                }
                else
                {
                    optHTMLOptions.SelectedIndex = 0;
                }
                DisplayOptions.Visible = false;
                PageLayoutOptions.Visible = false;
                panHTMLOptions.Visible = true;
                panRtfOption.Visible = true;
            }
            else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.InterviewReport.ToString())
            {
                DisplayEmptyLinesChbx.Visible = false;
                DisplayEmptyColumnsSection.Visible = false;
                QuestionnaireOptionsPanel.Visible = false;
                PageLayoutOptions.Visible = true;
                HideQuotasDefinitionChbx.Visible = false;
                DisplayThreshold.Visible = true;
                // minimumSecondsPause is stored in seconds but edited in whole minutes; the cast
                // drops any fraction. Example: 150 seconds gives 150 / 60.0 = 2.5, shown as "2",
                // and saving then stores 2 * 60 = 120.
                int time = (int)currentReport.Layout.minimumSecondsPause;
                int intTime = (int)(double.Parse(time.ToString()) / 60.0);
                TxtMinimumPause.Text = intTime.ToString();
            }
            else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CallHistoryStat.ToString())
            {
                DisplayEmptyLinesChbx.Visible = false;
                DisplayEmptyColumnsSection.Visible = false;
                QuestionnaireOptionsPanel.Visible = false;
                PageLayoutOptions.Visible = true;
                HideQuotasDefinitionChbx.Visible = false;
                DisplayThreshold.Visible = false;
                PageLayoutOptions.Visible = true;
                CallStatisticsDateTime.Visible = true;
                CallStatisticsInterviewer.Visible = true;
                AcceptableWaitTime.Visible = true;
                // AcceptableWaitTime is shown with no unit conversion; the double round trip
                // leaves an integer unchanged, so 45 is shown as "45".
                int Sec = currentReport.Layout.AcceptableWaitTime;
                int intSec = (int)(double.Parse(Sec.ToString()));
                AcceptableWaitTimeTxt.Text = intSec.ToString();
                DisplayCallStatisticsDateTimeChbx.Checked = currentReport.Layout.DisplayCallStatisticsDateTime;
                DisplayCallStatisticsInterviewerChbx.Checked = currentReport.Layout.DisplayCallStatisticsInterviewer;
            }
            else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
            {
                // Open-end reports show their own option panel instead of the display options; the
                // group-by radio list falls back to its first item when the stored value is not
                // found.
                if (OpenEndGroupByRadioButon.Items.FindByValue(currentReport.Layout.groupByType.ToString()) != null)
                {
                    OpenEndGroupByRadioButon.SelectedValue = currentReport.Layout.groupByType.ToString();
                }
                else
                {
                    OpenEndGroupByRadioButon.SelectedIndex = 0;
                }

                if (PageSizeList.Items.FindByValue(currentReport.Layout.pageSize.ToString()) != null)
                {
                    PageSizeList.SelectedValue = currentReport.Layout.pageSize.ToString();
                }
                else
                {
                    // Page size falls back to the "50" item, not to the first item as the other
                    // lists do.
                    PageSizeList.SelectedValue = "50";
                }
                OpenOptionPanel.Visible = true;
                DisplayOptions.Visible = false;
                DisplayAnswersWithNoOpenEnd.Checked = currentReport.Layout.DisplayAnswersWithNoOpenEnd;
                ExcludeRecodedCases.Checked = currentReport.Layout.ExcludeRecodedCases;
            }
            ReportLog.Logger.Trace("ReportLayout_Form.InitializeControls exit");
        }

        #endregion

        /// <summary>
        /// Picks the initial data language after the list is bound. On the first load the stored
        /// Layout.dataLanguage is selected if the list has it; otherwise, and whenever the list is
        /// bound during a postback, the first item is chosen. An empty list leaves the selection
        /// unchanged.
        /// </summary>
        protected void DataLanguageList_DataBound(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportLayout_Form.DataLanguageList_DataBound");

            if (!IsPostBack &&
                DataLanguageList.Items.FindByValue(SessionInformation.CurrentGenericReportRequest.Report.Layout.dataLanguage) != null)
            {
                DataLanguageList.SelectedValue = SessionInformation.CurrentGenericReportRequest.Report.Layout.dataLanguage;
            }
            else
            {
                if (DataLanguageList.Items.Count > 0) DataLanguageList.SelectedIndex = 0;
            }
            ReportLog.Logger.Trace("ReportLayout_Form.DataLanguageList_DataBound exit");
        }

        /// <summary>
        /// Enforces the rule that a vertical banner (index 0) always shows empty lines: the
        /// checkbox is forced on and disabled. Any other orientation only re-enables it and leaves
        /// its checked state as it was. InitializeControls also calls this directly.
        /// </summary>
        protected void TableBannerOrientationOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportLayout_Form.TableBannerOrientationOptions_SelectedIndexChanged");

            // if TableBannerOrientationOptions.SelectedIndex == 0, it is vertical
            // currently the chk_keepEmptyLines cannot be unchecked when TableBannerOrientationOptions is setted as vertical
            if (TableBannerOrientationOptions.SelectedIndex == 0)
            {
                DisplayEmptyLinesChbx.Checked = true;
                DisplayEmptyLinesChbx.Enabled = false;
            }
            else
                DisplayEmptyLinesChbx.Enabled = true;

            ReportLog.Logger.Trace("ReportLayout_Form.TableBannerOrientationOptions_SelectedIndexChanged exit");
        }
        /// <summary>
        /// Writes the language choice into the session Layout as soon as the selection changes,
        /// outside the lock that UpdateReportRequest uses.
        /// </summary>
        protected void DataLanguageList_IndexChanged(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportLayout_Form.DataLanguageList_IndexChanged");

            SessionInformation.CurrentGenericReportRequest.Report.Layout.dataLanguage = DataLanguageList.SelectedValue;

            ReportLog.Logger.Trace("ReportLayout_Form.DataLanguageList_IndexChanged exit");
        }

        protected void GenerateTablePerCrossingChbx_OnCheckedChanged(object sender, EventArgs e)
        {
            ReportLog.Logger.Trace("ReportLayout_Form.GenerateTablePerCrossingChbx_OnCheckedChanged");
            // Same coupling as in InitializeControls: header-label options are usable only while a
            // table per crossing is requested.
            DisplayVariableLabelInTableHeaderOptions.Enabled = GenerateTablePerCrossingChbx.Checked;
            ReportLog.Logger.Trace("ReportLayout_Form.GenerateTablePerCrossingChbx_OnCheckedChanged exit");
        }

        /// <summary>
        /// Stores the typed logo URL as entered, not trimmed (UpdateReportRequest stores it
        /// trimmed), and rebuilds the preview markup; an empty box clears the preview.
        /// </summary>
        protected void PreviewLogo_Click(object sender, EventArgs e)
        {
            SessionInformation.CurrentGenericReportRequest.Report.Layout.logoImageUrl = LogoImageUrlTxt.Text;

            if (!string.IsNullOrEmpty(LogoImageUrlTxt.Text))
            {
                LogoImagePreview.Text = String.Format("<br><div style=\"text-align:center; vertical-align:middle; padding: 5px 0px 5px 0px; border: 1px black solid; overflow:auto; height:100px; width:325px; background-color:transparent; \">{0}:" +
                                                      "<br><img src=\"{1}\"><div>", Manager.Translate("Preview"),
                                                      HttpUtility.HtmlAttributeEncode(SessionInformation.CurrentGenericReportRequest.Report.Layout.logoImageUrl));
            }
            else
            {
                LogoImagePreview.Text = "";
            }
        }

        /// <summary>
        /// Handles AJAX requests from the client; only the argument "UpdateReportRequest" does
        /// anything, and any other argument is ignored.
        /// </summary>
        protected void MainAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            ReportLog.Logger.Trace("ReportLayout_Form.MainAjaxManager_OnAjaxRequest");

            switch (e.Argument)
            {
                case "UpdateReportRequest":
                    UpdateReportRequest();
                    break;
            }

            ReportLog.Logger.Trace("ReportLayout_Form.MainAjaxManager_OnAjaxRequest exit");
        }

        /// <summary>
        /// Copies every visible setting from the form back into the session Layout. Shared fields
        /// are written for all types; the type-specific blocks below use separate if statements,
        /// but at most one matches because reportType holds a single name. A switch whose selected
        /// value matches no case leaves the previous Layout value unchanged.
        /// </summary>
        private void UpdateReportRequest()
        {
            ReportLog.Logger.Trace("ReportLayout_Form.UpdateReportRequest");

            // Locks on the session request object, so two calls that reach this method with the
            // same object, such as the unload AJAX call and a save, do not interleave their
            // writes.
            lock (SessionInformation.CurrentGenericReportRequest)
            {
                // When the report is flagged as new, the first call only clears the flag and
                // returns without copying anything from the form; later calls copy as usual.
                if (SessionInformation.IsNewReport)
                {
                    SessionInformation.IsNewReport = false;
                    return;
                }
                SessionInformation.CurrentGenericReportRequest.Report.Layout.title = TxtReportTitle.Text;
                SessionInformation.CurrentGenericReportRequest.Report.Layout.description = TxtReportDescription.Text;
                SessionInformation.CurrentGenericReportRequest.Report.Layout.hideQuotasDefinition = HideQuotasDefinitionChbx.Checked;
                SessionInformation.CurrentGenericReportRequest.Report.Layout.hasEmptyLines = DisplayEmptyLinesChbx.Checked;
                SessionInformation.CurrentGenericReportRequest.Report.Layout.hasEmptyColumns = DisplayEmptyColumnsChbx.Checked;
                // The URL is trimmed here, so "  logo.png " is saved as "logo.png".
                SessionInformation.CurrentGenericReportRequest.Report.Layout.logoImageUrl = LogoImageUrlTxt.Text.Trim();
                SessionInformation.CurrentGenericReportRequest.Report.Layout.dataLanguage = DataLanguageList.SelectedValue;
                SessionInformation.CurrentGenericReportRequest.Report.Layout.variableChoiceDisplay =
                    DisplayVariableChoiceList.SelectedValue;

                // The HTML option and RTF flag are saved here only for SimpleReport;
                // TableWithGraph saves the HTML option in its own block below.
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.SimpleReport.ToString())
                {
                    switch (optHTMLOptions.SelectedValue)
                    {
                        case "KeepText":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.htmlOption = HTMLOption.KeepText;
                            break;

                        case "ConvertHTML":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.htmlOption = HTMLOption.ConvertHTML;
                            break;

                        case "RemoveHTML":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.htmlOption = HTMLOption.RemoveHTML;
                            break;
                    }

                    SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayRTFFormat = DisplayRTFFormatChbx.Checked;
                }
                // cross tab report
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.TableWithGraph.ToString())
                {
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.hasVerticalPercentage =
                        DisplayVerticalPercentageChbx.Checked;
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.hasHorizontalPercentage =
                        DisplayHorizontalPercentageChbx.Checked;

                    SessionInformation.CurrentGenericReportRequest.Report.Layout.hasVerticalTotal =
                        DisplayVerticalTotalChbx.Checked;
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.hasHorizontalTotal =
                        DisplayHorizontalTotalChbx.Checked;

                    SessionInformation.CurrentGenericReportRequest.Report.Layout.hasTablePerCrossing =
                        GenerateTablePerCrossingChbx.Checked;
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.replaceZeroValuesByBlanks =
                        ReplaceZeroValuesByBlanksChbx.Checked;

                    // Maps the label option list's values, which are enum names, to
                    // variableLabelOption; they match the names used with ToString() when the form
                    // was filled.
                    switch (DisplayVariableLabelInTableHeaderOptions.SelectedValue)
                    {
                        case "None":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.crossTabLabelOption =
                                variableLabelOption.None;
                            break;

                        case "LongLabel":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.crossTabLabelOption =
                                variableLabelOption.LongLabel;
                            break;

                        case "ShortLabel":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.crossTabLabelOption =
                                variableLabelOption.ShortLabel;
                            break;

                        case "Both":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.crossTabLabelOption =
                                variableLabelOption.Both;
                            break;
                    }

                    switch (optHTMLOptions.SelectedValue)
                    {
                        case "KeepText":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.htmlOption = HTMLOption.KeepText;
                            break;

                        case "ConvertHTML":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.htmlOption = HTMLOption.ConvertHTML;
                            break;

                        case "RemoveHTML":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.htmlOption = HTMLOption.RemoveHTML;
                            break;
                    }

                    // Saves the orientation that also decided, through the orientation handler,
                    // whether the empty-lines checkbox was locked on.
                    switch (TableBannerOrientationOptions.SelectedValue)
                    {
                        case "Horizontal":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.tableBannerOrientation =
                                orientation.Horizontal;
                            break;

                        case "Vertical":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.tableBannerOrientation = orientation.Vertical;
                            break;
                    }
                }
                // open end report
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
                {
                    // Open-end grouping defaults to Question when no radio value matches.
                    switch (OpenEndGroupByRadioButon.SelectedValue)
                    {
                        case "Question":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.groupByType = groupBy.Question;
                            break;

                        case "Respondent":
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.groupByType = groupBy.Respondent;
                            break;

                        default:
                            SessionInformation.CurrentGenericReportRequest.Report.Layout.groupByType = groupBy.Question;
                            break;
                    }

                    // The selected page size is parsed directly, so every PageSizeList item value
                    // must be an integer string.
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.pageSize = int.Parse(PageSizeList.SelectedValue);
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayAnswersWithNoOpenEnd = DisplayAnswersWithNoOpenEnd.Checked;
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.ExcludeRecodedCases = ExcludeRecodedCases.Checked;
                }

                //CAPI Tracking report
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CAPITracking.ToString())
                {
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayDailyTracking = DailyTrackingChbx.Checked;
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayTop5ResultCode = Top5ResultCodeChbx.Checked;
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayTop5Interviewer = Top5InterviewerChbx.Checked;
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayBot5Interviewer = Bot5InterviewerChbx.Checked;
                }

                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.InterviewReport.ToString())
                {
                    int minimumPause = 0;

                    // Minutes typed by the user are saved as seconds. Example: "5" stores 300;
                    // empty or non-numeric text such as "abc" stores 0.
                    if (string.IsNullOrEmpty(TxtMinimumPause.Text) || !int.TryParse(TxtMinimumPause.Text, out minimumPause))
                    {
                        SessionInformation.CurrentGenericReportRequest.Report.Layout.minimumSecondsPause = 0;
                    }
                    else
                    {
                        SessionInformation.CurrentGenericReportRequest.Report.Layout.minimumSecondsPause = int.Parse(TxtMinimumPause.Text) * 60;
                    }
                }

                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CallHistoryStat.ToString())
                {
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayCallStatisticsDateTime = DisplayCallStatisticsDateTimeChbx.Checked;
                    SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayCallStatisticsInterviewer = DisplayCallStatisticsInterviewerChbx.Checked;

                    int Sec = 0;

                    // The wait time is saved exactly as typed, with no unit conversion: "90"
                    // stores 90, while empty or non-numeric text stores 0.
                    if (string.IsNullOrEmpty(AcceptableWaitTimeTxt.Text) || !int.TryParse(AcceptableWaitTimeTxt.Text, out Sec))
                    {
                        SessionInformation.CurrentGenericReportRequest.Report.Layout.AcceptableWaitTime = 0;
                    }
                    else
                    {
                        SessionInformation.CurrentGenericReportRequest.Report.Layout.AcceptableWaitTime = int.Parse(AcceptableWaitTimeTxt.Text);
                    }
                }

                // The filter display choice is saved for every report type, including types whose
                // display panel was hidden in InitializeControls.
                switch (DisplayFilterOptions.SelectedValue)
                {
                    case "InFooter":
                        SessionInformation.CurrentGenericReportRequest.Report.Layout.filterDefinitionDisplay = displayStatus.InFooter;
                        break;

                    case "InHeader":
                        SessionInformation.CurrentGenericReportRequest.Report.Layout.filterDefinitionDisplay = displayStatus.InHeader;
                        break;

                    case "None":
                        SessionInformation.CurrentGenericReportRequest.Report.Layout.filterDefinitionDisplay = displayStatus.None;
                        break;
                }
            }
            ReportLog.Logger.Trace("ReportLayout_Form.UpdateReportRequest exit");
        }

        /// <summary>
        /// Save hook from the base page: copies the form into the session request through
        /// UpdateReportRequest and always returns true, so the save goes on; while IsNewReport is
        /// set, that call only clears the flag.
        /// </summary>
        public override bool OnBeforeSaveReport(GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            ReportLog.Logger.Trace("ReportLayout_Form.OnBeforeSaveReport");

            UpdateReportRequest();

            ReportLog.Logger.Trace("ReportLayout_Form.OnBeforeSaveReport exit");
            return true;
        }
    }
}
