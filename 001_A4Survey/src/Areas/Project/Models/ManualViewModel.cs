/*
 * Holds the editable settings of a Pronto manual module and maps them to and from ModuleDTO. Each
 * constructor runs Init after the base constructor. The new-module constructor then calls SetTypes
 * and loads the CATI user ids, while the ModuleDTO constructor copies the case server, interviewer
 * group, phone field and template values. Convert and GetAvancedPropertiesDTO turn the edited
 * model back into the main DTO and the advanced-settings DTO.
 */
using Evsano.API.MultiMode;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// This class represents the manual module model used to view and edit the manual dialer settings.
    /// </summary>
    public class ManualViewModel : ProntoModel, IAdvanced
    {
        [Required]
        public int CaseServerNo { get; set; }

        [Required]
        public string CaseServerName { get; set; }

        [Required]
        public int CaseServerId { get; set; }


        [Required]
        public int PhoneTemplateId { get; set; } = 0;

        [Required]
        public string PhoneTemplate { get; set; }

        public int InterviewerGroup { get; set; }

        public string PhoneFieldName { get; set; }

        public ProntoModuleAdvancedModel Advanced { get; set; }
        public ManualViewModel()
        {
            // This constructor does not call SetTypes, so Type, ProntoModuleType and IsManual keep
            // the values they already had.
            Init();
        }

        public ManualViewModel(int projectId, string sessionLanguage, SampleAssignmentModeType sampleAssignmentType, bool manualDialer = false) : base(projectId, sessionLanguage, sampleAssignmentType)
        {
            Init();
            SetTypes(manualDialer);
            // Joins the project's CATI user ids with commas: ids 4 and 9 give "4,9", and an empty
            // list gives an empty string.
            UsersOrGroups = string.Join(",", MultiModeContext.Current.Module[projectId].GetCatiUserIds(projectId, 0));
        }

        public ManualViewModel(int projectId, ModuleDTO moduleDto, SampleAssignmentModeType sampleAssignmentType) : base(projectId, moduleDto, sampleAssignmentType)
        {
            Init();
            PhoneTemplate = moduleDto.ProntoProperties.PhoneTemplate;
            PhoneTemplateId = moduleDto.ProntoProperties.PhoneTemplateId;
            CaseServerId = moduleDto.ProntoProperties.ProntoManualModule.CaseServerId;
            CaseServerName = moduleDto.ProntoProperties.ProntoManualModule.CaseServerName;
            CaseServerNo = moduleDto.ProntoProperties.ProntoManualModule.CaseServerNo;
            InterviewerGroup = moduleDto.ProntoProperties.ProntoManualModule.InterviewerGroup;
            PhoneFieldName = moduleDto.ProntoProperties.ProntoManualModule.PhoneFieldName;
        }

        public void Init()
        {
            // Init dereferences LineAssignment, so the base constructor must already have created
            // it, and calling Init again discards any edited Advanced settings.
            Advanced = new ProntoModuleAdvancedModel();
            LineAssignment.IsAdvanced = true;
            LineAssignment.IsPreview = true;
        }

        /// <summary>
        /// Convert the view model to a ModuleDTO with the manual module properties
        /// </summary>
        /// <returns></returns>
        public override ModuleDTO Convert()
        {
            var dto = base.Convert();

            // Replaces any manual-module block that base.Convert produced with a new one built
            // from this model's fields.
            dto.ProntoProperties.ProntoManualModule = new ProntoManualModuleDTO
            {
                CaseServerId = CaseServerId,
                CaseServerName = CaseServerName,
                CaseServerNo = CaseServerNo,
                InterviewerGroup = InterviewerGroup,
                PhoneFieldName = PhoneFieldName
            };

            dto.ProntoProperties.PhoneTemplate = PhoneTemplate;
            dto.ProntoProperties.PhoneTemplateId = PhoneTemplateId;

            return dto;
        }

        public ProntoModuleAdvancedDTO GetAvancedPropertiesDTO()
        {
            var advancedProperties = Advanced.Convert();
            // Stamps this module's Id, Name and both type values onto the advanced DTO so that it
            // describes the same module.
            advancedProperties.Id = this.Id;
            advancedProperties.Name = Name;
            // We are using ProntoModuleTypes.
            advancedProperties.ProntoModuleType = this.ProntoModuleType;
            advancedProperties.Type = Type;
            return advancedProperties;
        }

        public override void SetTypes(bool isManualDialer = false)
        {
            // If true, Type becomes Manual and IsManual becomes true; if false, Type becomes
            // Pronto and IsManual becomes false; in both cases ProntoModuleType is Manual.
            if (isManualDialer)
                Type = Evsano.API.Projects.ModuleType.Manual;
            else
                Type = Evsano.API.Projects.ModuleType.Pronto;

            ProntoModuleType = Evsano.API.Projects.ProntoModuleType.Manual;

            IsManual = isManualDialer;
        }
    }
}
