/*
 * Requests a PatchActions operation on the assignment of a set of user ids to one workflow.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CommandCenter.API.Enums;

namespace Evsano.API.Projects.DTO
{
  public class ActionAgentsAssignmentDTO
  {
    [DataMember]
    public PatchActions Action { get; set; }
    [DataMember]
    public int WorkflowId { get; set; }
    [DataMember]
    public IEnumerable<int> UserIds { get; set; }
  }
}
