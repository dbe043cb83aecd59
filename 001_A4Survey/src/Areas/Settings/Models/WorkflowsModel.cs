using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using A4Survey.ValidationAttributes;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Workflows Model
    /// </summary>
    public class WorkflowsModel
    {
        /// <summary>
        /// CanCreateWorkflow
        /// Determines if the user can create a workflow.
        /// </summary>
        public bool CanCreateWorkflow { get; set; }

        /// <summary>
        /// Ctor
        /// </summary>
        public WorkflowsModel()
        {
            // Creation is allowed unless the caller turns it off afterwards.
            this.CanCreateWorkflow = true;
        }
    }

    /// <summary>
    /// Class represents a workflow
    /// </summary>
    public class WorkflowModel
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public WorkflowModel()
        { }

        /// <summary>
        /// WorkFlow Id
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// WorkFlow Name
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// A list of WorkFlow items
        /// </summary>
        public WorkflowItemModel[] WorkflowItems { get; set; }

        /// <summary>
        /// DTO to Model ctor
        /// </summary>    
        /// <param name="workflowDto">WorkflowDTO obj</param>
        public WorkflowModel(WorkflowDTO workflowDto)
        {
            // Only the id and name are copied. WorkflowItems stays null until the caller fills it.
            this.Id = workflowDto.Id;
            this.Name = workflowDto.Name;
        }
    }

    /// <summary>
    /// Represents a WorkFlow Item
    /// </summary>
    public class WorkflowItemModel
    {
        /// <summary>
        /// Default props
        /// </summary>
        public WorkflowItemModel()
        {

        }
        /// <summary>
        /// DTO to Model
        /// </summary>        
        /// <param name="dto">WorkflowItemDTO object</param>
        public WorkflowItemModel(WorkflowItemDTO dto)
        {
            this.Id = dto.Id;
            this.WorkFlowId = dto.WorkFlowId;
            this.WorkFlowName = dto.WorkFlowName;
            this.ProjectId = dto.ProjectId;
            this.ProjectName = dto.ProjectName;
            this.ProntoModuleId = dto.ProntoModuleId;
            this.ProntoModuleName = dto.ProntoModuleName;
            // The DTO member is named ProntoModuleType, but here it is stored as
            // ProntoModuleTypeId. The switch below reads this value, so the assignment must come
            // before it.
            this.ProntoModuleTypeId = dto.ProntoModuleType;
            this.CatiModuleId = dto.CatiModuleId;
            this.CatiModuleName = dto.CatiModuleName;
            this.Priority = dto.Priority;
            this.SampleGroup = dto.SampleGroup;
            // Marks the sample group as coming from stored data. A value of 0 loaded from the
            // database can then be told apart from the default 0 of a new row.
            this.SampleGroupSaved = true; // using to distinguish loading (set to 0 by Grid) and saving (default 0)
            this.SampleAssignmentMode = dto.SampleAssignmentMode;
            this.IsSystemModule = dto.IsSystemModule;
            this.ProntoBlendProjectIdAssociated = dto.ProntoBlendProjectIdAssociated;

            // Maps each module type to its localized label. A type that has no case here gets an
            // empty label instead of an error.
            switch (ProntoModuleTypeId)
            {
                case ProntoModuleType.Blend:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeBlend;
                    break;
                case ProntoModuleType.Hybrid:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeHybrid;
                    break;
                case ProntoModuleType.ACD:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeACD;
                    break;
                case ProntoModuleType.IVR:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeIVR;
                    break;
                case ProntoModuleType.IVRMMInbound:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeIVRMMInbound;
                    break;
                case ProntoModuleType.IVRMMOutbound:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeIVRMMOutbound;
                    break;
                case ProntoModuleType.ListCleaning:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeListCleaning;
                    break;
                case ProntoModuleType.Manual:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeManual;
                    break;
                case ProntoModuleType.Monitoring:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeMonitoring;
                    break;
                case ProntoModuleType.NonPredictive:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeNonPredictive;
                    break;
                case ProntoModuleType.Predictive:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypePredictive;
                    break;
                case ProntoModuleType.Preview:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypePreview;
                    break;
                case ProntoModuleType.RemoteAgent:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeRemoteAgent;
                    break;
                case ProntoModuleType.RemoteAgentOutbound:
                    this.ProntoModuleTypeLabel = Types.ProntoModuleTypeRemoteAgentOutbound;
                    break;
                default:
                    this.ProntoModuleTypeLabel = "";
                    break;
            }
        }

        /// <summary>
        /// Converts the values in the Model to its corresponding DTO,
        /// WorkflowItemDTO, object.
        /// </summary>
        /// <returns>The WorkflowItemDTO associated to this Model object.</returns>
        public WorkflowItemDTO ConvertItemToDto()
        {
            // A null CatiModuleId is sent as 0. TempId, Saved, the dates and the type label are
            // not carried into the DTO.
            WorkflowItemDTO dto = new WorkflowItemDTO()
            {
                Id = this.Id,
                WorkFlowId = this.WorkFlowId,
                WorkFlowName = this.WorkFlowName,
                ProjectName = this.ProjectName,
                ProjectId = this.ProjectId,
                ProntoModuleName = this.ProntoModuleName,
                ProntoModuleId = this.ProntoModuleId,
                CatiModuleName = this.CatiModuleName,
                CatiModuleId = this.CatiModuleId.GetValueOrDefault(),
                Priority = this.Priority,
                Deleted = this.Deleted,
                SampleGroup = SampleGroup,
                SampleAssignmentMode = SampleAssignmentMode,
                IsSystemModule = IsSystemModule,
                ProntoBlendProjectIdAssociated = ProntoBlendProjectIdAssociated
            };

            return dto;
        }

        /// <summary>
        /// Workflow Item int
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// WorkFlowItem temp id is used for identifying new record
        /// </summary>
        public int TempId { get; set; }

        /// <summary>
        /// WorkFlow Id
        /// </summary>
        [Required]
        public int WorkFlowId { get; set; }

        /// <summary>
        /// WorkFlow Name
        /// </summary>
        public string WorkFlowName { get; set; }

        /// <summary>
        /// Project Id
        /// </summary>
        [Required]
        public int ProjectId { get; set; }

        /// <summary>
        /// Project name
        /// </summary>
        [Required]
        public string ProjectName { get; set; }

        /// <summary>
        /// True if the module is a system module
        /// </summary>
        [Required]
        public bool IsSystemModule { get; set; }

        /// <summary>
        /// PRONTO module id
        /// </summary>
        [RequiredPRONTO]
        public int ProntoModuleId { get; set; }

        /// <summary>
        /// PRONTO module name
        /// </summary>
        [RequiredPRONTO]
        public string ProntoModuleName { get; set; }

        /// <summary>
        /// PRONTO module type id
        /// </summary>
        public ProntoModuleType ProntoModuleTypeId { get; set; }

        /// <summary>
        /// PRONTO module type label
        /// </summary>
        public string ProntoModuleTypeLabel { get; set; }

        /// <summary>
        /// PRONTO Blend project id associated this module
        /// </summary>
        public int ProntoBlendProjectIdAssociated { get; set; }

        /// <summary>
        /// Priority of Module
        /// </summary>
        [Required]
        [Range(1, 99999)]
        public int Priority { get; set; }

        /// <summary>
        /// CATI module ID
        /// </summary>
        [RequiredCATI]
        public int? CatiModuleId { get; set; }

        /// <summary>
        /// CATI module name
        /// </summary>
        [RequiredCATI]
        public string CatiModuleName { get; set; }

        /// <summary>
        /// Sample Group Value
        /// </summary>              
        [Required]
        [Range(0, 9)]
        public int SampleGroup { get; set; }

        /// <summary>
        /// flag to set if sample group saved
        /// </summary>        
        [Range(0, 9)]
        public bool SampleGroupSaved { get; set; }

        /// <summary>
        /// SampleGroup SelectList
        /// </summary>
        public SelectList SampleGroupSelectList
        {
            get
            {
                // These options match the Range(0, 9) rule on SampleGroup. If that range changes,
                // this list must change with it.
                var availableOptions = new[] {
                    new { Value = 0, Label = "0" },
                    new { Value = 1, Label = "1" },
                    new { Value = 2, Label = "2" },
                    new { Value = 3, Label = "3" },
                    new { Value = 4, Label = "4" },
                    new { Value = 5, Label = "5" },
                    new { Value = 6, Label = "6" },
                    new { Value = 7, Label = "7" },
                    new { Value = 8, Label = "8" },
                    new { Value = 9, Label = "9" }                    
                };

                // A new SelectList is built on every read, and no value is preselected. The view
                // has to bind the current SampleGroup itself.
                return new SelectList(availableOptions, "Value", "Label");
            }
        }

        /// <summary>
        /// Sample Assignment Mode
        /// </summary>               
        [Required]
        public SampleAssignmentModeType SampleAssignmentMode { get; set; }

        /// <summary>
        /// Last modified date
        /// </summary>
        public DateTime? ModifyDate { get; set; }

        /// <summary>
        /// Create date
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// Flag to Indicate if this is an saved (persisted in database) record
        /// </summary>
        public bool Saved { get; set; }

        /// <summary>
        /// Flag to Indicate if this record is deleted
        /// </summary>
        public bool Deleted { get; set; }


        /// <summary>
        /// Marks the CATI fields as Required if the model belongs to a
        /// non-ACD system module.
        /// </summary>
        public sealed class RequiredCATIAttribute : ConditionalRequiredAttribute
        {
            /// <summary>
            /// Decides whether the inherited Required Attribute should be validated.
            /// </summary>
            /// <typeparam name="TModel">The type fo the object to validate.</typeparam>
            /// <param name="model">The IModel to validate.</param>
            /// <returns>True if the Required attribute should be validated. Otherwise, returns false.</returns>
            public override bool IsEnabled<TModel>(TModel model)
            {
                // Other model types never enable the CATI requirement.
                if (model is WorkflowItemModel workflowItemModel)
                {
                    // For a system module, the CATI fields are required only when a blend project
                    // is associated, meaning the id is greater than 0. An id of 0 or less leaves
                    // them optional.
                    if (workflowItemModel.IsSystemModule)
                    {
                        // A non-ACD System Module requires the CATI Server or Project
                        // to be associated.
                        if (workflowItemModel.ProntoBlendProjectIdAssociated > 0)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // Regular Modules require this information to be validated.
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Marks the PRONTO Fields as Required.
        /// If the model is a System Module, the required attribute
        /// validation will follow.
        /// </summary>
        public sealed class RequiredPRONTOAttribute : ConditionalRequiredAttribute
        {
            /// <summary>
            /// Validates whether the PRONTO fields should be required or not.
            /// If the model is a System Module, the required attribute
            /// validation will follow.
            /// </summary>
            /// <typeparam name="TModel">The type fo the object to validate.</typeparam>
            /// <param name="model">The IModel to validate.</param>
            /// <returns>True if the Required attribute should be validated. Otherwise, returns false.</returns>
            public override bool IsEnabled<TModel>(TModel model)
            {
                // The PRONTO fields are required only on system modules. Regular modules and other
                // model types skip the check.
                if (model is WorkflowItemModel workflowItemModel)
                {
                    if (workflowItemModel.IsSystemModule)
                    {
                        // A system module has a required PRONTO module.
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
