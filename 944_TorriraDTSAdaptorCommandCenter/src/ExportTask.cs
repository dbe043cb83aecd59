/*
 * Exports a project's settings into a single DataSet and writes it as XML over the export file.
 * Execute initializes the base task with the configuration and observer, closes the given output
 * stream and passes it on, so that only its file name is used to recreate the file.
 * ExportProjectSettings fills the DataSet with optional sections, each gated by a boolean
 * configuration parameter and by the observer's Aborted flag. It then always appends the
 * imported-field and special-field tables. ExportQuotaSettings sets EnableQuotaTrackingByPeriod
 * from the quota settings it has just loaded and uses it to drop period columns. Any exception is
 * recorded on the observer rather than thrown, and completion time and 100% progress are set in
 * every case.
 */
using Torrira.DTS.Adaptor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;

using Torrira.Business;


using Torrira.Service;
namespace Torrira.DTS.Adaptor.CommandCenter
{
    public class ExportTask
        : Torrira.DTS.Adaptor.DTSBaseTask, IDTSExportTask
    {
        /// <summary>
        /// Names of boolean configuration parameters; each one read as false when absent, and each
        /// one switches on one section of ExportProjectSettings.
        /// </summary>
        private const string INCLUDEOPENEND = "IncludeOpenEnds";
        private const string INCLUDETIMEQUOTAS = "IncludeTimeQuotas";
        private const string INCLUDECALLBACKSETTINGS = "IncludeCallBackSettings";
        private const string INCLUDETIMESLOTS = "IncludeTimeSlots";
        private const string INCLUDEFIELDOPTIONS = "IncludeFieldOptions";

        /// <summary>
        /// Parameter whose trimmed value "ROLE" selects the role-based branches in
        /// ExportRolesSettings and ExportQuotaSettings.
        /// </summary>
        private const string SAMPLE_ASSIGNMENT_MODE = "SampleAssignmentMode";
        private const string INCLUDEROLESINFO_PARAM = "IncludeRolesInfo";
        /// <summary>
        /// Used both as the configuration parameter name and as the column name in the tblPages
        /// table, so renaming it changes the exported XML.
        /// </summary>
        private const string EnforceStrataStateInInterview = "EnforceStrataStateInInterview";

        /// <summary>
        /// Set by ExportQuotaSettings from the QUOTAS/ENABLE_TRACKING_BY_PERIOD setting and read
        /// right after within the same call; it stays false when quotas are not exported.
        /// </summary>
        private bool EnableQuotaTrackingByPeriod;

        #region constructors

        public ExportTask() : base()
        {
        }

        #endregion

        #region private methods

        private string GetInterviewerName(string _value)
        {
            uint userId;
            if (uint.TryParse(_value, out userId))
            {
                DirectoryServer.IVxUser user = Torrira.Service.DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetUser(userId);
                if (user == null)
                {
                    return _value;
                }
                return user.Name;
            }
            return _value;
        }

        /// <summary>
        /// Export project settings into the output file
        /// </summary>
        /// <param name="_output"></param>
        private void ExportProjectSettings(System.IO.FileStream _output)
        {
            // Execute has already closed the stream, so only its name is kept; the file is
            // reopened below with FileMode.Create, which truncates it.
            string fileName = _output.Name;

            //Project Settings Dataset
            DataSet projectSettingsDataset = new DataSet(CommandCenterAdaptorSharedInfo.DataSet_Export_Name);

            //Export Role Info into the project settings dataset
            if (!observer.Aborted && config.GetBoolParameter(INCLUDEROLESINFO_PARAM, false))
            {
                // Role tables are added only if IncludeRolesInfo is set and, inside the method,
                // the assignment mode is ROLE.
                ExportRolesSettings(projectSettingsDataset);
            }

            //Export quota into the project settings dataset
            if (!observer.Aborted && config.GetBoolParameter(INCLUDETIMEQUOTAS, false))
            {
                ExportQuotaSettings(projectSettingsDataset);
            }

            //Export call back settings into the project settings dataset
            if (!observer.Aborted && config.GetBoolParameter(INCLUDECALLBACKSETTINGS, false))
            {
                ExportCallBackSettings(projectSettingsDataset);
            }

            //Export Time Slots
            if (!observer.Aborted && config.GetBoolParameter(INCLUDETIMESLOTS, false))
            {
                ExportTimeSlots(projectSettingsDataset);
                // The time slot counter is exported only together with the time slots, under the
                // same parameter.
                ExportTimeSlotCounter(projectSettingsDataset);
            }

            //Export Field Options
            if (!observer.Aborted && config.GetBoolParameter(INCLUDEFIELDOPTIONS, false))
            {
                ExportFieldOptions(projectSettingsDataset);
            }

            // Unlike the sections above, this and the next call run without checking Aborted or
            // any parameter.
            ExportImportedFields(projectSettingsDataset);

            ExportSpecialFields(projectSettingsDataset);

            // ExportSpecialFields always adds tblPages, so once the two calls above succeed this
            // check passes and the file is written.
            if (projectSettingsDataset.Tables.Count > 0)
            {
                if (projectSettingsDataset.Tables.Contains("Stratum"))
                {
                    // Columns.Remove throws if QtQuotaId is missing, so any table named Stratum
                    // must carry that column.
                    projectSettingsDataset.Tables["Stratum"].Columns.Remove("QtQuotaId");
                }

                System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                // Encoding.Unicode writes the XML as UTF-16.
                XmlTextWriter w = new XmlTextWriter(fs, Encoding.Unicode);
                // The finally block closes the writer and the file even if WriteXml throws; the
                // exception still reaches Execute's catch.
                try
                {
                    projectSettingsDataset.WriteXml(w);
                }
                finally
                {
                    w.Close();
                    fs.Close();
                }
            }
        }

        private void ExportQuotaSettings(DataSet _dataset)
        {
            var isRoleAssignmentMode = config.GetParameter(SAMPLE_ASSIGNMENT_MODE).Trim() == "ROLE";
            var includeRolesInfo = config.GetBoolParameter(INCLUDEROLESINFO_PARAM, false);

            Torrira.Data.QuotasDefinition quotaDefinition = new Torrira.Data.QuotasDefinition();
            // Quota settings must be loaded here because the QuotaSettings table is queried
            // further down to decide on period tracking.
            quotaDefinition.FillGlobalQuotas((uint)config.ProjectId, _dataset, CommandCenterAdaptorSharedInfo.GlobalQuotas_Table);
            quotaDefinition.FillQuotasSettings((uint)config.ProjectId, _dataset, CommandCenterAdaptorSharedInfo.QuotaSettings_Table);

            // Three stratum variants: ROLE mode with roles info fills the exportable stratum, ROLE
            // mode without it fills the no-group-no-role stratum, and any other mode fills the
            // no-role stratum; all three write to the same table name.
            if (isRoleAssignmentMode)
            {
                if (includeRolesInfo)
                {
                    quotaDefinition.FillExportableStratum((uint)config.ProjectId,
                        _dataset,
                        CommandCenterAdaptorSharedInfo.QuotasStratum_Table);
                }
                else
                {
                    quotaDefinition.FillStratumNoGroupNoRole((uint)config.ProjectId,
                        _dataset,
                        CommandCenterAdaptorSharedInfo.QuotasStratum_Table);
                }
            }
            else
            {
                quotaDefinition.FillStratumNoRole((uint)config.ProjectId,
                    _dataset,
                    CommandCenterAdaptorSharedInfo.QuotasStratum_Table);
            }

            var quotaByperiodSettings = _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotaSettings_Table].Select("INSSECTION='QUOTAS' and INSIDENT='ENABLE_TRACKING_BY_PERIOD'");
            // With no matching row the flag is false; otherwise only an INSVALUE of exactly "1"
            // turns it on, so "0" or "true" both give false.
            EnableQuotaTrackingByPeriod = quotaByperiodSettings?.Length == 0 ? false : quotaByperiodSettings[0]["INSVALUE"].ToString() == "1";
            // With tracking off, ten period columns are dropped; Columns.Remove throws on a
            // missing column, so each fill variant above must produce all ten.
            if (!EnableQuotaTrackingByPeriod)
            {
                _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Columns.Remove("DefaultStatus");
                _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Columns.Remove("ValidityPeriod");
                _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Columns.Remove("SurveyStartingMonth");
                _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Columns.Remove("BreakdownTimeInterval");
                _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Columns.Remove("SampleLoadDayOfWeek");
                _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Columns.Remove("QuotaBuffer");
                _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Columns.Remove("QuotaForThePeriod");
                _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Columns.Remove("FrequencyForThePeriod");
                _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Columns.Remove("QtToDoPeriod");
                _dataset.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Columns.Remove("QtPercPeriod");
            }

            Torrira.Data.QuotasSchedule quotaSchedules = new Torrira.Data.QuotasSchedule();
            quotaSchedules.FillSchedulesUnmodified((uint)config.ProjectId,
                _dataset,
                CommandCenterAdaptorSharedInfo.Schedules_Table);
        }

