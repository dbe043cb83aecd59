/*
 * Sets the start and end questions of a monitoring report's question range, stored in the session
 * report request's MonitoringRptSettings. On the first request the page either disables its panel
 * when no project is chosen or fills two dropdowns with all questions and their positions,
 * preselecting the stored numbers. UpdateReportRequest writes the chosen values back. It runs when
 * an AJAX request carries the argument "UpdateReportRequest" and before a save.
 */
using System;
using Torrira.Reporting.GenericReportRequest.xml;

namespace Torrira.Reporting
{
    public partial class QuestionsChoice : ReportSettingBasePage
    {
        const string MONITORINGREPORTTYPE = "Monitoring";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                ValidateProjectSelection();
                if (SessionInformation.CurrentGenericReportRequest.Report.Projects.Count == 0)
                {
                    // Without projects there are no questions to list, so the panel is disabled
                    // and the dropdowns stay empty.
                    QuestionsPanel.Disabled = true;
                }
                else
                {
                    BindControls();
                }
            }
        }

        private void BindControls()
        {
            if (SessionInformation.CurrentGenericReportRequest.Report.Projects.Count > 0)
            {
                //get All the question with there question position
                cboStartQuestion.DataSource = DataSource.QuestionsDS.GetAllQuestionsWithPosition();
                // Each dropdown gets its own data set from a separate call.
                cboStartQuestion.DataBind();
                cboEndQuestion.DataSource = DataSource.QuestionsDS.GetAllQuestionsWithPosition();
                cboEndQuestion.DataBind();
                // Warns only when both stored numbers are set; for example, start 12 and end 5
                // shows the message, but both values are still preselected below.
                if (SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringStartQuestion > 0 && SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringEndQuestion > 0)
                {
                    if (SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringEndQuestion < SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringStartQuestion)
                    {
                        DisplayMessage(Translate("EndQuestionCannotPrecessStartQuestion"));
                    }
                }
                // When no item's value equals the stored number, the first item is selected
                // instead.
                if (cboStartQuestion.Items.FindByValue(SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringStartQuestion.ToString()) != null)
                {
                    cboStartQuestion.SelectedValue = SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringStartQuestion.ToString();
                }
                else if (cboStartQuestion.Items.Count > 0)
                {
                    cboStartQuestion.SelectedIndex = 0;
                }
                if (cboEndQuestion.Items.FindByValue(SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringEndQuestion.ToString()) != null)
                {
                    cboEndQuestion.SelectedValue = SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringEndQuestion.ToString();
                }
                else if (cboEndQuestion.Items.Count > 0)
                {
                    cboEndQuestion.SelectedIndex = 0;
                }
            }
        }

        protected void MainAjaxPanel_OnAjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
            // Other AJAX arguments are ignored.
            if (e.Argument == "UpdateReportRequest")
            {
                UpdateReportRequest();
            }
        }

        public override bool OnBeforeSaveReport(GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            // Always returns true unless UpdateReportRequest throws.
            UpdateReportRequest();
            return true;
        }

        private void UpdateReportRequest()
        {
            // Int32.Parse throws if an item's value is not an integer.
            if (SessionInformation.CurrentGenericReportRequest.Report.Projects.Count > 0)
            {
                if (cboStartQuestion.SelectedItem != null)
                    SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringStartQuestion = Int32.Parse(cboStartQuestion.SelectedItem.Value);

                else
                    if (cboStartQuestion.Items.Count > 0)
                        cboStartQuestion.SelectedIndex = 0;
                // When nothing is selected, the end dropdown moves to its second item if there are
                // at least two. The start dropdown moves to its first item. In either case the
                // stored setting is not changed in this call.
                if (cboEndQuestion.SelectedItem != null)
                    SessionInformation.CurrentGenericReportRequest.Report.MonitoringRptSettings.monitoringEndQuestion = Int32.Parse(cboEndQuestion.SelectedItem.Value);
                else
                    if (cboEndQuestion.Items.Count > 1)
                    cboEndQuestion.SelectedIndex = 1;
                else
                    if (cboEndQuestion.Items.Count > 0)
                    cboEndQuestion.SelectedIndex = 0;
            }
        }
    }
}
