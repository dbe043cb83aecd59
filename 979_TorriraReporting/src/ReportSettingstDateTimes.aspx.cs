/*
 * Edits the date and time settings of the report request held in
 * SessionInformation.CurrentGenericReportRequest.Report. These settings are a filter option, a
 * date range, a time range, a list of single dates and a list of time slices. On the first request
 * the page copies the saved values into the pickers and sets the picker culture and time ranges.
 * After that, each button handler changes the session report directly through
 * GenericReportRequestHelper and then rebinds its grid. The date and time range filters are
 * written back only by UpdateDateTimeFilter, which runs from an AJAX request and again in
 * OnBeforeSaveReport. Group numbers are set to the highest live number plus one on insert, passed
 * to RenumberReportGroup after deletes, and swapped on moves so that position and number stay
 * paired.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Torrira.Data.Reporting;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Resources.ResourceManager;
using Telerik.Web.UI;
using System.Collections.Generic;
using NLog;
using System.Globalization;
using System.Threading;
using ObjectType = Torrira.Data.Reporting.ObjectType;
using ObjectGroupCollection = Torrira.Reporting.GenericReportRequest.xml.ObjectGroupCollection;
using ObjectGroup = Torrira.Reporting.GenericReportRequest.xml.ObjectGroup;
using Report = Torrira.Reporting.GenericReportRequest.xml.Report;
using ReportObject = Torrira.Reporting.GenericReportRequest.xml.ReportObject;

namespace Torrira.Reporting
{
    /// <summary>
    /// Report settings page for the date and time filters, dates and time slices.
    /// </summary>
    public partial class ReportSettingstDateTimes : ReportSettingBasePage
    {
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; on postbacks the controls keep their
            // viewstate, and running this again would overwrite the user's edits with the session
            // values.
            if (!IsPostBack)
            {
                // Dashboard reports disable the fifth filter option (index 4), so the radio list
                // must hold at least five items.
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Dashboard.ToString())
                {
                    (radioFilterOption.Items[4]).Enabled = false;
                }

                InitializeControls();

                ValidateProjectSelection();

                //Hide the grids in these two reports
                if (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.InterviewPlayback.ToString() 
                    || SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Dashboard.ToString())
                {
                    // These three containers hold the date list and time slice areas, so hiding
                    // them removes those grids and their inputs for playback and dashboard
                    // reports.
                    this.SelectedDates.Visible = false;
                    this.SelectedTimeSlice.Visible = false;
                    this.GrdDisplayTimeSlice.Visible = false;
                }

                ((MasterPage)Master).MasterpageBodyTag.Attributes.Add("onBeforeUnload", "return UpdateDateTimeFilter();");
                // Runs last, after the saved times have already been assigned in
                // InitializeControls.
                InitializeStartandEndTimePickers();
            }
        }

        private void InitializeStartandEndTimePickers()
        {
            // Each picker's list runs from 00:00 up to a span of 24 hours 59 minutes, which lies
            // past midnight. The same range is set on all four pickers: the two range-filter
            // pickers and the two slice pickers.
            RadStartFilterTimePicker.TimeView.StartTime = new TimeSpan(0, 0, 0);
            RadStartFilterTimePicker.TimeView.EndTime = new TimeSpan(24, 59, 00);

            RadEndFilterTimePicker.TimeView.StartTime = new TimeSpan(0, 0, 0);
            RadEndFilterTimePicker.TimeView.EndTime = new TimeSpan(24, 59, 00);

            RadStartTimePicker.TimeView.StartTime = new TimeSpan(0, 0, 0);
            RadStartTimePicker.TimeView.EndTime = new TimeSpan(24, 59, 00);

            RadEndTimePicker.TimeView.StartTime = new TimeSpan(0, 0, 0);
            RadEndTimePicker.TimeView.EndTime = new TimeSpan(24, 59, 00);
        }

        /// <summary>
        /// Initializes the controls.
        /// </summary>
        private void InitializeControls()
        {
            //FilterOption
            //In the sample, after the review has been saved and then reopened, the radiobuttonlist would be reset by viewstate to "Dates". We would want it to be the orginal option back
            if (SessionInformation.CurrentGenericReportRequest.Report.DateFilter.filterOption != null && SessionInformation.CurrentGenericReportRequest.Report.DateFilter.filterOption != "Dates")
            {
                // Only a saved option other than null or "Dates" is restored; it disables the
                // dates grid and the date range pickers, in the same way the change handler does.
                this.radioFilterOption.SelectedValue = SessionInformation.CurrentGenericReportRequest.Report.DateFilter.filterOption;
                grdDates.Enabled = false;
                this.RadStartFilterDatepicker.Enabled = false;
                this.RadEndFilterDatepicker.Enabled = false;
            }

            RadDatePicker RadStartFilterDatepicker = FindControlRecursive(RadPaneLeft, "RadStartFilterDatepicker") as RadDatePicker;
            RadDatePicker RadEndFilterDatepicker = FindControlRecursive(RadPaneLeft, "RadEndFilterDatepicker") as RadDatePicker;
            RadCalendar cal = FindControlRecursive(RadPaneLeft, "RadCalendar1") as RadCalendar;
            RadTimePicker RadStartFilterTimePicker = FindControlRecursive(RadPaneRight, "RadStartFilterTimePicker") as RadTimePicker;
            RadTimePicker RadEndFilterTimePicker = FindControlRecursive(RadPaneRight, "RadEndFilterTimePicker") as RadTimePicker;


            // The culture is set before any SelectedDate is assigned below.
            InitializeCalendarCultureInfo(RadStartFilterDatepicker, RadEndFilterDatepicker, cal);

            //Date filter
            if (SessionInformation.CurrentGenericReportRequest.Report.DateFilter.startDate != null && SessionInformation.CurrentGenericReportRequest.Report.DateFilter.startDate != "")
            {
                // DateTime.Parse uses the current thread culture. UpdateDateTimeFilter stores
                // dates as "yyyy-MM-dd" and times as "HH:mm", so a stored time parses to today's
                // date with that time. Empty strings are skipped, leaving the picker blank.
                RadStartFilterDatepicker.SelectedDate = DateTime.Parse(SessionInformation.CurrentGenericReportRequest.Report.DateFilter.startDate);
            }

            if (SessionInformation.CurrentGenericReportRequest.Report.DateFilter.endDate != null && SessionInformation.CurrentGenericReportRequest.Report.DateFilter.endDate != "")
            {
                RadEndFilterDatepicker.SelectedDate = DateTime.Parse(SessionInformation.CurrentGenericReportRequest.Report.DateFilter.endDate);
            }

            //Time filter
            if (SessionInformation.CurrentGenericReportRequest.Report.TimeFilter.startTime != null && SessionInformation.CurrentGenericReportRequest.Report.TimeFilter.startTime != "")
            {
                RadStartFilterTimePicker.SelectedDate = DateTime.Parse(SessionInformation.CurrentGenericReportRequest.Report.TimeFilter.startTime);
            }

            if (SessionInformation.CurrentGenericReportRequest.Report.TimeFilter.endTime != null && SessionInformation.CurrentGenericReportRequest.Report.TimeFilter.endTime != "")
            {
                RadEndFilterTimePicker.SelectedDate = DateTime.Parse(SessionInformation.CurrentGenericReportRequest.Report.TimeFilter.endTime);
            }
        }

        private void InitializeCalendarCultureInfo(RadDatePicker _dPStart, RadDatePicker _dPEnd, RadCalendar _calendar)
        {
            // The culture name is the lower-cased application language plus "-CA", so "fr" becomes
            // "fr-CA". The true flag lets user overrides of that culture apply.
            CultureInfo cul = new CultureInfo(SessionInformation.ApplicationLanguage.ToLower() + "-CA", true);

            _dPStart.Culture = cul;
            _dPEnd.Culture = cul;
            _calendar.CultureInfo = cul;
        }


        /// <summary>
        /// Gets the next group number.
        /// </summary>
        /// <returns></returns>
        protected int GetNextGroupNumber(ObjectType.Types _objectType)
        {
            // Scans only the groups of the requested type and ignores groups flagged deleted. For
            // example, live numbers 1 and 2 plus a deleted 5 give 3. An empty collection, or any
            // other type, gives 1.
            int maxNumber = 0;

            if (_objectType == ObjectType.Types.Date)
            {
                foreach (ObjectGroup objectGroupado in SessionInformation.CurrentGenericReportRequest.Report.DateGroups.GroupCollection)
                {
                    if (!objectGroupado.deleted && objectGroupado.number > maxNumber) maxNumber = objectGroupado.number;
                }
            }
            else if (_objectType == ObjectType.Types.Time)
            {

                foreach (ObjectGroup objectGrouptime_add in SessionInformation.CurrentGenericReportRequest.Report.TimeSliceGroups.GroupCollection)
                {
                    if (!objectGrouptime_add.deleted && objectGrouptime_add.number > maxNumber) maxNumber = objectGrouptime_add.number;
                }
            }

            return maxNumber + 1;
        }

        /// <summary>
        /// Handles the OnSelectedIndexChanged event of the radioFilterOption control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void radioFilterOption_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Any option other than "Dates" locks the dates grid and the date range pickers. Both
            // branches store the chosen value in the session report at once, without waiting for
            // save.
            if (radioFilterOption.SelectedValue != "Dates")
            {
                grdDates.Enabled = false;
                RadStartFilterDatepicker.Enabled = false;
                RadEndFilterDatepicker.Enabled = false;

                SessionInformation.CurrentGenericReportRequest.Report.DateFilter.filterOption = radioFilterOption.SelectedValue;
            }
            else
            {
                SessionInformation.CurrentGenericReportRequest.Report.DateFilter.filterOption = radioFilterOption.SelectedValue;

                grdDates.Enabled = true;
                RadStartFilterDatepicker.Enabled = true;
                RadEndFilterDatepicker.Enabled = true;

            }
        }

        #region Dates
        /// <summary>
        /// Handles the Click event of the InsertDateButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void InsertDateButton_Click(object sender, EventArgs e)
        {
            int groupNumber = 0;
            // The calendar is looked up inside the dates grid, unlike the pickers, which are
            // looked up by pane.
            RadCalendar cal = FindGridControl(grdDates, "RadCalendar1") as RadCalendar;
            // The culture is pinned because "/" in the format below is the culture's date
            // separator; this keeps the stored text the same whatever the user's culture is.
            CultureInfo cul = new CultureInfo("en-CA");

            if (cal.SelectedDates.Count > 0)
            {
                foreach (RadDate object_add in cal.SelectedDates)
                {
                    // Each selected date becomes its own group. The number is computed again on
                    // every pass so that each new group is numbered after the one added just
                    // before it: with a highest live number of 2, three selected dates get 3, 4
                    // and 5. The same date string is passed as both arguments.
                    groupNumber = GetNextGroupNumber(ObjectType.Types.Date);
                    GenericReportRequestHelper.AddDate(object_add.Date.ToString("yyyy/MM/dd", cul), object_add.Date.ToString("yyyy/MM/dd", cul), groupNumber, "", SessionInformation.CurrentGenericReportRequest.Report);
                }

                // The grid is rebound only when dates were added.
                grdDates.Rebind();
            }
        }

        /// <summary>
        /// Deletes the date button_ click.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void DeleteDateButton_Click(object sender, EventArgs e)
        {
            // Matching groups are collected first, so the helper is never called while DateGroups
            // is being enumerated.
            List<ObjectGroup> group_to_delete = new List<ObjectGroup>();

            foreach (GridItem objDelete in grdDates.SelectedItems)
            {
                foreach (ObjectGroup objectGroup in SessionInformation.CurrentGenericReportRequest.Report.DateGroups)
                {
                    foreach (ReportObject repobj in objectGroup.ReportObjects)
                    {
                        DateTime sel_date;
                        // Each stored value is re-formatted as "dd/MM/yyyy" in the current thread
                        // culture and compared with the text of the grid's "Date" column. The
                        // match therefore depends on the grid showing dates in exactly that form.
                        // A group is added once for every matching object and selected row, so it
                        // can appear more than once.
                        sel_date = DateTime.Parse(repobj.value);
                        if(sel_date.ToString("dd/MM/yyyy", Thread.CurrentThread.CurrentCulture) == objDelete.Cells[grdDates.Columns.FindByUniqueName("Date").OrderIndex].Text)
                        {
                            group_to_delete.Add(objectGroup);
                        }
                    }

                }
            }

            foreach (ObjectGroup ToDeleteGroups in group_to_delete)
            {
                GenericReportRequestHelper.DeleteDateGroup(SessionInformation.CurrentGenericReportRequest.Report, ToDeleteGroups);
            }

            // Called after all deletions, with the whole DateGroups collection.
            GenericReportRequestHelper.RenumberReportGroup(SessionInformation.CurrentGenericReportRequest.Report.DateGroups);

            grdDates.Rebind();
        }

        /// <summary>
        /// Clears the date button_ click.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void ClearDateButton_Click(object sender, EventArgs e)
        {
            RadCalendar cal = FindGridControl(grdDates, "RadCalendar1") as RadCalendar;

            if (cal.SelectedDates.Count > 0)
            {
                // Clears only the calendar selection; dates already added to the report stay.
                cal.SelectedDates.Clear();
            }
        }

        /// <summary>
        /// Handles the Click event of the MoveUpDateButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void MoveUpDateButton_Click(object sender, EventArgs e)
        {
            // true moves the selected date one row up and false one row down; see MoveItemInGrid.
            MoveDate(true);
        }

        /// <summary>
        /// Handles the Click event of the MoveDownDateButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void MoveDownDateButton_Click(object sender, EventArgs e)
        {
            MoveDate(false);
        } 
        #endregion

        #region Time Slice

        protected void InsertTimeButton_Click(object sender, EventArgs e)
        {
            int groupNumber = 0;

            // As in InitializeControls, these locals hide the designer fields of the same names.
            RadTimePicker RadStartTimePicker = FindControlRecursive(RadPaneRight, "RadStartTimePicker") as RadTimePicker;
            RadTimePicker RadEndTimePicker = FindControlRecursive(RadPaneRight, "RadEndTimePicker") as RadTimePicker;
            RadTextBox TxtInterval = FindControlRecursive(RadPaneRight, "TxtInterval") as RadTextBox;

            // Both slice times are required. Otherwise nothing is added, but the grid is still
            // rebound at the end.
            if (RadStartTimePicker.SelectedDate.HasValue && RadEndTimePicker.SelectedDate.HasValue)
            {
                bool hasTimePassedMidnight = false;

                // The values of the radio list items are parsed as booleans; true means the range
                // is cut automatically into slices of TxtInterval minutes.
                bool isAutomatic = Boolean.Parse(RadioButtonList1.Items[RadioButtonList1.SelectedIndex].Value);
                DateTime startTime = RadStartTimePicker.SelectedDate.Value;
                DateTime endTime = RadEndTimePicker.SelectedDate.Value;
                string formatedTimeOfUpperLimitOfSlice = "";

                //have the endtime be passed midnight
                if (endTime.ToString().Contains("12:00:00 AM") || endTime.ToString().Contains("00:00:00"))
                {
                    // A midnight end is read as the end of the day. The check looks for the
                    // midnight text in both the 12-hour and 24-hour ToString forms. The end time
                    // is moved a day ahead so it falls after the start, and its label is "24:00".
                    // For example, 22:00 to 00:00 gives the manual slice "22:00-24:00".
                    endTime = endTime.AddDays(1);
                    formatedTimeOfUpperLimitOfSlice = "24:00";
                    hasTimePassedMidnight = true;
                }
                //not passed midnight
                else
                {
                    // Any other end time keeps its own 24-hour label.
                    formatedTimeOfUpperLimitOfSlice = endTime.ToString("HH:mm");
                }

                if (isAutomatic == true)
                {
                    double intervalMinutes = 0;
                    if (startTime < endTime)
                    {
                        // The interval is read only when the range is valid. double.Parse uses the
                        // current culture and throws on empty or non-numeric text. When start is
                        // not before end, the interval stays 0 and the loop below never runs.
                        intervalMinutes = double.Parse(TxtInterval.Text.Trim());
                    }

                    //slices are labelled to the minute, so a step shorter than one minute cannot make a slice
                    while (intervalMinutes >= 1 && startTime < endTime)
                    {
                        string formatedTimeOfUpperLimitOfSliceTemp = "";
                        // Each pass makes one slice from the old start to the start moved ahead by
                        // the interval. From 08:00 to 09:00 with an interval of 20 this gives
                        // 08:00-08:20, 08:20-08:40 and 08:40-09:00. With an interval of 25 the
                        // last slice is 08:50-09:15, because the loop stops only once the start
                        // reaches or passes the end.
                        DateTime timeBefore = startTime;
                        startTime = startTime.AddMinutes(intervalMinutes);

                        //this will trigger only if endtime is passed midnight and when we've reach the last iteration in which the startTime is the upperlimit
                        if (startTime == endTime && hasTimePassedMidnight)
                        {
                            // Only an exact landing on a midnight end is labelled "24:00". From
                            // 23:00 to midnight, every 30 minutes gives 23:00-23:30 and
                            // 23:30-24:00, but every 45 minutes gives 23:00-23:45 and 23:45-00:30.
                            formatedTimeOfUpperLimitOfSliceTemp = "24:00";
                        }
                        else
                        {
                            //not passed midnight
                            formatedTimeOfUpperLimitOfSliceTemp = startTime.ToString("HH:mm");
                        }
                        // The number is computed again for each slice, as for dates.
                        groupNumber = GetNextGroupNumber(ObjectType.Types.Time);
                        string addTimeSliceSpan = timeBefore.ToString("HH:mm") + "-" + formatedTimeOfUpperLimitOfSliceTemp;
                        // The span text is both the stored value and the display value;
                        // DeleteTimeButton_Click later matches on that same text.
                        GenericReportRequestHelper.AddTimeSlice(addTimeSliceSpan, addTimeSliceSpan, groupNumber, "", SessionInformation.CurrentGenericReportRequest.Report);
                    }
                }
                else
                {
                    // Manual mode adds one slice, and only when the start is before the end; equal
                    // or reversed times add nothing.
                    if (startTime < endTime)
                    {
                        groupNumber = GetNextGroupNumber(ObjectType.Types.Time);
                        string addTimeSliceSpan = startTime.ToString("HH:mm") + "-" + formatedTimeOfUpperLimitOfSlice;
                        GenericReportRequestHelper.AddTimeSlice(addTimeSliceSpan, addTimeSliceSpan, groupNumber, "", SessionInformation.CurrentGenericReportRequest.Report);
                    }
                }
            }

            // Rebinds even when no slice was added.
            grdTimeSlice.Rebind();
        }

        /// <summary>
        /// Handles the Click event of the DeleteTimeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void DeleteTimeButton_Click(object sender, EventArgs e)
        {
            // Groups are collected before any deletion. A slice matches when its stored text
            // equals the grid's "TimeSlice" cell exactly, such as "08:00-08:20".
            List<ObjectGroup> group_to_delete = new List<ObjectGroup>();
            foreach (GridItem objDelete in grdTimeSlice.SelectedItems)
            {
                foreach (ObjectGroup objectGroup in SessionInformation.CurrentGenericReportRequest.Report.TimeSliceGroups)
                {
                    foreach (ReportObject r in objectGroup.ReportObjects)
                    {
                        if (r.value == objDelete.Cells[grdTimeSlice.Columns.FindByUniqueName("TimeSlice").OrderIndex].Text)
                        {
                            group_to_delete.Add(objectGroup);
                        }
                    }
                }
            }

            foreach (ObjectGroup ToDeleteGroups in group_to_delete)
            {
                GenericReportRequestHelper.DeleteTimeGroup(SessionInformation.CurrentGenericReportRequest.Report, ToDeleteGroups);
            }

            // Called after all deletions, with the whole TimeSliceGroups collection.
            GenericReportRequestHelper.RenumberReportGroup(SessionInformation.CurrentGenericReportRequest.Report.TimeSliceGroups);

            grdTimeSlice.Rebind();
        }

        /// <summary>
        /// Handles the Click event of the MoveUpTimeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void MoveUpTimeButton_Click(object sender, EventArgs e)
        {
            // true moves the selected slice one row up and false one row down.
            MoveTimeSlice(true);
        }

        /// <summary>
        /// Handles the Click event of the MoveDownTimeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void MoveDownTimeButton_Click(object sender, EventArgs e)
        {
            MoveTimeSlice(false);
        } 
        #endregion

        /// <summary>
        /// Called when [before save report].
        /// </summary>
        /// <returns></returns>
        public override bool OnBeforeSaveReport(GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            try
            {
                // The filter values are copied from the controls into the session report first, so
                // the base check and the save see the current selections.
                UpdateDateTimeFilter();

                return base.OnBeforeSaveReport(_reportRequest);
            }
            catch (Exception ex)
            {
                // Any exception, from the update or from the base call, is stored in
                // SessionInformation.CurrentError and reported as false rather than thrown.
                SessionInformation.CurrentError.ErrorException = ex;
                return false;
            }
        }

        protected void DateTimesAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            string param = e.Argument;

            // Arguments other than "UpdateDateTimeFilter" are ignored. Page_Load wires the body's
            // onBeforeUnload to a client function of that name.
            if (param == "UpdateDateTimeFilter")
            {
                UpdateDateTimeFilter();
            }
        }

        private void UpdateDateTimeFilter()
        {
            string sDate = "";
            string eDate = "";
            string sTime = "";
            string eTime = "";
            // The filter option is saved here as well as in the change handler, so a save always
            // carries the current radio value.
            SessionInformation.CurrentGenericReportRequest.Report.DateFilter.filterOption = radioFilterOption.SelectedValue;

            //Update date filter
            RadDatePicker RadStartFilterDatepicker = FindControlRecursive(RadPaneLeft, "RadStartFilterDatepicker") as RadDatePicker;
            RadDatePicker RadEndFilterDatepicker = FindControlRecursive(RadPaneLeft, "RadEndFilterDatepicker") as RadDatePicker;
            
            // Dates are cut to the day and written as "yyyy-MM-dd". An empty picker leaves the
            // string empty, which InitializeControls skips on the next load.
            if (RadStartFilterDatepicker.SelectedDate.HasValue)
            {
                DateTime dateTime = RadStartFilterDatepicker.SelectedDate.Value;
                dateTime = dateTime.Date;
                sDate = dateTime.ToString("yyyy-MM-dd");
            }
            if (RadEndFilterDatepicker.SelectedDate.HasValue)
            {
                DateTime dateTime = RadEndFilterDatepicker.SelectedDate.Value;
                dateTime = dateTime.Date;
                eDate = dateTime.ToString("yyyy-MM-dd");
            }

            //Update time filter

            RadTimePicker RadStartFilterTimePicker = FindControlRecursive(RadPaneRight, "RadStartFilterTimePicker") as RadTimePicker;
            RadTimePicker RadEndFilterTimePicker = FindControlRecursive(RadPaneRight, "RadEndFilterTimePicker") as RadTimePicker;

            if (RadStartFilterTimePicker.SelectedDate.HasValue)
            {
                DateTime dateTime = RadStartFilterTimePicker.SelectedDate.Value;
                // Times keep only hours and minutes in 24-hour form, such as "14:30"; the date
                // part of the picker value is dropped.
                sTime = dateTime.ToString("HH:mm");
            }
            if (RadEndFilterTimePicker.SelectedDate.HasValue)
            {
                DateTime dateTime = RadEndFilterTimePicker.SelectedDate.Value;
                eTime = dateTime.ToString("HH:mm");
            }

            // All four strings are written in one call, so empty pickers pass "" for their part.
            GenericReportRequestHelper.AddDateTimeFilter(sDate, eDate, sTime, eTime, SessionInformation.CurrentGenericReportRequest.Report);
        }

        /// <summary>
        /// Returns the index of the first selected row among the grid's items, or null when no row
        /// is selected.
        /// </summary>
        private int? GetSelectedItemPostitionInGrid(RadGrid _gridToSearch)
        {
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
        /// A move up from row 0, or a move down from the last index, is refused. With 4 elements, a
        /// move down from position 3 gives 3 &gt;= 3, so the request is invalid.
        /// </summary>
        private bool IsPositionChangeValidRequest(int _pos, bool _goingUp, int _totalNbOfElement)
        {
            bool OnEdgeOfGrid = false;

            if (_goingUp)
            {
                OnEdgeOfGrid = _pos == 0;
            }
            else
            {
                OnEdgeOfGrid = _pos >= _totalNbOfElement - 1;
            }
            return !OnEdgeOfGrid;
        }

        private void MoveDate(bool _up)
        {
            // Passes the whole GroupCollection, so a grid row index is used directly as an index
            // into this collection.
            MoveItemInGrid(_up, grdDates, SessionInformation.CurrentGenericReportRequest.Report.DateGroups.GroupCollection);
        }

        private void MoveTimeSlice(bool _up)
        {
            MoveItemInGrid(_up, grdTimeSlice, SessionInformation.CurrentGenericReportRequest.Report.TimeSliceGroups.GroupCollection);
        }

        /// <summary>
        /// The groups are swapped first and their numbers second. Each position therefore keeps its
        /// old number, and the numbers stay in row order. Example: A(#2) at 1 and B(#3) at 2 become
        /// B(#2) at 1 and A(#3) at 2.
        /// </summary>
        private void SwapObjectInGroupCollection(int _item1Postition, int _item2Postition, ObjectGroupCollection _groupCollection)
        {
            ObjectGroup GroupFromCollectionTemp;

            //Swap item in Group collection
            GroupFromCollectionTemp = _groupCollection[_item1Postition];
            _groupCollection[_item1Postition] = _groupCollection[_item2Postition];
            _groupCollection[_item2Postition] = GroupFromCollectionTemp;

            //Swap numbers
            int TempNumber = _groupCollection[_item1Postition].number;
            _groupCollection[_item1Postition].number = _groupCollection[_item2Postition].number;
            _groupCollection[_item2Postition].number = TempNumber;
        }

        private void MoveItemInGrid(bool _up, RadGrid _grid, ObjectGroupCollection _groupCollectionAssociatedWithGrid)
        {
            // A move needs exactly one selected row.
            if (_grid.SelectedItems.Count > 1 || _grid.SelectedItems.Count == 0)
            {
                return;
            }

            int? position = GetSelectedItemPostitionInGrid(_grid);

            if (position == null)
            {
                return;
            }

            // The bound is the collection count rather than the grid row count, so rows must line
            // up with collection entries by index.
            if (!IsPositionChangeValidRequest((int)position, _up, _groupCollectionAssociatedWithGrid.Count))
            {
                return;
            }

            int NewPos;
            if (_up)
            {
                NewPos = (int)position - 1;
            }
            else
            {
                NewPos = (int)position + 1;
            }

            // The grid is rebound to show the new order. The moved row is then selected again at
            // its new index, so repeated clicks keep moving the same item.
            SwapObjectInGroupCollection((int)position, NewPos, _groupCollectionAssociatedWithGrid);

            _grid.Rebind();

            _grid.Items[NewPos].Selected = true;

        }
    }
}
