/*
 * Holds the editable settings of a Pronto predictive module, maps them to and from ModuleDTO, and
 * requires at least one auto-dialling line group. Construction always runs the base constructor
 * and then Init, which marks the line assignment as advanced, preview and outbound and starts a
 * new Advanced model with call progress analysis enabled. A new module then gets its types from
 * SetTypes and its user list from the project's CATI user ids, while an existing module copies its
 * case server, provider, interviewer group, phone field and template values from the predictive
 * block. Convert reverses that copy, and Validate rejects a line assignment where no group has
 * AutoDial set.
 */
using Evsano.API.MultiMode;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// This class represents the Pronto Predictive dialer model used to view and edit the Pronto dialer settings.
    /// </summary>
    public class PredictiveViewModel : ProntoModel, IAdvanced, IValidatableObject
    {
        [Required]
        public int CaseServerNo { get; set; }

        [Required]
        public int CaseProviderId { get; set; }

        [Required]
        public int CaseServerId { get; set; }

        [Required]
        public string CaseServerName { get; set; }

        [Required]
        public int InterviewerGroup { get; set; }

        [Required]
        public int PhoneTemplateId { get; set; } = 0;

        [Required]
        public string PhoneTemplate { get; set; }

        public string PhoneFieldName { get; set; }
        public ProntoModuleAdvancedModel Advanced { get; set; }

        public PredictiveViewModel()
        {
            // This constructor leaves the type fields unset by SetTypes, so they hold whatever
            // values were already there.
            Init();
        }

        public PredictiveViewModel(int projectId, string sessionLanguage, SampleAssignmentModeType sampleAssignmentType, bool manualDialer = false) : base(projectId, sessionLanguage, sampleAssignmentType)
        {
            Init();
            SetTypes(manualDialer);
            // Builds the comma-separated CATI user id list: ids 1 and 6 give "1,6", and no ids
            // give an empty string.
            UsersOrGroups = string.Join(",", MultiModeContext.Current.Module[projectId].GetCatiUserIds(projectId, 0));
        }

        public PredictiveViewModel(int projectId, ModuleDTO moduleDto, SampleAssignmentModeType sampleAssignmentType) : base(projectId, moduleDto, sampleAssignmentType)
        {
            Init();
            // Every value here comes from ProntoPredictiveModule, so a DTO without that block
            // throws when this constructor runs.
            CaseServerNo = moduleDto.ProntoProperties.ProntoPredictiveModule.CaseServerNo;
            CaseProviderId = moduleDto.ProntoProperties.ProntoPredictiveModule.CaseProviderId;
            CaseServerId = moduleDto.ProntoProperties.ProntoPredictiveModule.CaseServerId;
            InterviewerGroup = moduleDto.ProntoProperties.ProntoPredictiveModule.InterviewerGroup;
            PhoneFieldName = moduleDto.ProntoProperties.ProntoPredictiveModule.PhoneFieldName;
            CaseServerName = moduleDto.ProntoProperties.ProntoPredictiveModule.CaseServerName;
            PhoneTemplate = moduleDto.ProntoProperties.PhoneTemplate;
            PhoneTemplateId = moduleDto.ProntoProperties.PhoneTemplateId;
        }

        public void Init()
        {
            // Requires LineAssignment to exist already, since Init only sets flags on it.
            LineAssignment.IsAdvanced = true;
            LineAssignment.IsPreview = true;
            LineAssignment.IsOutbound = true;

            Advanced = new ProntoModuleAdvancedModel();
            // Call progress analysis is on by default, and values loaded or posted later overwrite
            // this default.
            Advanced.CallProgressAnalysis = true;
        }

        /// <summary>
        /// Convert the view model to a ModuleDTO with the predictive module properties
        /// </summary>
        /// <returns></returns>
        public override ModuleDTO Convert()
        {
            var dto = base.Convert();

            // Overwrites any predictive block that base.Convert produced with the model's current
            // case server, provider, group and phone field values.
            dto.ProntoProperties.ProntoPredictiveModule = new ProntoPredictiveModuleDTO
            {
                CaseProviderId = CaseProviderId,
                CaseServerNo = CaseServerNo,
                CaseServerId = CaseServerId,
                InterviewerGroup = InterviewerGroup,
                PhoneFieldName = PhoneFieldName,
                CaseServerName = CaseServerName
            };

            dto.ProntoProperties.PhoneTemplate = PhoneTemplate;
            dto.ProntoProperties.PhoneTemplateId = PhoneTemplateId;

            return dto;
        }

        public ProntoModuleAdvancedDTO GetAvancedPropertiesDTO()
        {
            var advancedProperties = Advanced.Convert();
            advancedProperties.Id = this.Id;
            advancedProperties.Name = Name;
            // We are using ProntoModuleTypes.
            advancedProperties.ProntoModuleType = this.ProntoModuleType;
            advancedProperties.Type = Type;
            return advancedProperties;
        }

        public override void SetTypes(bool isManualDialer = false)
        {
            // ProntoModuleType is always Predictive and Type is always Pronto, and the
            // manual-dialer flag only reaches IsManual.
            ProntoModuleType = Evsano.API.Projects.ProntoModuleType.Predictive;
            Type = Evsano.API.Projects.ModuleType.Pronto;
            IsManual = isManualDialer;
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // The model is taken from the validation context, so validating any other type through
            // this method makes the cast throw.
            var model = (PredictiveViewModel)validationContext.ObjectInstance;

            bool isOutbound = false;
            var members = new[] { nameof(LineAssignment) };
            // For groups with AutoDial false, false, true the loop breaks at the third group and
            // no error follows, while if no group has AutoDial set, or LineGroup is empty, exactly
            // one error is produced.
            foreach (var lg in model.LineAssignment.LineGroup)
            {
                if (lg.AutoDial)
                {
                    isOutbound = true;
                    break;
                }
            }

            if (!isOutbound)
            {
                // The error names LineAssignment as its member and fills the Outbound label into
                // the message, and because of yield it runs only when the results are enumerated.
                yield return new ValidationResult(
                     string.Format(Resources.ErrorMessages.LineAssignmentTypeRequired, Resources.Labels.Outbound), members);
            }
        }
    }
}
