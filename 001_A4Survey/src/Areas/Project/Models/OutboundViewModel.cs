/*
 * Holds an IVRMM outbound module's settings along with its Advanced dialing options. The settings
 * cover the associated ACD project, case provider and server, interviewer group and project, IVRMM
 * provider and server, language, phone field, questionnaire and phone template. The DTO
 * constructor copies them from the outbound block of ProntoProperties, and Convert writes the same
 * fields back on top of the base DTO, so the two field lists must stay in step.
 * GetAvancedPropertiesDTO sends Advanced separately, tagged with this module's identity, and
 * SetTypes keeps the Pronto type even for a manual dialer.
 */
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    public class OutboundViewModel : ProntoModel, IAdvanced
    {
        #region Constructor
        public OutboundViewModel() { Init(); }

        public OutboundViewModel(int projectId, string sessionLanguage, SampleAssignmentModeType sampleAssignmentType, bool manualDialer = false)
            : base(projectId, sessionLanguage, sampleAssignmentType)
        {
            // A new module takes its outbound flag and default Advanced from Init and its types
            // from SetTypes. The DTO constructor calls only Init.
            this.Init();
            this.SetTypes(manualDialer);
        }

        public OutboundViewModel(int projectId, ModuleDTO moduleDto, SampleAssignmentModeType sampleAssignmentType)
            : base(projectId, moduleDto, sampleAssignmentType)
        {
            // Init runs first, so after loading, Advanced holds Init's defaults; no advanced
            // values are read from the DTO here.
            this.Init();

            AssociateAcdProjectId = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.AssociateAcdProjectId;
            AssociateAcdProjectName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.AssociateAcdProjectName;
            CaseProviderId = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.CaseProviderId;
            CaseServerId = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.CaseServerId;
            CaseServerName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.CaseServerName;
            CaseServerNo = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.CaseServerNo;
            InterviewerGroup = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.InterviewerGroup;
            InterviewerProjectId = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.InterviewerProjectId;
            IvrMMProviderId = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.IvrMMProviderId;
            IvrmmServerName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.IvrmmServerName;
            IvrmmServerNo = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.IvrmmServerNo;
            Language = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.Language;
            LanguageName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.LanguageName;
            PhoneFieldName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.PhoneFieldName;
            // Convert sends a missing questionnaire as 0, so after a round trip QuestionnaireId
            // loads as 0 rather than null.
            QuestionnaireId = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.QuestionnaireId;
            QuestionnaireName = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule.QuestionnaireName;

            // The phone template pair lives on ProntoProperties itself, not in the outbound block.
            this.PhoneTemplate = moduleDto.ProntoProperties.PhoneTemplate;
            this.PhoneTemplateId = moduleDto.ProntoProperties.PhoneTemplateId;
        }

        public void Init()
        {
            this.LineAssignment.IsOutbound = true;
            // Call progress analysis starts switched on; every other advanced option keeps
            // whatever ProntoModuleAdvancedModel sets.
            Advanced = new ProntoModuleAdvancedModel
            {
                CallProgressAnalysis = true
            };
        }
        #endregion Constructor


        #region Methods

        public override ModuleDTO Convert()
        {
            // base.Convert must run first, because the outbound block and phone template are
            // written onto the ProntoProperties of the DTO it returns.
            var projectDto = base.Convert();
            //add Properties
            projectDto.ProntoProperties.ProntoIvrmmOutboundModule = new ProntoIvrmmOutboundModuleDTO
            {
                AssociateAcdProjectId = AssociateAcdProjectId,
                AssociateAcdProjectName = AssociateAcdProjectName,
                CaseProviderId = CaseProviderId,
                CaseServerId = CaseServerId,
                CaseServerName = CaseServerName,
                CaseServerNo = CaseServerNo,
                InterviewerGroup = InterviewerGroup,
                InterviewerProjectId = InterviewerProjectId,
                IvrMMProviderId = IvrMMProviderId,
                IvrmmServerName = IvrmmServerName,
                IvrmmServerNo = IvrmmServerNo,
                Language = Language,
                LanguageName = LanguageName,
                PhoneFieldName = PhoneFieldName,
                QuestionnaireId = QuestionnaireId ?? 0,
                QuestionnaireName = QuestionnaireName
            };
            projectDto.ProntoProperties.PhoneTemplate = this.PhoneTemplate;
            projectDto.ProntoProperties.PhoneTemplateId = this.PhoneTemplateId;
            return projectDto;
        }

        public ProntoModuleAdvancedDTO GetAvancedPropertiesDTO()
        {
            // The advanced DTO is built from Advanced alone, then stamped with this model's Id,
            // Name, ProntoModuleType and Type so that it identifies the module. These carry
            // whatever values the model holds when called, so after the parameterless constructor
            // the types are assigned only once SetTypes has run.
            ProntoModuleAdvancedDTO advancedDto = Advanced.Convert();
            advancedDto.Id = Id;
            advancedDto.Name = Name;
            advancedDto.ProntoModuleType = ProntoModuleType;
            advancedDto.Type = Type;
            return advancedDto;
        }
        #endregion Methods

        #region Properties
        #region Inbound stuff
        public int IvrmmServerNo { get; set; }

        public int? QuestionnaireId { get; set; }

        [Required]
        public int CaseServerId { get; set; }

        [Required]
        public int CaseServerNo { get; set; }

        [Required]
        public int PhoneTemplateId { get; set; }

        [Required]
        public string PhoneTemplate { get; set; }

        [Required]
        public string CaseServerName { get; set; }
        #endregion
        #region OutBound
        /// <summary>
        /// InterviewerGroup and the case server fields are required and are copied unchanged in
        /// both directions.
        /// </summary>
        [Required]
        public int InterviewerGroup { get; set; }

        public string PhoneFieldName { get; set; }
        #endregion

        public int InterviewerProjectId { get; set; }

        public int AssociateAcdProjectId { get; set; }

        public int CaseProviderId { get; set; }

        public int IvrMMProviderId { get; set; }

        public string QuestionnaireName { get; set; }

        public string IvrmmServerName { get; set; }

        public string AssociateAcdProjectName { get; set; }

        public ProntoModuleAdvancedModel Advanced { get; set; }
        #endregion Properties

        /// <summary>
        /// Unlike inbound, a manual dialer only sets IsManual. The type stays Pronto in both cases.
        /// </summary>
        public override void SetTypes(bool isManualDialer = false)
        {
            // For example, SetTypes(true) leaves Type Pronto and ProntoModuleType IVRMMOutbound,
            // and sets only IsManual to true.
            ProntoModuleType = ProntoModuleType.IVRMMOutbound;
            Type = ModuleType.Pronto;
            IsManual = isManualDialer;
        }
    }
}
