/*
 * Declares panel group operations: create and update by name and description, delete by id array,
 * lookup by id or by name, array, paged and drop-down lists, and import from a stream split on a
 * separator character.
 */
using System.Collections;
using System.IO;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public interface IPanelGroupService
    {
        int CreateGroup(string name, string description, int panelId, int userId);
        void DeleteGroups(int panelId, int[] ids);
        PanelGroupDTO GetGroupById(int id);
        PanelGroupDTO GetGroupByName(int panelId, string name);
        /// <summary>
        /// Returns the non-generic IEnumerable, so callers receive elements typed as object.
        /// </summary>
        IEnumerable GetGroupsForDropDown(int panelId);
        PanelGroupDTO[] GetPanelGroups(int panelId);
        DataTableResultDTO GetPanelGroups(int panelId, DataTableParamsDTO tableParams);
        PanelImportResult ImportPanelGroups(int panelId, int userId, Stream file, char separator);
        void UpdateGroup(int groupId, string name, string description, int panelId, int userId);
    }
}
