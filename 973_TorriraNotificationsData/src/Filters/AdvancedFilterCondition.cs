using System;

namespace Torrira.Notifications.Data.Filters
{
    /// <summary>
    /// Represents a filter condition for advanced searches
    /// </summary>
    public class AdvancedFilterCondition
    {
        /// <summary>
        /// Name of the field the condition applies to.
        /// </summary>
        public String FieldName { get; set; }
        public String Value { get; set; }
        public String Type { get; set; }
    }
}
