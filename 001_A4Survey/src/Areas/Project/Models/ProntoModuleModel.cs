/*
 * Maps a Pronto module between the API's ModuleDTO and an MVC edit form. The parameterless and
 * type-based constructors build a blank model for a new module. The DTO constructor copies the
 * shared properties, flattens id lists into comma-separated strings, derives line-assignment flags
 * from the module type and fills at most one type-specific sub-model. Convert goes the other way:
 * it parses those strings back into id lists, converts only the sub-model matching
 * ProntoModuleType and sends empty DTOs for every other type. LineGroupsModel and
 * LineAssignmentModel carry the per-group line flags between the two sides.
 */
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// Holds a slot for every module type at once; ProntoModuleType decides which sub-model is read
    /// from and written back to the DTO.
    /// </summary>
    public class ProntoModuleModel
    {
        /// <summary>
        /// Defaults for a new module: an empty line assignment, the Pronto type, one empty
        /// sub-model per type so none is null, and caps of 998 agents and 999 lines.
        /// </summary>
        public ProntoModuleModel()
        {
            LineAssignment = new LineAssignmentModel();
            Type = ModuleType.Pronto;

            ProntoAcdModel = new ProntoAcdModel();
            ProntoHybridModel = new ProntoHybridModel();
            ProntoIvrModel = new ProntoIvrModel();
            ProntoIvrmmInboudModel = new ProntoIvrmmInboudModel();
            ProntoIvrmmOutboundModel = new ProntoIvrmmOutboundModel();
            ProntoListCleaningModel = new ProntoListCleaningModel();
            ProntoPredictiveModel = new ProntoPredictiveModel();
            ProntoNonPredictiveModel = new ProntoNonPredictiveModel();
            ProntoPreviewModel = new ProntoPreviewModel();
            ProntoManualModel = new ProntoManualModel();
            ProntoBlendModel = new ProntoBlendModel();
            ProntoMonitoringModel = new ProntoMonitoringModel();
            ProntoRemoteAgentModel = new ProntoRemoteAgentModel();

            MaxAgents = 998;
            MaxLines = 999;
        }
        /// <summary>
        /// Chains to the defaults, then picks ModuleType from two inputs. Manual dialer with ACD
        /// gives AcdManual, and manual with any other type gives Manual. Non-manual ACD gives ACD,
        /// and anything else gives Pronto.
        /// </summary>
        public ProntoModuleModel(ProntoModuleType prontoModuleType, bool dialerTypeManual)
            : this()
        {
            ProntoModuleType = prontoModuleType;
            Type = default(ModuleType);
            if (dialerTypeManual)
            {
                Type = prontoModuleType == ProntoModuleType.ACD ? ModuleType.AcdManual : ModuleType.Manual;
            }
            else
            {
                Type = prontoModuleType == ProntoModuleType.ACD ? ModuleType.ACD : ModuleType.Pronto;
            }

            // ACD, IVRMMInbound, IVR and Manual count as manual; the DTO constructor uses the same
            // four, and they drive the preview and outbound flags there.
            IsManual = ProntoModuleType == ProntoModuleType.ACD
                       || ProntoModuleType == ProntoModuleType.IVRMMInbound
                       || ProntoModuleType == ProntoModuleType.IVR
                       || ProntoModuleType == ProntoModuleType.Manual;
            // A list-cleaning module gets 1 agent instead of the default 998.
            if (prontoModuleType == ProntoModuleType.ListCleaning)
            {
                MaxAgents = 1;
            }
        }
        /// <summary>
        /// Does not chain to this(), so every sub-model except the one picked by the switch below
        /// stays null. Convert only dereferences the sub-model matching ProntoModuleType, so the
        /// others are never read. MaxAgents and MaxLines come from the DTO rather than the
        /// defaults.
        /// </summary>
        public ProntoModuleModel(ModuleDTO moduleDto)
        {
            LineAssignment = new LineAssignmentModel();
            Type = moduleDto.TypeEnum;
            ProntoModuleType = moduleDto.ProntoProperties.ProntoModuleType;
            IsManual = ProntoModuleType == ProntoModuleType.ACD
                       || ProntoModuleType == ProntoModuleType.IVRMMInbound
                       || ProntoModuleType == ProntoModuleType.IVR
                       || ProntoModuleType == ProntoModuleType.Manual;

            Id = moduleDto.ProntoProperties.Id;
            Name = moduleDto.ProntoProperties.Name;
            Status = moduleDto.ProntoProperties.Status;
            // Replaces the Type taken from TypeEnum above, so ProntoProperties.Type is the value
            // that stays.
            Type = moduleDto.ProntoProperties.Type;
            ProntoNo = moduleDto.ProntoProperties.ProntoNo;
            ProntoName = moduleDto.ProntoProperties.ProntoName;
            // Copies the ids into a new list; a null source gives an empty list rather than null.
            ProjectsToMonitor = moduleDto.ProntoProperties.ProjectsToMonitor != null ? moduleDto.ProntoProperties.ProjectsToMonitor.ToList() : new List<int>();
            // Joins the same ids with commas for the form; for example [3, 7] becomes "3,7". A
            // null source leaves the string null, and Convert treats that as no projects.
            ProjectsToMonitorJson = moduleDto.ProntoProperties.ProjectsToMonitor != null ? string.Join(",", moduleDto.ProntoProperties.ProjectsToMonitor) : null;
            Priority = moduleDto.ProntoProperties.Priority;
            OriginatingPhoneNumber = moduleDto.ProntoProperties.OriginatingPhoneNumber;
            PhoneTemplateId = moduleDto.ProntoProperties.PhoneTemplateId;
            PhoneTemplate = moduleDto.ProntoProperties.PhoneTemplate;
            // For example [5, 9] becomes "5,9"; when the DTO list is null, UsersOrGroups stays
            // null.
            if (moduleDto.ProntoProperties.UsersOrGroups != null)
            {
                UsersOrGroups = string.Join(",", moduleDto.ProntoProperties.UsersOrGroups);
            }
            MaxAgents = moduleDto.ProntoProperties.MaxAgents;
            MaxLines = moduleDto.ProntoProperties.MaxLines;

            // The four type lists below set the line-assignment flags, and a type may sit in
            // several of them.
            var advancedTypes = new List<ProntoModuleType>
            {
                ProntoModuleType.Hybrid,
                ProntoModuleType.IVR,
                ProntoModuleType.NonPredictive,
                ProntoModuleType.Predictive,
                ProntoModuleType.Preview,
                ProntoModuleType.Manual,
                ProntoModuleType.Blend
            };
            var previewTypes = new List<ProntoModuleType>
            {
                ProntoModuleType.Hybrid,
                ProntoModuleType.Preview,
                ProntoModuleType.NonPredictive,
                ProntoModuleType.Predictive,
                ProntoModuleType.Blend
            };
            var outboundTypes = new List<ProntoModuleType>
            {
                ProntoModuleType.Hybrid,
                ProntoModuleType.IVRMMOutbound,
                ProntoModuleType.ListCleaning,
                ProntoModuleType.NonPredictive,
                ProntoModuleType.Predictive,
                ProntoModuleType.RemoteAgent,
                ProntoModuleType.Manual
            };
            var inboundTypes = new List<ProntoModuleType>
            {
                ProntoModuleType.IVR,
                ProntoModuleType.IVRMMInbound,
                ProntoModuleType.RemoteAgent,
                ProntoModuleType.Monitoring
            };

            // Worked cases: Manual gives advanced and preview but not outbound, because IsManual
            // vetoes outbound even though Manual is in that list. IVR gives advanced, preview and
            // inbound. Predictive gives advanced, preview and outbound.
            LineAssignment.IsAdvanced = advancedTypes.Contains(ProntoModuleType);
            LineAssignment.IsPreview = IsManual || previewTypes.Contains(ProntoModuleType);
            LineAssignment.IsOutbound = !IsManual && outboundTypes.Contains(ProntoModuleType);
            LineAssignment.IsInbound = inboundTypes.Contains(ProntoModuleType);

            // With no DTO line groups, LineGroup keeps the empty list set by LineAssignmentModel's
            // constructor.
            if (moduleDto.ProntoProperties.LineGroup != null)
            {
                // Select is deferred, so the projection runs each time LineGroup is enumerated,
                // not here.
                LineAssignment.LineGroup = moduleDto.ProntoProperties.LineGroup.Select(lineGroup => new LineGroupsModel
                {
                    Advanced = lineGroup.Advanced,
                    AutoDial = lineGroup.AutoDial,
                    GroupName = lineGroup.GroupName,
                    Inbound = lineGroup.Inbound,
                    Index = lineGroup.Index,
                    PreviewCall = lineGroup.PreviewCall
                });
            }

            // Fills only the sub-model for this type; RemoteAgentOutbound has no case, so no
            // sub-model is filled for it.
            switch (ProntoModuleType)
            {
                case ProntoModuleType.ACD:
                    // ACD is the only case built from the DTO without first checking that its
                    // type-specific DTO is present.
                    ProntoAcdModel = new ProntoAcdModel(moduleDto);
                    break;
                case ProntoModuleType.Hybrid:
                    // When the DTO carries no hybrid block, an empty model is used instead, so
                    // this slot is never left null for Hybrid; the following cases do the same.
                    ProntoHybridModel = moduleDto.ProntoProperties.ProntoHybridModule != null ? new ProntoHybridModel(moduleDto) : new ProntoHybridModel();
                    break;
                case ProntoModuleType.IVR:
                    ProntoIvrModel = moduleDto.ProntoProperties.ProntoIvrModule != null ? new ProntoIvrModel(moduleDto) : new ProntoIvrModel();
                    break;
                case ProntoModuleType.IVRMMInbound:
                    ProntoIvrmmInboudModel = moduleDto.ProntoProperties.ProntoIvrmmInboudModule != null ? new ProntoIvrmmInboudModel(moduleDto) : new ProntoIvrmmInboudModel();
                    break;
                case ProntoModuleType.IVRMMOutbound:
                    ProntoIvrmmOutboundModel = moduleDto.ProntoProperties.ProntoIvrmmOutboundModule != null ? new ProntoIvrmmOutboundModel(moduleDto) : new ProntoIvrmmOutboundModel();
                    break;
                case ProntoModuleType.ListCleaning:
                    ProntoListCleaningModel = moduleDto.ProntoProperties.ProntoListCleaningModule != null ? new ProntoListCleaningModel(moduleDto) : new ProntoListCleaningModel();
                    break;
                case ProntoModuleType.Predictive:
                    ProntoPredictiveModel = moduleDto.ProntoProperties.ProntoPredictiveModule != null ? new ProntoPredictiveModel(moduleDto) : new ProntoPredictiveModel();
                    break;
                case ProntoModuleType.NonPredictive:
                    ProntoNonPredictiveModel = moduleDto.ProntoProperties.ProntoNonPredictiveModule != null ? new ProntoNonPredictiveModel(moduleDto) : new ProntoNonPredictiveModel();
                    break;
                case ProntoModuleType.Preview:
                    ProntoPreviewModel = moduleDto.ProntoProperties.ProntoPreviewModule != null ? new ProntoPreviewModel(moduleDto) : new ProntoPreviewModel();
                    break;
                case ProntoModuleType.Blend:
                    ProntoBlendModel = moduleDto.ProntoProperties.ProntoBlendModule != null ? new ProntoBlendModel(moduleDto) : new ProntoBlendModel();
                    break;
                case ProntoModuleType.Monitoring:
                    ProntoMonitoringModel = moduleDto.ProntoProperties.ProntoMonitoringModule != null ? new ProntoMonitoringModel(moduleDto) : new ProntoMonitoringModel();
                    break;
                case ProntoModuleType.RemoteAgent:
                    ProntoRemoteAgentModel = moduleDto.ProntoProperties.ProntoRemoteAgentModule != null ? new ProntoRemoteAgentModel(moduleDto) : new ProntoRemoteAgentModel();
                    break;
                case ProntoModuleType.Manual:
                    ProntoManualModel = moduleDto.ProntoProperties.ProntoManualModule != null ? new ProntoManualModel(moduleDto) : new ProntoManualModel();
                    break;
            }

            // Both permission flags are read once from the current MultiModeContext security for
            // ProjectId at construction time, so later permission changes do not update them.
            CanModify = MultiModeContext.Current.Security.HasPermission(ProjectId, ObjectType.ProntoModule, ObjectPermission.Modify);
            CanAssignUsers = MultiModeContext.Current.Security.HasPermission(ProjectId, ObjectType.ProntoModule, ObjectPermission.AssignModuleUsers);
            // A new module (Id 0) is always editable; a saved one is read-only unless its status
            // is NotOnline.
            IsReadOnly = Id > 0 && moduleDto.StatusEnum != SurveyStatus.NotOnline;
        }

        /// <summary>
        /// Builds the DTO with the common fields on both the outer ModuleDTO and ProntoProperties.
        /// The outer object carries Type and ProntoModuleType as ints, while ProntoProperties keeps
        /// the enum values.
        /// </summary>
        public ModuleDTO Convert()
        {
            // A null ProntoName is sent as an empty string. The id lists and line groups start
            // empty and are replaced further down.
            var module = new ModuleDTO
            {
                Id = Id,
                Name = Name,
                Type = (int)Type,
                ProntoModuleType = (int)ProntoModuleType,
                Status = Status,
                ProntoProperties = new ProntoModuleDTO
                {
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
                    PhoneTemplateId = PhoneTemplateId,
                    PhoneTemplate = PhoneTemplate,
                    MaxAgents = MaxAgents,
                    MaxLines = MaxLines,

                    ProntoAcdModule = ProntoModuleType == ProntoModuleType.ACD ? ProntoAcdModel.Convert() : new ProntoAcdModuleDTO(),
                    ProntoHybridModule = ProntoModuleType == ProntoModuleType.Hybrid ? ProntoHybridModel.Convert() : new ProntoHybridModuleDTO(),
                    ProntoIvrModule = ProntoModuleType == ProntoModuleType.IVR ? ProntoIvrModel.Convert() : new ProntoIvrModuleDTO(),
                    ProntoIvrmmInboudModule = ProntoModuleType == ProntoModuleType.IVRMMInbound ? ProntoIvrmmInboudModel.Convert() : new ProntoIvrmmInboudModuleDTO(),
                    ProntoIvrmmOutboundModule = ProntoModuleType == ProntoModuleType.IVRMMOutbound ? ProntoIvrmmOutboundModel.Convert() : new ProntoIvrmmOutboundModuleDTO(),
                    ProntoListCleaningModule = ProntoModuleType == ProntoModuleType.ListCleaning ? ProntoListCleaningModel.Convert() : new ProntoListCleaningModuleDTO(),
                    ProntoNonPredictiveModule = ProntoModuleType == ProntoModuleType.NonPredictive ? ProntoNonPredictiveModel.Convert() : new ProntoNonPredictiveModuleDTO(),
                    ProntoPredictiveModule = ProntoModuleType == ProntoModuleType.Predictive ? ProntoPredictiveModel.Convert() : new ProntoPredictiveModuleDTO(),
                    ProntoPreviewModule = ProntoModuleType == ProntoModuleType.Preview ? ProntoPreviewModel.Convert() : new ProntoPreviewModuleDTO(),
                    ProntoManualModule = ProntoModuleType == ProntoModuleType.Manual ? ProntoManualModel.Convert() : new ProntoManualModuleDTO(),
                    ProntoBlendModule = ProntoModuleType == ProntoModuleType.Blend ? ProntoBlendModel.Convert() : new ProntoBlendModuleDTO(),
                    ProntoMonitoringModule = ProntoModuleType == ProntoModuleType.Monitoring ? ProntoMonitoringModel.Convert() : new ProntoMonitoringModuleDTO(),
                    ProntoRemoteAgentModule = ProntoModuleType == ProntoModuleType.RemoteAgent ? ProntoRemoteAgentModel.Convert() : new ProntoRemoteAgentModuleDTO()
                }
            };

            // ProjectsToMonitorJson is the source here, not the ProjectsToMonitor list. For
            // example "3,7" yields 3 and 7. An empty entry, as in "3,,7", or a non-number makes
            // Convert.ToInt32 throw FormatException when the sequence is enumerated, since Select
            // is deferred.
            if (!string.IsNullOrEmpty(ProjectsToMonitorJson))
            {
                module.ProntoProperties.ProjectsToMonitor = ProjectsToMonitorJson.Split(',').Select(s => System.Convert.ToInt32(s));
            }
            // UsersOrGroups is parsed the same way, with the same deferred parsing and the same
            // FormatException on a bad entry.
            if (!string.IsNullOrEmpty(UsersOrGroups))
            {
                module.ProntoProperties.UsersOrGroups = UsersOrGroups.Split(',').Select(s => System.Convert.ToInt32(s));
            }

            // Both constructors create LineAssignment with a non-null LineGroup, and each group is
            // mapped lazily through LineGroupsModel.Convert.
            module.ProntoProperties.LineGroup = LineAssignment.LineGroup.Select(l => l.Convert());

            return module;
        }

        public int Id { get; set; }

        public int ProjectId { get; set; }

        [Required(ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RequiredField"), ValidationAttributes.DirectoryServerName]
        public string Name { get; set; }

        public int Status { get; set; }

        public ModuleType Type { get; set; }

        public ProntoModuleType ProntoModuleType { get; set; }

        /// <summary>
        /// Maps every module type to its display label; any value not listed returns an empty
        /// string.
        /// </summary>
        public string ProntoModuleTypeLabel
        {
            get
            {
                switch (ProntoModuleType)
                {
                    case ProntoModuleType.ACD:
                        return Resources.Types.ProntoModuleTypeACD;
                    case ProntoModuleType.Blend:
                        return Resources.Types.ProntoModuleTypeBlend;
                    case ProntoModuleType.Hybrid:
                        return Resources.Types.ProntoModuleTypeHybrid;
                    case ProntoModuleType.IVR:
                        return Resources.Types.ProntoModuleTypeIVR;
                    case ProntoModuleType.IVRMMInbound:
                        return Resources.Types.ProntoModuleTypeIVRMMInbound;
                    case ProntoModuleType.IVRMMOutbound:
                        return Resources.Types.ProntoModuleTypeIVRMMOutbound;
                    case ProntoModuleType.ListCleaning:
                        return Resources.Types.ProntoModuleTypeListCleaning;
                    case ProntoModuleType.Manual:
                        return Resources.Types.ProntoModuleTypeManual;
                    case ProntoModuleType.Monitoring:
                        return Resources.Types.ProntoModuleTypeMonitoring;
                    case ProntoModuleType.NonPredictive:
                        return Resources.Types.ProntoModuleTypeNonPredictive;
                    case ProntoModuleType.Predictive:
                        return Resources.Types.ProntoModuleTypePredictive;
                    case ProntoModuleType.Preview:
                        return Resources.Types.ProntoModuleTypePreview;
                    case ProntoModuleType.RemoteAgent:
                        return Resources.Types.ProntoModuleTypeRemoteAgent;
                    case ProntoModuleType.RemoteAgentOutbound:
                        return Resources.Types.ProntoModuleTypeRemoteAgentOutbound;
                }
                return "";
            }
        }

        /// <summary>
        /// Title only for Blend, Monitoring and RemoteAgent; other types get an empty string.
        /// </summary>
        public string SystemModuleTypeTitle
        {
            get
            {
                // A saved module (Id above 0) uses the properties title format, filled with the
                // type's name.
                if (Id > 0)
                {
                    string edit = Resources.Titles.SystemModuleProperties;
                    switch (ProntoModuleType)
                    {
                        case ProntoModuleType.Blend:
                            return string.Format(edit, Resources.Titles.PropertieSystemModuleBlend);
                        case ProntoModuleType.Monitoring:
                            return string.Format(edit, Resources.Titles.PropertieSystemModuleMonitoring);
                        case ProntoModuleType.RemoteAgent:
                            return string.Format(edit, Resources.Titles.PropertieSystemModuleRemoteAgent);
                        default:
                            return "";
                    }
                }

                // An unsaved module uses the "new module" format instead.
                string add = Resources.Titles.SystemModuleNew;
                switch (ProntoModuleType)
                {
                    case ProntoModuleType.Blend:
                        return string.Format(add, Resources.Titles.NewSystemModuleBlend);
                    case ProntoModuleType.Monitoring:
                        return string.Format(add, Resources.Titles.NewSystemModuleMonitoring);
                    case ProntoModuleType.RemoteAgent:
                        return string.Format(add, Resources.Titles.NewSystemModuleRemoteAgent);
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Carries the flags set by the DTO constructor and the line groups sent back by Convert.
        /// </summary>
        public LineAssignmentModel LineAssignment { get; set; }

        public IEnumerable<int> ProjectsToMonitor { get; set; }

        /// <summary>
        /// Comma-separated project ids, such as "3,7"; Convert parses this string, not
        /// ProjectsToMonitor.
        /// </summary>
        public string ProjectsToMonitorJson { get; set; }

        [Range(0, 9999, ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RangeValidation")]
        public int Priority { get; set; }

        /// <summary>
        /// Nullable, so a module without an assigned number can round-trip.
        /// </summary>
        public int? ProntoNo { get; set; }

        [Required]
        public string ProntoName { get; set; }

        public string OriginatingPhoneNumber { get; set; }

        public int MaxAgents { get; set; }

        public int MaxLines { get; set; }

        public bool IsManual { get; set; }

        public int PhoneTemplateId { get; set; }

        public string PhoneTemplate { get; set; }

        /// <summary>
        /// Comma-separated user or group ids, parsed back into ints by Convert.
        /// </summary>
        public string UsersOrGroups { get; set; }

        public bool IsReadOnly { get; set; }

        public bool CanModify { get; set; }

        public bool CanAssignUsers { get; set; }

        public ProntoAcdModel ProntoAcdModel { get; set; }

        public ProntoHybridModel ProntoHybridModel { get; set; }

        public ProntoIvrModel ProntoIvrModel { get; set; }

        public ProntoIvrmmInboudModel ProntoIvrmmInboudModel { get; set; }

        public ProntoIvrmmOutboundModel ProntoIvrmmOutboundModel { get; set; }

        public ProntoListCleaningModel ProntoListCleaningModel { get; set; }

        public ProntoPredictiveModel ProntoPredictiveModel { get; set; }

        public ProntoNonPredictiveModel ProntoNonPredictiveModel { get; set; }

        public ProntoPreviewModel ProntoPreviewModel { get; set; }

        public ProntoManualModel ProntoManualModel { get; set; }

        public ProntoBlendModel ProntoBlendModel { get; set; }

        public ProntoMonitoringModel ProntoMonitoringModel { get; set; }

        public ProntoRemoteAgentModel ProntoRemoteAgentModel { get; set; }
    }

    /// <summary>
    /// One line group's flags, copied field for field to and from LineGroupDTO.
    /// </summary>
    public class LineGroupsModel
    {
        public enum LineType
        {
            Autodial,
            Advanced,
            PreviewCall,
            Inbound,
            Outbound
        }

        /// <summary>
        /// Format string for a keyed entry; for example, with "Model." and 2 it gives
        /// "Model.LineAssignment[2]".
        /// </summary>
        public const string LineGroupKey = "{0}LineAssignment[{1}]";

        public string GroupName { get; set; }

        public bool Advanced { get; set; }

        public bool AutoDial { get; set; }

        public bool Inbound { get; set; }

        public bool PreviewCall { get; set; }

        public int Index { get; set; }

        /// <summary>
        /// Plain field copy; Index keeps the group's position.
        /// </summary>
        public LineGroupDTO Convert()
        {
            return new LineGroupDTO
            {
                GroupName = GroupName,
                Advanced = Advanced,
                AutoDial = AutoDial,
                Inbound = Inbound,
                PreviewCall = PreviewCall,
                Index = Index
            };
        }
    }


    /// <summary>
    /// Line groups for a module, plus flags telling which kinds of line apply to its type.
    /// </summary>
    public class LineAssignmentModel
    {
        public int Id { get; set; }

        public int ProjectId { get; set; }

        public ProntoModuleType ProntoModuleType { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsAdvanced { get; set; }

        public bool IsOutbound { get; set; }

        public bool IsPreview { get; set; }

        public bool IsInbound { get; set; }

        public IEnumerable<LineGroupsModel> LineGroup { get; set; }

        /// <summary>
        /// Starts with an empty list so LineGroup can be enumerated before any groups are assigned.
        /// </summary>
        public LineAssignmentModel()
        {
            LineGroup = new List<LineGroupsModel>();
        }
    }
}
