/*
 * Reads and writes a project's call-back settings, which live in four stores. These are the
 * CallBackRuleSetting rule rows, the call-back calendar (weekday flags, date range and disabled
 * dates), the LIFT TIME SLOTS RESTRICTION field option, and the CALL BACK SHIFT TIME ZONE
 * installation value. Get assembles one CallBackSettings object from all four. Put writes each
 * store back in turn, then refreshes project statistics and sends a project-settings notification.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Collections;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Settings;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    public class CallBackSettingsController : BaseApiController
    {
        /// <summary>
        /// The rule fill, both converter calls and the rule update all use this table name, so Get
        /// and Put work on the same DataSet table.
        /// </summary>
        private const string tableName = "CallBackRuleSetting";

        /// <summary>
        /// Gets the Call back project settings
        /// </summary>
        /// <param name="projectId">The id of project</param>
        /// <returns>Returns the Call back project settings of the given project</returns>
        /// <response code="200">The call has been successfully completed,return the project call back settings</response>
        [HttpResponseContentType(typeof(CallBackSettings))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId)
        {
            CallBackRule callBackRule = new CallBackRule();
            DataSet data = new DataSet();

            // The rule settings are filled into the CallBackRuleSetting table of data, and the
            // converter builds the settings object from that table.
            callBackRule.FillRulesSettings((uint)projectId, CurrentIdentity.DSUserId, data, tableName);

            CallBackSettings settings = InstallationConverter.Convert<CallBackSettings>(data);

            Torrira.Data.CallBackCalendar callBackCalendar = new Torrira.Data.CallBackCalendar();
            DataSet dataSet = new DataSet();
            callBackCalendar.Fill((uint)projectId, dataSet);

            // Weekday flags are stored as strings, DAY1 for Sunday through DAY7 for Saturday. Only
            // the exact value "1" counts as enabled, so "0", null or any other text gives false.
            var calendarDataRow = dataSet.GetFirstRow();
            if (calendarDataRow != null)
            {
                settings.Calendar = new API.Definition.Settings.CallBackCalendar
                {
                    Sunday = calendarDataRow.Field<string>("DAY1") == "1",
                    Monday = calendarDataRow.Field<string>("DAY2") == "1",
                    Tuesday = calendarDataRow.Field<string>("DAY3") == "1",
                    Wednesday = calendarDataRow.Field<string>("DAY4") == "1",
                    Thursday = calendarDataRow.Field<string>("DAY5") == "1",
                    Friday = calendarDataRow.Field<string>("DAY6") == "1",
                    Saturday = calendarDataRow.Field<string>("DAY7") == "1"
                };

                // From and To are set only when the stored text parses as a date; otherwise they
                // keep the new calendar object's defaults.
                if(DateTime.TryParse(calendarDataRow.Field<string>("CALENDARFROM"), out DateTime calFrom))
                {
                    settings.Calendar.From = calFrom;
                }

                if (DateTime.TryParse(calendarDataRow.Field<string>("CALENDARTO"), out DateTime calTo))
                {
                    settings.Calendar.To = calTo;
                }
            }

            // Disabled dates come from a second table in the calendar DataSet, one INSIDENT string
            // per row, each read with DateTime.Parse. Select is deferred, so the parsing happens
            // when the sequence is enumerated, not here.
            var disabledDatasTable = dataSet.Tables["DisabledDates"];
            if(disabledDatasTable != null && disabledDatasTable.Rows.Count > 0)
            {
                settings.Calendar.DisabledDates = disabledDatasTable.AsEnumerable().Select(d => DateTime.Parse(d.Field<string>("INSIDENT")));
            }



            FieldOption fieldOption = new FieldOption();
            DataSet fieldOptionSettings = new DataSet();
            fieldOptionSettings = fieldOption.GetSection(projectId, "TIMESLOTS");
            // With no TIMESLOTS rows the value is No. Otherwise the LIFT TIME SLOTS RESTRICTION
            // row, matched in upper case, is read in reverse: INSVALUE "1" gives No and anything
            // else gives Yes. If rows exist but none matches, the value set by the converter
            // stays.
            if (fieldOptionSettings.Tables[0].Rows.Count == 0)
                settings.OnTimeSlotsCounterFull = TimeSlotCounterFullEnum.No;
            else
            {
                foreach (DataRow dr in fieldOptionSettings.Tables[0].Rows)
                {
                    var value = dr.Field<string>("INSVALUE") == "1" ? true : false;
                    if (dr["INSIDENT"].ToString().ToUpper() == "LIFT TIME SLOTS RESTRICTION")
                        settings.OnTimeSlotsCounterFull = value ? TimeSlotCounterFullEnum.No : TimeSlotCounterFullEnum.Yes;
                }
            }
            // The time zone is read from the SERVER installation section for this project.
            settings.TimeZone = Installation.Load(InstallationSection.SERVER, "CALL BACK SHIFT TIME ZONE", projectId);
            return Request.CreateResponse(HttpStatusCode.OK, settings);
        }

        /// <summary>
        /// Updates the Call back project settings
        /// </summary>
        /// <param name="projectId">The id of project to update the call back settings</param>
        /// <returns>Returns the OK code in case of success</returns>
        /// <response code="200">The call has been successfully completed, the call back project settings have been updated</response>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int projectId, [FromBody]CallBackSettings settings)
        {
            // The calendar is written only when the request includes one; without it the stored
            // calendar is left unchanged.
            if (settings.Calendar != null)
            {
                var dataSet = new DataSet();
                var calendar = new Torrira.Data.CallBackCalendar();
                calendar.Fill((uint)projectId, dataSet);

                // The first Calendar row is edited in place, with From and To stored as DateTime
                // values and the weekday flags written as "1"/"0", mirroring the DAY1–DAY7 mapping
                // in Get.
                var dataRow = dataSet.Tables["Calendar"].Rows[0];
                if (dataRow != null)
                {
                    dataRow["CALENDARFROM"] = settings.Calendar.From;
                    dataRow["CALENDARTO"] = settings.Calendar.To;
                    dataRow["DAY1"] = settings.Calendar.Sunday ? "1" : "0";
                    dataRow["DAY2"] = settings.Calendar.Monday ? "1" : "0";
                    dataRow["DAY3"] = settings.Calendar.Tuesday ? "1" : "0";
                    dataRow["DAY4"] = settings.Calendar.Wednesday ? "1" : "0";
                    dataRow["DAY5"] = settings.Calendar.Thursday ? "1" : "0";
                    dataRow["DAY6"] = settings.Calendar.Friday ? "1" : "0";
                    dataRow["DAY7"] = settings.Calendar.Saturday ? "1" : "0";

                    dataSet.Tables["Calendar"].AcceptChanges();
                }

                // Disabled dates are passed as an ArrayList, or as null when the request has none.
                System.Collections.ArrayList disabledDates = null;
                if (settings.Calendar.DisabledDates != null)
                {
                    disabledDates = new System.Collections.ArrayList(settings.Calendar.DisabledDates.ToArray());
                }

                calendar.Update((uint)projectId, CurrentIdentity.DSUserId, dataSet, disabledDates);
            }

            CallBackRule callBackRule = new CallBackRule();
            // The settings object is converted back into a CallBackRuleSetting table for the rule
            // update.
            DataSet dataSet1 = InstallationConverter.Convert(settings, tableName);
            callBackRule.UpdateRulesSettings((uint)projectId, CurrentIdentity.DSUserId, dataSet1, tableName, true);

            FieldOption fieldOption = new FieldOption();
            var fieldOptionSettings = new DataSet();
            // Only the LIFT TIME SLOTS RESTRICTION row is changed, with the same reversal as in
            // Get: No is stored as "1" and Yes as "0". The other filled rows go back to Update
            // unchanged.
            fieldOption.Fill((uint)projectId, CurrentIdentity.DSUserId, fieldOptionSettings, "Table");
            foreach (DataRow dr in fieldOptionSettings.Tables[0].Rows)
            {
                if (dr["INSIDENT"].ToString().ToUpper() == "LIFT TIME SLOTS RESTRICTION")
                    dr["INSVALUE"] = settings.OnTimeSlotsCounterFull == TimeSlotCounterFullEnum.No ? "1" : "0";
            }
            fieldOption.Update((uint)projectId, CurrentIdentity.DSUserId, fieldOptionSettings, "Table");
            // Saved under the same SERVER section and key that Get reads from.
            Installation.Save(Torrira.Business.Project.InstallationSection.SERVER, "CALL BACK SHIFT TIME ZONE", settings.TimeZone, CurrentIdentity.DSUserId, projectId);
            // The statistics refresh and the settings notification run last, after every store has
            // been written.
            APIHelper.RefreshProjectStatistics(projectId);
            APIHelper.NotifyProjectSettings(CurrentIdentity.DirectoryServerClient, projectId);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