        /// <summary>
        /// Outside ROLE mode this adds nothing, even when IncludeRolesInfo is set.
        /// </summary>
        private void ExportRolesSettings(DataSet _dataset)
        {
            if (config.GetParameter(SAMPLE_ASSIGNMENT_MODE).Trim() == "ROLE")
            {
                Torrira.Data.Role projectRole = new Torrira.Data.Role();
                Torrira.Data.RoleAssignment projectRoleAssignment = new Torrira.Data.RoleAssignment();
                projectRole.Fill((uint)config.ProjectId, _dataset, CommandCenterAdaptorSharedInfo.Role_Table);

                projectRoleAssignment.Fill((uint)config.ProjectId,
                    _dataset
                    , CommandCenterAdaptorSharedInfo.RoleAssignment_Table);
            }
        }

        private void ExportCallBackSettings(DataSet _dataset)
        {
            Torrira.Data.CallBackRule projectCBRule = new Torrira.Data.CallBackRule();

            //Fill Rules Table
            projectCBRule.FillRules((uint)config.ProjectId, config.UserId, _dataset, CommandCenterAdaptorSharedInfo.Cbr_Rules_Table);
            // Both rule fills take the user id, unlike the other fills in this class.
            projectCBRule.FillRulesSettings((uint)config.ProjectId, config.UserId, _dataset, CommandCenterAdaptorSharedInfo.Cbr_Rules_Settings_Table);

            //Remove the del column from the Rule Table
            _dataset.Tables[CommandCenterAdaptorSharedInfo.Cbr_Rules_Table].Columns.Remove("deleted");

            // Each rule row is rewritten through the accessor with fallbacks of 5 for delay, 1 for
            // unit and count, and an empty string for interviewer.
            foreach (DataRow row in _dataset.Tables[CommandCenterAdaptorSharedInfo.Cbr_Rules_Table].Rows)
            {
                //Fill Rule Infos
                row["RulDelay"] = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldIntValue(row, "RulDelay", 5);
                row["RulUnit"] = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldIntValue(row, "RulUnit", 1);
                row["RulInterviewer"] = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldStringValue(row, "RulInterviewer", "");
                row["RulCount"] = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldIntValue(row, "RulCount", 1);
                row["RulPriority"] = (row["RulPriority"]);
                row["RulPriorityType"] = (row["RulPriorityType"]);
            }

            projectCBRule.FillExtendedRules((uint)config.ProjectId, config.UserId, _dataset, CommandCenterAdaptorSharedInfo.Cbr_ExtendedRules_Table);

            //Remove the del column from the Extended Rule Table
            _dataset.Tables[CommandCenterAdaptorSharedInfo.Cbr_ExtendedRules_Table].Columns.Remove("deleted");


            //Fill Shifts to the dataset
            Torrira.Data.CallBackShift projectCBShift = new Torrira.Data.CallBackShift();
            // Shifts are filled with the user's time zone passed in; the loop below then rewrites
            // each row with fallbacks of weekday 1 and the current local time for start and end.
            projectCBShift.Fill((uint)config.ProjectId, _dataset, CommandCenterAdaptorSharedInfo.Cbs_Shifts_Table, config.UserTimeZone);

            foreach (DataRow row in _dataset.Tables[CommandCenterAdaptorSharedInfo.Cbs_Shifts_Table].Rows)
            {
                //Fill Shift Informations
                row["ShiWeekDay"] = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldIntValue(row, "ShiWeekDay", 1);
                row["ShiStartTime"] = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldDateTimeValue(row, "ShiStartTime", DateTime.Now);
                row["ShiEndTime"] = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldDateTimeValue(row, "ShiEndTime", DateTime.Now);
            }

            //Fill the Blacoutdates
            Torrira.Data.CallBackCalendar projectCBCalender = new Torrira.Data.CallBackCalendar();
            // This fill takes no table name; the code below reads the Calendar table by its shared
            // name and needs at least one row, since Rows[0] throws on an empty table.
            projectCBCalender.Fill((uint)config.ProjectId, _dataset);

            // CALENDARFROM is first parsed with the current culture's general rules, then as an
            // exact eight-digit yyyyMMdd string; if neither succeeds, or the value is blank, the
            // original value stays in the row.
            string CalendarFrom = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldStringValue(_dataset.Tables[CommandCenterAdaptorSharedInfo.Calendar_Table].Rows[0], "CALENDARFROM", "");
            if (!String.IsNullOrWhiteSpace(CalendarFrom))
            {
                DateTime dtCalendarFrom;
                if (DateTime.TryParse(CalendarFrom, out dtCalendarFrom) == true)
                {
                    _dataset.Tables[CommandCenterAdaptorSharedInfo.Calendar_Table].Rows[0]["CALENDARFROM"] = dtCalendarFrom;
                }
                else if (DateTime.TryParseExact(CalendarFrom, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dtCalendarFrom) == true)
                {
                    _dataset.Tables[CommandCenterAdaptorSharedInfo.Calendar_Table].Rows[0]["CALENDARFROM"] = dtCalendarFrom;
                }
            }

            // CALENDARTO follows the same two-step parse as CALENDARFROM.
            string CalendarTo = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldStringValue(_dataset.Tables[CommandCenterAdaptorSharedInfo.Calendar_Table].Rows[0], "CALENDARTO", "");
            if (!String.IsNullOrWhiteSpace(CalendarTo))
            {
                DateTime dtCalendarTo;
                if (DateTime.TryParse(CalendarTo, out dtCalendarTo) == true)
                {
                    _dataset.Tables[CommandCenterAdaptorSharedInfo.Calendar_Table].Rows[0]["CALENDARTO"] = dtCalendarTo;
                }
                else if (DateTime.TryParseExact(CalendarTo, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dtCalendarTo) == true)
                {
                    _dataset.Tables[CommandCenterAdaptorSharedInfo.Calendar_Table].Rows[0]["CALENDARTO"] = dtCalendarTo;
                }
            }
        }

