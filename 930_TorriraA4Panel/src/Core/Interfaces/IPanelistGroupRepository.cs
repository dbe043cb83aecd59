/*
 * Defines storage for a panelist's group memberships: reading them, and adding, removing or
 * updating them from a set of group ids.
 */
using System.Collections.Generic;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelistGroupRepository
  {
    IEnumerable<PanelGroupDTO> GetPanelistGroups(int panelistId);
    void AddPanelistGroups(int panelistId, IEnumerable<int> groupIds);
    void RemovePanelistGroups(int panelistId, IEnumerable<int> groupIds);
    void UpdatePanelistGroups(int panelistId, IEnumerable<int> groupIds);
  }
}
