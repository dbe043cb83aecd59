/*
 * Configures DataTableResultFilter for a type that exposes Name and an EventTypeGroup with Id and
 * Name, such as EventType. It sets the default sort, maps table columns to member paths, and
 * builds the enum, search and advanced field lists from that mapping.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torrira.Notifications.Data.Filters
{
    public class NotificationSettingsFilter : FilterConfiguration
    {
        public NotificationSettingsFilter(Dictionary<string, string> translations)
        {

            DefaultSortingField = "EventTypeGroup.Name";

            // Two table columns map to the same member "Name", so either one filters or sorts on
            // the event type name.
            ColumnNameMapping = new Dictionary<string, string>
                {
                    { "GroupName", "EventTypeGroup.Id" },
                    { "EventNameSearch", "Name" },
                    { "EventTypeName", "Name" },

                };
            TranslatedEnumMapping = translations;
            // Empty, so a search adds no Contains conditions and relies only on the enum match
            // against the translations.
            SearchFields = Enumerable.Empty<string>();
            // MapFields yields "Name". Searching therefore matches Name against the translation
            // keys whose text contains the search.
            EnumFields = MapFields(new List<string>
                {
                    "EventNameSearch"
                });
            AdvancedSearchFields = MapFields(new List<string>
                {
                    "GroupName"
                });
        }


    }
}
