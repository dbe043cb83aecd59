/*
 * Defines storage for a panel's groups: create with name and description, update, delete by ids,
 * lookup, and listing in full, paged or as a data-table result.
 */
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelGroupRepository
  {
    int CreateGroup(int panelId, string name, string description);
    void DeleteGroups(int panelId, int[] ids);
    PanelGroupDTO GetGroupById(int id);
    /// <summary>
    /// Name lookup is scoped to a panel, while GetGroupById takes only the id.
    /// </summary>
    PanelGroupDTO GetGroupByName(int panelId, string name);
    PanelGroupDTO[] GetGroups(int panelId);
    PanelGroupDTO[] GetGroups(int panelId, int pageStart, int pageLength);
    DataTableResultDTO GetGroups(int panelId, DataTableParamsDTO tableParams);
    void UpdateGroup(int panelId, int groupId, string name, string description);
  }
}
