/*
 * Holds the settings of a Pronto hybrid module (case server, interviewer group, phone field and
 * phone template) and moves them between a ModuleDTO and the form. A new module runs Init, then
 * SetTypes, then fills UsersOrGroups from the project's CATI user ids. An existing module runs
 * Init and copies the hybrid block and phone template out of the DTO. Convert reverses that copy
 * on top of the base DTO, GetAvancedPropertiesDTO sends the advanced settings with this module's
 * identity, and Validate requires at least one auto-dial and at least one preview line group.
 */
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class HybridViewModel : ProntoModel, IAdvanced, IValidatableObject
    {
        #region Constructor
        public HybridViewModel() { Init(); }

        public HybridViewModel(int projectId, string sessionLanguage, SampleAssignmentModeType sampleAssignmentType, bool manualDialer = false)
            : base(projectId, sessionLanguage, sampleAssignmentType)
        {
            this.Init();
            this.SetTypes(manualDialer);
            // The returned CATI user ids are joined with commas, so ids 3 and 7 become "3,7", and
            // an empty result gives an empty string.
            this.UsersOrGroups = string.Join(",", Evsano.Data.MultiModeContext.Current.Module[projectId].GetCatiUserIds(projectId, 0));
        }

        public HybridViewModel(int projectId, ModuleDTO moduleDto, SampleAssignmentModeType sampleAssignmentType)
            : base(projectId, moduleDto, sampleAssignmentType)
        {
            // Init runs before the DTO values are copied, so Advanced is set after loading. This
            // path never calls SetTypes, so the type fields are not assigned here.
            this.Init();
            this.CaseServerId = moduleDto.ProntoProperties.ProntoHybridModule.CaseServerId;
            this.CaseServerName = moduleDto.ProntoProperties.ProntoHybridModule.CaseServerName;
            this.CaseServerNo = moduleDto.ProntoProperties.ProntoHybridModule.CaseServerNo;
            this.InterviewerGroup = moduleDto.ProntoProperties.ProntoHybridModule.InterviewerGroup;
            this.PhoneFieldName = moduleDto.ProntoProperties.ProntoHybridModule.PhoneFieldName;
            // The phone template pair sits on ProntoProperties itself rather than in the hybrid
            // block, and Convert writes it back to the same place.
            this.PhoneTemplate = moduleDto.ProntoProperties.PhoneTemplate;
            this.PhoneTemplateId = moduleDto.ProntoProperties.PhoneTemplateId;
        }

        public void Init()
        {
            this.LineAssignment.IsAdvanced = true;
            this.LineAssignment.IsOutbound = true;
            this.LineAssignment.IsPreview = true;
            // Each call replaces Advanced with a fresh model, and GetAvancedPropertiesDTO relies
            // on it being set.
            Advanced = new ProntoModuleAdvancedModel();
        }
        #endregion

        /// <summary>
        /// Type stays Pronto whether or not the dialer is manual. Only IsManual changes.
        /// </summary>
        public override void SetTypes(bool isManualDialer = false)
        {
            ProntoModuleType = ProntoModuleType.Hybrid;
            Type = ModuleType.Pronto;
            IsManual = isManualDialer;
        }

        public override ModuleDTO Convert()
        {
            // base.Convert must run first, because the hybrid block and phone template are written
            // onto the ProntoProperties of the DTO it returns.
            var projectDto = base.Convert();
            //add Properties
            projectDto.ProntoProperties.ProntoHybridModule = new ProntoHybridModuleDTO
            {
                CaseServerId = CaseServerId,
                CaseServerName = CaseServerName,
                CaseServerNo = CaseServerNo,
                InterviewerGroup = InterviewerGroup,
                PhoneFieldName = PhoneFieldName
            };

            projectDto.ProntoProperties.PhoneTemplate = this.PhoneTemplate;
            projectDto.ProntoProperties.PhoneTemplateId = this.PhoneTemplateId;
            return projectDto;
        }

        public ProntoModuleAdvancedDTO GetAvancedPropertiesDTO()
        {
            // The advanced DTO is built from Advanced alone, then stamped with this model's Id,
            // Name and both type values as they stand at call time.
            ProntoModuleAdvancedDTO advancedDto = Advanced.Convert();
            advancedDto.Id = Id;
            advancedDto.Name = Name;
            advancedDto.ProntoModuleType = ProntoModuleType;
            advancedDto.Type = Type;
            return advancedDto;
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // The instance comes from the validation context and is cast, so validating an object
            // of any other type throws InvalidCastException.
            var currentObject = (HybridViewModel)validationContext.ObjectInstance;
            var validationResults = new List<ValidationResult>();
            bool isAtLeastOneOutboundSelected = false;
            bool isAtLeastOnePreviewSelected = false;
            // One group can satisfy both checks. With two groups, one with only AutoDial and one
            // with neither flag, only the preview error is added; an empty LineGroup adds both
            // errors.
            foreach (var item in currentObject.LineAssignment.LineGroup)
            {
                if (item.AutoDial)
                {
                    isAtLeastOneOutboundSelected = true;
                }
                if (item.PreviewCall)
                {
                    isAtLeastOnePreviewSelected = true;
                }
            }
            if (isAtLeastOneOutboundSelected == false)
            {
                // The error is keyed to "LineAssignment.IsOutbound" so it is shown by that field;
                // the preview error uses "LineAssignment.IsPreview" the same way.
                validationResults.Add(new ValidationResult(string.Format(ErrorMessages.LineAssignmentTypeRequired, Labels.Outbound), new[] { nameof(LineAssignment) + "." + nameof(LineAssignment.IsOutbound) }));
            }
            if (isAtLeastOnePreviewSelected == false)
            {
                validationResults.Add(new ValidationResult(string.Format(ErrorMessages.LineAssignmentTypeRequired, Labels.Preview), new[] { nameof(LineAssignment) + "." + nameof(LineAssignment.IsPreview) }));
            }
            foreach (var item in validationResults)
            {
                yield return item;
            }
        }

        #region Properties
        #region OutBound

        [Required]
        public int InterviewerGroup { get; set; }

        #endregion
        #region Inbound stuff
        [Required]
        public int CaseServerId { get; set; }

        [Required]
        public string CaseServerName { get; set; }

        [Required]
        public int CaseServerNo { get; set; }

        public string PhoneFieldName { get; set; }

        [Required]
        public int PhoneTemplateId { get; set; }

        [Required]
        public string PhoneTemplate { get; set; }
        #endregion
        public ProntoModuleAdvancedModel Advanced { get; set; }
        #endregion Properties
    }
}
