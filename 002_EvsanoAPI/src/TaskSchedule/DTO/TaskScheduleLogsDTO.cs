/*
 * Groups a schedule's identity, project, modification details and log entries, and renders the
 * task history and the log list as text in the user's time zone. UserTimeZone, TaskHistory and
 * LogSummary carry no DataMember attribute, so data-contract serialization leaves them out.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Web;

namespace Evsano.API.TaskSchedule.DTO
{
    [DataContract]
    public class TaskScheduleLogsDTO
    {
        [DataMember]
        public Guid ScheduleId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectName { get; set; }
        [DataMember]
        public int ModifiedBy { get; set; }
        [DataMember]
        public DateTime? ModifiedDate { get; set; }
        [DataMember]
        public string TaskTitle { get; set; }
        [DataMember]
        public string TaskModifiedBy { get; set; }
        [DataMember]
        public DateTime? TaskModifiedDate { get; set; }
        [DataMember]
        public IEnumerable<TaskScheduleLogDTO> ScheduleLogs { get; set; }
        /// <summary>
        /// Must be set before TaskHistory or LogSummary is read, because both convert stored UTC
        /// times into this zone.
        /// </summary>
        public TimeZoneInfo UserTimeZone { get; set; }
        public string TaskHistory
        {
            // Requires TaskModifiedDate to have a value; the converted time is formatted as the
            // current culture's default DateTime text.
            get { return string.Format("{0}: {1} | {2}: {3}", Resources.Labels.ModifiedBy, TaskModifiedBy, Resources.Labels.ModifiedOn, System.TimeZoneInfo.ConvertTimeFromUtc(TaskModifiedDate.Value, UserTimeZone)); }
        }
        public HtmlString LogSummary
        {
            get
            {
                var s = string.Empty;
                if (ScheduleLogs != null)
                {
                    s = "<ul>";
                    foreach (var log in ScheduleLogs)
                    {
                        var sender = log.UserName;
                        // Entries written by the user name TaskRunner are shown with the
                        // SchedulerService label, and each log also needs a WrittenOnUTC value.
                        // Every inserted value is HTML-encoded, and HtmlString wraps the result so
                        // it isn't encoded again. With no logs the result is an empty string, and
                        // an empty list gives just <ul></ul>.
                        if (sender == "TaskRunner")
                        {
                            sender = Resources.Labels.SchedulerService;
                        }
                        s += string.Format("<li><span><b>{0}</b></span><span>: </span><span>{1}</span> <span>{2} {3}</span></li>", HttpUtility.HtmlEncode(System.TimeZoneInfo.ConvertTimeFromUtc(log.WrittenOnUTC.Value, UserTimeZone)), HttpUtility.HtmlEncode(log.Message), HttpUtility.HtmlEncode(Resources.Labels.By.ToLower()), HttpUtility.HtmlEncode(sender));
                    }
                    s += "</ul>";
                }
                return new HtmlString(s);
            }
        }
    }
}
