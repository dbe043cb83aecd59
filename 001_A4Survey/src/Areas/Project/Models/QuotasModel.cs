/*
 * Settings and figures for a project's quota page. They cover switches, survey objective,
 * frequency, percentage and remaining to-do, the count of outdated strata, and a report link. The
 * role, schedule, question and breakdown choices come in as prepared option strings, along with
 * tracking flags and default survey month and sample day.
 */
using Evsano.API.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class QuotasModel
    {
        public int ProjectId { get; set; }
        public bool Active { get; set; }
        public bool InPercent { get; set; }
        public bool Synchronize { get; set; }
        public double SurveyObjective { get; set; }
        public double Frequency { get; set; }
        public double Percentage { get; set; }
        public double ToDo { get; set; }
        public int OutdatedStrata { get; set; }
        public string QuotasReportUrl { get; set; }
        public bool IsRoles { get; set; }
        public string RoleOptions { get; set; }
        public string ScheduleOptions { get; set; }
        public string IncQuestionOptions { get; set; }
        public bool IsInterviewerActive { get; set; }
        public bool Smooth { get; set; }
        public bool IsTrackingEnabled { get; set; }

        /// <summary>
        /// A separate flag from IsTrackingEnabled above; the view receives both values.
        /// </summary>
        public bool IsTrackingEnabledGlobal { get; set; }

        public MonthOfYear DefaultStartingSurveyMonth { get; set; }
        public DayOfWeek DefaultSampleLoadDay { get; set; }
        public string BreakdownTimeIntervalOptions { get; set; }
    }
}
