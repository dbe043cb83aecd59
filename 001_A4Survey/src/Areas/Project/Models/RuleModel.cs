/*
 * View model for a standard rule, with the same shape as the extended rule. It differs by using a
 * result code with count and consecutive flags, and by typing unit, priority type, sync result,
 * dialing mode and phone cycling as enums, which Convert casts to the ints the DTO holds.
 * CopyRuleModel backs a copy form whose required-field messages come from the ErrorMessages
 * resources. RuleSettingsModel holds project-level rule settings.
 */
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class RuleModel
    {
        /// <summary>
        /// A new rule starts with the SameInterviewer label, matching its empty Interviewer. Its
        /// priority type and dialing mode start at their None members, and Modified is stamped with
        /// the current UTC time.
        /// </summary>
        public RuleModel()
        {
            Id = 0;
            Number = 0;
            Result = "";
            ResultDescription = "";
            Count = 0;
            Consecutive = false;
            Callback = false;
            Interviewer = "";
            InterviewerDescription = Labels.SameInterviewer;
            Delay = 0;
            UnitEnum = 0;
            Priority = null;
            PriorityTypeEnum = RulPriorityTypes.None;
            WaveInc = false;
            ProjectId = 0;
            ModifiedBy = 0;
            Modified = DateTime.UtcNow;
            SynchResultEnum = 0;
            DialingModeEnum = DialingModes.None;
            RestrictionOverride = false;
            Deleted = false;
            UploadToA4S = false;
            CanBeDeleted = true;
            PhoneCyclingBehaviorEnum = 0;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so CanBeDeleted, HasA4S and
        /// HasCAPI stay false here.
        /// </summary>
        public RuleModel(RuleDTO rule)
        {
            Id = rule.Id;
            Number = rule.Number;
            Result = rule.Result;
            ResultDescription = rule.ResultDescription;
            Count = rule.Count;
            Consecutive = rule.Consecutive;
            Callback = rule.Callback;
            Interviewer = rule.Interviewer;
            // Only an Interviewer equal to the empty string takes the SameInterviewer label; null
            // keeps the DTO's description.
            InterviewerDescription = rule.Interviewer == String.Empty ? Labels.SameInterviewer : rule.InterviewerDescription;
            Delay = rule.Delay;
            UnitEnum = rule.UnitEnum;
            Priority = rule.Priority;
            PriorityTypeEnum = rule.PriorityTypeEnum;
            WaveInc = rule.WaveInc;
            ProjectId = rule.ProjectId;
            ModifiedBy = rule.ModifiedBy;
            Modified = rule.Modified;
            SynchResultEnum = rule.SynchResultEnum;
            DialingModeEnum = rule.DialingModeEnum;
            RestrictionOverride = rule.RestrictionOverride;
            Deleted = rule.Deleted;
            UploadToA4S = rule.UploadToA4S;
            PhoneCyclingBehaviorEnum = rule.PhoneCyclingBehaviorEnum;
        }

        // General Info
        public int Id { get; set; }
        public int Number { get; set; }
        /// <summary>
        /// A rule cannot be saved from the form without a result code.
        /// </summary>
        [Required()]
        public string Result { get; set; }
        public string ResultDescription { get; set; }
        public int Count { get; set; }
        public Boolean Consecutive { get; set; }
        public Boolean Callback { get; set; }
        public string Interviewer { get; set; }
        public string InterviewerDescription { get; set; }
        public int Delay { get; set; }
        public RulUnits UnitEnum { get; set; }
        [Range(0, 9)]
        public int? Priority { get; set; }
        public RulPriorityTypes PriorityTypeEnum { get; set; }
        public Boolean WaveInc { get; set; }
        public int? ProjectId { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? Modified { get; set; }
        public SynchResults SynchResultEnum { get; set; }
        public DialingModes DialingModeEnum { get; set; }
        public bool RestrictionOverride { get; set; }
        public bool Deleted { get; set; }
        public bool UploadToA4S { get; set; }
        public bool CanBeDeleted { get; set; }
        public PhoneCyclingBehaviorType PhoneCyclingBehaviorEnum { get; set; }
        public bool HasA4S { get; set; }
        public bool HasCAPI { get; set; }

        // Method
        public RuleDTO Convert()
        {
            // Enum fields are cast to their integer values, except that PriorityTypeEnum None
            // becomes a null PriorityType and any other member becomes its integer.
            // ResultDescription, InterviewerDescription, Deleted, CanBeDeleted, HasA4S and HasCAPI
            // are not copied.
            RuleDTO tmpRule = new RuleDTO
            {
                Id = Id,
                Number = Number,
                Result = Result,
                Count = Count,
                Consecutive = Consecutive,
                Callback = Callback,
                Interviewer = Interviewer,
                Delay = Delay,
                Unit = (int)UnitEnum,
                Priority = Priority,
                PriorityType = PriorityTypeEnum == Evsano.API.Projects.RulPriorityTypes.None ? (int?)null : (int)PriorityTypeEnum,
                WaveInc = WaveInc,
                ProjectId = ProjectId,
                ModifiedBy = ModifiedBy,
                Modified = Modified,
                SynchResult = (int)SynchResultEnum,
                DialingMode = (int)DialingModeEnum,
                RestrictionOverride = RestrictionOverride,
                UploadToA4S = UploadToA4S,
                PhoneCyclingBehavior = (int)PhoneCyclingBehaviorEnum
            };

            return tmpRule;
        }
    }

    public class CopyRuleModel
    {
        public CopyRuleModel() { }

        public int ProjectId { get; set; }

        /// <summary>
        /// The required message is read from the RequiredField entry of ErrorMessages, so it
        /// follows the current UI culture.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public int? SourceId { get; set; }
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string Source { get; set; }
    }

    public class RuleSettingsModel
    {
        public RuleSettingsModel() { }

        public int ProjectId { get; set; }
        public int CounterMaximum { get; set; }
        /// <summary>
        /// This uses the same 0–9 scale as a rule's Priority.
        /// </summary>
        [Range(0, 9)]
        public int PriorityForFreshSample { get; set; }
        public bool CyclePhoneNumbers { get; set; }
        public bool CircularCycle { get; set; }
    }
}
