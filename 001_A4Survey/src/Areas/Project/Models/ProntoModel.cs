/*
 * Holds the editable form state of a Pronto dialer module and maps it to and from the API's
 * ModuleDTO. SetProperties reads a ModuleDTO in, either when called directly or through the DTO
 * constructor, and joins the id collections into comma-separated strings for form binding. Convert
 * reverses this: it parses those strings back into id sequences and builds a new ProntoModuleDTO
 * whose sub-module objects are empty. Subclasses supply SetTypes and may override Convert. The
 * data annotations on the properties drive model validation.
 */
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using A4Survey.ValidationAttributes;
using Resources;
using Evsano.API.MultiMode;

namespace A4Survey.Areas.Project.Models
{

    public abstract class ProntoModel
    {

        public int Id { get; set; }

        public int ProjectId { get; set; }

        public SampleAssignmentModeType ProjectSampleAssignmenMode { get; set; }

        [Required, DirectoryServerName]
        public string Name { get; set; }

        public int Status { get; set; }

        public ModuleType Type { get; set; }

        public ProntoModuleType ProntoModuleType { get; set; }

        public string ProntoModuleTypeLabel { get; set; }

        public LineAssignmentModel LineAssignment { get; set; }

        public IEnumerable<int> ProjectsToMonitor { get; set; }

        /// <summary>
        /// Holds the monitored project ids joined by commas, e.g. "3,7". Convert reads only this
        /// string, not ProjectsToMonitor.
        /// </summary>
        public string ProjectsToMonitorJson { get; set; }

        /// <summary>
        /// Validation accepts a priority only from 0 to 9999 inclusive.
        /// </summary>
        [Required]
        [Range(0, 9999)]
        public int Priority { get; set; }

        [Required]
        public int? ProntoNo { get; set; }

        [Required]
        public string ProntoName { get; set; }

        [PhoneNumberValidator(@"^([+,a-zA-Z0-9_'.-\\\\s]){0,32}@{0,1}([a-zA-Z0-9_'.-\\\\s]){0,32}$")]
        public string OriginatingPhoneNumber { get; set; }

        [Required]
        public int MaxAgents { get; set; }

        [Required]
        public int MaxLines { get; set; }

        /// <summary>
        /// Comma-separated user or group ids, which Convert parses back into integers.
        /// </summary>
        public string UsersOrGroups { get; set; }

        public bool IsManual { get; set; }

        public string Language { get; set; }

        public string LanguageName { get; set; }

        public bool IsReadOnly { get; set; }

        public bool CanModify { get; set; }

        public bool CanAssignUsers { get; set; }

        public abstract void SetTypes(bool isManualDialer = false);

        /// <summary>
        /// Creates LineAssignment so that SetProperties and Convert can reach it without a null
        /// check.
        /// </summary>
        public ProntoModel() {
            LineAssignment = new LineAssignmentModel();
        }

        /// <summary>
        /// Sets defaults for a new module: 998 agents and 999 lines. The language name is looked up
        /// under "Name_" plus the lowercased code, so "EN" reads "Name_en". sessionLanguage must
        /// not be null, because ToLower is called on it.
        /// </summary>
        public ProntoModel(int projectId, string sessionLanguage, SampleAssignmentModeType sampleAssignmentModeType) {
            LineAssignment = new LineAssignmentModel();
            MaxAgents = 998;
            MaxLines = 999;
            ProjectId = projectId;
            Language = sessionLanguage;
            LanguageName = Languages.ResourceManager.GetString("Name_" + sessionLanguage.ToLower());
            ProjectSampleAssignmenMode = sampleAssignmentModeType;
        }

        /// <summary>
        /// ProjectId and the assignment mode do not come from the DTO, so they are set around the
        /// SetProperties call.
        /// </summary>
        public ProntoModel(int projectId, ModuleDTO moduleDto, SampleAssignmentModeType sampleAssignmentModeType) {
            ProjectId = projectId;
            SetProperties(moduleDto);
            ProjectSampleAssignmenMode = sampleAssignmentModeType;
        }

