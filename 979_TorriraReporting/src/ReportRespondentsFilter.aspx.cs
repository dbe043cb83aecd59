/*
 * Lets the user pick a respondent filter option and type a filter equation for the report request
 * held in the session. On the first load of the page, it warns when no project is selected, fills
 * both controls from the session report, and ties the page body's beforeunload event to a
 * client-side UpdateReportRequest script. When a save is requested, OnBeforeSaveReport writes the
 * radio choice back to the session report and parses the equation with VxParser. The equation is
 * stored only if the parser reports no errors. Any exception along that path is logged and
 * recorded as the session's current error, and the method returns false instead of the base
 * result.
 */
using System;
using Telerik.Web.UI;
using Torrira.Data.Reporting;
using Torrira.Parser;

namespace Torrira.Reporting
{
    public class Report_ReportRespondentsFilter : ReportCreationPage
    {
        protected RadScriptBlock ScriptManager;
        protected RadAjaxPanel RadAjaxPanel2;
        protected System.Web.UI.WebControls.Label panOption;
        protected System.Web.UI.WebControls.RadioButtonList radioRepondentsFilter;
        protected System.Web.UI.WebControls.Label panelEquation;
        protected System.Web.UI.WebControls.Label lbEquation;
        protected RadTextBox TxtEquation;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Controls are filled from the session only on the first request, so values the user
            // changed are not reset by later postbacks.
            if (!IsPostBack)
            {
                ReportLog.Logger.Trace("RespondentsFilter.Page_Load");
                DateTime requestStart = DateTime.Now;

                ValidateProjectSelection();
                ReportLog.Logger.Trace($"RespondentsFilter.Page_Load ValidateProjectSelection duration: {Torrira.Data.Reporting.Manager.GetEllapsedTimeString(requestStart)}");

                requestStart = DateTime.Now;
                InitializeControls();
                ReportLog.Logger.Trace($"RespondentsFilter.Page_Load InitializeControls duration: {Torrira.Data.Reporting.Manager.GetEllapsedTimeString(requestStart)}");
                ((MasterPage)(object)Master).MasterpageBodyTag.Attributes.Add("onBeforeUnload", "return UpdateReportRequest();");
            }
        }

        private void InitializeControls()
        {
            // The stored respondentFilter string has to match one of the radio list's item values
            // to be shown as selected.
            radioRepondentsFilter.SelectedValue = SessionInformation.CurrentReportRequest.Report.respondentFilter;
            TxtEquation.Text = SessionInformation.CurrentReportRequest.Report.VariableFilter.equation;
        }

        private void UpdateReportRequest()
        {
            ReportLog.Logger.Trace("RespondentsFilter.UpdateReportRequest");
            DateTime requestStart = DateTime.Now;

            // The radio choice is saved before the equation is checked, so it stays in the session
            // even when the equation is rejected below.
            SessionInformation.CurrentReportRequest.Report.respondentFilter = radioRepondentsFilter.SelectedValue;

            ParsingResult VxInterpretor = null;
            try
            {
                VxParser Parser = new VxParser();
                Parser.OnErrorGenerated += new ParserErrorGeneratedDelegate(ParserErrorGenerated);
                Parser.OnExceptionGenerated += new ParserExceptionGeneratedDelegate(ParserExceptionGenerated);
                Parser.OnWarningGenerated += new ParserWarningGeneratedDelegate(ParserWarningGenerated);
                Parser.OnQuestionAliasRecognized += new QuestionAliasRecognizedDelegate(QuestionAliasRecognized);
                Parser.OnQuestionChoiceRecognized += new QuestionChoiceRecognizedDelegate(QuestionChoiceRecognized);
                // The parser is given the trimmed text, but the untrimmed text from the box is
                // what gets stored when parsing succeeds.
                VxInterpretor = Parser.buildTree(TxtEquation.Text.Trim());
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Trace($"RespondentsFilter.UpdateReportRequest duration: {Torrira.Data.Reporting.Manager.GetEllapsedTimeString(requestStart)}");
                // Parser exceptions are rethrown with a translated prefix and an HTML line break,
                // and OnBeforeSaveReport turns them into a false result.
                throw new Exception(Translate("InvalidEquationFilter") + ":<br/>" + ex.Message);
            }

            // An empty Errors collection is the only condition under which the equation is
            // accepted.
            if (VxInterpretor.Errors.Count == 0)
            {
                SessionInformation.CurrentReportRequest.Report.VariableFilter.equation = TxtEquation.Text;
            }
            else
            {
                // Messages are joined with HTML breaks and no leading break, so the errors "A" and
                // "B" become "A<br/>B".
                string errors = string.Empty;
                foreach (object errorMsg in VxInterpretor.Errors)
                {
                    if (!string.IsNullOrEmpty(errors))
                    {
                        errors += "<br/>";
                    }
                    errors += errorMsg.ToString();
                }

                ReportLog.Logger.Trace($"RespondentsFilter.UpdateReportRequest duration: {Torrira.Data.Reporting.Manager.GetEllapsedTimeString(requestStart)}");
                throw new Exception(Translate("InvalidEquationFilter") + ":<br/>" + errors);
            }
            ReportLog.Logger.Trace($"RespondentsFilter.UpdateReportRequest duration: {Torrira.Data.Reporting.Manager.GetEllapsedTimeString(requestStart)}");
        }

