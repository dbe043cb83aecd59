using Resources;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// View model for the ACD module settings. Both delays are entered as a minutes field plus a
    /// seconds field and stored as one total in seconds.
    /// </summary>
    public class ACDViewModel : ProntoModel
    {
        #region Properties

        /// <summary>
        /// Target service level, the % of calls that have to be answered before the abandon toleration
        /// </summary>
        [Required]
        [Range(0, 100,
            ErrorMessageResourceType = typeof(ErrorMessages),
            ErrorMessageResourceName = "RangeValidation")]
        public int TargetServiceLevel { get; set; }

        /// <summary>
        /// Minimum number of agents assigned to an ACD before it starts dialing
        /// </summary>
        [Required]
        [Range(0, 999,
            ErrorMessageResourceType = typeof(ErrorMessages),
            ErrorMessageResourceName = "RangeValidation")]
        public int MinNbAgentToTakeNewCall { get; set; }

        /// <summary>
        /// Maximum number of agents assigned to an ACD
        /// </summary>
        [Required]
        [Range(0, 999,
            ErrorMessageResourceType = typeof(ErrorMessages),
            ErrorMessageResourceName = "RangeValidation")]
        public int MaxNbAgentToTakeNewCall { get; set; }

        /// <summary>
        /// Delay before an agent is automatically assigned to another ACD when it becomes available in minutes
        /// </summary>
        [Required]
        [Range(0, 60,
            ErrorMessageResourceType = typeof(ErrorMessages),
            ErrorMessageResourceName = "RangeValidation")]
        public int AgentReasignementDelayMinutes { get; set; }

        /// <summary>
        /// Seconds part of the agent reassignment delay
        /// </summary>
        [Required]
        [Range(0, 59,
            ErrorMessageResourceType = typeof(ErrorMessages),
            ErrorMessageResourceName = "RangeValidation")]
        public int AgentReasignementDelaySeconds { get; set; }

        /// <summary>
        /// ServiceLevelAgreement is the maximum time, after which a call is considered as lost. It counts from the moment the customer waited in an ACD.
        /// In minutes
        /// </summary>
        [Required]
        [Range(0, 60,
            ErrorMessageResourceType = typeof(ErrorMessages),
            ErrorMessageResourceName = "RangeValidation")]
        public int ServiceLevelAgreementMinutes { get; set; }

        /// <summary>
        /// Seconds part of the service level agreement
        /// </summary>
        [Required]
        [Range(0, 59,
            ErrorMessageResourceType = typeof(ErrorMessages),
            ErrorMessageResourceName = "RangeValidation")]
        public int ServiceLevelAgreementSeconds { get; set; }

        /// <summary>
        /// Name of the associated CATI project
        /// </summary>
        [Required]
        public string CatiProjectName { get; set; }
        /// <summary>
        /// Id of the associated CATI project
        /// </summary>
        public int CatiProjectId { get; set; }
        /// <summary>
        /// Complete calling time in seconds, the addition of Minnutes and Seconds property  (convert it before)
        /// </summary>
        public int ServiceLevelAgreement { get; set; }
        /// <summary>
        /// Complete time before reassing agent in seconds, the addition of Minnutes and Seconds property  (convert it before)
        /// </summary>
        public int AgentReasignementDelay { get; set; }

        /// <summary>
        /// Allow interviewers to search complete sample for inbound calls, not only available calls. Enable more calls to enter the survey but interviewers have to wait more to complete the search.
        /// </summary>
        public bool AllowSearchOnInbound { get; set; }

        /// <summary>
        /// Variables sent when agent take a new call
        /// </summary>
        public IEnumerable<string> Variables { get; set; }

        public List<AcdVariable> VariablesJson { get; set; }

        public string DefaultMusicFile { get; set; }
        [Required]
        public string OnHoldSoundFileFormat { get; set; }
        #endregion Properties

        #region Constructor

        public ACDViewModel() { Init(); }

        public ACDViewModel(int projectId, string sessionLangage, SampleAssignmentModeType sampleAssignmentType, bool manualDialer = false)
            : base(projectId, sessionLangage, sampleAssignmentType)
        {
            Init();
            this.SetTypes(manualDialer);
        }

        public ACDViewModel(int projectId, ModuleDTO moduleDto, SampleAssignmentModeType sampleAssignmentType)
            : base(projectId, moduleDto, sampleAssignmentType)
        {
            Init();
            TargetServiceLevel = moduleDto.ProntoProperties.ProntoAcdModule.TargetServiceLevel;
            MinNbAgentToTakeNewCall = moduleDto.ProntoProperties.ProntoAcdModule.MinNbAgentToTakeNewCall;
            MaxNbAgentToTakeNewCall = moduleDto.ProntoProperties.ProntoAcdModule.MaxNbAgentToTakeNewCall;
            AgentReasignementDelay = moduleDto.ProntoProperties.ProntoAcdModule.AgentReasignementDelay;
            // The stored totals are split back into minute and second fields here, because only
            // those fields are edited and Convert rebuilds the totals from them.
            AgentReasignementDelayMinutes = GetMinutes(moduleDto.ProntoProperties.ProntoAcdModule.AgentReasignementDelay);
            AgentReasignementDelaySeconds = GetSeconds(moduleDto.ProntoProperties.ProntoAcdModule.AgentReasignementDelay);
            ServiceLevelAgreement = moduleDto.ProntoProperties.ProntoAcdModule.ServiceLevelAgreement;
            ServiceLevelAgreementMinutes = GetMinutes(moduleDto.ProntoProperties.ProntoAcdModule.ServiceLevelAgreement);
            ServiceLevelAgreementSeconds = GetSeconds(moduleDto.ProntoProperties.ProntoAcdModule.ServiceLevelAgreement);
            CatiProjectId = moduleDto.ProntoProperties.ProntoAcdModule.CatiProjectId;
            CatiProjectName = moduleDto.ProntoProperties.ProntoAcdModule.CatiProjectName;
            AllowSearchOnInbound = moduleDto.ProntoProperties.ProntoAcdModule.AllowSearchOnInbound;
            Variables = moduleDto.ProntoProperties.ProntoAcdModule.Variables;
            // This throws if the stored Variables list is null. VariablesJson is the list that
            // Convert writes back, not Variables.
            VariablesJson = moduleDto.ProntoProperties.ProntoAcdModule.Variables.Select(x => new AcdVariable { Variable = x }).ToList();
            DefaultMusicFile = moduleDto.ProntoProperties.ProntoAcdModule.DefaultMusicFile;
            OnHoldSoundFileFormat = moduleDto.ProntoProperties.ProntoAcdModule.OnHoldSoundFileFormat;
        }

        /// <summary>
        /// Sets the defaults before any stored values are copied in, so the loading constructor
        /// overwrites them. The line assignment flags are set on the instance created by the base
        /// constructor.
        /// </summary>
        public void Init()
        {
            LineAssignment.IsAdvanced = true;
            LineAssignment.IsOutbound = true;
            LineAssignment.IsPreview = true;
            TargetServiceLevel = 80;
            AgentReasignementDelaySeconds = 10;
            // ServiceLevelAgreement is set to 5 here while the minutes field is also 5. Convert
            // only uses the minutes and seconds fields, so the saved default is 5 * 60 = 300
            // seconds.
            ServiceLevelAgreement = 5;
            ServiceLevelAgreementMinutes = 5;
            // Starts empty so Convert can project it without a null check on a new module.
            VariablesJson = new List<AcdVariable>();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// A new list is built on every read. Its values are the strings stored in
        /// OnHoldSoundFileFormat.
        /// </summary>
        public SelectList OnHoldSoundFileFormatList => new SelectList(
        new[]
        {
            new { Value = "VOX_6", Label = "Vox 6000Hz" },
            new { Value = "VOX_8", Label = "Vox 8000Hz" },
            new { Value = "WAVE_8", Label = "Wave 8000Hz" },
            new { Value = "WAVE_11", Label = "Wave 11025Hz" }
        }, "Value", "Label");
        #endregion Properties

        #region Methods

        /// <summary>
        /// Integer division drops the remainder, so 125 seconds gives 2 minutes. Negative totals
        /// are not handled specially.
        /// </summary>
        private int GetMinutes(int totalSeconds) => totalSeconds / 60;

        /// <summary>
        /// Remainder after whole minutes, for example 125 - 2 * 60 = 5. This always matches
        /// totalSeconds % 60.
        /// </summary>
        private int GetSeconds(int totalSeconds)
        {
            var nbMinutes = totalSeconds / 60;
            return totalSeconds - nbMinutes * 60;
        }

        /// <summary>
        /// With a manual dialer the module is saved as AcdManual, otherwise as ACD. The Pronto type
        /// is ACD in both cases.
        /// </summary>
        public override void SetTypes(bool isManualDialer = false)
        {
            if (isManualDialer)
            {
                this.Type = ModuleType.AcdManual;
                this.IsManual = true;
            }
            else
            {
                this.Type = ModuleType.ACD;
                this.IsManual = false;
            }
            this.ProntoModuleType = ProntoModuleType.ACD;
        }

        /// <summary>
        /// Convert rebuilds both totals from the edited fields, for example 1 minute 30 seconds
        /// becomes 90. With the ranges 0-60 and 0-59, the largest total is 60 * 60 + 59 = 3659.
        /// </summary>
        public override ModuleDTO Convert()
        {
            var projectDto = base.Convert();
            //add properties
            projectDto.ProntoProperties.ProntoAcdModule = new ProntoAcdModuleDTO
            {
                TargetServiceLevel = TargetServiceLevel,
                MinNbAgentToTakeNewCall = MinNbAgentToTakeNewCall,
                MaxNbAgentToTakeNewCall = MaxNbAgentToTakeNewCall,
                AgentReasignementDelay = (AgentReasignementDelayMinutes * 60) + AgentReasignementDelaySeconds,
                ServiceLevelAgreement = (ServiceLevelAgreementMinutes * 60) + ServiceLevelAgreementSeconds,
                CatiProjectId = CatiProjectId,
                CatiProjectName = CatiProjectName,
                AllowSearchOnInbound = AllowSearchOnInbound,
                Variables = VariablesJson.Select(x => x.Variable).ToList(),
                DefaultMusicFile = DefaultMusicFile,
                OnHoldSoundFileFormat = OnHoldSoundFileFormat
            };
            return projectDto;
        }
        #endregion Methods
    }
}
