/*
 * Converts a DTS respondent XML export into a PNT project: a project file built through COM
 * objects, plus a fixed-width .adm call history text file. Execute creates the project from the
 * latest questionnaire file. It then streams respondents from the XML reader into ExportRespondent
 * and adds the quota, call-back, time-slot, field-option, shift and rule settings read from the
 * project database. It closes the project and finally writes the .adm file with one SQL query over
 * the filtered respondents and their call history. The pntProject and dBQuestionnaire fields are
 * only valid between the start of Execute and the close or clear steps near its end.
 */
using Torrira.Common;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.FilterLib;
using Torrira.Data;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.PNT;
using Torrira.Service;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Text;

namespace Torrira.DTS.Adaptor.PNT
{
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        /// <summary>
        /// Read from the IncludeOpenEnds parameter at the start of Execute; ExportRespondent writes
        /// open-end text only when this is true.
        /// </summary>
        private bool includeOpenEnds = false;
        /// <summary>
        /// Loaded in Execute before any respondent is read and set back to null at the end;
        /// ExportRespondent looks up every exported question by alias in it.
        /// </summary>
        private DBQuestionnaire dBQuestionnaire;
        /// <summary>
        /// COM project object created by CreatePNTProject; every Export method and the respondent
        /// handler write into it, and Execute closes it and sets it to null in a finally block.
        /// </summary>
        private PNTProject pntProject = null;

        // add for dts config
        private const string INSVALUE_ELMT = "INSVALUE";

        private const string INSIDENT_ELMT = "INSIDENT";
        private const string TRUE_VALUE = "1";
        private const string OPTIONS_ELMT = @"Options";
        private const string INCLUDEFIELDOPTIONS_PARAM = @"IncludeFieldOptions";
        /// <summary>
        /// Date and time layouts accepted for respondent last-call fields and calendar dates, for
        /// example "20231231" and "14:05:00".
        /// </summary>
        private const string EXTRACTEDDATE_FORMAT = @"yyyyMMdd";
        private const string EXTRACTEDTIME_FORMAT = @"HH:mm:ss";
        private const string RESPONDENTFIELD_LASTCALLDATE = @"ResLastCallDate";
        private const string RESPONDENTFIELD_LASTCALLTIME = @"LastCallStartTime";
        /// <summary>
        /// Range applied to respondent priority in ExportRespondent; the same upper value is the
        /// default priority of fresh sample in ExportCallBackSettings.
        /// </summary>
        private const int MIN_RESPONDENT_PRIORITY = 0;
        private const int MAX_RESPONDENT_PRIORITY = 9;

        public ExportTask() : base() { }

        /// <summary>
        /// Maps an interviewer id to a display name: text that parses as an unsigned integer is
        /// looked up in the system directory server, and the user's Name is returned when found.
        /// Non-numeric text (including "" or a negative number) and ids with no matching user come
        /// back unchanged, so "12" with no user 12 stays "12".
        /// </summary>
        private string GetInterviewerName(string _value)
        {
            uint ivwId;
            if (uint.TryParse(_value, out ivwId))
            {
                DirectoryServer.IVxUser ivw = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetUser(ivwId);
                return ivw == null ? _value : ivw.Name;
            }
            return _value;
        }

