/*
 * Declares reading of a panelist's attribute values, drop-down lists of attribute definitions and
 * their items, and updates to a single attribute value.
 */
using System.Collections;
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public interface IPanelistAttributeService
    {
        IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId);
        IEnumerable GetPanelistAttributeItemsForDropDown(int panelId, int attributeDefinitionId);
        IEnumerable<ValueLabelTypeDTO<string>> GetPanelistAttributesForDropDown(int panelId, bool canReadPII);
        /// <summary>
        /// One overload takes a name argument and the other does not. Both identify the value by
        /// panelistId and attributeDefinitionId.
        /// </summary>
        void UpdatePanelistAttribute(int panelistId, int attributeDefinitionId, string name, string value);
        void UpdatePanelistAttribute(int panelistId, int attributeDefinitionId, string value);
    }
}
