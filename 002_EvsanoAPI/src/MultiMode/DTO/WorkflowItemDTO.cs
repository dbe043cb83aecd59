/*
 * Carries one workflow item between layers: the ids and names of its workflow, project and linked
 * modules, with priority, sample group, assignment mode, audit dates and a deleted flag, as plain
 * settable properties with no logic.
 */
using System;
using Evsano.API.Enums;
using Evsano.API.Projects;

namespace Evsano.API.MultiMode.DTO
{
    public class WorkflowItemDTO
    {
        public Int32 Id { get; set; }

        public int WorkFlowId { get; set; }

        public string WorkFlowName { get; set; }

        public string ProjectName { get; set; }

        public int ProjectId { get; set; }

        public string ProntoModuleName { get; set; }

        public int ProntoModuleId { get; set; }

        public ProntoModuleType ProntoModuleType { get; set; }

        /// <summary>
        /// Gets or sets the Pronto project id associated.
        /// </summary>
        /// <value>
        ///     The Pronto project id associated.
        /// </value>
        public int ProntoBlendProjectIdAssociated { get; set; }

        public string CatiModuleName { get; set; }

        public int CatiModuleId { get; set; }

        public int Priority { get; set; }

        public int SampleGroup { get; set; }

        public SampleAssignmentModeType SampleAssignmentMode { get; set; }

        public Boolean IsSystemModule { get; set; }

        /// <summary>
        /// Both audit dates are nullable, so either may be absent and readers must handle null.
        /// </summary>
        public DateTime? ModificationDate { get; set; }

        public DateTime? CreationDate { get; set; }

        public Boolean Deleted { get; set; }
    }
}
