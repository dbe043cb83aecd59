/*
 * Row shape for a panel sample, tagged DataTableSearchable on Id, Name, SurveyName and ModifiedBy.
 * Alongside the stored fields it exposes computed values for display and for gating actions: a
 * size label, the numeric status, presence checks for the linked task and filter, and a localized
 * schedule label. None of these computed members are stored; each reads the underlying fields on
 * every access.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.Resources;
using System;
using System.Text;

namespace Evsano.API.Panel
{
    public class PanelSampleDTO
    {
        [DataTableSearchable]
        public int Id { get; set; }
        public int PanelId { get; set; }
        public int? LinkedSurveyId { get; set; }
        public SurveyStatus LinkedSurveyStatus { get; set; }
        [DataTableSearchable]
        public String Name { get; set; }
        public int Size { get; set; }
        public int MaxSize { get; set; }
        /// <summary>
        /// A negative MaxSize shows the Labels.None text instead of a number, so -1 displays as
        /// None while 0 displays as "0".
        /// </summary>
        public string MaxSizeDisplay => MaxSize >= 0 ? MaxSize.ToString() : Labels.None;
        public SampleStatus Status { get; set; }
        /// <summary>
        /// Exposes the underlying integer of the SampleStatus enum.
        /// </summary>
        public int StatusValue => (int)Status;
        public Boolean Dynamic { get; set; }
        public int? LinkedTaskId { get; set; }
        public int? PanelistFilterId { get; set; }
        [DataTableSearchable]
        public String SurveyName { get; set; }
        [DataTableSearchable]
        public string ModifiedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public String Message { get; set; }

        public bool HasPanelistFilter => PanelistFilterId.HasValue;
        public bool HasLinkedTask => LinkedTaskId.HasValue;
        /// <summary>
        /// Needs both a linked survey id and a linked survey status other than RecycleBin; a null
        /// LinkedSurveyId gives false whatever the status.
        /// </summary>
        public bool CanUpdateLinkedSurvey => LinkedSurveyId.HasValue && LinkedSurveyStatus != SurveyStatus.RecycleBin;

        public DateTime? LastExecutionDate { get; set; }
        public string ScheduleType { get; set; }
        /// <summary>
        /// Looks up the resource key "ScheduleType_" plus the raw ScheduleType, so "Daily" becomes
        /// "ScheduleType_Daily". ResourceManager.GetString returns null when the key is absent.
        /// </summary>
        public string ScheduleTypeLabel => Types.ResourceManager.GetString($"ScheduleType_{ScheduleType}");
        public DateTime? ScheduleDate { get; set; }
    }
}
