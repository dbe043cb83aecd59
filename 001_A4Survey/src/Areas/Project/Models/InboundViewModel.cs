/*
 * Holds an IVRMM inbound module's settings: the associated ACD project, interviewer project, IVRMM
 * provider and server, language, questionnaire and phone template. The DTO constructor copies them
 * out of the inbound block of ProntoProperties. Convert writes them back into a new block on top
 * of the base DTO, so the two lists of fields must be kept in step. SetTypes maps a manual dialer
 * to the Manual module type.
 */
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    public class InboundViewModel : ProntoModel
    {
        #region Constructor
        public InboundViewModel() { Init(); }

        public InboundViewModel(int projectId, string sessionLanguage, SampleAssignmentModeType sampleAssignmentType, bool manualDialer = false)
            : base(projectId, sessionLanguage, sampleAssignmentType)
        {
            // A new module gets its inbound flag from Init and its types from SetTypes, while the
            // DTO constructor below calls only Init.
            this.Init();
            this.SetTypes(manualDialer);
        }


        public InboundViewModel(int projectId, ModuleDTO moduleDto, SampleAssignmentModeType sampleAssignmentType)
            : base(projectId, moduleDto, sampleAssignmentType)
        {
            this.Init();

            AssociateAcdProjectId = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.AssociateAcdProjectId;
            AssociateAcdProjectName = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.AssociateAcdProjectName;
            InterviewerProjectId = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.InterviewerProjectId;
            IvrMMProviderId = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.IvrMMProviderId;
            IvrmmServerName = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.IvrmmServerName;
            IvrmmServerNo = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.IvrmmServerNo;
            Language = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.Language;
            LanguageName = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.LanguageName;
            // QuestionnaireId is nullable here, but Convert stores a missing questionnaire as 0,
            // so after a round trip it loads back as 0, not null.
            QuestionnaireId = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.QuestionnaireId;
            QuestionnaireName = moduleDto.ProntoProperties.ProntoIvrmmInboudModule.QuestionnaireName;

            // The phone template pair is read from ProntoProperties itself, not from the inbound
            // block.
            this.PhoneTemplate = moduleDto.ProntoProperties.PhoneTemplate;
            this.PhoneTemplateId = moduleDto.ProntoProperties.PhoneTemplateId;
        }
        public void Init()
        {
            // Only the inbound flag is set; this model has no Advanced settings.
            this.LineAssignment.IsInbound = true;
        }
        #endregion

        public override ModuleDTO Convert()
        {
            // base.Convert must run first, because the inbound block and phone template are
            // written onto the ProntoProperties of the DTO it returns.
            var projectDto = base.Convert();
            //add Properties
            projectDto.ProntoProperties.ProntoIvrmmInboudModule = new ProntoIvrmmInboudModuleDTO
            {
                AssociateAcdProjectId = AssociateAcdProjectId,
                AssociateAcdProjectName = AssociateAcdProjectName,
                InterviewerProjectId = InterviewerProjectId,
                IvrMMProviderId = IvrMMProviderId,
                IvrmmServerName = IvrmmServerName,
                IvrmmServerNo = IvrmmServerNo,
                Language = Language,
                LanguageName = LanguageName,
                QuestionnaireId = QuestionnaireId ?? 0,
                QuestionnaireName = QuestionnaireName,
            };

            projectDto.ProntoProperties.PhoneTemplate = this.PhoneTemplate;
            projectDto.ProntoProperties.PhoneTemplateId = this.PhoneTemplateId;
            return projectDto;
        }
        #region Properties

        public int AssociateAcdProjectId { get; set; }

        public string AssociateAcdProjectName { get; set; }

        public int InterviewerProjectId { get; set; }

        public int IvrMMProviderId { get; set; }

        public string IvrmmServerName { get; set; }

        public int IvrmmServerNo { get; set; }

        public int? QuestionnaireId { get; set; }

        public string QuestionnaireName { get; set; }

        /// <summary>
        /// Both phone template values are required and pass through unchanged in each direction.
        /// </summary>
        [Required]
        public int PhoneTemplateId { get; set; }

        [Required]
        public string PhoneTemplate { get; set; }

        #endregion
        /// <summary>
        /// A manual dialer switches the module type to Manual. The Pronto type stays
        /// inbound either way.
        /// </summary>
        public override void SetTypes(bool isManualDialer = false)
        {
            // With the default false argument the module keeps the automatic Pronto type, so a
            // call without arguments never marks it manual.
            if (isManualDialer)
            {
                this.Type = ModuleType.Manual;
                this.IsManual = true;
            }
            else
            {
                this.Type = ModuleType.Pronto;
                this.IsManual = false;
            }
            this.ProntoModuleType = ProntoModuleType.IVRMMInbound;
        }
    }
}
