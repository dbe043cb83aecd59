/*
 * Sets up filter settings for event records, sorting by event type name by default and mapping
 * display columns to property paths, some reached through the event type and its group.
 */
using System.Collections.Generic;
using System.Linq;
using Torrira.Notifications.Data.Entities;

namespace Torrira.Notifications.Data.Filters
{
    public class EventFilterConfiguration : FilterConfiguration
    {
        public EventFilterConfiguration() : base()
        {
            DefaultSortingField = "Event.EventType.Name";
            ColumnNameMapping = new Dictionary<string, string>
            {
                { "Name", "Event.EventType.Name" },
                { "GroupName", "Event.EventType.EventTypeGroup.Name" },
                { "CreationDate", "CreationDate" },
                { "ReadDate", "ReadDate" }
            };
            // Empty sequences rather than null, so no field is marked for plain, enum or advanced
            // search.
            SearchFields = Enumerable.Empty<string>();
            EnumFields = Enumerable.Empty<string>();
            AdvancedSearchFields = Enumerable.Empty<string>();
            TranslatedEnumMapping = new Dictionary<string, string>();
        }

    }
}
