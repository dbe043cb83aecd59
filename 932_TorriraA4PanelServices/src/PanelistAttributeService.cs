/*
 * Forwards panelist attribute reads and writes to an IPanelistAttributeRepository held from
 * construction. Reads pass straight through, including a paged overload and drop-down lists for a
 * panel, and the PII flag is forwarded without being checked here. The only logic is in the
 * four-argument update, which chooses between updating by attribute definition id and updating by
 * attribute name.
 */
using System.Collections.Generic;
using Evsano.API;
using Evsano.API.Panel;
using Evsano.API.DTO;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Services
{
    public class PanelistAttributeService : IPanelistAttributeService
    {
        private IPanelistAttributeRepository panelistAttributeRepository;

        public PanelistAttributeService(IPanelistAttributeRepository panelistRepository)
        {
            this.panelistAttributeRepository = panelistRepository;
        }

        public IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId)
        {
            return this.panelistAttributeRepository.GetPanelistAttributes(panelistId);
        }

        public IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId, int pageStart, int pageLength)
        {
           return this.panelistAttributeRepository.GetPanelistAttributes(panelistId, pageStart, pageLength);
        }

        public IEnumerable<ValueLabelTypeDTO<string>> GetPanelistAttributesForDropDown(int panelId,bool canReadPII)
        {
            return this.panelistAttributeRepository.GetPanelistAttributesForDropDown(panelId,canReadPII);
        }

        public System.Collections.IEnumerable GetPanelistAttributeItemsForDropDown(int panelId, int attributeDefinitionId)
        {
           return this.panelistAttributeRepository.GetPanelistAttributeItemsForDropDown(panelId, attributeDefinitionId);
        }

        public void UpdatePanelistAttribute(int panelistId,int attributeDefinitionId,string name, string value)
        {
            // Example: attributeDefinitionId 12 updates by id and ignores name. An id of 0 or any
            // negative id updates by name instead, so name is what selects the attribute in that
            // case.
            if (attributeDefinitionId >0)
            {
                this.panelistAttributeRepository.UpdatePanelistAttribute(panelistId,attributeDefinitionId,value);
            }
            else
            {
                this.panelistAttributeRepository.UpdatePanelistAttribute(panelistId, name, value);
            }
        }

        /// <summary>
        /// Always takes the id path, with no fallback to name, whatever the id's value.
        /// </summary>
        public void UpdatePanelistAttribute(int panelistId, int attributeDefinitionId, string value)
        {
            this.panelistAttributeRepository.UpdatePanelistAttribute(panelistId, attributeDefinitionId, value);
        }
    }
}