        /// <summary>
        /// Prepares the output folder before the project exists. It fetches the latest
        /// questionnaire file to a temporary path and removes any old output file. It copies the
        /// questionnaire next to it as &lt;name&gt;.que, overwriting, and deletes the temporary
        /// copy. Finally it creates the COM project object by class id and creates the project
        /// under the output name and folder. Paths are joined with a backslash, so OutputFileDir is
        /// expected without a trailing one.
        /// </summary>
        private void CreatePNTProject()
        {
            var qfm = new QueFileManager((uint)config.UserId);
            string qxFileName = "";
            qfm.GetLatestVersion((int)QuestionnaireManager.GetProjectQuestionnaireId(config.ProjectId), out qxFileName);

            // Get the os name of the project.
            string osName = ExportTaskConfiguration.OutputFileName;

            string outputDir = config.GetParameter("OutputFileDir");

            // Remove the file before creating it...
            File.Delete(outputDir + "\\" + osName);

            // We don't need the qx anymore, PNT don't want it.
            File.Copy(qxFileName, outputDir + "\\" + osName + ".que", true);
            File.Delete(qxFileName);

            // Instanciate the pnt project and create it.
            pntProject = (PNTProject)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("132AFDAF-58E4-4985-9F35-42E8B08D2411")));

            pntProject.CreateProject(osName, outputDir);
        }

        /// <summary>
        /// Each block runs only when its flag parameter is set; all default to false. Quotas,
        /// call-back settings, time slots and field options are assigned before Save, while shifts
        /// and rules are added after it. IncludeCallBackSettings gates three of the steps.
        /// </summary>
        private void ExportProjectSettings()
        {
            if (config.GetBoolParameter("IncludeTimeQuotas", false))
                ExportQuotaSettings();
            if (config.GetBoolParameter("IncludeCallBackSettings", false))
                ExportCallBackSettings();
            if (config.GetBoolParameter("IncludeTimeSlots", false))
                ExportTimeSlots();
            if (config.GetBoolParameter(INCLUDEFIELDOPTIONS_PARAM, false))
                ExportFieldOptions();

            pntProject.Save();
            if (config.GetBoolParameter("IncludeCallBackSettings", false))
                ExportShifts();
            if (config.GetBoolParameter("IncludeCallBackSettings", false))
                ExportRoles();
        }

        /// <summary>
        /// Fills three tables for the project in one DataSet and maps them onto the quota COM
        /// objects. Setting identifiers are compared upper-cased, and any identifier not listed,
        /// including QUOTASINPURCENT, leaves the settings untouched.
        /// </summary>
        private void ExportQuotaSettings()
        {
            var quotaSettings = (PNTQuotaSettings)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("EC20D79E-5ABD-452E-BDA7-49D4976FEB22")));
            QuotasDefinition qd = new QuotasDefinition();
            DataSet ds = new DataSet();

            qd.FillGlobalQuotas((uint)config.ProjectId, ds, "GlobalQuotas");
            qd.FillQuotasSettings((uint)config.ProjectId, ds, "Settings");
            qd.FillStratum((uint)config.ProjectId, ds, "Stratum");

            foreach (DataRow row in ds.Tables["Settings"].Rows)
            {
                switch (row[INSIDENT_ELMT].ToString().ToUpper())
                {
                    case @"QUOTASACTIFS":
                        quotaSettings.Active = row[INSVALUE_ELMT].ToString() == TRUE_VALUE;
                        break;

                    case @"QUOTASSMOOTH":
                        quotaSettings.Smooth = row[INSVALUE_ELMT].ToString() == TRUE_VALUE;
                        break;

                    case @"QUOTASMODEREPLICATE":
                        quotaSettings.Replicate = row[INSVALUE_ELMT].ToString() == TRUE_VALUE;
                        break;

                    case @"QUOTASINPURCENT":
                        // not used here
                        break;
                }
            }

            // The global quota is the second column of the first row; with no rows it keeps
            // whatever default the COM object has.
            if (ds.Tables["GlobalQuotas"].Rows.Count != 0)
                quotaSettings.GlobalQuota = Convert.ToInt32(ds.Tables["GlobalQuotas"].Rows[0][1]);

            // One strata object per Stratum row; missing numbers fall back to 0, and the quota is
            // read as a double and truncated, so 12.7 becomes 12.
            foreach (DataRow row in ds.Tables["Stratum"].Rows)
            {
                PNTQuotaStrata strata = (PNTQuotaStrata)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("C7CE68DA-4A12-4D6E-B9F6-83C3A5CA042E")));
                strata.Criterion = row["QtCriterion"].ToString();
                strata.Group = VxDataSetAccessor.GetFieldIntValue(row, "QtGroup", 0);
                strata.Label = row["QtLabel"].ToString();
                strata.Schedule = row["QtSchedule"].ToString();
                strata.Status = VxDataSetAccessor.GetFieldIntValue(row, "QtStatus", 0);
                strata.Weight = VxDataSetAccessor.GetFieldDoubleValue(row, "QtWeight", 0);
                strata.Quota = (int)VxDataSetAccessor.GetFieldDoubleValue(row, "QtQuota", 0);
                pntProject.AddQuotaStrata(strata);
            }

            // Assigned after the loop above, so the strata are added to the project before the
            // settings object is attached.
            pntProject.QuotaSettings = quotaSettings;

            // The same DataSet receives a fourth table, Schedules. Each schedule time is stored in
            // UTC and converted to the user's time zone; a missing time falls back to
            // DateTime.Now, which is then converted the same way.
            QuotasSchedule qsDef = new QuotasSchedule();
            qsDef.FillSchedulesUnmodified((uint)config.ProjectId, ds, "Schedules");
            foreach (DataRow row in ds.Tables["Schedules"].Rows)
            {
                PNTQuotaSchedule qs = (PNTQuotaSchedule)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("F38FCC4A-E078-4E61-83EE-678043AE1A01")));
                qs.Action = VxDataSetAccessor.GetFieldIntValue(row, "SchAction", 0);
                qs.ExecuteAt = InternationalService.Instance.UTCDateTimeToUserDateTime(VxDataSetAccessor.GetFieldDateTimeValue(row, "SchTime", DateTime.Now), config.UserTimeZone);
                qs.Label = row["SchLabel"].ToString();
                qs.SetDayOfWeek(VxDataSetAccessor.GetFieldIntValue(row, "SchWeekDay", 1), true);

                pntProject.AddQuotaSchedule(qs);
            }
        }

        /// <summary>
        /// Maps call-back rule settings, the rules themselves and the call-back calendar onto the
        /// project. Settings rows are matched by upper-cased identifier; MAX WAVES defaults to 1
        /// and PRIORITY OF FRESH defaults to MAX_RESPONDENT_PRIORITY.
        /// </summary>
        private void ExportCallBackSettings()
        {
            var callBackRuleSettings = (PNTCallBackRuleSettings)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("65C575D4-79A2-4FB2-B1b4-67d27701781F")));
            CallBackRule callBackRule = new CallBackRule();
            DataSet ds = new DataSet();

            callBackRule.FillRules((uint)config.ProjectId, config.UserId, ds, "Rules");
            callBackRule.FillRulesSettings((uint)config.ProjectId, config.UserId, ds, "Settings");

            foreach (DataRow row in ds.Tables["Settings"].Rows)
            {
                switch (row[INSIDENT_ELMT].ToString().ToUpper())
                {
                    case @"CYCLE TEL NUMBER":
                        callBackRuleSettings.CyclePhoneNumbers = row[INSVALUE_ELMT].ToString() == TRUE_VALUE;
                        break;

                    case @"MAX WAVES":
                        callBackRuleSettings.MaximumWaves = VxDataSetAccessor.GetFieldIntValue(row, INSVALUE_ELMT, 1, true);
                        break;

                    case @"PRIORITY OF FRESH":
                        callBackRuleSettings.PriorityOfFreshSample = VxDataSetAccessor.GetFieldIntValue(row, INSVALUE_ELMT, MAX_RESPONDENT_PRIORITY, true);
                        break;
                }
            }

            // Boolean columns are compared with "True", the text a boolean DataRow value gives
            // from ToString.
            foreach (DataRow row in ds.Tables["Rules"].Rows)
            {
                PNTCallBackRule r = (PNTCallBackRule)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("CC1C557D-0040-4744-8672-3193B9CA6B55")));
                r.Consecutive = row["RulConsecutive"].ToString() == "True";
                r.Delay = VxDataSetAccessor.GetFieldIntValue(row, "RulDelay", 5);
                r.DelayType = VxDataSetAccessor.GetFieldIntValue(row, "RulUnit", 1);

                // Hour delays are restated in minutes, so a rule of 2 hours becomes 120 minutes.
                switch (r.DelayType)
                {
                    case (int)DurationUnit.Hours:
                        r.DelayType = (int)DurationUnit.Minutes;
                        r.Delay *= 60;
                        break;

                    case (int)DurationUnit.Weeks:
                        r.DelayType = Convert.ToInt32(DurationUnit.Days);
                        break;
                }

                r.IncrementWave = (row["RulWaveInc"].ToString() == "True");
                r.IsCallBack = (row["RulCallBack"].ToString() == "True");
                // The rule stores the interviewer name when the id resolves, otherwise the raw
                // column text.
                r.InterviewerId = GetInterviewerName(VxDataSetAccessor.GetFieldStringValue(row, "RulInterviewer", ""));
                r.Occurence = VxDataSetAccessor.GetFieldIntValue(row, "RulCount", 1);
                r.Priority = VxDataSetAccessor.GetFieldIntValue(row, "RulPriority", 0);
                r.PriorityType = VxDataSetAccessor.GetFieldIntValue(row, "RulPriorityType", 0);
                r.ResultCode = row["RulResult"].ToString();
                pntProject.AddCallBackRule(r);
            }
            pntProject.CallBackRuleSettings = callBackRuleSettings;

            // Every calendar read below uses row 0 of the CALENDAR table, so Fill must return at
            // least one row or the indexer throws.
            DataSet callBackCalDataSet = new DataSet();
            var qc = new CallBackCalendar();
            qc.Fill((uint)config.ProjectId, callBackCalDataSet);

            var sDate = VxDataSetAccessor.GetFieldStringValue(callBackCalDataSet.Tables["CALENDAR"].Rows[0], "CALENDARFROM", "");
            DateTime dateVal;
            // A date is first parsed in the current culture and then as yyyyMMdd; if both fail,
            // the project's start date is left unchanged. The same two-step parse is used for the
            // end date and the disabled dates.
            if (DateTime.TryParse(sDate, out dateVal) || DateTime.TryParseExact(sDate, EXTRACTEDDATE_FORMAT, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dateVal))
                pntProject.CalendarStartDate = dateVal;

            sDate = VxDataSetAccessor.GetFieldStringValue(callBackCalDataSet.Tables["CALENDAR"].Rows[0], "CALENDARTO", "");
            if (DateTime.TryParse(sDate, out dateVal) || DateTime.TryParseExact(sDate, EXTRACTEDDATE_FORMAT, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dateVal))
                pntProject.CalendarEndDate = dateVal;

            // DAY1 to DAY7 map to Monday through Sunday; a day is passed as disabled exactly when
            // its column text is "1", and any other text, including empty, passes false.
            string bVal = VxDataSetAccessor.GetFieldStringValue(callBackCalDataSet.Tables["CALENDAR"].Rows[0], "DAY1", "");
            pntProject.SetDayOfWeekDisable((int)DayOfTheWeek.Monday /* 1 */, bVal == "1" /* TRUE_VALUE */);

            bVal = VxDataSetAccessor.GetFieldStringValue(callBackCalDataSet.Tables["CALENDAR"].Rows[0], "DAY2", "");
            pntProject.SetDayOfWeekDisable((int)DayOfTheWeek.Tuesday /* 2 */, bVal == "1" /* TRUE_VALUE */);

            bVal = VxDataSetAccessor.GetFieldStringValue(callBackCalDataSet.Tables["CALENDAR"].Rows[0], "DAY3", "");
            pntProject.SetDayOfWeekDisable((int)DayOfTheWeek.Wednesday /* 3 */, bVal == "1" /* TRUE_VALUE */);

            bVal = VxDataSetAccessor.GetFieldStringValue(callBackCalDataSet.Tables["CALENDAR"].Rows[0], "DAY4", "");
            pntProject.SetDayOfWeekDisable((int)DayOfTheWeek.Thursday /* 4 */, bVal == "1" /* TRUE_VALUE */);

            bVal = VxDataSetAccessor.GetFieldStringValue(callBackCalDataSet.Tables["CALENDAR"].Rows[0], "DAY5", "");
            pntProject.SetDayOfWeekDisable((int)DayOfTheWeek.Friday /* 5 */, bVal == "1" /* TRUE_VALUE */);

            bVal = VxDataSetAccessor.GetFieldStringValue(callBackCalDataSet.Tables["CALENDAR"].Rows[0], "DAY6", "");
            pntProject.SetDayOfWeekDisable((int)DayOfTheWeek.Saturday /* 6 */, bVal == "1" /* TRUE_VALUE */);

            bVal = VxDataSetAccessor.GetFieldStringValue(callBackCalDataSet.Tables["CALENDAR"].Rows[0], "DAY7", "");
            pntProject.SetDayOfWeekDisable((int)DayOfTheWeek.Sunday /* 7 */, bVal == "1" /* TRUE_VALUE */);

            // Each parsable date in DisabledDates is marked disabled; unparsable rows are skipped
            // silently.
            foreach (DataRow row in callBackCalDataSet.Tables["DisabledDates"].Rows)
            {
                sDate = VxDataSetAccessor.GetFieldStringValue(row, @"insident", "");
                if (DateTime.TryParse(sDate, out dateVal) || DateTime.TryParseExact(sDate, EXTRACTEDDATE_FORMAT, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dateVal))
                    pntProject.SetDateDisable(dateVal, true);
            }
        }

        /// <summary>
        /// Adds the project's working shifts, converted to the user's time zone by the fill call.
        /// The project's existing shifts are cleared only when at least one shift row exists.
        /// </summary>
        private void ExportShifts()
        {
            DataSet ds = new DataSet();

            // Add shifts.
            CallBackShift shift = new CallBackShift();
            shift.Fill((uint)config.ProjectId, ds, "Shifts", config.UserTimeZone);
            if (ds.Tables["Shifts"].Rows.Count > 0)
            {
                PNTShift clearAllShift = (PNTShift)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("48B0A7A4-42F5-4491-98AB-F66F333D2FBE")));

                // Must clear all first. Otherwise, exception occurs.
                pntProject.ClearShift(clearAllShift);
            }
            // Start and end times drop their seconds before being set, so 08:30:45 becomes
            // 08:30:00; a missing time falls back to the current time, truncated the same way.
            foreach (DataRow row in ds.Tables["Shifts"].Rows)
            {
                PNTShift pntShift = (PNTShift)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("48B0A7A4-42F5-4491-98AB-F66F333D2FBE")));
                var startTime = VxDataSetAccessor.GetFieldDateTimeValue(row, "ShiStartTime", DateTime.Now);
                var endTime = VxDataSetAccessor.GetFieldDateTimeValue(row, "ShiEndTime", DateTime.Now);

                pntShift.DayOfTheWeek = VxDataSetAccessor.GetFieldIntValue(row, "ShiWeekDay", 1);

                // Make sure times have seconds at 0.
                pntShift.StartTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
                pntShift.EndTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

                pntProject.AddShift(pntShift);
            }
        }

        /// <summary>
        /// Reads the project's call-back rules again and adds each one to the project as a new rule
        /// object. It uses the same field mapping and hour-to-minute delay conversion as
        /// ExportCallBackSettings, for example 3 hours becomes 180 minutes. Execute calls it after
        /// pntProject.Save.
        /// </summary>
        private void ExportRoles()
        {
            CallBackRule callBackRule = new CallBackRule();
            DataSet ds = new DataSet();

            callBackRule.FillRules((uint)config.ProjectId, config.UserId, ds, "Rules");
            foreach (DataRow row in ds.Tables["Rules"].Rows)
            {
                PNTCallBackRule r = (PNTCallBackRule)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("CC1C557D-0040-4744-8672-3193B9CA6B55")));
                r.Consecutive = row["RulConsecutive"].ToString() == "True";
                r.Delay = VxDataSetAccessor.GetFieldIntValue(row, "RulDelay", 5);
                r.DelayType = VxDataSetAccessor.GetFieldIntValue(row, "RulUnit", 1);

                switch (r.DelayType)
                {
                    case (int)DurationUnit.Hours:
                        r.DelayType = (int)DurationUnit.Minutes;
                        r.Delay *= 60;
                        break;

                    case (int)DurationUnit.Weeks:
                        r.DelayType = Convert.ToInt32(DurationUnit.Days);
                        break;
                }

                r.IncrementWave = (row["RulWaveInc"].ToString() == "True");
                r.IsCallBack = (row["RulCallBack"].ToString() == "True");
                r.InterviewerId = GetInterviewerName(VxDataSetAccessor.GetFieldStringValue(row, "RulInterviewer", ""));
                r.Occurence = VxDataSetAccessor.GetFieldIntValue(row, "RulCount", 1);
                r.Priority = VxDataSetAccessor.GetFieldIntValue(row, "RulPriority", 0);
                r.PriorityType = VxDataSetAccessor.GetFieldIntValue(row, "RulPriorityType", 0);
                r.ResultCode = row["RulResult"].ToString();
                pntProject.AddCallBackRule(r);
            }
        }

        /// <summary>
        /// Adds one time slot per row, with times in the user's time zone from the fill call.
        /// Unlike shifts, the start and end times keep their seconds; a missing weekday defaults to
        /// 1 and a missing slot number to 0.
        /// </summary>
        private void ExportTimeSlots()
        {
            DataSet ds = new DataSet();
            var cts = new CallBackTimeSlot();
            cts.FillUnmodified((uint)config.ProjectId, ds, "TimeSlots", config.UserTimeZone);

            foreach (DataRow row in ds.Tables["TimeSlots"].Rows)
            {
                PNTTimeSlot slot = (PNTTimeSlot)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("BE48A6FB-FE1A-4BF8-9E13-7C4D5EF83DFC")));
                slot.No = VxDataSetAccessor.GetFieldIntValue(row, "TslTimeSlot", 0);
                slot.DayOfTheWeek = VxDataSetAccessor.GetFieldIntValue(row, "TslWeekDay", 1);
                slot.StartTime = VxDataSetAccessor.GetFieldDateTimeValue(row, "TslStartTime", DateTime.Now);
                slot.EndTime = VxDataSetAccessor.GetFieldDateTimeValue(row, "TslEndTime", DateTime.Now);

                pntProject.AddTimeSlot(slot);
            }
        }

        /// <summary>
        /// Copies the project's field options into one COM options object, matching upper-cased
        /// identifiers. Flags are true only when the value is "1"; message, directory and extension
        /// options take the raw text. ACTIVE VOICE CAPTURE, TPL FILE, RECORD PATH and any unlisted
        /// identifier are ignored.
        /// </summary>
        private void ExportFieldOptions()
        {
            PNTFieldOptions fOptions = (PNTFieldOptions)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("BE8ED007-D2A7-40BD-AC6A-6114C19F0CCB")));
            FieldOption fo = new FieldOption();
            DataSet ds = new DataSet();

            fo.Fill((uint)config.ProjectId, config.UserTimeZone, ds, OPTIONS_ELMT);
            foreach (DataRow row in ds.Tables[OPTIONS_ELMT].Rows)
            {
                string val = row[INSVALUE_ELMT].ToString();
                switch (row[INSIDENT_ELMT].ToString().ToUpper())
                {
                    case "AUTO CLEANING":
                        fOptions.AutomaticCleaning = (val == TRUE_VALUE);
                        break;

                    case "REVIEW OPEN ENDS":
                        fOptions.AllowReviewOpenEnd = (val == TRUE_VALUE);
                        break;

                    case "ALLOWED BACKWARDS JUMPS":
                        fOptions.AllowBackwardJumps = (val == TRUE_VALUE);
                        break;

                    case "ALLOW FORWARD JUMPS":
                        fOptions.AllowForwardJumps = (val == TRUE_VALUE);
                        break;

                    case "OPEN END VOICE RECORDING":
                        fOptions.AllowOpenEndVoiceRecording = (val == TRUE_VALUE);
                        break;

                    case "ALLOW LOWER CASE IN OPENEND":
                        fOptions.AllowLowerCase = (val == TRUE_VALUE);
                        break;

                    case "ALLOW REVIEW":
                        fOptions.AllowReview = (val == TRUE_VALUE);
                        break;

                    case "DISPLAY ALIAS":
                        fOptions.DisplayAlias = (val == TRUE_VALUE);
                        break;

                    case "MESSAGE TO THE INTERVIEWER":
                        fOptions.MessageToInterviewer = val;
                        break;

                    case "VOICE RECORDING DIRECTORY":
                        fOptions.VoiceRecordingDirectory = val;
                        break;

                    case "ALLOW NO ANSWER":
                        fOptions.AllowNoAnswer = (val == TRUE_VALUE);
                        break;

                    case "AUTOSUBMIT":
                        fOptions.AutoSubmit = (val == TRUE_VALUE);
                        break;

                    case "AUTO DIALING":
                        fOptions.AutoDialing = (val == TRUE_VALUE);
                        break;

                    case "VOICE RECORDING FILE EXTENSION":
                        fOptions.VoiceRecordingExtension = val;
                        break;

                    case "PERMANENT MESSAGE":
                        fOptions.PermanentMessage = val.ToString();
                        break;

                    case "ACTIVE VOICE CAPTURE":
                        break;

                    case "TPL FILE":
                        break;

                    case "RECORD PATH":
                        break;
                }
            }
            pntProject.FieldOptions = fOptions;
        }

        /// <summary>
        /// Writes the call history as fixed-width text lines appended to &lt;OutputFileName&gt;.adm
        /// in the output folder. The respondent set comes from the configured filter; without a
        /// filter it is every row of the respondent table. A filter with a null Equation gets an
        /// empty one before its query is generated.
        /// </summary>
        private void ExportAdmFile()
        {
            RespondentSqlStatementGeneratorFromFilter respondentSqlGenerator = new RespondentSqlStatementGeneratorFromFilter(config.ProjectId, ExportTaskConfiguration.DataFilter, config.UserTimeZone, 0, false);
            string sSQL = "";
            if (ExportTaskConfiguration.DataFilter != null)
            {
                if (ExportTaskConfiguration.DataFilter.Equation == null)
                    ExportTaskConfiguration.DataFilter.Equation = "";
                sSQL = respondentSqlGenerator.GetFilteredRespondentQuery(false);
            }
            else
            {
                sSQL = "select * from respondent";
            }
            // The outer select builds one string per call. Phone is left-padded to 11 characters
            // and interviewerId right-padded to 4. Seconds, minutes, last question and call number
            // are left-padded to 4, 3, 3 and 2. For example, a 125-second call gives " 125" and "
            // 2", since minutes use integer division.
            string sql = "select projectname + respondentid + interviewerId + SPACE (4 - len(interviewerid)) + SPACE (11 - len(phone))  + phone  + ";
            sql = sql + " lang  + calldate + convert(varchar,callweekday) + calltime + ";
            sql = sql + " SPACE(4 - len(calldurationinseconds)) + calldurationinseconds + ";
            sql = sql + " SPACE(3 - len(calldurationinminutes)) + calldurationinminutes + SPACE(3 - len(lastquestion)) + lastquestion  + SPACE(2 - len(callnumber)) +callnumber   + ";
            sql = sql + " callresult ";
            sql = sql + " from ";
            sql = sql + " ( ";
            sql = sql + " select ";
            // The project name is the first four characters of the tblobjects name whose k_id
            // equals the highest projectid in the respondent table. The respondent id is
            // characters 6 to 15 of resrespondent, because SQL substring is 1-based.
            sql = sql + " (select substring(name,1,4) from tblobjects where k_id=(select max(projectid) from respondent)) as projectName,";
            sql = sql + " substring(resrespondent,6,10) as respondentId,";
            sql = sql + " substring(hisinterviewer,1,4) as interviewerid,";
            sql = sql + " resphone as phone,";
            sql = sql + " convert(varchar,reslanguage) as lang,";
            // Each call date is shifted back six hours before formatting. Style 112 gives
            // yyyymmdd, the weekday comes from datepart(dw), and style 108 minus its colons, cut
            // to four characters, gives hhmm: 14:05:33 becomes "1405".
            sql = sql + " convert(varchar,dateadd(hh,-6,hiscalldate),112) as calldate,";
            sql = sql + " datepart(dw,dateadd(hh,-6,hiscalldate)) as callweekday,";
            sql = sql + " substring(Replace(convert(varchar,dateadd(hh,-6,hiscalldate),108),':',''),1,4) as calltime,";
            sql = sql + " convert(varchar,hiscallduration) as calldurationInSeconds,";
            sql = sql + " convert(varchar,hiscallduration/60) as calldurationInMinutes,";
            sql = sql + " hisendquestion as lastQuestion,";
            sql = sql + " convert(varchar,hiscallnumber) as callNumber,";
            sql = sql + " hisresult as callResult ";
            // The filtered respondent query becomes derived table r and is joined to historic by
            // respondent id, giving one output line per call; lines are ordered by date then time.
            sql = sql + @" from (" + sSQL + ") r ";
            sql = sql + " inner join historic ";
            sql = sql + " on r.resrespondent=historic.hisrespondent ";
            sql = sql + " ) adminfo ";
            sql = sql + " order by calldate,calltime ";
            VxDbClient vxDbClient = BaseBusinessClass.CreateProjectDbClient(config.ProjectId);
            string osName = ExportTaskConfiguration.OutputFileName;
            // AppendText adds to an existing .adm file rather than replacing it; only the single
            // concatenated column 0 of each row is written.
            StreamWriter txtDataFile = File.AppendText(config.GetParameter("OutputFileDir") + "\\" + osName + ".adm");
            VxDataReader dr;
            dr = vxDbClient.ExecuteReader(sql);
            while (dr.Read())
            {
                txtDataFile.WriteLine(dr[0].ToString());
            }

            dr.Close();
            txtDataFile.Flush();
            txtDataFile.Close();
        }

        #region IDTSExportTask Members

        /// <summary>
        /// Runs the whole export and reports through the observer instead of throwing. Any
        /// exception, including one from setup or the .adm step, sets Success false with the
        /// wrapped error. TerminatedOn and ProgressPercentage 100 are set on every path. The passed
        /// output stream is closed without being written, because all output goes to files in
        /// OutputFileDir.
        /// </summary>
        public void Execute(string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            Initialize(_config, _observer);

            includeOpenEnds = config.GetBoolParameter("IncludeOpenEnds", false);

            try
            {
                dBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_config.ProjectId);
                _output.Close();

                DTSXMLReader reader = null;
                // The project must exist before reading starts, because the reader raises
                // OnRespondentRead for each respondent during Read and the handler writes into
                // pntProject.
                CreatePNTProject();
                try
                {
                    reader = new DTSXMLReader(_sourceFileName);
                    reader.OnRespondentRead += new RespondentReadDelegate(OnReadRespondent);
                    reader.Read(observer);

                    ExportProjectSettings();
                }
                finally
                {
                    // Closes the project even when reading or settings export throws; the
                    // exception then reaches the outer catch and the .adm step is skipped.
                    pntProject.Close();
                    pntProject = null;
                }

                // The .adm file is produced from the database, not from the reader, and runs after
                // the project is closed.
                ExportAdmFile();

                // Success depends on the reader's final status; a reader that did not reach
                // DataReady reports its last exception as the error.
                if (reader.Status == DTSXMLReader.DTSXMLReaderStatus.DataReady)
                {
                    observer.Success = true;
                }
                else
                {
                    observer.Success = false;
                    observer.Error = new DTSTaskException(reader.LastException.Message, reader.LastException);
                }
            }
            catch (Exception ex)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
            }
            dBQuestionnaire = null;
            observer.TerminatedOn = DateTime.Now;
            observer.ProgressPercentage = 100.00;
        }

        #endregion IDTSExportTask Members

        /// <summary>
        /// Event handler attached in Execute, called once per respondent parsed by
        /// DTSXMLReader.Read.
        /// </summary>
        private void OnReadRespondent(DTSXMLRespondent _respondent)
        {
            ExportRespondent(_respondent);
        }

        /// <summary>
        /// Converts a time zone code held as text. Numeric text is mapped and then left-padded with
        /// zeros to the input's length, so "17" becomes "01" while "5" becomes "6". A result longer
        /// than the input is not cut, and non-numeric text is returned unchanged.
        /// </summary>
        private string ConvertCC3TimeZone(string _timeZone)
        {
            int timeZoneInt;
            if (int.TryParse(_timeZone, out timeZoneInt))
            {
                timeZoneInt = ConvertCC3TimeZone(timeZoneInt);
                return timeZoneInt.ToString().PadLeft(_timeZone.Length, '0');
            }
            return _timeZone;
        }

        /// <summary>
        /// Maps the listed source time zone numbers onto PNT numbers; any other value passes
        /// through, so 8 stays 8.
        /// </summary>
        private int ConvertCC3TimeZone(int _timeZone)
        {
            switch (_timeZone)
            {
                case 17: return 1;
                case 19: return 2;
                case 13: return 3;
                case 12: return 4;
                case 7: return 5;
                case 5: return 6;
                case 4: return 7;
                default: return _timeZone;
            }
        }

        /// <summary>
        /// Adds one PNT respondent record. Respondents with neither attributes nor question
        /// responses are skipped. Otherwise the order is: system variables, completion flag, last
        /// call and call-back dates, question data, call history, time zone, then save to the
        /// project and to the ADM/TXT output.
        /// </summary>
        public void ExportRespondent(DTSXMLRespondent _respondent)
        {
            if (_respondent.Attributes.Count > 0 || _respondent.QuestionResponses.Count > 0)
            {
                int respIndex = pntProject.AddRespondent();
                var pntRespondent = pntProject.GetRespondent(respIndex);

                // With AllowRenumbering off, the record number is characters 5 to 9 (zero-based)
                // of resRespondent, so that attribute must exist and be at least ten characters
                // long.
                if (!config.GetBoolParameter("AllowRenumbering", true))
                    pntRespondent.RecordNo = _respondent.Attributes["resRespondent"].Value.Substring(5, 5);

                //Assign respondent attributes

                DTSExportVariables postExportVariables = ExportTaskConfiguration.ExportVariables;
                // Collects the export variables that are not system information, to be written as
                // question data once the system fields are set.
                ArrayList questions = new ArrayList();
                int priority = -1;

                // assign system info vars & questions first
                for (int i = 0; i < postExportVariables.Count; i++)
                {
                    DTSExportVariable v = postExportVariables[i];
                    if (v is DTSExportSystemInformationVariable)
                    {
                        if (_respondent.Attributes.ContainsKey(v.Name))
                        {
                            if (v is DTSExportVariablePhoneNo)
                            {
                                pntRespondent.PhoneNo = _respondent.Attributes[v.Name].Value;
                            }
                            else if (v is DTSExportVariableAgentId)
                            {
                                pntRespondent.AssignedInterviewer = GetInterviewerName(_respondent.Attributes[v.Name].Value);
                            }
                            else if (v is DTSExportVariableLastCallResult)
                            {
                                pntRespondent.ResultCode = _respondent.Attributes[v.Name].Value;
                            }
                            else if (v is DTSExportVariablePriority)
                            {
                                // Int32.Parse throws on non-numeric text; values below
                                // MIN_RESPONDENT_PRIORITY are raised to it.
                                priority = Int32.Parse(_respondent.Attributes[v.Name].Value);
                                if (priority < MIN_RESPONDENT_PRIORITY)
                                    priority = MIN_RESPONDENT_PRIORITY;
                                if (priority > MAX_RESPONDENT_PRIORITY)
                                    priority = MIN_RESPONDENT_PRIORITY;
                                pntRespondent.Priority = priority;
                            }
                        }
                    }
                    else
                    {
                        questions.Add(v);
                    }
                }

                // Assign completeness flag.
                if (_respondent.Attributes.ContainsKey(@"ResCompleted"))
                    pntRespondent.IsCompleted = _respondent.Attributes[@"ResCompleted"].Value == TRUE_VALUE;

                // Assign last call date.
                DateTime dateValue;
                // The date from ResLastCallDate must match yyyyMMdd exactly. When
                // LastCallStartTime also parses as HH:mm:ss, its time of day is added, and the
                // result is converted from UTC to the user's time zone. A date that fails to parse
                // leaves LastCallDate unset even if a time exists.
                if (_respondent.Attributes.ContainsKey(RESPONDENTFIELD_LASTCALLDATE))
                {
                    if (DateTime.TryParseExact(_respondent.Attributes[RESPONDENTFIELD_LASTCALLDATE].Value, EXTRACTEDDATE_FORMAT, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dateValue))
                    {
                        DateTime timeValue;
                        if (_respondent.Attributes.ContainsKey(RESPONDENTFIELD_LASTCALLTIME))
                        {
                            if (DateTime.TryParseExact(_respondent.Attributes[RESPONDENTFIELD_LASTCALLTIME].Value, EXTRACTEDTIME_FORMAT, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out timeValue))
                                dateValue = dateValue.Add(timeValue.TimeOfDay);
                        }
                        pntRespondent.LastCallDate = InternationalService.Instance.UTCDateTimeToUserDateTime(dateValue, config.UserTimeZone);
                    }
                }

                // Assign call back date time.
                if (_respondent.Attributes.ContainsKey(@"ResCallbackDate"))
                {
                    // Uses a culture-dependent parse rather than the fixed layout used for the
                    // last call date; unparsable text leaves CallBackDate unset.
                    if (DateTime.TryParse(_respondent.Attributes[@"ResCallbackDate"].Value, out dateValue))
                        pntRespondent.CallBackDate = InternationalService.Instance.UTCDateTimeToUserDateTime(dateValue, config.UserTimeZone);
                }

                // Next assign question data
                foreach (DTSExportVariable variable in questions)
                {
                    // Every question variable must exist in the questionnaire by alias; a missing
                    // one throws and stops this respondent's export.
                    DBQuestion question = dBQuestionnaire.GetQuestionByAlias(variable.Name);

                    if (question == null)
                        throw new Exception("Question '" + variable.Name + "' was not found in the questionnaire.");

                    // Writes one response string per matrix index. Each mention code is fitted to
                    // the question's CodeWidth and the codes are concatenated in mention order, so
                    // width 2 with mentions "1" and "12" gives "1 12". Open-end texts are trimmed
                    // and concatenated the same way.
                    if (_respondent.QuestionResponses.ContainsKey(variable.Name))
                    {
                        DTSXMLQuestionResponse response = _respondent.QuestionResponses[variable.Name];
                        foreach (KeyValuePair<long, DTSXMLMatrix> p in response.Matrixs)
                        {
                            StringBuilder codes = new StringBuilder();
                            StringBuilder openEnds = new StringBuilder();

                            DTSXMLMatrix matrix = p.Value;

                            foreach (KeyValuePair<int, DTSXMLMention> p2 in matrix.Mentions)
                            {
                                DTSXMLMention mention = p2.Value;
                                string mentionCode = mention.RpsContent.Trim();

                                // Need to convert CCSW time zones to PNT
                                if (variable.Name == "TZONE")
                                    mentionCode = ConvertCC3TimeZone(mention.RpsContent.Trim());

                                codes.Append(FormatCode(question.CodeWidth, mentionCode));
                                openEnds.Append((mention.RpsOpenEnd ?? "").Trim());
                            }
                            pntRespondent.SetResponse(variable.Name, (int)matrix.Index, codes.ToString());

                            // Open ends are written only when the IncludeOpenEnds parameter is on
                            // and the question has open ends; otherwise the collected text is
                            // discarded.
                            if (includeOpenEnds && question.HasOpenEnds)
                            {
                                pntRespondent.SetOpenEnd(variable.Name, (int)matrix.Index, openEnds.ToString());
                            }
                        }
                    }
                }

                //Add calls
                for (int i = 0; i < _respondent.BaseRespondent.CallCount; i++)
                {
                    // Each call's interviewer id is replaced by the interviewer's name when it
                    // resolves, matching the rules and assigned interviewer.
                    DTSRespondentCall call = _respondent.BaseRespondent.GetCall(i);
                    pntRespondent.AddCall(call.CallDateTime, call.CallDuration, GetInterviewerName(call.CallInterviewer),
                        call.CallResult, call.CallStartQ, call.CallEndQ, call.CallPauseTime, call.CallWaitTime);
                }

                // Assign timezone.
                int timeZone;

                // ResTimeZone is read without a ContainsKey check; non-numeric text leaves the PNT
                // time zone unset.
                if (int.TryParse(_respondent.Attributes[@"ResTimeZone"].Value, out timeZone))
                {
                    pntRespondent.TimeZone = ConvertCC3TimeZone(timeZone);
                }

                pntRespondent.Save();

                // export to txt
                pntRespondent.SaveInADMandTXT();
            }
        }

        /// <summary>
        /// Fits a code to a fixed width: exact length is returned as is, longer text keeps its
        /// rightmost characters and shorter text is right-padded with spaces. With width 3, "12345"
        /// gives "345" and "7" gives "7" plus two spaces. A negative width or null code gives "",
        /// and width 0 also gives "".
        /// </summary>
        private static string FormatCode(int _codeWith, string _codeValue)
        {
            if (_codeWith < 0 || _codeValue == null)
                return "";

            if (_codeValue.Length == _codeWith)
                return _codeValue;

            string sT = string.Empty;

            if (_codeValue.Length > _codeWith)
            {
                int iStart = _codeValue.Length - _codeWith;
                sT = _codeValue.Substring(iStart);
            }
            else
            {
                sT = _codeValue.PadRight(_codeWith, ' ');
            }
            return sT;
        }

        #region IDTSExportTask Members

        public override string SupportedFormat { get { return "PNT"; } }

        #endregion IDTSExportTask Members

        /// <summary>
        /// Views the base configuration as an export configuration; this is an invalid cast if the
        /// configuration passed to Execute is of another type.
        /// </summary>
        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get { return (DTSBaseExportTaskConfiguration)this.config; }
        }
    }
}
