/*
 * Holds one agent's assignment to a workflow, with its CATI and Pronto modules, login time and
 * activity status.
 */
using System;
using Evsano.API.Enums;

namespace Evsano.API.Projects.DTO
{
  public class AgentAssignmentDTO
  {
    public int AgentAssignmentAssociationId { get; set; }
    public int WorkflowId { get; set; }
    public string WorkflowName { get; set; }
    public int AgentId { get; set; }
    public string AgentName { get; set; }
    public int CATIModuleId { get; set; }
    public string CATIModuleName { get; set; }
    public int ProntoModuleId { get; set; }
    public string ProntoModuleName { get; set; }
    /// <summary>
    /// The login time is nullable, so an agent with no recorded login has null here.
    /// </summary>
    public DateTime? AgentLoginDateTime { get; set; }
    public int AgentActivityStatus { get; set; }
    /// <summary>
    /// Casts from a non-nullable integer, so the result is never null; 0 still becomes an enum
    /// value.
    /// </summary>
    public AgentActivityStatusType? AgentActivityStatusEnum { get => (AgentActivityStatusType?)AgentActivityStatus; }
    public bool CanView { get; set; }
  }
}
