/*
 * Exposes the same four group-membership operations as IPanelistGroupRepository, with identical
 * parameters, at the service level.
 */
using System.Collections.Generic;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelistGroupService
  {
    IEnumerable<PanelGroupDTO> GetPanelistGroups(int panelistId);
    void AddPanelistGroups(int panelistId, IEnumerable<int> groupIds);
    void RemovePanelistGroups(int panelistId, IEnumerable<int> groupIds);
    void UpdatePanelistGroups(int panelistId, IEnumerable<int> groupIds);
  }
}
