/*
 * Defines storage for a panelist's attribute values: listing them in full or by page, building
 * drop-down lists, and setting a value by attribute id or name.
 */
using System.Collections;
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelistAttributeRepository
  {
    IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId);
    IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId, int pageStart, int pageLength);

    /// <summary>
    /// Returns a non-generic IEnumerable, so callers receive untyped items.
    /// </summary>
    IEnumerable GetPanelistAttributeItemsForDropDown(int panelId, int attributeDefinitionId);
    /// <summary>
    /// The caller's canReadPII flag is an input to building this list.
    /// </summary>
    IEnumerable<ValueLabelTypeDTO<string>> GetPanelistAttributesForDropDown(int panelId, bool canReadPII);
    void UpdatePanelistAttribute(int panelistId, int attributeDefinitionId, string value);
    void UpdatePanelistAttribute(int panelistId, string attributeName, string value);
  }
}
