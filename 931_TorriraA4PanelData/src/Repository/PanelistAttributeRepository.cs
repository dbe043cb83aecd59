/*
 * Reads and updates a panelist's attribute values and lists a panel's attribute definitions and
 * their items for drop-downs. Reads run as queries on one PanelContext built from the
 * constructor's connection string. Writes go through PanelQuery.UpdatePanelistAttribute on a new
 * SqlConnection and always pass the userId given at construction. The name-based update first
 * resolves the attribute name to a definition on the panelist's own panel, then makes the same
 * write as the id-based overload.
 */
using Evsano.API.DTO;
using Evsano.API.Panel;
using Evsano.Data.Facades.Panel;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace Torrira.A4Panel.Data.Repository
{
    public partial class PanelistAttributeRepository : IPanelistAttributeRepository
    {
        private PanelContext context;

        private string connectionString;
        private int userId;
        public PanelistAttributeRepository(string connectionString, int userId)
        {
            this.connectionString = connectionString;
            this.userId = userId;
            context = new PanelContext(connectionString);
        }

        public IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId)
        {
            return GetPanelistAttributesQuery(panelistId).ToArray();
        }

        public IEnumerable<PanelistAttributeDTO> GetPanelistAttributes(int panelistId, int pageStart, int pageLength)
        {
            // Ordering before Skip/Take keeps pages stable; pageStart counts rows, so pageStart 20
            // with pageLength 10 returns the 21st to 30th definitions by id.
            return GetPanelistAttributesQuery(panelistId).OrderBy(attribute => attribute.AttributeDefinitionId).Skip(pageStart).Take(pageLength).ToArray();
        }

        public IEnumerable<ValueLabelTypeDTO<string>> GetPanelistAttributesForDropDown(int panelId, bool canReadPII)
        {
            var attributes = context.AttributeDefinitions.Where(a => a.PanelId == panelId).OrderBy(a => a.Name)
                .Select(a => new
                {
                    Id = a.Id,
                    Name = a.Name,
                    AttrType = (AttributeType)a.Type,
                    IsAnonymizable = a.IsAnonymizable
                });

            // The filter is added to the query before it runs, so anonymizable definitions are
            // never fetched for callers without PII rights.
            if (!canReadPII)
            {
                attributes = attributes.Where(a => a.IsAnonymizable == false);
            }

            // The first ToList runs the query, so the id-to-string conversion and the
            // AttributeType name used as the type label are computed in memory.
            return attributes.ToList().Select(o => new ValueLabelTypeDTO<string>(o.Id.ToString(), o.Name, o.AttrType.ToString())).ToList();
        }


        public IEnumerable GetPanelistAttributeItemsForDropDown(int panelId, int attributeDefinitionId)
        {
            // Items are limited to the given panel as well as the definition; a label of "Blue" on
            // value "3" yields "3 - Blue", and an empty label yields just "3".
            return context.AttributeDefinitionItems.Where(a => a.AttributeDefinition.PanelId == panelId && a.AttributeDefinitionId == attributeDefinitionId).OrderBy(a => a.Value).Select(a => new { Value = a.Value, Label = a.Value + (!string.IsNullOrEmpty(a.Label) ? " - " + a.Label : string.Empty) }).ToArray();
        }


        public void UpdatePanelistAttribute(int panelistId, string attributeName, string value)
        {
            // Silently does nothing when the name is blank, the panelist is missing or the panel
            // has no definition with that name.
            if (!string.IsNullOrWhiteSpace(attributeName))
            {
                var panelist = context.Panelists.FirstOrDefault(p => p.Id == panelistId);
                if (panelist != null)
                {
                    // The name is compared with an ordinal, case-ignoring comparison, within the
                    // panelist's own panel.
                    AttributeDefinition attr = context.AttributeDefinitions.FirstOrDefault(x => x.PanelId == panelist.PanelId && x.Name.Equals(attributeName, StringComparison.OrdinalIgnoreCase));

                    if (attr != null)
                    {
                        PanelQuery.UpdatePanelistAttribute(new SqlConnection(connectionString), panelistId, attr.Id, value, userId);
                    }
                }
            }
        }

        public void UpdatePanelistAttribute(int panelistId, int attributeDefinitionId, string value)
        {
            // Unlike the name-based overload, this performs no lookup of the panelist or the
            // definition before writing.
            PanelQuery.UpdatePanelistAttribute(new SqlConnection(connectionString), panelistId, attributeDefinitionId, value, userId);
        }
    }
}
