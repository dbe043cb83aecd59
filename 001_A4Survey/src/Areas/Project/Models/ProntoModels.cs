/*
 * Form models for the Pronto module settings of a project, one class per module kind, each paired
 * with one sub-object of ModuleDTO.ProntoProperties. The constructor taking a ModuleDTO loads a
 * model from stored settings for display, and the parameterless constructor gives MVC model
 * binding, or a fresh module, an instance to fill. After a post, Convert copies the bound values
 * into the matching module DTO for saving, turning nullable form fields into zero. Each Validate
 * returns no errors, so data-annotation attributes alone decide validity. The ACD model splits
 * second counts into minute and second fields, and the IVR model numbers its scripts through
 * shared counters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Evsano.API.Enums;
using Evsano.API.Projects.DTO;
using A4Survey;
using Resources;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// Edits ACD settings; the two durations are stored as total seconds but edited as separate
    /// minute and second fields that Convert recombines.
    /// </summary>
    public class ProntoAcdModel : IValidatableObject
    {
        /// <summary>
        /// Bounded 0 to 100, the same scale as the default of 80 set by the parameterless
        /// constructor.
        /// </summary>
        [Range(0, 100,
          ErrorMessageResourceType = typeof(ErrorMessages),
          ErrorMessageResourceName = "RangeValidation")]
        [Required(ErrorMessageResourceName = "RequiredField",
          ErrorMessageResourceType = typeof(ErrorMessages))]
        public Int32 TargetServiceLevel { get; set; }

        [Range(0, 999,
          ErrorMessageResourceType = typeof(ErrorMessages),
          ErrorMessageResourceName = "RangeValidation")]
        [Required(ErrorMessageResourceName = "RequiredField",
          ErrorMessageResourceType = typeof(ErrorMessages))]
        public Int32 MinNbAgentToTakeNewCall { get; set; }

        [Range(0, 999,
          ErrorMessageResourceType = typeof(ErrorMessages),
          ErrorMessageResourceName = "RangeValidation")]
        [Required(ErrorMessageResourceName = "RequiredField",
          ErrorMessageResourceType = typeof(ErrorMessages))]
        public Int32 MaxNbAgentToTakeNewCall { get; set; }

        /// <summary>
        /// Raw total in seconds, copied from the DTO only for reference; it carries no range check
        /// and Convert ignores it, rebuilding the total from the minute and second fields below.
        /// </summary>
        public Int32 AgentReasignementDelay { get; set; }
        /// <summary>
        /// Minutes up to 60 and seconds up to 59 (next field) cap the recombined delay at 60 * 60 +
        /// 59 = 3659 seconds.
        /// </summary>
        [Range(0, 60,
          ErrorMessageResourceType = typeof(ErrorMessages),
          ErrorMessageResourceName = "RangeValidation")]
        [Required(ErrorMessageResourceName = "RequiredField",
          ErrorMessageResourceType = typeof(ErrorMessages))]
        public Int32 AgentReasignementDelayMinutes { get; set; }
        [Range(0, 59,
          ErrorMessageResourceType = typeof(ErrorMessages),
          ErrorMessageResourceName = "RangeValidation")]
        [Required(ErrorMessageResourceName = "RequiredField",
          ErrorMessageResourceType = typeof(ErrorMessages))]
        public Int32 AgentReasignementDelaySeconds { get; set; }

        /// <summary>
        /// Same pattern as AgentReasignementDelay: Convert does not read this total and derives the
        /// saved value from the minutes and seconds fields.
        /// </summary>
        public Int32 ServiceLevelAgreement { get; set; }
        [Range(0, 60,
          ErrorMessageResourceType = typeof(ErrorMessages),
          ErrorMessageResourceName = "RangeValidation")]
        [Required(ErrorMessageResourceName = "RequiredField",
          ErrorMessageResourceType = typeof(ErrorMessages))]
        public Int32 ServiceLevelAgreementMinutes { get; set; }
        [Range(0, 59,
          ErrorMessageResourceType = typeof(ErrorMessages),
          ErrorMessageResourceName = "RangeValidation")]
        [Required(ErrorMessageResourceName = "RequiredField",
          ErrorMessageResourceType = typeof(ErrorMessages))]
        public Int32 ServiceLevelAgreementSeconds { get; set; }

        public Int32 CatiProjectId { get; set; }

        [Required(ErrorMessageResourceType = typeof(ErrorMessages),
          ErrorMessageResourceName = "RequiredField")]
        public String CatiProjectName { get; set; }

        public bool AllowSearchOnInbound { get; set; }

        /// <summary>
        /// List as loaded from the DTO, for display; Convert rebuilds the saved list from
        /// VariablesJson, not from this property.
        /// </summary>
        public IEnumerable<String> Variables { get; set; }

        /// <summary>
        /// Despite the name, holds a plain comma-joined string such as "a,b,c", built in the DTO
        /// constructor and split back on commas in Convert; a variable name containing a comma
        /// would come back as two entries.
        /// </summary>
        public String VariablesJson { get; set; }

        public string DefaultMusicFile { get; set; }

        [Required]
        public String OnHoldSoundFileFormat { get; set; }

        /// <summary>
        /// Whole minutes in a second count, by integer division: 125 gives 2.
        /// </summary>
        private int GetMinutes(int totalSeconds)
        {
            return totalSeconds / 60;
        }

        /// <summary>
        /// Seconds left over after whole minutes, equivalent to totalSeconds % 60: 125 gives 125 -
        /// 2 * 60 = 5. A negative input such as -70 gives -1 minute and -10 seconds, because C#
        /// division truncates toward zero.
        /// </summary>
        private int GetSeconds(int totalSeconds)
        {
            var minutes = totalSeconds / 60;
            return totalSeconds - minutes * 60;
        }

        /// <summary>
        /// Choices for the on-hold sound format drop-down; each get builds a new SelectList whose
        /// Value strings are what binds into OnHoldSoundFileFormat.
        /// </summary>
        public SelectList OnHoldSoundFileFormatList
        {
            get
            {
                var items = new[]
                {
                    new { Value = "VOX_6", Label = "Vox 6000Hz" },
                    new { Value = "VOX_8", Label = "Vox 8000Hz" },
                    new { Value = "WAVE_8", Label = "Wave 8000Hz" },
                    new { Value = "WAVE_11", Label = "Wave 11025Hz" }
                };

                return new SelectList(items, "Value", "Label");
            }
        }

        /// <summary>
        /// Expects moduleDto.ProntoProperties.ProntoAcdModule to be non-null, as every line
        /// dereferences it. Each duration is kept both raw and split, for example 125 seconds
        /// becomes 2 minutes and 5 seconds.
        /// </summary>
        public ProntoAcdModel(ModuleDTO moduleDto)
        {
            this.TargetServiceLevel = moduleDto.ProntoProperties.ProntoAcdModule.TargetServiceLevel;
            this.MinNbAgentToTakeNewCall = moduleDto.ProntoProperties.ProntoAcdModule.MinNbAgentToTakeNewCall;
            this.MaxNbAgentToTakeNewCall = moduleDto.ProntoProperties.ProntoAcdModule.MaxNbAgentToTakeNewCall;
            this.AgentReasignementDelay = moduleDto.ProntoProperties.ProntoAcdModule.AgentReasignementDelay;
            this.AgentReasignementDelayMinutes = GetMinutes(moduleDto.ProntoProperties.ProntoAcdModule.AgentReasignementDelay);
            this.AgentReasignementDelaySeconds = GetSeconds(moduleDto.ProntoProperties.ProntoAcdModule.AgentReasignementDelay);
            this.ServiceLevelAgreement = moduleDto.ProntoProperties.ProntoAcdModule.ServiceLevelAgreement;
            this.ServiceLevelAgreementMinutes = GetMinutes(moduleDto.ProntoProperties.ProntoAcdModule.ServiceLevelAgreement);
            this.ServiceLevelAgreementSeconds = GetSeconds(moduleDto.ProntoProperties.ProntoAcdModule.ServiceLevelAgreement);
            this.CatiProjectId = moduleDto.ProntoProperties.ProntoAcdModule.CatiProjectId;
            this.CatiProjectName = moduleDto.ProntoProperties.ProntoAcdModule.CatiProjectName;
            this.AllowSearchOnInbound = moduleDto.ProntoProperties.ProntoAcdModule.AllowSearchOnInbound;
            this.Variables = moduleDto.ProntoProperties.ProntoAcdModule.Variables;
            // Joins the variables into the comma form that the view posts back; String.Join throws
            // ArgumentNullException if Variables is null.
            this.VariablesJson = String.Join(",", moduleDto.ProntoProperties.ProntoAcdModule.Variables);
            this.DefaultMusicFile = moduleDto.ProntoProperties.ProntoAcdModule.DefaultMusicFile;
            this.OnHoldSoundFileFormat = moduleDto.ProntoProperties.ProntoAcdModule.OnHoldSoundFileFormat;
        }

        /// <summary>
        /// Defaults for a new ACD module. Since Convert only reads the split fields, these produce
        /// an agent reassignment delay of 0 * 60 + 10 = 10 seconds and a service level agreement of
        /// 5 * 60 + 0 = 300 seconds; the raw ServiceLevelAgreement of 5 does not reach the DTO.
        /// </summary>
        public ProntoAcdModel()
        {
            this.TargetServiceLevel = 80;
            this.AgentReasignementDelaySeconds = 10;
            this.ServiceLevelAgreement = 5;
            this.ServiceLevelAgreementMinutes = 5;
        }

        /// <summary>
        /// Builds the DTO from the bound values, the reverse of the DTO constructor for every field
        /// except the raw totals, which are recomputed.
        /// </summary>
        public ProntoAcdModuleDTO Convert()
        {
            var prdo = new ProntoAcdModuleDTO();
            prdo.TargetServiceLevel = this.TargetServiceLevel;
            prdo.MinNbAgentToTakeNewCall = this.MinNbAgentToTakeNewCall;
            prdo.MaxNbAgentToTakeNewCall = this.MaxNbAgentToTakeNewCall;
            // Recombines minutes and seconds into total seconds, for example 2 and 5 give 125.
            prdo.AgentReasignementDelay = (this.AgentReasignementDelayMinutes * 60) + this.AgentReasignementDelaySeconds;
            prdo.ServiceLevelAgreement = (this.ServiceLevelAgreementMinutes * 60) + this.ServiceLevelAgreementSeconds;
            prdo.CatiProjectId = this.CatiProjectId;
            prdo.CatiProjectName = this.CatiProjectName;
            prdo.AllowSearchOnInbound = this.AllowSearchOnInbound;
            // A null string yields an empty list, but an empty string yields a list with one empty
            // entry, because "".Split(',') returns a single empty string.
            prdo.Variables = VariablesJson != null ? VariablesJson.Split(',').ToList() : new List<string>();
            prdo.DefaultMusicFile = this.DefaultMusicFile;
            prdo.OnHoldSoundFileFormat = this.OnHoldSoundFileFormat;
            return prdo;
        }

        /// <summary>
        /// An iterator with only yield break returns an empty sequence, so only the attributes
        /// above report errors.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            yield break;
        }
    }

    /// <summary>
    /// Hybrid settings; the numeric fields are nullable so that empty form inputs bind to null
    /// instead of failing, and Convert turns each null into 0.
    /// </summary>
    public class ProntoHybridModel : IValidatableObject
    {
        public int? CaseServerNo { get; set; }

        public string CaseServerName { get; set; }

        public int? CaseServerId { get; set; }

        public int? InterviewerGroup { get; set; }

        public string PhoneFieldName { get; set; }

        public ProntoHybridModel() { }

        /// <summary>
        /// GetValueOrDefault maps an unset case server number, id or interviewer group to 0 in the
        /// DTO.
        /// </summary>
        public ProntoHybridModuleDTO Convert()
        {
            var pphm = new ProntoHybridModuleDTO();
            pphm.CaseServerNo =  CaseServerNo.GetValueOrDefault();
            pphm.CaseServerName = this.CaseServerName;
            pphm.CaseServerId = CaseServerId.GetValueOrDefault();
            pphm.PhoneFieldName = this.PhoneFieldName;
            pphm.InterviewerGroup = InterviewerGroup.GetValueOrDefault();
            return pphm;
        }

        /// <summary>
        /// Expects ProntoProperties.ProntoHybridModule to be present on the DTO.
        /// </summary>
        public ProntoHybridModel(ModuleDTO moduleDto)
        {
            CaseServerNo = moduleDto.ProntoProperties.ProntoHybridModule.CaseServerNo;

            CaseServerName = moduleDto.ProntoProperties.ProntoHybridModule.CaseServerName;
            CaseServerId = moduleDto.ProntoProperties.ProntoHybridModule.CaseServerId;
            PhoneFieldName = moduleDto.ProntoProperties.ProntoHybridModule.PhoneFieldName;
            InterviewerGroup = moduleDto.ProntoProperties.ProntoHybridModule.InterviewerGroup;
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }

    /// <summary>
    /// Id and Position are excluded from binding, and private, so posted data cannot set the
    /// counters used to number IVR scripts.
    /// </summary>
    [BindAttribute(Exclude = "Id,Position")]
    public class ProntoIvrModel : IValidatableObject
    {
        public IEnumerable<IvrScriptModel> IvrScripts { get; set; }
        private int Id { get; set; }
        private int Position { get; set; }
        /// <summary>
        /// Starts numbering at 1 and gives an empty list so Convert and views work on a new module.
        /// </summary>
        public ProntoIvrModel()
        {
            Id = 1;
            Position = 1;
            IvrScripts = new List<IvrScriptModel>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the counters start at 1 before scripts are
        /// numbered.
        /// </summary>
        public ProntoIvrModel(ModuleDTO moduleDto) : this()
        {
            // Select is deferred: the lambda, and its Id++ and Position++, run only when
            // IvrScripts is enumerated, and they run again on each enumeration. With three
            // scripts, the first pass numbers them 1, 2 and 3 and leaves both counters at 4; a
            // second pass numbers them 4, 5 and 6.
            this.IvrScripts = moduleDto.ProntoProperties.ProntoIvrModule.IvrScripts.Select(ivrScript => new IvrScriptModel()
            {
                Id = Id++,
                Position = Position++,
                Dnis = ivrScript.Dnis,
                ScriptName = ivrScript.ScriptName,
                MaxLines = ivrScript.MaxLines,
                ObjectState = ObjectState.Existing,
            });
        }

        /// <summary>
        /// Returns a blank script row numbered from the current counters, without advancing them.
        /// The numbers follow the loaded scripts only if IvrScripts has already been enumerated:
        /// after three scripts it gets 4 and 4, before enumeration it gets 1 and 1.
        /// </summary>
        public IvrScriptModel GetEmptyIvrScriptTemplate()
        {
            return new IvrScriptModel(Id, Position) {
                Dnis = "DNIS",
                MaxLines = 0,
                ScriptName = string.Empty,
            };
        }

        /// <summary>
        /// Builds the module DTO from the bound scripts, copying only Dnis, ScriptName and
        /// MaxLines; ids, positions and states do not reach the DTO.
        /// </summary>
        public ProntoIvrModuleDTO Convert()
        {
            var ivrModuleDto = new ProntoIvrModuleDTO();
            // A post with no script rows can bind IvrScripts to null; the DTO is then returned
            // without scripts.
            if (this.IvrScripts != null)
            {
                // A row is dropped only when it is both marked Deleted and has a null or empty
                // ScriptName; a Deleted row with a name, and every non-Deleted row, is copied.
                foreach (var ivrScript in this.IvrScripts.Where(ivrScript => ivrScript.ObjectState != ObjectState.Deleted || !string.IsNullOrEmpty(ivrScript.ScriptName)))
                {
                    ivrModuleDto.IvrScripts.Add(new IvrScriptDTO()
                    {
                        Dnis = ivrScript.Dnis,
                        ScriptName = ivrScript.ScriptName,
                        MaxLines = ivrScript.MaxLines,
                    });
                }
            }
            return ivrModuleDto;
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }

    /// <summary>
    /// Inbound IVRMM settings; Convert sends back the same fields as loaded, plus the display names
    /// and the looked-up language name.
    /// </summary>
    public class ProntoIvrmmInboudModel : IValidatableObject
    {
        public String Language { get; set; }

        public int IvrmmServerNo { get; set; }

        public int AssociateAcdProjectId { get; set; }

        /// <summary>
        /// Nullable so an unselected questionnaire binds as null; Convert sends it as 0.
        /// </summary>
        public int? QuestionnaireId { get; set; }

        public int InterviewerProjectId { get; set; }

        public int IvrMMProviderId { get; set; }


        public String QuestionnaireName { get; set; }

        public String IvrmmServerName { get; set; }

        public String AssociateAcdProjectName { get; set; }

        public String LanguageName { get; set; }

        public ProntoIvrmmInboudModel() { }

        /// <summary>
        /// Expects ProntoProperties.ProntoIvrmmInboudModule to be present and its Language to be
        /// non-null, since ToLower is called on it.
        /// </summary>
        public ProntoIvrmmInboudModel(ModuleDTO moduleDto)
        {
            this.Language = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.Language;
            this.IvrMMProviderId = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.IvrMMProviderId;
            this.IvrmmServerNo = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.IvrmmServerNo;
            this.QuestionnaireId = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.QuestionnaireId;
            this.AssociateAcdProjectId = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.AssociateAcdProjectId;
            this.InterviewerProjectId = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.InterviewerProjectId;
            this.QuestionnaireName = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.QuestionnaireName;
            this.IvrmmServerName = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.IvrmmServerName;
            this.AssociateAcdProjectName = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.AssociateAcdProjectName;
            // Looks up a display name under the key "Name_" plus the lower-cased code, so "EN"
            // reads "Name_en"; ResourceManager.GetString returns null when no such key exists.
            this.LanguageName = Languages.ResourceManager.GetString("Name_" + this.Language.ToLower());
        }

        /// <summary>
        /// QuestionnaireId ?? 0 turns an unset questionnaire into 0; LanguageName is sent as it
        /// stands and is not looked up again here.
        /// </summary>
        public ProntoIvrmmInboudModuleDTO Convert()
        {
            return new ProntoIvrmmInboudModuleDTO
            {
                Language = Language,
                IvrmmServerNo = IvrmmServerNo,
                AssociateAcdProjectId = AssociateAcdProjectId,
                QuestionnaireId = QuestionnaireId ?? 0,
                InterviewerProjectId = InterviewerProjectId,
                IvrMMProviderId = IvrMMProviderId,
                QuestionnaireName = QuestionnaireName,
                IvrmmServerName = IvrmmServerName,
                AssociateAcdProjectName = AssociateAcdProjectName,
                LanguageName = LanguageName,
            };
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }

    /// <summary>
    /// List-cleaning settings, copied field by field between the form and the module DTO.
    /// </summary>
    public class ProntoListCleaningModel : IValidatableObject
    {
        public int IvrmmServerNo { get; set; }

        /// <summary>
        /// Not set by the DTO constructor, so it keeps 0 unless model binding supplies it, and
        /// Convert sends that value.
        /// </summary>
        public int CaseServerId { get; set; }

        public int CaseServerNo { get; set; }

        public string CaseServerName { get; set; }

        public int InterviewerGroup { get; set; }

        public string PhoneFieldName { get; set; }

        public int InterviewerProjectId { get; set; }

        public int IvrMMProviderId { get; set; }

        public string IvrmmServerName { get; set; }

        public String NisFilterConnectMsg { get; set; }

        public int NisFilterRingTime { get; set; }

        public ProntoListCleaningModel() { }

        /// <summary>
        /// Expects ProntoProperties.ProntoListCleaningModule to be present.
        /// </summary>
        public ProntoListCleaningModel(ModuleDTO moduleDto)
        {
            this.IvrMMProviderId = moduleDto.ProntoProperties.ProntoListCleaningModule.IvrMMProviderId;
            this.IvrmmServerNo = moduleDto.ProntoProperties.ProntoListCleaningModule.IvrmmServerNo;
            this.InterviewerProjectId = moduleDto.ProntoProperties.ProntoListCleaningModule.InterviewerProjectId;
            this.CaseServerNo = moduleDto.ProntoProperties.ProntoListCleaningModule.CaseServerNo;
            this.InterviewerGroup = moduleDto.ProntoProperties.ProntoListCleaningModule.InterviewerGroup;
            this.PhoneFieldName = moduleDto.ProntoProperties.ProntoListCleaningModule.PhoneFieldName;
            this.IvrmmServerName = moduleDto.ProntoProperties.ProntoListCleaningModule.IvrmmServerName;
            this.CaseServerName = moduleDto.ProntoProperties.ProntoListCleaningModule.CaseServerName;
            this.NisFilterConnectMsg = moduleDto.ProntoProperties.ProntoListCleaningModule.NisFilterConnectMsg;
            this.NisFilterRingTime = moduleDto.ProntoProperties.ProntoListCleaningModule.NisFilterRingTime;
        }

        /// <summary>
        /// CaseServerName is loaded for display but is not among the fields set on the returned
        /// DTO.
        /// </summary>
        public ProntoListCleaningModuleDTO Convert()
        {
            return new ProntoListCleaningModuleDTO
            {
                IvrmmServerNo = IvrmmServerNo,
                CaseServerId = CaseServerId,
                CaseServerNo = CaseServerNo,
                InterviewerGroup = InterviewerGroup,
                PhoneFieldName = PhoneFieldName,
                InterviewerProjectId = InterviewerProjectId,
                IvrMMProviderId = IvrMMProviderId,
                IvrmmServerName = IvrmmServerName,
                NisFilterConnectMsg = NisFilterConnectMsg,
                NisFilterRingTime = NisFilterRingTime
            };
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }
    /// <summary>
    /// Outbound IVRMM settings; like the inbound model, plus case server fields, and it derives
    /// LanguageName the same way.
    /// </summary>
    public class ProntoIvrmmOutboundModel : IValidatableObject
    {
        public String Language { get; set; }

        public int IvrmmServerNo { get; set; }

        public int? QuestionnaireId { get; set; }

        public int AssociateAcdProjectId { get; set; }

        /// <summary>
        /// Nullable so an empty form value binds as null; the DTO constructor does not set it, and
        /// Convert sends null as 0.
        /// </summary>
        public int? CaseServerId { get; set; }

        public int CaseServerNo { get; set; }

        public string CaseServerName { get; set; }

        public int InterviewerGroup { get; set; }

        public string PhoneFieldName { get; set; }

        public int InterviewerProjectId { get; set; }

        /// <summary>
        /// Not read from the DTO in the constructor, so Convert sends whatever model binding
        /// supplied, or 0.
        /// </summary>
        public int CaseProviderId { get; set; }

        public int IvrMMProviderId { get; set; }


        public String QuestionnaireName { get; set; }

        public String IvrmmServerName { get; set; }

        public String AssociateAcdProjectName { get; set; }

        public String LanguageName { get; set; }

        public ProntoIvrmmOutboundModel() { }

        /// <summary>
        /// Expects ProntoProperties.ProntoIvrmmOutboundModule to be present with a non-null
        /// Language.
        /// </summary>
        public ProntoIvrmmOutboundModel(ModuleDTO moduleDto)
        {
            this.Language = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.Language;
            this.IvrMMProviderId = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.IvrMMProviderId;
            this.IvrmmServerNo = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.IvrmmServerNo;
            this.QuestionnaireId = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.QuestionnaireId;
            this.AssociateAcdProjectId = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.AssociateAcdProjectId;
            this.InterviewerProjectId = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.InterviewerProjectId;
            this.CaseServerNo = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.CaseServerNo;
            this.InterviewerGroup = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.InterviewerGroup;
            this.PhoneFieldName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.PhoneFieldName;
            this.QuestionnaireName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.QuestionnaireName;
            this.IvrmmServerName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.IvrmmServerName;
            this.AssociateAcdProjectName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.AssociateAcdProjectName;
            // Same resource lookup as the inbound model: key "Name_" plus the lower-cased language
            // code.
            this.LanguageName = Languages.ResourceManager.GetString("Name_" + this.Language.ToLower());
            this.CaseServerName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.CaseServerName;
        }

        /// <summary>
        /// Both nullable ids become 0 when unset; every other field is copied as bound.
        /// </summary>
        public ProntoIvrmmOutboundModuleDTO Convert()
        {
            return new ProntoIvrmmOutboundModuleDTO
            {
                Language = this.Language,
                IvrmmServerNo = this.IvrmmServerNo,
                QuestionnaireId = this.QuestionnaireId ?? 0,
                AssociateAcdProjectId = this.AssociateAcdProjectId,
                CaseServerId = this.CaseServerId ?? 0,
                CaseServerNo = this.CaseServerNo,
                InterviewerGroup = this.InterviewerGroup,
                PhoneFieldName = this.PhoneFieldName,
                InterviewerProjectId = this.InterviewerProjectId,
                CaseProviderId = this.CaseProviderId,
                IvrMMProviderId = this.IvrMMProviderId,
                QuestionnaireName = this.QuestionnaireName,
                IvrmmServerName = this.IvrmmServerName,
                AssociateAcdProjectName = this.AssociateAcdProjectName,
                LanguageName = this.LanguageName,
            };
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }

    /// <summary>
    /// Non-predictive dialling settings; plain field-for-field copies in both directions.
    /// </summary>
    public class ProntoNonPredictiveModel : IValidatableObject
    {
        public int CaseServerNo { get; set; }
        public int CaseProviderId { get; set; }
        public int CaseServerId { get; set; }
        public int InterviewerGroup { get; set; }
        public string PhoneFieldName { get; set; }
        public string CaseServerName { get; set; }

        public ProntoNonPredictiveModel() { }

        /// <summary>
        /// Expects ProntoProperties.ProntoNonPredictiveModule to be present.
        /// </summary>
        public ProntoNonPredictiveModel(ModuleDTO moduleDto)
        {
            this.CaseServerNo = moduleDto.ProntoProperties.ProntoNonPredictiveModule.CaseServerNo;
            this.CaseProviderId = moduleDto.ProntoProperties.ProntoNonPredictiveModule.CaseProviderId;
            this.CaseServerId = moduleDto.ProntoProperties.ProntoNonPredictiveModule.CaseServerId;
            this.InterviewerGroup = moduleDto.ProntoProperties.ProntoNonPredictiveModule.InterviewerGroup;
            this.PhoneFieldName = moduleDto.ProntoProperties.ProntoNonPredictiveModule.PhoneFieldName;
            this.CaseServerName = moduleDto.ProntoProperties.ProntoNonPredictiveModule.CaseServerName;
        }

        public ProntoNonPredictiveModuleDTO Convert()
        {
            return new ProntoNonPredictiveModuleDTO
            {
                CaseProviderId = CaseProviderId,
                CaseServerNo = CaseServerNo,
                CaseServerId = CaseServerId,
                InterviewerGroup = InterviewerGroup,
                PhoneFieldName = PhoneFieldName,
                CaseServerName = CaseServerName
            };
        }


        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }

    /// <summary>
    /// Predictive dialling settings, with the same six fields and mapping as the non-predictive
    /// model but read from and written to the predictive module DTO.
    /// </summary>
    public class ProntoPredictiveModel : IValidatableObject
    {
        public int CaseServerNo { get; set; }
        public int CaseProviderId { get; set; }
        public int CaseServerId { get; set; }
        public int InterviewerGroup { get; set; }
        public string PhoneFieldName { get; set; }
        public string CaseServerName { get; set; }

        public ProntoPredictiveModel() { }

        /// <summary>
        /// Expects ProntoProperties.ProntoPredictiveModule to be present.
        /// </summary>
        public ProntoPredictiveModel(ModuleDTO moduleDto)
        {
            this.CaseServerNo = moduleDto.ProntoProperties.ProntoPredictiveModule.CaseServerNo;
            this.CaseProviderId = moduleDto.ProntoProperties.ProntoPredictiveModule.CaseProviderId;
            this.CaseServerId = moduleDto.ProntoProperties.ProntoPredictiveModule.CaseServerId;
            this.InterviewerGroup = moduleDto.ProntoProperties.ProntoPredictiveModule.InterviewerGroup;
            this.PhoneFieldName = moduleDto.ProntoProperties.ProntoPredictiveModule.PhoneFieldName;
            this.CaseServerName = moduleDto.ProntoProperties.ProntoPredictiveModule.CaseServerName;
        }

        public ProntoPredictiveModuleDTO Convert()
        {
            return new ProntoPredictiveModuleDTO
            {
                CaseProviderId = CaseProviderId,
                CaseServerNo = CaseServerNo,
                CaseServerId = CaseServerId,
                InterviewerGroup = InterviewerGroup,
                PhoneFieldName = PhoneFieldName,
                CaseServerName = CaseServerName
            };
        }


        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }

    /// <summary>
    /// Manual dialling settings; case server number and interviewer group are nullable for empty
    /// form inputs, while CaseServerId is a plain int.
    /// </summary>
    public class ProntoManualModel : IValidatableObject
    {
        public int? CaseServerNo { get; set; }

        public string CaseServerName { get; set; }

        public int CaseServerId { get; set; }

        public int? InterviewerGroup { get; set; }

        public string PhoneFieldName { get; set; }

        public ProntoManualModel() { }

        /// <summary>
        /// Expects ProntoProperties.ProntoManualModule to be present.
        /// </summary>
        public ProntoManualModel(ModuleDTO moduleDto)
        {
            CaseServerNo = moduleDto.ProntoProperties.ProntoManualModule.CaseServerNo;
            CaseServerName = moduleDto.ProntoProperties.ProntoManualModule.CaseServerName;
            CaseServerId = moduleDto.ProntoProperties.ProntoManualModule.CaseServerId;
            PhoneFieldName = moduleDto.ProntoProperties.ProntoManualModule.PhoneFieldName;
            InterviewerGroup = moduleDto.ProntoProperties.ProntoManualModule.InterviewerGroup;
        }

        /// <summary>
        /// Unset nullable fields are sent as 0 through GetValueOrDefault.
        /// </summary>
        public ProntoManualModuleDTO Convert()
        {
            return new ProntoManualModuleDTO
            {
                CaseServerNo = CaseServerNo.GetValueOrDefault(),
                CaseServerName = CaseServerName,
                CaseServerId = CaseServerId,
                InterviewerGroup = InterviewerGroup.GetValueOrDefault(),
                PhoneFieldName = PhoneFieldName
            };
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }

    /// <summary>
    /// Preview settings, holding only the linked project id and name.
    /// </summary>
    public class ProntoPreviewModel : IValidatableObject
    {
        public int CatiProjectId { get; set; }

        public string CatiProjectName { get; set; }

        public ProntoPreviewModel() { }

        /// <summary>
        /// Expects ProntoProperties.ProntoPreviewModule to be present.
        /// </summary>
        public ProntoPreviewModel(ModuleDTO moduleDto)
        {
            CatiProjectId = moduleDto.ProntoProperties.ProntoPreviewModule.CatiProjectId;
            CatiProjectName = moduleDto.ProntoProperties.ProntoPreviewModule.CatiProjectName;
        }

        public ProntoPreviewModuleDTO Convert()
        {
            return new ProntoPreviewModuleDTO
            {
                CatiProjectId = CatiProjectId,
                CatiProjectName = CatiProjectName,
            };
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }
}