        /// <summary>
        /// Time slot settings are filled first, then the slots; FillUnmodified also receives the
        /// user's time zone.
        /// </summary>
        private void ExportTimeSlots(DataSet _dataset)
        {
            Torrira.Data.CallBackTimeSlot time_slots = new Torrira.Data.CallBackTimeSlot();
            //Fill Time Slot Settings
            time_slots.FillTimeSlotSettings((uint)config.ProjectId, _dataset, CommandCenterAdaptorSharedInfo.Cbt_TimeSlotSettings_Table);

            time_slots.FillUnmodified((uint)config.ProjectId,
                _dataset,
                CommandCenterAdaptorSharedInfo.Cbt_TimeSlots_Table,
                config.UserTimeZone);

            //Convert all slot starting and ending times from UTC to the user's time zone
            foreach (DataRow row in _dataset.Tables[CommandCenterAdaptorSharedInfo.Cbt_TimeSlots_Table].Rows)
            {
                // Slot number falls back to 0 and weekday to 1; start and end fall back to the
                // current local time before conversion.
                row["TslTimeSlot"] = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldIntValue(row, "TslTimeSlot", 0);
                row["TslWeekDay"] = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldIntValue(row, "TslWeekDay", 1);

                DateTime tslStartTime = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldDateTimeValue(row, "TslStartTime", DateTime.Now);
                DateTime tslEndTime = Torrira.Common.DataAccessLayer.VxDataSetAccessor.GetFieldDateTimeValue(row, "TslEndTime", DateTime.Now);

                row["TslStartTime"] = InternationalService.Instance.UTCDateTimeToUserDateTime(tslStartTime, config.UserTimeZone);
                row["TslEndTime"] = InternationalService.Instance.UTCDateTimeToUserDateTime(tslEndTime, config.UserTimeZone);
            }
        }