        public override bool OnBeforeSaveReport(Torrira.Reporting.ReportRequest.xml.ReportRequest _reportRequest)
        {
            try
            {
                ReportLog.Logger.Trace("RespondentsFilter.OnBeforeSaveReport");
                DateTime requestStart = DateTime.Now;

                // Throws when the equation is invalid, which skips the base call and lands in the
                // catch.
                UpdateReportRequest();

                ReportLog.Logger.Trace($"RespondentsFilter.OnBeforeSaveReport duration: {Torrira.Data.Reporting.Manager.GetEllapsedTimeString(requestStart)}");
                // Reached only after the radio value and a valid equation have both been written
                // to the session report.
                return base.OnBeforeSaveReport(_reportRequest);
            }
            catch (Exception ex)
            {
                // The exception is kept as the session's current error as well as logged, and
                // returning false reports the failed check to the caller.
                SessionInformation.CurrentError.ErrorException = ex;
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return false;
            }
        }

        private void ValidateProjectSelection()
        {
            ReportLog.Logger.Trace("RespondentsFilter.ValidateProjectSelection");
            DateTime requestStart = DateTime.Now;

            // An empty project list only raises a message; the controls are still initialized
            // afterwards.
            if (SessionInformation.CurrentReportRequest.Report.Projects.Count == 0)
            {
                DisplayMessage(Translate("NoProjectSelected"));
            }
            ReportLog.Logger.Trace($"RespondentsFilter.ValidateProjectSelection duration: {Torrira.Data.Reporting.Manager.GetEllapsedTimeString(requestStart)}");
        }

        protected void MainAjaxManager_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {

        }

        private void ParserErrorGenerated(VxParser parser, string s)
        {

        }

        private void ParserExceptionGenerated(VxParser parser, RecognitionExceptionWrapper ex)
        {
            string strMsg = ex.Message;
            Torrira.Common.Exceptions.ExceptionTracer.GetStackTrace(ex.RecognitionEx);
        }

        private void ParserWarningGenerated(VxParser parser, string s)
        {

        }

        private void QuestionAliasRecognized(VxParser parser, VxToken token, VxExternalRecognition AliasIsValid)
        {
            // Every question alias is marked as recognized, so this page does not reject equations
            // for unknown alias names.
            AliasIsValid.Recognized = true;
        }

        private void QuestionChoiceRecognized(VxParser parser, VxToken question, VxToken choice, VxExternalRecognition ChoiceIsValid)
        {
            // Every question and choice pair is accepted in the same way, leaving the Errors
            // collection to decide whether the equation is valid.
            ChoiceIsValid.Recognized = true;
        }
    }
}
