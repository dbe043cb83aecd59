/*
 * Holds the editable settings of a Pronto preview module, maps them to and from ModuleDTO, and
 * requires at least one line group with preview calling. The constructors run Init after the base
 * constructor, which marks the line assignment as advanced and preview and enables call progress
 * analysis in a new Advanced model. The new-module path sets the types but does not load CATI user
 * ids, while the ModuleDTO path copies the CATI project and phone template values and records the
 * sample assignment mode. Convert writes the CATI project block back, and Validate checks the
 * PreviewCall flags.
 */
using Evsano.API.MultiMode;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using System.Linq.Expressions;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// This class represents the Preview Module model used to view and edit the Preview Module dialer settings.
    /// </summary>
    public class PreviewViewModel : ProntoModel, IAdvanced, IValidatableObject
    {
        /// <summary>
        /// Unlike CatiProjectName, this field carries no [Required] attribute.
        /// </summary>
        public int CatiProjectId { get; set; }

        [Required]
        public string CatiProjectName { get; set; }

        [Required]
        public int PhoneTemplateId { get; set; } = 0;

        [Required]
        public string PhoneTemplate { get; set; }

        public ProntoModuleAdvancedModel Advanced { get; set; }

        public PreviewViewModel()
        {
            // This constructor runs only Init, so SetTypes is not applied here.
            Init();
        }

        public PreviewViewModel(int projectId, string sessionLanguage, SampleAssignmentModeType sampleAssignmentType, bool manualDialer = false) : base(projectId, sessionLanguage, sampleAssignmentType)
        {
            Init();
            SetTypes(manualDialer);
        }

        public PreviewViewModel(int projectId, ModuleDTO moduleDto, SampleAssignmentModeType sampleAssignmentType) : base(projectId, moduleDto, sampleAssignmentType)
        {
            Init();
            // Reads from ProntoPreviewModule, so the incoming DTO must contain that block.
            CatiProjectId = moduleDto.ProntoProperties.ProntoPreviewModule.CatiProjectId;
            CatiProjectName = moduleDto.ProntoProperties.ProntoPreviewModule.CatiProjectName;
            PhoneTemplate = moduleDto.ProntoProperties.PhoneTemplate;
            PhoneTemplateId = moduleDto.ProntoProperties.PhoneTemplateId;
            PhoneTemplate = moduleDto.ProntoProperties.PhoneTemplate;
            PhoneTemplateId = moduleDto.ProntoProperties.PhoneTemplateId;
            // Copies the sample assignment mode passed to this constructor into
            // ProjectSampleAssignmenMode.
            ProjectSampleAssignmenMode = sampleAssignmentType;
        }

        public void Init()
        {
            // LineAssignment must already exist when Init runs, because Init sets its flags
            // directly.
            LineAssignment.IsAdvanced = true;
            LineAssignment.IsPreview = true;

            Advanced = new ProntoModuleAdvancedModel();
            // Call progress analysis starts enabled, and loaded or posted advanced values replace
            // this default.
            Advanced.CallProgressAnalysis = true;
        }

        /// <summary>
        /// Convert the view model to a ModuleDTO with the preview module properties
        /// </summary>
        /// <returns></returns>
        public override ModuleDTO Convert()
        {
            var dto = base.Convert();

            // Replaces any preview block that base.Convert produced with one holding only the CATI
            // project id and name.
            dto.ProntoProperties.ProntoPreviewModule = new ProntoPreviewModuleDTO
            {
                CatiProjectId = CatiProjectId,
                CatiProjectName = CatiProjectName
            };

            dto.ProntoProperties.PhoneTemplate = PhoneTemplate;
            dto.ProntoProperties.PhoneTemplateId = PhoneTemplateId;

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
            // Type is always Pronto and ProntoModuleType always Preview, while the flag sets only
            // IsManual.
            Type = Evsano.API.Projects.ModuleType.Pronto;
            ProntoModuleType = Evsano.API.Projects.ProntoModuleType.Preview;
            IsManual = isManualDialer;
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Reads the model from the validation context, so the instance being validated must be
            // a PreviewViewModel or the cast throws.
            var model = (PreviewViewModel)validationContext.ObjectInstance;

            bool isPreviewCall = false;
            var members = new[] { nameof(LineAssignment) };
            // Ends at the first group with PreviewCall set: for false, true the scan stops at the
            // second group with no error, while an empty LineGroup yields an error.
            foreach (var lg in model.LineAssignment.LineGroup)
            {
                if (lg.PreviewCall)
                {
                    isPreviewCall = true;
                    break;
                }
            }

            if (!isPreviewCall)
            {
                // The one error is tied to LineAssignment, with the Preview label filled into the
                // message, and it is produced only when the results are enumerated.
                yield return new ValidationResult(string.Format(Resources.ErrorMessages.LineAssignmentTypeRequired, Resources.Labels.Preview), members);
            }
        }
    }
}