        private void ExportTimeSlotCounter(DataSet _dataset)
        {
            // Uses its own CallBackTimeSlot instance; ExportProjectSettings calls it only right
            // after ExportTimeSlots.
            Torrira.Data.CallBackTimeSlot time_slots = new Torrira.Data.CallBackTimeSlot();
            time_slots.FillTimeSlotCounter((uint)config.ProjectId,
                _dataset,
                CommandCenterAdaptorSharedInfo.Cbt_TimeSlotCounter_Table);
        }

        private void ExportFieldOptions(DataSet _dataset)
        {
            Torrira.Data.FieldOption FileSpecFieldOption = new Torrira.Data.FieldOption();
            FileSpecFieldOption.Fill((uint)config.ProjectId, config.UserTimeZone, _dataset, CommandCenterAdaptorSharedInfo.Cbt_FieldOptions_Table);
        }

        /// <summary>
        /// Exports the imported field mappings of the project
        /// </summary>
        /// <param name="_projectSettingsDataset"></param>
        private void ExportImportedFields(DataSet _projectSettingsDataset)
        {
            // Only the first table of the returned mapping DataSet is used, renamed to the shared
            // imported-fields table name.
            DataTable dtTable = Torrira.Data.ImportationFieldMapping.GetFieldMapping((uint)config.ProjectId).Tables[0];
            dtTable.TableName = CommandCenterAdaptorSharedInfo.Cbt_ImportedFields_Table;

            //Creating a deep copy of the table to avoid dataset copy
            DataTable copyTable = dtTable.Copy();
            // Tables.Add throws if a table already belongs to another DataSet, which is why the
            // copy is added instead of dtTable.
            _projectSettingsDataset.Tables.Add(copyTable);
        }