        public void SetProperties(ModuleDTO moduleDto) {
            // A new LineAssignment replaces the old one, so line groups from an earlier call are
            // dropped even when the DTO has none.
            LineAssignment = new LineAssignmentModel();
            Type = moduleDto.ProntoProperties.Type;
            // IsManual is true only when Type is ModuleType.Manual.
            IsManual = Type.Equals(ModuleType.Manual) || Type.Equals(ModuleType.Manual);
            ProntoModuleType = moduleDto.ProntoProperties.ProntoModuleType;
            Id = moduleDto.ProntoProperties.Id;
            Name = moduleDto.ProntoProperties.Name;
            Status = moduleDto.ProntoProperties.Status;
            // A saved module (Id > 0) becomes read-only once its status is anything other than
            // NotOnline. A new module with Id 0 stays editable whatever its status.
            IsReadOnly = Id > 0 && moduleDto.StatusEnum != Evsano.API.Enums.SurveyStatus.NotOnline;
            ProntoNo = moduleDto.ProntoProperties.ProntoNo;
            ProntoName = moduleDto.ProntoProperties.ProntoName;
            // A null source gives an empty list here and a null string on the next line, and
            // Convert then sends an empty list.
            ProjectsToMonitor = moduleDto.ProntoProperties.ProjectsToMonitor != null
                ? moduleDto.ProntoProperties.ProjectsToMonitor.ToList()
                : new List<int>();
            ProjectsToMonitorJson = moduleDto.ProntoProperties.ProjectsToMonitor != null ? string.Join(",", moduleDto.ProntoProperties.ProjectsToMonitor) : null;
            Priority = moduleDto.ProntoProperties.Priority;
            OriginatingPhoneNumber = moduleDto.ProntoProperties.OriginatingPhoneNumber;
            // When the DTO has no users or groups, UsersOrGroups keeps its previous value instead
            // of being cleared.
            if (moduleDto.ProntoProperties.UsersOrGroups != null) {
                UsersOrGroups = string.Join(",", moduleDto.ProntoProperties.UsersOrGroups);
            }
            MaxAgents = moduleDto.ProntoProperties.MaxAgents;
            MaxLines = moduleDto.ProntoProperties.MaxLines;
            if (moduleDto.ProntoProperties.LineGroup != null) {
                // Each API line group is copied field by field into a LineGroupsModel. Only these
                // six fields carry over.
                var lineGroups = moduleDto.ProntoProperties.LineGroup.Select(lineGroup => new LineGroupsModel {
                    Advanced = lineGroup.Advanced,
                    AutoDial = lineGroup.AutoDial,
                    GroupName = lineGroup.GroupName,
                    Inbound = lineGroup.Inbound,
                    Index = lineGroup.Index,
                    PreviewCall = lineGroup.PreviewCall
                }).ToList();

                LineAssignment.LineGroup = lineGroups;
            }

        }

        /// <summary>
        /// Builds a new DTO from the current property values. It is virtual so a subclass can add
        /// its own sub-module data after the base mapping.
        /// </summary>
        public virtual ModuleDTO Convert() {
            var item = new ModuleDTO {
                Id = Id,
                Type = (int)Type,
                Name = Name,
                ProntoModuleType = (int)ProntoModuleType,
                Status = Status
            };

            item.ProntoProperties.MaxAgents = MaxAgents;

            item.ProntoProperties = new ProntoModuleDTO {
                Id = Id,
                Name = Name,
                Type = Type,
                ProntoModuleType = ProntoModuleType,
                Status = Status,
                ProntoNo = ProntoNo,
                ProntoName = ProntoName ?? "",
                ProjectsToMonitor = new List<int>(),
                UsersOrGroups = Enumerable.Empty<int>(),
                LineGroup = new List<LineGroupDTO>(),
                Priority = Priority,
                OriginatingPhoneNumber = OriginatingPhoneNumber,
                MaxAgents = MaxAgents,
                MaxLines = MaxLines,
                ProntoAcdModule = new ProntoAcdModuleDTO(),
                ProntoHybridModule = new ProntoHybridModuleDTO(),
                ProntoIvrModule = new ProntoIvrModuleDTO(),
                ProntoIvrmmInboudModule = new ProntoIvrmmInboudModuleDTO(),
                ProntoIvrmmOutboundModule = new ProntoIvrmmOutboundModuleDTO(),
                ProntoListCleaningModule = new ProntoListCleaningModuleDTO(),
                ProntoNonPredictiveModule = new ProntoNonPredictiveModuleDTO(),
                ProntoPredictiveModule = new ProntoPredictiveModuleDTO(),
                ProntoPreviewModule = new ProntoPreviewModuleDTO(),
                ProntoManualModule = new ProntoManualModuleDTO(),
                ProntoBlendModule = new ProntoBlendModuleDTO(),
                ProntoMonitoringModule = new ProntoMonitoringModuleDTO(),
                ProntoRemoteAgentModule = new ProntoRemoteAgentModuleDTO(),
            };

            if (!string.IsNullOrEmpty(ProjectsToMonitorJson)) {
                // Select is deferred, so the strings are parsed only when the sequence is
                // enumerated. A non-numeric or empty segment, as in "3,,7", throws FormatException
                // at that point rather than here.
                item.ProntoProperties.ProjectsToMonitor = ProjectsToMonitorJson.Split(',').Select(s => System.Convert.ToInt32(s));
            }

            if (!string.IsNullOrEmpty(UsersOrGroups)) {
                item.ProntoProperties.UsersOrGroups = UsersOrGroups.Split(',').Select(s => System.Convert.ToInt32(s));
            }

            // This is also deferred: each LineGroupsModel.Convert runs when the DTO's LineGroup is
            // enumerated, and it reads the line groups as they are at that time.
            item.ProntoProperties.LineGroup = LineAssignment.LineGroup.Select(l => l.Convert());

            return item;
        }

    }

}
