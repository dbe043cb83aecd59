/*
 * Lazily loads each panel's attribute definitions through DataContext.Current.Panel.GetAttributes
 * and keeps them in a per-panel dictionary keyed by the upper-cased attribute name, so lookups by
 * variable name ignore letter case. TryGetAttributeId builds on TryGetAttribute, which builds on
 * GetAttributesCache, and the first lookup for a panel triggers the load.
 */
using Evsano.Model.Panel;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.Data.Panel
{
    /// <summary>
    /// Provides cached access to panel attribute definitions.
    /// </summary>
    public class PanelDataCache : IPanelDataCache
    {
        public class PanelistAttributeDefinitionData : IPanelistAttributeDefinitionData
        {
            public int Id { get; set; }
            public bool EnableAutoUpdate { get; set; }
        }

        private ConcurrentDictionary<int, Dictionary<string, IPanelistAttributeDefinitionData>> attributesByPanel;

		public PanelDataCache()
		{
			attributesByPanel = new ConcurrentDictionary<int, Dictionary<string, IPanelistAttributeDefinitionData>>();
		}

		public bool TryGetAttribute(int panelId, string variableName, out IPanelistAttributeDefinitionData attribute)
		{
			return GetAttributesCache(panelId).TryGetValue(variableName.ToUpper(), out attribute);
		}

		public bool TryGetAttributeId(int panelId, string variableName, out int attributeId)
		{
            IPanelistAttributeDefinitionData attr;

			if (TryGetAttribute(panelId, variableName, out attr) && attr != null)
			{
				attributeId = attr.Id;
				return true;
            }
            else
            {
				attributeId = 0;
				return false;
            }
        }

		/// <summary>
		/// ToDictionary throws if two attribute names of a panel differ only by case. If two
		/// threads miss at once, both load; TryAdd keeps the first stored dictionary, but each
		/// caller returns the one it built itself.
		/// </summary>
		private Dictionary<string, IPanelistAttributeDefinitionData> GetAttributesCache(int panelId)
		{
			if (!this.attributesByPanel.TryGetValue(panelId, out var cache))
			{
				cache = DataContext.Current.Panel.GetAttributes(panelId)
					.ToDictionary(key => key.Name.ToUpper(), element => (IPanelistAttributeDefinitionData)new PanelistAttributeDefinitionData()
					{
						Id = element.Id,
						EnableAutoUpdate = element.EnableAutoUpdate
					});

				this.attributesByPanel.TryAdd(panelId, cache);
            }

			return cache;
		}
    }
}