        private void ExportSpecialFields(DataSet _projectSettingsDataset)
        {
            // One-row table holding the trimmed assignment mode and the enforce-strata parameter;
            // the latter is stored as read, without trimming.
            DataTable table = new DataTable("tblPages");
            table.Columns.Add(new DataColumn { ColumnName = "SAMPLEASSIGNMENTMODE", DataType = System.Type.GetType("System.String") });
            table.Columns.Add(new DataColumn { ColumnName = EnforceStrataStateInInterview, DataType = System.Type.GetType("System.String") });
            table.Rows.Add(config.GetParameter(SAMPLE_ASSIGNMENT_MODE).Trim(), config.GetParameter(EnforceStrataStateInInterview));
            _projectSettingsDataset.Tables.Add(table);
        }
        #endregion

        #region IDTSExportTask Members

        public void Execute(string _sourceFileName,
            System.IO.Stream _output,
            DTSBaseExportTaskConfiguration _config,
            DTSTaskObserver _observer)
        {
            // Initialize sets the config and observer fields that every private method reads, so
            // it must run before any export step.
            base.Initialize((DTSTaskConfiguration)_config, _observer);

            // Exceptions from the export, including a cast failure below, set Success to false and
            // wrap the message and cause in a DTSTaskException on the observer.
            try
            {
                //close the exportFile
                _output.Close();

                // The cast requires the output to be a FileStream; any other Stream type fails
                // here and is reported through the catch.
                ExportProjectSettings((System.IO.FileStream)_output);
            }
            catch (Exception e)
            {
                this.observer.Success = false;
                this.observer.Error = new DTSTaskException(e.Message, e);
            }
            // Runs after both success and a caught failure; Success is not set to true here.
            this.observer.TerminatedOn = DateTime.Now;
            this.observer.ProgressPercentage = 100;
        }

        #endregion

        public override string SupportedFormat
        {
            // Format identifier this task reports for its exports.
            get { return "CommandCenter"; }
        }

        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            // Casts the base configuration; this throws if Initialize was given a configuration of
            // another type.
            get { return (DTSBaseExportTaskConfiguration)config; }
        }
    }
}
