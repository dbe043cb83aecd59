/*
 * Defines storage for a panel's attribute definitions. It covers creating and updating them with
 * type and flag settings, deleting several by id, lookup by id or by name within a panel,
 * listings, and a name uniqueness check.
 */
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelAttributeRepository
  {
    /// <summary>
    /// picklistItems is passed as a single string, both here and in UpdateAttribute.
    /// </summary>
    int CreateAttribute(
      int panelId,
      string name,
      AttributeType type,
      bool allowMerge,
      bool isAnonymizable,
      bool isRequired,
      bool enableAutoUpdate,
      string picklistItems);
    void DeleteAttributes(int panelId, int[] ids);
    PanelAttributeDTO GetAttribute(int id);
    PanelAttributeDTO GetAttributeByName(int panelId, string attributeName);
    /// <summary>
    /// The three GetPanelAttributes overloads return a full list, a page given by start and length,
    /// or a data-table result. The first and third exclude system attributes unless asked.
    /// </summary>
    PanelAttributeDTO[] GetPanelAttributes(int? panelId = null, bool includeSystemAttributes = false);
    PanelAttributeDTO[] GetPanelAttributes(int pageStart, int pageLength, int? panelId = null);
    DataTableResultDTO GetPanelAttributes(int panelId, DataTableParamsDTO tableParams, bool includeSystemAttributes = false);
    void UpdateAttribute(
      int panelId,
      int attributeId,
      string name,
      AttributeType type,
      bool allowMerge,
      bool isAnonymizable,
      bool isRequired,
      bool enableAutoUpdate,
      string picklistItems);
    /// <summary>
    /// The optional currentAttributeId, 0 by default, identifies the attribute being edited, if
    /// any.
    /// </summary>
    void ValidateAttributeNameUnicity(int panelId, string name, int currentAttributeId = 0);
  }
}
