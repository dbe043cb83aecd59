/*
 * Code-behind for a report-building page where the user picks report dates and time slices and
 * sets a date and time filter, all kept on the report request held in session. On first load,
 * Page_Load copies stored filter values into the pickers and puts an onBeforeUnload attribute on
 * the master page body. UpdateDateTimeFilter writes the picker values back as strings, and both
 * the Ajax handler and OnBeforeSaveReport call it. The insert, delete and move handlers edit the
 * DateGroups and TimeSliceGroups collections through ReportRequesteHelper and ReportCreationPage,
 * using GetNextGroupNumber to number new groups. After each change the matching grid is rebound so
 * it shows the collection again.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.Globalization;
using System.Threading;

using Torrira.Data.Reporting;
using Torrira.Reporting.ReportRequest.xml;
using ObjectType = Torrira.Data.Reporting.ObjectType;
using ObjectGroupCollection = Torrira.Reporting.ReportRequest.xml.ObjectGroupCollection;
using Object = System.Object;
using ObjectGroup = Torrira.Reporting.ReportRequest.xml.ObjectGroup;
using ReportObject = Torrira.Reporting.ReportRequest.xml.ReportObject;
 
namespace Torrira.Reporting
{
    /// <summary>
    /// Builds on ReportCreationPage, whose static MoveItemInGrid and CheckedGridWithGroupsMove do
    /// the grid moves and whose OnBeforeSaveReport runs after the filter is written.
    /// </summary>
    public class Report_ReportDateTimes : ReportCreationPage
    {
        /// <summary>
        /// Fields for controls declared in the page markup; the methods below sometimes use these
        /// fields directly and sometimes look up the same IDs with FindControlRecursive under
        /// RadPaneLeft or RadPaneRight.
        /// </summary>
        protected RadScriptBlock test;
        protected ObjectDataSource SelectedDateDataSource;
        protected ObjectDataSource SelectedTimeSliceDataSource;
        protected RadAjaxPanel RadAjaxPanel2;
        protected HtmlGenericControl RadPaneLeft;
        protected Label TitleDate;
        protected Label TitleFilteredDates;
        protected RadioButtonList radioFilterOption;
        protected Label Label1;
        protected RadDatePicker RadStartFilterDatepicker;
        protected Label Label2;
        protected RadDatePicker RadEndFilterDatepicker;
        protected Label TitleSelectedDates;
        protected RadGrid grdDates;
        protected HtmlGenericControl RadPaneRight;
        protected Label TitleTimeRanges;
        protected Label TitleFilteredTimeRanges;
        protected Label Label8;
        protected RadTimePicker RadStartFilterTimePicker;
        protected Label Label10;
        protected RadTimePicker RadEndFilterTimePicker;
        protected Label TilteSelectedTimeRanges;
        protected Label lbFrom;
        protected RadTimePicker RadStartTimePicker;
        protected Label lbTo;
        protected RadTimePicker RadEndTimePicker;
        /// <summary>
        /// Its item values go through bool.Parse in InsertTimeButton_Click: true splits the range
        /// into intervals, false adds one slice, so each value must be a boolean string.
        /// </summary>
        protected RadioButtonList RadioButtonList1;
        /// <summary>
        /// Interval length in minutes, read as a double each time a slice is cut from the range.
        /// </summary>
        protected RadTextBox TxtInterval;
        protected Label Label13;
        protected RadGrid grdTimeSlice;

        #region Event Handlers
        protected void Page_Load(object sender, EventArgs e)
        {
            // All setup runs on the first request only; on postbacks the controls keep their own
            // state and the handlers below update the session report.
            if (!IsPostBack)
            {
                this.InitializeControls();
                //Project selection validation
                ValidateProjectSelection();

                //Since we're waiting for the user to switch page, we want to return the confirm popup on the page - or set the onbeforeunload attribute

                ((MasterPage)Master).MasterpageBodyTag.Attributes.Add("onBeforeUnload", "return UpdateDateTimeFilter();");
                // Sets the drop-down range of every time picker on the page.
                InitializeStartandEndTimePickers();
            }
        }



        /// <summary>
        /// Gives all four time pickers the same time view, from 0:00 to a TimeSpan of 24 hours 59
        /// minutes, so filter bounds and slice bounds are picked from the same list.
        /// </summary>
        private void InitializeStartandEndTimePickers()
        {
            RadStartFilterTimePicker.TimeView.StartTime = new TimeSpan(0, 0, 0);
            RadStartFilterTimePicker.TimeView.EndTime = new TimeSpan(24, 59, 0);
            RadEndFilterTimePicker.TimeView.StartTime = new TimeSpan(0, 0, 0);
            RadEndFilterTimePicker.TimeView.EndTime = new TimeSpan(24, 59, 0);

            RadStartTimePicker.TimeView.StartTime = new TimeSpan(0, 0, 0);
            RadStartTimePicker.TimeView.EndTime = new TimeSpan(24, 59, 0);
            RadEndTimePicker.TimeView.StartTime = new TimeSpan(0, 0, 0);
            RadEndTimePicker.TimeView.EndTime = new TimeSpan(24, 59, 0);
        }
        #endregion

        /// <summary>
        /// Copies the stored filter option, start and end dates and start and end times into the
        /// controls. Each value is skipped when it is null or empty. Non-empty strings go through
        /// DateTime.Parse under the current thread culture.
        /// </summary>
        private void InitializeControls()
        {
            //Initialise date filter radiobutton if it was chosen in the past
            if (SessionInformation.CurrentReportRequest.Report.DateFilter.filterOption != null && SessionInformation.CurrentReportRequest.Report.DateFilter.filterOption != "Dates")
            {
                // Any stored option other than "Dates" disables the date grid and both date
                // pickers, the same state radioFilterOption_OnSelectedIndexChanged sets. A null or
                // "Dates" option leaves them as they are in the markup.
                radioFilterOption.SelectedValue = SessionInformation.CurrentReportRequest.Report.DateFilter.filterOption;
                grdDates.Enabled = false;
                RadStartFilterDatepicker.Enabled = false;
                RadEndFilterDatepicker.Enabled = false;
            }


            // The date pickers and calendar are found under RadPaneLeft and the time pickers under
            // RadPaneRight; the as-casts give null if an ID is absent or of another type.
            RadDatePicker dateFilterStart = FindControlRecursive(RadPaneLeft, "RadStartFilterDatepicker") as RadDatePicker;
            RadDatePicker dateFilterEnd = FindControlRecursive(RadPaneLeft, "RadEndFilterDatepicker") as RadDatePicker;
            RadCalendar rcal = FindControlRecursive(RadPaneLeft, "RadCalendar1") as RadCalendar;

            RadTimePicker timeFilterStart = FindControlRecursive(RadPaneRight, "RadStartFilterTimePicker") as RadTimePicker;
            RadTimePicker timeFilterEnd = FindControlRecursive(RadPaneRight, "RadEndFilterTimePicker") as RadTimePicker;
            // Applies the session language culture to both date filter pickers and the calendar
            // before any stored date is assigned.
            this.InitializeCalendarCultureInfo(dateFilterStart, dateFilterEnd, rcal);



            //Intitalize dates
            if (SessionInformation.CurrentReportRequest.Report.DateFilter.startDate != null && SessionInformation.CurrentReportRequest.Report.DateFilter.startDate != "")
            {
                dateFilterStart.SelectedDate = DateTime.Parse(SessionInformation.CurrentReportRequest.Report.DateFilter.startDate);
            }

            if (SessionInformation.CurrentReportRequest.Report.DateFilter.endDate != null && SessionInformation.CurrentReportRequest.Report.DateFilter.endDate != "")
            {
                dateFilterEnd.SelectedDate = DateTime.Parse(SessionInformation.CurrentReportRequest.Report.DateFilter.endDate);
            }

            //Initialize times
            if (SessionInformation.CurrentReportRequest.Report.TimeFilter.startTime != null && SessionInformation.CurrentReportRequest.Report.TimeFilter.startTime != "")
            {
                // A stored time such as "08:30" parses to that time on the current day; only its
                // time part is shown by the time picker.
                timeFilterStart.SelectedDate = DateTime.Parse(SessionInformation.CurrentReportRequest.Report.TimeFilter.startTime);

            }

            if (SessionInformation.CurrentReportRequest.Report.TimeFilter.endTime != null && SessionInformation.CurrentReportRequest.Report.TimeFilter.endTime != "")
            {
                timeFilterEnd.SelectedDate = DateTime.Parse(SessionInformation.CurrentReportRequest.Report.TimeFilter.endTime);
            }
        }

        /// <summary>
        /// Builds the culture from the lowered session language code plus "-CA", so "FR" becomes
        /// "fr-CA". The true argument lets user overrides of that culture's settings apply.
        /// </summary>
        private void InitializeCalendarCultureInfo(RadDatePicker _dPStart, RadDatePicker _dPEnd, RadCalendar _calendar)
        {
            CultureInfo culture = new CultureInfo(SessionInformation.ApplicationLanguage.ToLower() + "-CA", true);
            _dPStart.Culture = culture;
            _dPEnd.Culture = culture;
            _calendar.CultureInfo = culture;
        }

        /// <summary>
        /// Returns one more than the highest number among groups of the requested type that are not
        /// marked deleted. Example: live groups numbered 1, 2 and 5 plus a deleted 7 give 6. With
        /// no live groups, or a type other than Date or Time, the result is 1.
        /// </summary>
        protected override int GetNextGroupNumber(ObjectType.Types _objectType)
        {
            int nextNumber = 0;

            if (_objectType == ObjectType.Types.Date)
            {
                foreach (ObjectGroup og in SessionInformation.CurrentReportRequest.Report.DateGroups.GroupCollection)
                {
                    if (!og.deleted && og.number > nextNumber)
                    {
                        nextNumber = og.number;
                    }
                }
            }
            else if (_objectType == ObjectType.Types.Time)
            {
                foreach (ObjectGroup og in SessionInformation.CurrentReportRequest.Report.TimeSliceGroups.GroupCollection)
                {
                    if (!og.deleted && og.number > nextNumber)
                    {
                        nextNumber = og.number;
                    }
                }
            }

            return nextNumber + 1;
        }

        #region project selection

        /// <summary>
        /// Validate the project selection, to see if this report adds the question Id to be processed by the report
        /// </summary>
        private void ValidateProjectSelection()
        {
            // Only shows a translated message when no project is selected; the page still loads
            // and its controls stay usable.
            if (SessionInformation.CurrentReportRequest.Report.Projects.Count == 0)
            {
                DisplayMessage(Translate("NoProjectSelected"));
            }
        }

        #endregion


        #region Date Panel

        /// <summary>
        /// Stores the chosen option on the session report at once, and enables the date grid and
        /// date pickers only for "Dates".
        /// </summary>
        protected void radioFilterOption_OnSelectedIndexChanged(Object sender, System.EventArgs e)
        {
            if (radioFilterOption.SelectedValue != "Dates")
            {
                grdDates.Enabled = false;
                RadStartFilterDatepicker.Enabled = false;
                RadEndFilterDatepicker.Enabled = false;
                SessionInformation.CurrentReportRequest.Report.DateFilter.filterOption = radioFilterOption.SelectedValue;
            }
            else
            {
                SessionInformation.CurrentReportRequest.Report.DateFilter.filterOption = radioFilterOption.SelectedValue;
                grdDates.Enabled = true;
                RadStartFilterDatepicker.Enabled = true;
                RadEndFilterDatepicker.Enabled = true;
            }
        }

        /// <summary>
        /// Each date selected in the calendar inside grdDates becomes its own group, with the date
        /// as both name and value, written yyyy/MM/dd under the fixed en-CA culture rather than the
        /// user's.
        /// </summary>
        protected void InsertDateButton_Click(object sender, EventArgs e)
        {
            int groupNumber = 0;

            RadCalendar calendar = FindGridControl(grdDates, "RadCalendar1") as RadCalendar;
            CultureInfo _cinfo = new CultureInfo("en-CA");
            if (calendar.SelectedDates.Count > 0)
            {
                foreach (RadDate date in calendar.SelectedDates)
                {
                    // Called once per date rather than once per click, so GetNextGroupNumber
                    // rescans DateGroups after each AddDate call.
                    groupNumber = GetNextGroupNumber(ObjectType.Types.Date);
                    ReportRequesteHelper.AddDate(date.Date.ToString("yyyy/MM/dd", _cinfo), date.Date.ToString("yyyy/MM/dd", _cinfo), groupNumber, "", SessionInformation.CurrentReportRequest.Report);
                }

                // Only runs when something was selected; with no selected dates nothing is added
                // and the grid is not rebound.
                this.grdDates.Rebind();
            }
        }

        /// <summary>
        /// Finds groups whose object values, parsed and then formatted dd/MM/yyyy in the current
        /// culture, equal the text in the Date column of a selected row. Matches are gathered first
        /// and removed in a second pass, so DateGroups is not changed while it is being enumerated.
        /// </summary>
        protected void DeleteDateButton_Click(object sender, EventArgs e)
        {
            List<ObjectGroup> groupToDelete = new List<ObjectGroup>();

            foreach (GridItem item in grdDates.SelectedItems)
            {
                foreach (ObjectGroup og in SessionInformation.CurrentReportRequest.Report.DateGroups)
                {

                    foreach (ReportObject ro in og.ReportObjects)
                    {
                        DateTime dateTime = DateTime.Parse(ro.value);
                        if (dateTime.ToString("dd/MM/yyyy", Thread.CurrentThread.CurrentCulture) == item.Cells[grdDates.Columns.FindByUniqueName("Date").OrderIndex].Text)
                        {
                            // A group is added once for every object and selected row that match
                            // it, so the list can hold the same group more than once.
                            groupToDelete.Add(og);
                        }
                    }
                }
            }

            foreach (ObjectGroup og in groupToDelete)
            {
                ReportRequesteHelper.DeleteGroup(SessionInformation.CurrentReportRequest.Report, og);
            }

            // Renumbers what remains in DateGroups once all deletions are done; GetNextGroupNumber
            // then works from these numbers.
            ReportRequesteHelper.RenumberReportGroup(SessionInformation.CurrentReportRequest.Report.DateGroups);

            this.grdDates.Rebind();


        }

        /// <summary>
        /// Clears only the calendar's selection; date groups already stored on the report are
        /// untouched.
        /// </summary>
        protected void ClearDateButton_Click(object sender, EventArgs e)
        {
            RadCalendar calendar = FindGridControl(grdDates, "RadCalendar1") as RadCalendar;
            if (calendar.SelectedDates.Count > 0)
            {
                calendar.SelectedDates.Clear();
            }
        }


        /// <summary>
        /// Both move buttons go through MoveDate, with true for up and false for down.
        /// </summary>
        protected void MoveUpDateButton_Click(object sender, EventArgs e)
        {
            this.MoveDate(true);
        }

        protected void MoveDownDateButton_Click(object sender, EventArgs e)
        {
            this.MoveDate(false);
        }
        #endregion

        #region Time Slice


        /// <summary>
        /// Turns the start and end pickers into one slice, or into consecutive slices of
        /// TxtInterval minutes, each stored as its own group named and valued "HH:mm-HH:mm".
        /// Nothing is added unless both pickers have a value, but grdTimeSlice is rebound either
        /// way.
        /// </summary>
        protected void InsertTimeButton_Click(object sender, EventArgs e)
        {
            int groupNumber = 0;

            RadTimePicker timeFilterStart = FindControlRecursive(RadPaneRight, "RadStartTimePicker") as RadTimePicker;
            RadTimePicker timeFilterEnd = FindControlRecursive(RadPaneRight, "RadEndTimePicker") as RadTimePicker;
            RadTextBox txtInterval = FindControlRecursive(RadPaneRight, "TxtInterval") as RadTextBox;

            if (timeFilterStart.SelectedDate.HasValue && timeFilterEnd.SelectedDate.HasValue)
            {
                bool isChecked24 = false;
                bool interval = bool.Parse(RadioButtonList1.Items[RadioButtonList1.SelectedIndex].Value);
                DateTime startTime = timeFilterStart.SelectedDate.Value;
                DateTime endtime = timeFilterEnd.SelectedDate.Value;
                string end = "";
                // An end at midnight is read as the end of the day: it moves to the next day so it
                // falls after the start, and is shown as "24:00". The test looks at the default
                // ToString text, which holds "12:00:00 AM" or "00:00:00" depending on culture.
                if (endtime.ToString().Contains("12:00:00 AM") || endtime.ToString().Contains("00:00:00"))
                {
                    endtime = endtime.AddDays(1);
                    end = "24:00";
                    isChecked24 = true;
                }
                else
                {
                    end = endtime.ToString("HH:mm");
                }
                if (interval)
                {
                    // Only a slice's start is checked against the end. Example: 08:00 to 10:00
                    // with interval 45 gives 08:00-08:45, 08:45-09:30 and 09:30-10:15.
                    while (startTime < endtime)
                    {
                        //create a timeSlice
                        string end2 = "";
                        DateTime helpStart = startTime;
                        // The interval is read again on every pass; non-numeric text makes
                        // double.Parse throw, and zero or a negative value ends the loop before
                        // that pass adds a slice.
                        double minutes = double.Parse(txtInterval.Text.Trim());
                        if (minutes <= 0)
                        {
                            break;
                        }
                        startTime = startTime.AddMinutes(minutes);
                        // Only when the end was midnight and a step lands exactly on it is the
                        // slice end written "24:00" instead of "00:00". Example: 22:00 to midnight
                        // at 60 minutes gives 22:00-23:00 and 23:00-24:00.
                        if (startTime == endtime && isChecked24)
                        {
                            end2 = "24:00";
                        }
                        else
                        {
                            end2 = startTime.ToString("HH:mm");
                        }
                        groupNumber = GetNextGroupNumber(ObjectType.Types.Time);
                        string nameAndValue = helpStart.ToString("HH:mm") + "-" + end2;
                        ReportRequesteHelper.AddTimeSlice(nameAndValue, nameAndValue, groupNumber, "", SessionInformation.CurrentReportRequest.Report);

                    }
                }
                else
                {
                    // A single slice is added only when the start is before the end; equal times
                    // add nothing.
                    if (startTime < endtime)
                    {
                        groupNumber = GetNextGroupNumber(ObjectType.Types.Time);
                        string nameAndValue = startTime.ToString("HH:mm") + "-" + end;
                        ReportRequesteHelper.AddTimeSlice(nameAndValue, nameAndValue, groupNumber, "", SessionInformation.CurrentReportRequest.Report);
                    }
                }
            }
            this.grdTimeSlice.Rebind();
        }





        /// <summary>
        /// Same two-pass removal and renumbering as DeleteDateButton_Click, except that each stored
        /// value string is compared directly with the text in the TimeSlice column of a selected
        /// row.
        /// </summary>
        protected void DeleteTimeButton_Click(object sender, EventArgs e)
        {
            List<ObjectGroup> groupToDelete = new List<ObjectGroup>();

            foreach (GridItem item in grdTimeSlice.SelectedItems)
            {
                foreach (ObjectGroup og in SessionInformation.CurrentReportRequest.Report.TimeSliceGroups)
                {
                    foreach (ReportObject ro in og.ReportObjects)
                    {
                        if (ro.value == item.Cells[grdTimeSlice.Columns.FindByUniqueName("TimeSlice").OrderIndex].Text)
                        {
                            groupToDelete.Add(og);
                        }
                    }
                }
            }

            foreach (ObjectGroup og in groupToDelete)
            {
                ReportRequesteHelper.DeleteGroup(SessionInformation.CurrentReportRequest.Report, og);
            }

            ReportRequesteHelper.RenumberReportGroup(SessionInformation.CurrentReportRequest.Report.TimeSliceGroups);

            this.grdTimeSlice.Rebind();
        }


        protected void MoveUpTimeButton_Click(object sender, EventArgs e)
        {
            this.MoveTimeSlice(true);
        }

        protected void MoveDownTimeButton_Click(object sender, EventArgs e)
        {
            this.MoveTimeSlice(false);
        }
        #endregion


        #region Page methods

        /// <summary>
        /// Method is called when the 'Save report' button is clicked.
        /// </summary>
        public override bool OnBeforeSaveReport(ReportRequest.xml.ReportRequest _reportRequest)
        {
            // Writes the filter controls into the report before the base save check. Any exception
            // is logged, stored as the session's current error and turned into a false result.
            try
            {
                this.UpdateDateTimeFilter();
                return base.OnBeforeSaveReport(_reportRequest);
            }
            catch (Exception ex)
            {
                SessionInformation.CurrentError.ErrorException = ex;
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return false;
            }
        }
        #endregion
        #region Ajax methods
        /// <summary>
        /// Runs UpdateDateTimeFilter only when the Ajax argument is exactly "UpdateDateTimeFilter";
        /// any other argument does nothing.
        /// </summary>
        protected void DateTimesAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            if (e.Argument == "UpdateDateTimeFilter")
            {
                this.UpdateDateTimeFilter();
            }
        }
        #endregion

        /// <summary>
        /// Saves the filter option first, then formats the date pickers as yyyy-MM-dd and the time
        /// pickers as HH:mm and passes all four strings to AddDateTimeFilter. A picker with no
        /// value gives an empty string, so a cleared picker is sent as "".
        /// </summary>
        private void UpdateDateTimeFilter()
        {
            string startDate = "";
            string endDate = "";
            string startTime = "";
            string endTime = "";

            SessionInformation.CurrentReportRequest.Report.DateFilter.filterOption = radioFilterOption.SelectedValue;

            //Apply Date filters
            RadDatePicker txtDateFilterStart = FindControlRecursive(RadPaneLeft, "RadStartFilterDatepicker") as RadDatePicker;
            RadDatePicker txtDateFilterEnd = FindControlRecursive(RadPaneLeft, "RadEndFilterDatepicker") as RadDatePicker;

            if (txtDateFilterStart.SelectedDate.HasValue)
            {
                // Takes only the date part, so any time held by the picker is dropped.
                startDate = txtDateFilterStart.SelectedDate.Value.Date.ToString("yyyy-MM-dd");
            }

            if (txtDateFilterEnd.SelectedDate.HasValue)
            {
                endDate = txtDateFilterEnd.SelectedDate.Value.Date.ToString("yyyy-MM-dd");
            }

            //Apply Time filters
            RadTimePicker txtTimeFilterStart = FindControlRecursive(RadPaneRight, "RadStartFilterTimePicker") as RadTimePicker;
            RadTimePicker txtTimeFilterEnd = FindControlRecursive(RadPaneRight, "RadEndFilterTimePicker") as RadTimePicker;

            if (txtTimeFilterStart.SelectedDate.HasValue)
            {
                startTime = txtTimeFilterStart.SelectedDate.Value.ToString("HH:mm");
            }

            if (txtTimeFilterEnd.SelectedDate.HasValue)
            {
                endTime = txtTimeFilterEnd.SelectedDate.Value.ToString("HH:mm");
            }

            ReportRequesteHelper.AddDateTimeFilter(startDate, endDate, startTime, endTime, SessionInformation.CurrentReportRequest.Report);
        }

        #region Private methods

        /// <summary>
        /// Returns the index of the selected item, or null if there's no selected item in the grid
        /// </summary>
        private int? GetSelectedItemPostitionInGrid(RadGrid _gridToSearch)
        {
            // Returns the index in Items of the first selected row, so with several rows selected
            // only the topmost one counts.
            if (_gridToSearch.SelectedItems.Count > 0)
            {
                for (int i = 0; i < _gridToSearch.Items.Count; i++)
                {
                    if (_gridToSearch.Items[i].Selected)
                    {
                        return i;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true when the move stays in range, false when moving row 0 up or moving down
        /// from the last index or beyond. Example with 5 elements: 0 up gives false, 3 down gives
        /// true, 4 down gives false.
        /// </summary>
        private bool IsPositionChangeValidRequest(int _pos, bool _goingUp, int _totalNbOfElement)
        {
            bool isValid;

            if (_goingUp)
            {
                isValid = _pos == 0;
            }
            else
            {
                isValid = _pos >= _totalNbOfElement - 1;
            }

            return !isValid;
        }


        /// <summary>
        /// Passes an empty selectedGroups list, the step of 1 and the DateGroups collection to
        /// ReportCreationPage.MoveItemInGrid; after the rebind the same list goes to
        /// CheckedGridWithGroupsMove along with grdDates.
        /// </summary>
        private void MoveDate(bool _up)
        {
            List<ObjectGroup> selectedGroups = new List<ObjectGroup>();

            ReportCreationPage.MoveItemInGrid(_up, 1, grdDates, SessionInformation.CurrentReportRequest.Report.DateGroups.GroupCollection, selectedGroups);

            this.grdDates.Rebind();

            ReportCreationPage.CheckedGridWithGroupsMove(this.grdDates, selectedGroups);


        }

        /// <summary>
        /// The same sequence as MoveDate, applied to grdTimeSlice and TimeSliceGroups.
        /// </summary>
        private void MoveTimeSlice(bool _up)
        {
            List<ObjectGroup> selectedGroups = new List<ObjectGroup>();

            ReportCreationPage.MoveItemInGrid(_up, 1, grdTimeSlice, SessionInformation.CurrentReportRequest.Report.TimeSliceGroups.GroupCollection, selectedGroups);

            this.grdTimeSlice.Rebind();

            ReportCreationPage.CheckedGridWithGroupsMove(this.grdTimeSlice, selectedGroups);


        }

        #region Grid Move item

        /// <summary>
        /// Swaps the groups at two indexes and then swaps their number fields, so each index keeps
        /// the number it had. Example: A numbered 3 at index 2 and B numbered 4 at index 3 end as B
        /// numbered 3 at index 2 and A numbered 4 at index 3.
        /// </summary>
        private void SwapObjectInGroupCollection(int _item1Postition, int _item2Postition, ObjectGroupCollection _groupCollection)
        {
            ObjectGroup objectToMove = _groupCollection[_item1Postition];

            _groupCollection[_item1Postition] = _groupCollection[_item2Postition];
            _groupCollection[_item2Postition] = objectToMove;

            //switch the number of the moved object (so we can retrieve the original order)
            int originalPosition = _groupCollection[_item1Postition].number;
            _groupCollection[_item1Postition].number = _groupCollection[_item2Postition].number;
            _groupCollection[_item2Postition].number = originalPosition;
        }

        //Moves the selected item one position up or down within the grid's group collection
        private void MoveItemInGrid(bool _up, RadGrid _grid, ObjectGroupCollection _groupCollectionAssociatedWithGrid)
        {

            //Get selected item from the grid (to move it up or down)
            if (_grid.SelectedItems.Count > 1 || _grid.SelectedItems.Count == 0)
            {
                // Needs exactly one selected row; with none or several the collection and grid are
                // left as they were.
                return;
            }

            //get the selected item, and check if it can be move
            int? selectedItemPosition = GetSelectedItemPostitionInGrid(_grid);

            if (selectedItemPosition == null)
            {
                return;
            }

            // check if show way can be made
            if (!IsPositionChangeValidRequest(selectedItemPosition.Value, _up, _groupCollectionAssociatedWithGrid.Count))
            {
                return;
            }

            //Decide where to be back after the moving
            int newPosition = 0;
            // The grid index is used directly as the collection index, so grid rows must be in
            // collection order. The earlier range check keeps the new index inside the collection.
            if (_up)
            {
                newPosition = selectedItemPosition.Value - 1;
            }
            else
            {
                newPosition = selectedItemPosition.Value + 1;
            }
            //Do the Move:
            //1. GroupCollection move
            this.SwapObjectInGroupCollection(selectedItemPosition.Value, newPosition, _groupCollectionAssociatedWithGrid);
            //2. Rebind
            _grid.Rebind();

            //Select back the original item _before_ the right click
            _grid.Items[newPosition].Selected = true;
        }

        #endregion
        #endregion
    }
}
