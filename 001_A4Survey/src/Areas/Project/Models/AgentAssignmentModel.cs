/*
 * Describes one agent's workflow assignment between a Pronto module and a Cati module, along with
 * the workflows that may be offered. The DTO constructor copies only the module ids, module names
 * and priority; AgentId, Group, ModificationDate and the workflow fields keep their defaults until
 * set.
 */
using System;
using System.Collections.Generic;
using Evsano.API.MultiMode.DTO;

namespace A4Survey.Areas.Project.Models
{
  public class AgentAssignmentModel
  {
    public int AgentId { get; set; }

    public int ProntoModuleId { get; set; }

    public int CatiModuleId { get; set; }

    public int Priority { get; set; }

    public int Group { get; set; }

    public string ProntoModuleName { get; set; }

    public string CatiModuleName { get; set; }

    public DateTime ModificationDate { get; set; }

    public bool CanAssignWorkflow { get; set; }

    public IEnumerable<WorkflowDTO> AvailableWorkflows { get; set; }
    public AgentAssignmentModel() { }

    public AgentAssignmentModel(WorkflowItemDTO dto)
    {
      ProntoModuleId = dto.ProntoModuleId;
      CatiModuleId = dto.CatiModuleId;
      ProntoModuleName = dto.ProntoModuleName;
      CatiModuleName = dto.CatiModuleName;
      Priority = dto.Priority;
    }
  }
}
