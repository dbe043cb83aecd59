/*
 * View model for an extended rule. It is either filled with defaults or copied from an
 * ExtendedRuleDTO, edited through fixed option lists, and turned back into a DTO by Convert.
 * Through IValidatableObject, every code in the results sequence must exist in the project's
 * result codes, and a positive delay needs a unit. CopyExtendedRuleModel carries the project id
 * plus the required source id and source for a copy form.
 */
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class ExtendedRuleModel: IValidatableObject
    {
        /// <summary>
        /// Defaults for a new rule. DialingMode -1 matches the empty entry of
        /// DialingModeSelectList. Unit, Priority and PriorityType are null, so their dropdowns
        /// start unselected. Modified is stamped with the current UTC time.
        /// </summary>
        public ExtendedRuleModel()
        {
            Id = 0;
            Number = 0;
            NewResult = "";
            NewResultDescription = "";
            LifeState = "";
            ResultsSequence = "";
            Callback = false;
            Interviewer = "";
            InterviewerDescription = "";
            Delay = 0;
            Unit = null;
            Priority = null;
            PriorityType = null;
            WaveInc = false;
            ProjectId = 0;
            ModifiedBy = 0;
            Modified = DateTime.UtcNow;
            SynchResult = 0;
            DialingMode = -1;
            RestrictionOverride = false;
            Deleted = false;
            UploadToA4S = false;
            CanBeDeleted = true;
            PhoneCyclingBehavior = 0;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one. CanBeDeleted, HasA4S and
        /// HasCAPI are not read from the DTO and stay false until the caller sets them.
        /// </summary>
        public ExtendedRuleModel(ExtendedRuleDTO extendedRule)
        {
            Id = extendedRule.Id;
            Number = extendedRule.Number;
            NewResult = extendedRule.NewResult;
            NewResultDescription = extendedRule.NewResultDescription;
            LifeState = extendedRule.LifeState;
            ResultsSequence = extendedRule.ResultsSequence;
            Callback = extendedRule.Callback;
            Interviewer = extendedRule.Interviewer;
            // Only an Interviewer equal to the empty string swaps the description for the
            // SameInterviewer label. A null Interviewer is not equal to String.Empty, so its
            // description is copied unchanged.
            InterviewerDescription = extendedRule.Interviewer == String.Empty ? Labels.SameInterviewer : extendedRule.InterviewerDescription;
            Delay = extendedRule.Delay;
            Unit = extendedRule.Unit;
            Priority = extendedRule.Priority;
            PriorityType = extendedRule.PriorityType;
            WaveInc = extendedRule.WaveInc;
            ProjectId = extendedRule.ProjectId;
            ModifiedBy = extendedRule.ModifiedBy;
            Modified = extendedRule.Modified;
            SynchResult = extendedRule.SynchResult;
            DialingMode = extendedRule.DialingMode;
            RestrictionOverride = extendedRule.RestrictionOverride;
            Deleted = extendedRule.Deleted;
            UploadToA4S = extendedRule.UploadToA4S;
            PhoneCyclingBehavior = extendedRule.PhoneCyclingBehavior;
        }
        
        // General Info
        public int Id { get; set; }
        public int Number { get; set; }
        public string NewResult { get; set; }
        public string NewResultDescription { get; set; }
        public string LifeState { get; set; }
        /// <summary>
        /// The sequence must be present for model validation; Validate then checks each code in it.
        /// </summary>
        [Required]
        public string ResultsSequence { get; set; }
        public Boolean Callback { get; set; }
        public string Interviewer { get; set; }
        public string InterviewerDescription { get; set; }
        // Rules
        public int? Delay { get; set; }
        public int? Unit { get; set; }
        /// <summary>
        /// RangeAttribute treats null as valid, so an unset priority passes and any set value must
        /// be 0 through 9.
        /// </summary>
        [Range(0, 9)]
        public int? Priority { get; set; }
        public int? PriorityType { get; set; }
        public Boolean WaveInc { get; set; }
        public int? ProjectId { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? Modified { get; set; }
        public int SynchResult { get; set; }
        public int? DialingMode { get; set; }
        public bool RestrictionOverride { get; set; }
        public bool Deleted { get; set; }
        public bool UploadToA4S { get; set; }
        public bool CanBeDeleted { get; set; }
        public bool HasA4S { get; set; }
        public bool HasCAPI { get; set; }
        public int PhoneCyclingBehavior { get; set; }

        // List of Priority Type
        public SelectList RulPriorityTypeSelectList
        {
            get
            {
                // PriorityType stores 2 for "-", 0 for "=" and 1 for "+". The list is ordered by
                // symbol, not by stored value.
                return new SelectList(new[]
                {
                    new {Value = 2, Label = "-"},
                    new {Value = 0, Label = "="},
                    new {Value = 1, Label = "+"}
                }, "Value", "Label");
            }
        }

        public SelectList PhoneCyclingBehaviorSelectList
        {
            get
            {
                // PhoneCyclingBehavior stores 0, 1 or 2. The constructor default of 0 selects the
                // first entry.
                return new SelectList(new[]
                {
                    new {Value = 0, Label = Types.PhoneCyclingBehaviorTypeFollowPattern},
                    new {Value = 1, Label = Types.PhoneCyclingBehaviorTypeForceCycle},
                    new {Value = 2, Label = Types.PhoneCyclingBehaviorTypeBlockCycle}
                }, "Value", "Label");
            }
        }

        // List of Units
        public SelectList RulUnitSelectList
        {
            get
            {
                // Unit 0 has an empty label and stands for no unit. Validate relies on that value
                // when a delay is positive.
                return new SelectList(new[]
            {
                new {Value = 0, Label=""},
                new {Value = 1, Label=Labels.Minutes},
                new {Value = 2, Label=Labels.Days},
                new {Value = 3, Label=Types.RulUnitsShifts},
                new {Value = 4, Label=Types.RulUnitsWeekEnds},
                new {Value = 5, Label=Types.RulUnitsHoursTimeSlots},
                new {Value = 6, Label=Labels.Hours},
                new {Value = 7, Label=Types.RulUnitsTimeSlots}

            }, "Value", "Label");
            }
        }

        // List of Mode
        public SelectList DialingModeSelectList
        {
            get
            {
                // The empty entry -1 matches the constructor default. Only 0 and 3 are offered as
                // real modes.
                return new SelectList(new[]
            {
                new {Value = -1, Label=""},
                new { Value = 0, Label = Resources.Labels.Default },
                new { Value = 3, Label = Resources.Labels.Preview }
            }, "Value", "Label");
            }
        }

        public SelectList SynchResultSelectList
        {
            get
            {
                // SynchResult 0, the constructor default, is the send-back-to-server entry.
                return new SelectList(new[]
            {
                new { Value = 0, Label = Resources.Labels.SendBackToServer },
                new { Value = 1, Label = Resources.Labels.KeepOnClient }
            }, "Value", "Label");
            }
        }

        // Method
        public ExtendedRuleDTO Convert()
        {
            // A null Delay is sent as 0. NewResultDescription, InterviewerDescription, Deleted,
            // CanBeDeleted, HasA4S and HasCAPI are not copied into the DTO.
            ExtendedRuleDTO tmpExtendedRule = new ExtendedRuleDTO
            {
                Id = Id,
                Number = Number,
                NewResult = NewResult,
                LifeState = LifeState,
                ResultsSequence = ResultsSequence,
                Callback = Callback,
                Interviewer = Interviewer,
                Delay = Delay.GetValueOrDefault(),
                Unit = Unit,
                Priority = Priority,
                PriorityType = PriorityType,
                WaveInc = WaveInc,
                ProjectId = ProjectId,
                ModifiedBy = ModifiedBy,
                Modified = Modified,
                SynchResult = SynchResult,
                DialingMode = DialingMode,
                RestrictionOverride = RestrictionOverride,
                UploadToA4S = UploadToA4S,
                PhoneCyclingBehavior = PhoneCyclingBehavior
            };

            return tmpExtendedRule;
        }

        // Validate
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Validate ResultsSequence
            if (!string.IsNullOrWhiteSpace(ResultsSequence))
            {
                // The lookup runs only for a non-blank sequence. ProjectId.Value throws
                // InvalidOperationException if ProjectId is null at that point.
                var resultCodes = MultiModeContext.Current.CallBack[ProjectId.Value].GetResultCodes();
                // The sequence is split on square brackets, asterisks and whitespace, duplicates
                // are removed, and blank pieces are dropped. For example, "[A1 B2]*A1" splits into
                // "", "A1", "B2", "", "A1", which leaves "A1" and "B2".
                var c = Regex.Split(ResultsSequence, @"[\[\]\*\s]").Distinct().Where(s => (!string.IsNullOrWhiteSpace(s)));
                // Each remaining token must match some result code Id, ignoring case under the
                // current culture. Any number of unknown tokens produces one error, attached to
                // ResultsSequence.
                if (!c.All(s => resultCodes.Any(r => r.Id.Equals(s, StringComparison.CurrentCultureIgnoreCase))))
                    yield return new ValidationResult(ErrorMessages.InvalidResultsSequence, new[] { "ResultsSequence" });
            }

            //Validate Rule DialDelay quality:
            if (Delay.HasValue && Delay.Value > 0 && Unit == 0) //Unit == 0 == Unit is used as no value (empty unit)
            {
                // A positive delay with Unit 0 fails. Delay 5 with Unit 0 gives this error, while
                // Delay 5 with Unit null does not, because null == 0 is false.
                yield return new ValidationResult(ErrorMessages.UnitDelayRequired, new[] { "Unit" });
            }
        }
    }

    /// <summary>
    /// Form data for copying extended rules from another source. Required on the nullable SourceId
    /// rejects null, and Source must be non-empty.
    /// </summary>
    public class CopyExtendedRuleModel
    {
        public CopyExtendedRuleModel()
        {
        }

        public int ProjectId { get; set; }

        [Required()]
        public int? SourceId { get; set; }
        [Required()]
        public string Source { get; set; }
    }
}
