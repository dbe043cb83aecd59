/*
 * Two shapes for workflows: a summary row with interviewer counts and project names as one string,
 * and an edit form with the workflow's items. Neither uses DataContract.
 */
using System;
using System.Collections.Generic;
using Evsano.API.DTO;

namespace Evsano.API.MultiMode.DTO
{
    public class WorkflowDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime? ModifyDate { get; set; }
        public int NumberOfInterviewerAssignment { get; set; }
        public int NumberOfInterviewerAssigned { get; set; }
        public int NumberOfInterviewerConnected { get; set; }
        public string Projects { get; set; }
    }

    /// <summary>
    /// WorkflowItems is an IList and may be null. Nothing here ties its items to Id.
    /// </summary>
    public class EditWorkflowDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public IList<WorkflowItemDTO> WorkflowItems { get; set; }
    }
}
