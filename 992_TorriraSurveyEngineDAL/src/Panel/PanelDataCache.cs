/*
 * Keeps an in-memory copy of each panel's attribute definitions, keyed by panel id, and the
 * definition items of each attribute definition, keyed by definition id. Each entry is loaded from
 * IPanelManager on first request and reused afterwards. Every attribute lookup goes through
 * GetAttributesCache, so the first call for a panel runs GetAllAttributesForCache and later calls
 * read only the stored PanelistAttributesCache. Nothing in this class removes or refreshes an
 * entry.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evsano.Data.Panel;

namespace Torrira.SurveyEngine.DAL.Panel
{
    public class PanelDataCache : IPanelDataCache
    {
        private readonly IPanelManager panelManager;
        /// <summary>
        /// Maps a panel id to that panel's attribute cache; GetAttributesCache fills it lazily.
        /// </summary>
        private readonly ConcurrentDictionary<int, PanelistAttributesCache> attributesByPanel;
        /// <summary>
        /// Maps an attribute definition id to its item list; GetAttributeDefinitionItems fills it
        /// lazily.
        /// </summary>
        private readonly ConcurrentDictionary<int, List<PanelistAttributeDefinitionItemData>> attributesItems;

        public PanelDataCache(IPanelManager panelManager)
        {
            this.panelManager = panelManager;
            this.attributesByPanel = new ConcurrentDictionary<int, PanelistAttributesCache>();
            this.attributesItems = new ConcurrentDictionary<int, List<PanelistAttributeDefinitionItemData>>();
        }

        public bool TryGetAttribute(int panelId, string variableName, out IPanelistAttributeDefinitionData attribute)
        {
            PanelistAttributeDefinitionData panelistAttributeDefinitionData;
            // The lookup key is the upper-cased request, so "age" and "Age" both look up "AGE"; a
            // null variableName throws before any lookup.
            if (this.GetAttributesCache(panelId).Attributes.TryGetValue(variableName.ToUpper(), out panelistAttributeDefinitionData))
            {
                attribute = panelistAttributeDefinitionData;
                return true;
            }
            attribute = null;
            return false;
        }

        public bool TryGetAttributeId(int panelId, string variableName, out int attributeId)
        {
            IPanelistAttributeDefinitionData panelistAttributeDefinitionData;
            if (this.TryGetAttribute(panelId, variableName, out panelistAttributeDefinitionData))
            {
                attributeId = panelistAttributeDefinitionData.Id;
                return true;
            }
            // When the attribute is not found, the id is 0 and the method returns false, so
            // callers must check the return value.
            attributeId = 0;
            return false;
        }

        public IEnumerable<PanelistAttributeDefinitionData> GetAttributes(int panelId)
        {
            return this.GetAttributesCache(panelId).Attributes.Values;
        }

        public PanelistAttributeDefinitionData GetAttributeByName(int panelId, string attributeName)
        {
            var attributesCache = this.GetAttributesCache(panelId);
            PanelistAttributeDefinitionData result = null;
            // Returns null when no definition has the upper-cased name.
            attributesCache.Attributes.TryGetValue(attributeName.ToUpper(), out result);
            return result;
        }

        private PanelistAttributesCache GetAttributesCache(int panelId)
        {
            // GetOrAdd may run the factory more than once when threads race on the same new panel
            // id, but only one cache is stored and every caller gets that one.
            return this.attributesByPanel.GetOrAdd(panelId, this.CreateAttributesCache);
        }

        private PanelistAttributesCache CreateAttributesCache(int panelId)
        {
            var attributes = this.panelManager.GetAllAttributesForCache(panelId);
            return new PanelistAttributesCache(attributes);
        }

        public DataTable GetAttributeIds(int panelId)
        {
            return this.GetAttributesCache(panelId).GetAttributeIds();
        }

        public IEnumerable<PanelistAttributeDefinitionData> GetRequiredAttributes(int panelId)
        {
            return this.GetAttributesCache(panelId).GetRequiredAttributes();
        }

        public IEnumerable<PanelistAttributeDefinitionItemData> GetAttributeDefinitionItems(int attributeDefinitionId)
        {
            // Follows the same lazy pattern keyed by definition id, and every caller receives the
            // same stored list instance.
            return this.attributesItems.GetOrAdd(attributeDefinitionId, attrId => this.panelManager.GetAttributeDefinitionItems(attrId));
        }

        private class PanelistAttributesCache
        {
            private DataTable attributeIds;
            private List<PanelistAttributeDefinitionData> requiredAttributes;

            public Dictionary<string, PanelistAttributeDefinitionData> Attributes { get; private set; }

            public PanelistAttributesCache(IEnumerable<PanelistAttributeDefinitionData> attributes)
            {
                // Keys are the names exactly as loaded; ToDictionary throws on a duplicate name,
                // which makes the first access to that panel fail.
                this.Attributes = attributes.ToDictionary(key => key.Name);
            }

            public DataTable GetAttributeIds()
            {
                // The table is built on the first call, and later calls return the same instance:
                // one auto-named column with one row per attribute id, so ids 3 and 7 give two
                // rows.
                if (this.attributeIds == null)
                {
                    this.attributeIds = new DataTable();
                    this.attributeIds.Columns.Add();
                    foreach (var attr in this.Attributes.Values)
                    {
                        this.attributeIds.Rows.Add(attr.Id);
                    }
                }
                return this.attributeIds;
            }

            public IEnumerable<PanelistAttributeDefinitionData> GetRequiredAttributes()
            {
                if (this.requiredAttributes == null)
                {
                    // The list is filtered once from the loaded attributes and reused on later
                    // calls.
                    this.requiredAttributes = this.Attributes.Values.Where(attr => attr.IsRequired).ToList();
                }
                return this.requiredAttributes;
            }
        }
    }
}
