/*
 * Edits the case filter of the report request held in the session and saves it back. InitControls
 * runs on every request: it sets the date picker culture and hides or disables options by report
 * type. Only on the first load are the controls filled from the request, through BindControls.
 * When the report is saved, OnBeforeSaveReport calls UpdateReportRequest, which writes the case
 * status, last-call dates, selected languages and the parsed equation back into the same session
 * request. An invalid equation raises an exception there, which is stored as the session error and
 * makes the save hook return false.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Torrira.Common.Exceptions;
using Torrira.Parser;
using Torrira.Reporting.GenericReportRequest.xml;

namespace Torrira.Reporting
{
    public partial class RespondentFilter : ReportSettingBasePage
    {
        /// <summary>
        /// Page load Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs before the IsPostBack check, so the culture and the report-type rules are
            // applied on postbacks as well as on the first load.
            InitControls();

            // Controls are filled from the session request only on the first load; on postbacks
            // they keep the user's edits, which UpdateReportRequest reads at save time.
            if (IsPostBack == false)
            {
                // Validation runs before anything is bound, on the first load only.
                ValidateProjectSelection();

                //if the project Queues are set, disabled the projects control
                if (SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters.Count > 0)
                {
                    // When the request already has project filters, the whole filter panel is
                    // disabled, so none of these options can be edited.
                    FilterPanel.Enabled = false;
                }

                BindControls();
            }
        }

        /// <summary>
        /// Init controls such as culture and radio buttons
        /// </summary>
        private void InitControls()
        {
            //set the rad date picker culture from the application language
            CultureInfo _ci = new CultureInfo(SessionInformation.ApplicationLanguage.ToLower() + "-CA", true);

            // The culture is the lowercased application language plus "-CA": language "FR" gives
            // "fr-CA". The true argument lets user overrides of that culture apply. Only the two
            // date pickers get this culture; the time pickers keep the page default.
            LastCallStartDatePicker.Culture = _ci;
            LastCallEndDatePicker.Culture = _ci;

            // The report type is stored as a string, so it is compared with the enum member's
            // name.
            if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Logs.ToString())
            {
                // For Logs reports the third and fifth case-status items are disabled but stay in
                // the list, so item positions do not shift.
                radioRepondentsFilter.Items[2].Enabled = false;
                radioRepondentsFilter.Items[4].Enabled = false;
            }
            else if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Verbatim.ToString())
            {
                // Verbatim reports keep only the last-call date pickers. The language, case and
                // equation sections and both time pickers are hidden, and the last-call title
                // becomes a single space.
                LanguePanel.Visible = false;
                CasesPanel.Visible = false;
                EquationPanel.Visible = false;
                LastCallStartTimePicker.Visible = false;
                LastCallEndTimePicker.Visible = false;
                TitleLastCall.Text = " ";
            }
        }

        /// <summary>
        /// Bind controls to the current request
        /// </summary>
        private void BindControls()
        {
            // When the status text is empty, the first item is selected. Otherwise the status name
            // must equal an item value, because the RadioButtonList SelectedValue setter throws
            // when no item matches.
            if (String.IsNullOrEmpty(SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.caseStatus.ToString()))
            {
                radioRepondentsFilter.SelectedIndex = 0;
            }
            else
            {
                radioRepondentsFilter.SelectedValue = SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.caseStatus.ToString();
            }

            // The date filter type is looked up with FindByValue first, so an unmatched value
            // cannot throw. In that case the fifth item (index 4) is selected instead.
            ListItem _li = radioFilterOption.Items.FindByValue(SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.dateFilterType.ToString());
            if (_li != null)
            {
                radioFilterOption.SelectedValue = _li.Value;
            }
            else
            {
                radioFilterOption.SelectedIndex = 4;
            }

            // Any option other than "Dates" disables and clears all four pickers, so explicit
            // start and end values are shown only for the Dates option.
            if (radioFilterOption.SelectedValue != "Dates")
            {
                LastCallStartDatePicker.Enabled = false;
                LastCallStartDatePicker.SelectedDate = null;
                LastCallStartTimePicker.Enabled = false;
                LastCallStartTimePicker.SelectedDate = null;

                LastCallEndDatePicker.Enabled = false;
                LastCallEndDatePicker.SelectedDate = null;
                LastCallEndTimePicker.Enabled = false;
                LastCallEndTimePicker.SelectedDate = null;
            }

            // Each SplitDateFilter is either a start or an end entry. A later entry with the same
            // flag overwrites an earlier one, and UpdateReportRequest writes at most one of each.
            if (SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.DateFilterCollection.Count > 0)
            {
                foreach (SplitDateFilter _sdf in SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.DateFilterCollection)
                {
                    if (_sdf.isStartDate) //Start
                    {
                        // A stored date is restored only when the first option is selected and the
                        // date string is not empty. The time is restored whenever it is present,
                        // which can refill a time picker that was just cleared; that picker stays
                        // disabled.
                        if (radioFilterOption.SelectedIndex == 0 && _sdf.SplitDateTime.date.Length > 0)
                        {
                            // The "yyyy-MM-dd" text written by UpdateReportRequest is parsed with
                            // DateTime.Parse under the current thread culture.
                            LastCallStartDatePicker.SelectedDate = DateTime.Parse(_sdf.SplitDateTime.date);
                        }
                        else
                        {
                            LastCallStartDatePicker.SelectedDate = null;
                        }
                        if (_sdf.SplitDateTime.time.Length > 0)
                        {
                            // A time-only string such as "14:30" parses to today's date at 14:30,
                            // and the time picker uses that value.
                            LastCallStartTimePicker.SelectedDate = DateTime.Parse(_sdf.SplitDateTime.time);

                        }
                        else
                        {
                            LastCallStartTimePicker.SelectedDate = null;
                        }
                    }
                    else //End
                    {
                        // The end entry follows the same rule as the start: its date needs the
                        // first option and a non-empty string, while its time needs only a
                        // non-empty string.
                        if (radioFilterOption.SelectedIndex == 0 && _sdf.SplitDateTime.date.Length > 0)
                        {
                            LastCallEndDatePicker.SelectedDate = DateTime.Parse(_sdf.SplitDateTime.date);
                        }
                        else
                        {
                            LastCallEndDatePicker.SelectedDate = null;
                        }

                        if (_sdf.SplitDateTime.time.Length > 0)
                        {
                            LastCallEndTimePicker.SelectedDate = DateTime.Parse(_sdf.SplitDateTime.time);
                        }
                        else
                        {
                            LastCallEndTimePicker.SelectedDate = null;
                        }
                    }
                }
            }


            // bind the existing equation to the page
            TxtEquation.Text = SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.equationFilter;


            // Complaints reports hide the case, equation and language sections. This runs only on
            // the first load, unlike the Verbatim rules in InitControls, which run on every
            // request.
            if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Complaints.ToString())
            {
                CasesPanel.Visible = false;
                EquationPanel.Visible = false;
                LanguePanel.Visible = false;

            }
        }

        /// <summary>
        /// Bind languages to grids
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdListLang_OnDataBound(object sender, EventArgs e)
        {
            // Columns are found by unique name, and their OrderIndex is used as the cell index in
            // each row. A cell text of "1" marks a flag as set.
            int _invalidIndex = ((RadGrid)sender).Columns.FindByUniqueName("Invalid").OrderIndex;
            int _selectedIndex = ((RadGrid)sender).Columns.FindByUniqueName("IsSelected").OrderIndex;

            foreach (GridItem _gi in ((RadGrid)sender).Items)
            {
                // Rows flagged IsSelected are preselected, so UpdateReportRequest will save them
                // unless the user deselects them. Only selected rows flagged Invalid turn red;
                // invalid rows that are not selected keep their normal color.
                if (_gi.Cells[_selectedIndex].Text == "1")
                {
                    _gi.Selected = true;
                    // if it's invalid, change the color to red
                    if (_gi.Cells[_invalidIndex].Text == "1")
                    {
                        _gi.ForeColor = System.Drawing.Color.Red;
                    }

                }

            }
        }

        /// <summary>
        /// Update the report request before save
        /// </summary>
        /// <param name="_reportRequest"></param>
        /// <returns></returns>
        public override bool OnBeforeSaveReport(GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            // The base save hook runs only if the update succeeds. Any exception, including a
            // rejected equation, is stored as the session error and the save returns false.
            try
            {
                UpdateReportRequest();
                return base.OnBeforeSaveReport(_reportRequest);
            }
            catch (Exception ex)
            {
                SessionInformation.CurrentError.ErrorException = ex;
                return false;
            }
        }
        /// <summary>
        /// Update report request
        /// </summary>
        private void UpdateReportRequest()
        {

            #region Case Status
            // The case status is written first, from the selected radio value.
            SaveCaseStatusFilter(radioRepondentsFilter.SelectedValue);
            #endregion

            #region Last call Dates
            // The date filter type is saved from the radio list. The split date collection is then
            // cleared and rebuilt from the pickers.
            SaveDateFilterType(radioFilterOption.SelectedValue);


            // Removing old filter collection
            SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.DateFilterCollection.Clear();

            // An empty string means "not set". The pickers are read only when "Dates" is selected,
            // so every other option saves an empty collection.
            string _lastCallStartDate = "";
            string _lastCallEndDate = "";
            string _lastCallStartTime = "";
            string _lastCallEndTime = "";

            if (radioFilterOption.SelectedValue == "Dates" && LastCallStartDatePicker.SelectedDate != null)
            {
                // Only the calendar date is kept, as "yyyy-MM-dd", for example "2021-03-07".
                _lastCallStartDate = LastCallStartDatePicker.SelectedDate.Value.Date.ToString("yyyy-MM-dd");
            }
            if (radioFilterOption.SelectedValue == "Dates" && LastCallEndDatePicker.SelectedDate != null)
            {
                _lastCallEndDate = LastCallEndDatePicker.SelectedDate.Value.Date.ToString("yyyy-MM-dd");
            }
            if (radioFilterOption.SelectedValue == "Dates" && LastCallStartTimePicker.SelectedDate != null)
            {
                // Times are saved in 24-hour form, so 2:05 PM becomes "14:05".
                _lastCallStartTime = LastCallStartTimePicker.SelectedDate.Value.ToString("HH:mm");
            }
            if (radioFilterOption.SelectedValue == "Dates" && LastCallEndTimePicker.SelectedDate != null)
            {
                _lastCallEndTime = LastCallEndTimePicker.SelectedDate.Value.ToString("HH:mm");
            }

            // A start entry is added when either its date or its time is set. A start time of
            // 08:00 with no date gives date "" and time "08:00".
            if (_lastCallStartDate != "" || _lastCallStartTime != "")
            {
                SplitDateFilter _sdf = new SplitDateFilter();
                _sdf.isStartDate = true;
                _sdf.SplitDateTime.date = _lastCallStartDate;
                _sdf.SplitDateTime.time = _lastCallStartTime;

                SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.DateFilterCollection.Add(_sdf);
            }

            // The end entry is built the same way. With both pickers empty no end entry is added,
            // so the collection can hold zero, one or two entries.
            if (_lastCallEndDate != "" || _lastCallEndTime != "")
            {
                SplitDateFilter _sdf = new SplitDateFilter();
                _sdf.isStartDate = false;
                _sdf.SplitDateTime.date = _lastCallEndDate;
                _sdf.SplitDateTime.time = _lastCallEndTime;

                SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.DateFilterCollection.Add(_sdf);
            }

            #endregion

            #region language
            // Update Languages
            SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.Languages.LanguageCollection.Clear();
            // The language list is cleared and rebuilt from the grid rows selected at save time.
            // Each cell's text is read at the column's OrderIndex, and every saved language is
            // marked valid whatever its Invalid column shows.
            int _codeIndex = grdListLang.Columns.FindByUniqueName("LanguageCode").OrderIndex;
            int _nameIndex = grdListLang.Columns.FindByUniqueName("LanguageCode").OrderIndex;


            foreach (GridItem _gi in grdListLang.SelectedItems)
            {
                Language _l = new Language();
                _l.code = _gi.Cells[_codeIndex].Text;
                _l.name = _gi.Cells[_nameIndex].Text;
                _l.valid = true;

                SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.Languages.Add(_l);
            }
            #endregion


            #region Equation Filter
            // Parse the typed equation
            ParsingResult _parsingResult = null;
            try
            {
                // A new parser is created on every save and its handlers are attached before
                // buildTree is called. The alias and choice handlers below accept every recognized
                // alias and choice.
                VxParser _p = new VxParser();
                _p.OnErrorGenerated += new ParserErrorGeneratedDelegate(ParserErrorGenerated);
                _p.OnExceptionGenerated += new ParserExceptionGeneratedDelegate(ParserExceptionGenerated);
                _p.OnWarningGenerated += new ParserWarningGeneratedDelegate(ParserWarningGenerated);
                _p.OnQuestionAliasRecognized += new QuestionAliasRecognizedDelegate(QuestionAliasRecognized);
                _p.OnQuestionChoiceRecognized += new QuestionChoiceRecognizedDelegate(QuestionChoiceRecognized);
                // The equation is parsed after trimming surrounding whitespace, the same form that
                // is saved below.
                _parsingResult = _p.buildTree(TxtEquation.Text.Trim());


            }
            catch (Exception x)
            {
                // A parser exception is rethrown with the translated "InvalidEquationFilter" text
                // and the original message, joined by "<br/>". OnBeforeSaveReport then stores it
                // as the session error.
                throw new Exception(Translate("InvalidEquationFilter") + ":<br/>" + x.Message);
            }
            // Parser errors are joined with "<br/>", so errors "a" and "b" give "a<br/>b". The
            // equation is stored only when parsing raised no exception and reported no errors.
            if (_parsingResult.Errors.Count > 0)
            {
                string _err = string.Empty;
                foreach (object o in _parsingResult.Errors)
                {
                    if (string.IsNullOrEmpty(_err) == false)
                        _err += "<br/>";
                    _err += o.ToString();
                }
                throw new Exception(Translate("InvalidEquationFilter") + ":<br/>" + _err);
            }
            else
            {
                SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.equationFilter = TxtEquation.Text.Trim();
            }
            #endregion
        }


        /// <summary>
        /// On date filter changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void radioFilterOption_OnSelectedIndexChanged(object sender, EventArgs e)
        {

            // Selecting an option enables or disables the pickers but does not clear their values,
            // unlike BindControls. The chosen type is written to the session request immediately,
            // before any save.
            if (radioFilterOption.SelectedValue != "Dates")
            {
                LastCallStartDatePicker.Enabled = false;
                LastCallEndDatePicker.Enabled = false;

                LastCallStartTimePicker.Enabled = false;
                LastCallEndTimePicker.Enabled = false;
            }
            else
            {
                LastCallStartDatePicker.Enabled = true;
                LastCallEndDatePicker.Enabled = true;

                LastCallStartTimePicker.Enabled = true;
                LastCallEndTimePicker.Enabled = true;
            }

            SaveDateFilterType(radioFilterOption.SelectedValue);
        }

        /// <summary>
        /// save case status filter to the current generic report request
        /// </summary>
        /// <param name="_selectedValue"></param>
        private void SaveCaseStatusFilter(string _selectedValue)
        {
            // Each radio value maps to the enum member of the same name. An empty or unknown value
            // falls back to All.
            switch (_selectedValue)
            {
                case "All":
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.caseStatus = caseFilterStatus.All;
                    break;
                case "Completed":
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.caseStatus = caseFilterStatus.Completed;
                    break;
                case "NotCompleted":
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.caseStatus = caseFilterStatus.NotCompleted;
                    break;
                case "Used":
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.caseStatus = caseFilterStatus.Used;
                    break;
                case "NotUsed":
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.caseStatus = caseFilterStatus.NotUsed;
                    break;
                default:
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.caseStatus = caseFilterStatus.All;
                    break;
            }
        }

        /// <summary>
        /// Saves the date filter to the current generic report request
        /// </summary>
        /// <param name="_selectedValue"></param>
        private void SaveDateFilterType(string _selectedValue)
        {
            // This switch has no default branch, so an unrecognized value leaves the stored date
            // filter type unchanged.
            switch (_selectedValue)
            {
                case "All":
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.dateFilterType = dateFilterType.AllTime;
                    break;
                case "CurrentDay":
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.dateFilterType = dateFilterType.CurrentDay;
                    break;
                case "CurrentMonth":
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.dateFilterType = dateFilterType.CurrentMonth;
                    break;
                case "CurrentWeek":
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.dateFilterType = dateFilterType.CurrentWeek;
                    break;
                case "Dates":
                    SessionInformation.CurrentGenericReportRequest.Report.CaseFilter.LastCallFilter.dateFilterType = dateFilterType.Dates;
                    break;
            }
        }

        #region MainAjaxPanel_OnAjaxRequest
        /// <summary>
        /// On ajax request
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void MainAjaxPanel_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
        }
        #endregion

        #region Parser event handlers
        /// <summary>
        /// Called when the parser generated only error message.
        /// </summary>
        /// <param name="parser"></param>
        /// <param name="s"></param>
        private void ParserErrorGenerated(VxParser parser, string s)
        {
        }

        /// <summary>
        /// Called when the parser generated an exception message.
        /// </summary>
        /// <param name="parser"></param>
        /// <param name="ex"></param>
        private void ParserExceptionGenerated(VxParser parser, RecognitionExceptionWrapper ex)
        {
            string _err = ex.Message;
            string _stackTrace = ExceptionTracer.GetStackTrace(ex.RecognitionEx);
        }

        /// <summary>
        /// Called when the parser generated a warning message.
        /// </summary>
        /// <param name="parser"></param>
        /// <param name="s"></param>
        private void ParserWarningGenerated(VxParser parser, string s)
        {
        }

        /// <summary>
        /// Called when a question alias is recognized.
        /// </summary>
        /// <param name="parser"></param>
        /// <param name="token"></param>
        /// <param name="AliasIsValid"></param>
        private void QuestionAliasRecognized(VxParser parser, VxToken token, VxExternalRecognition AliasIsValid)
        {
            // Every question alias the parser recognizes is marked as recognized; none is rejected
            // here.
            AliasIsValid.Recognized = true;
        }
        /// <summary>
        /// Marks every recognized question choice as valid, just as the alias handler above does
        /// for aliases.
        /// </summary>
        private void QuestionChoiceRecognized(VxParser parser, VxToken question, VxToken choice, VxExternalRecognition ChoiceIsValid)
        {
            ChoiceIsValid.Recognized = true;
        }
        #endregion
    }
}
