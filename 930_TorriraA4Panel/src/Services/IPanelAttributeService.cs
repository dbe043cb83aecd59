/*
 * Declares operations on panel attribute definitions: create, update and delete within a panel,
 * lookup by id or by name, several list forms, import from a stream split on a separator
 * character, and a FilterPIIs pass over PanelistAttributeDTO sequences for a panel.
 */
using System.Collections.Generic;
using System.IO;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public interface IPanelAttributeService
    {
        int CreateAttribute(int panelId, string name, AttributeType type, bool allowMerge, bool isAnonymizable, bool isRequired, bool enableAutoUpdate, string picklistItems, int userId);
        void DeleteAttributes(int panelId, int[] ids);
        PanelAttributeDTO GetAttribute(int id);
        PanelAttributeDTO GetAttributeByName(int panelId, string attributeName);
        PanelAttributeDTO[] GetAttributes(int panelId, bool includeSystemAttributes = false);
        /// <summary>
        /// There are three GetPanelAttributes overloads: one taking an optional nullable panelId,
        /// one paged by pageStart and pageLength, and a DataTableResultDTO form driven by
        /// tableParams. includeSystemAttributes defaults to false wherever it appears.
        /// </summary>
        PanelAttributeDTO[] GetPanelAttributes(int? panelId = null);
        PanelAttributeDTO[] GetPanelAttributes(int pageStart, int pageLength, int? panelId = null);
        DataTableResultDTO GetPanelAttributes(int panelId, DataTableParamsDTO tableParams, bool includeSystemAttributes = false);
        PanelImportResult ImportPanelAttributes(int panelId, int userId, Stream file, char separator);
        void UpdateAttribute(int panelId, int attributeId, string name, AttributeType type, bool allowMerge, bool isAnonymizable, bool isRequired, bool enableAutoUpdate, string picklistItems, int userId);
        IEnumerable<PanelistAttributeDTO> FilterPIIs(int panelId, IEnumerable<PanelistAttributeDTO> attributes);
    }
}
