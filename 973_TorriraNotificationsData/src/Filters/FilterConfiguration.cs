using System.Collections.Generic;
using System.Linq;

namespace Torrira.Notifications.Data.Filters
{
    /// <summary>
    /// Base configuration class that is used to configure the <see cref="DataTableResultFilter{T}"/>.
    /// </summary>
    /// <remarks>
    /// This class is used for a one strong reason:
    /// - Provides the possibility to implement a user experience with advanced filters.  
    ///  
    /// With this class you can map fields from properties to fields and configure search fields and advanced filters.
    /// </remarks>
    public abstract class FilterConfiguration
    {
        /// <summary>
        /// Making sure we can mao fields and properties to eachother.
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public IEnumerable<string> MapFields(IEnumerable<string> fields)
            => from kv in ColumnNameMapping
                where fields.Contains(kv.Key)
                select kv.Value;
        /// <summary>
        /// The fields below are left null until a subclass constructor assigns them; the filter
        /// reads them without null checks, so every subclass must set all of them.
        /// </summary>
        public string DefaultSortingField;
        /// <summary>
        /// Keys are the column names sent by the data grid, values are property paths on the
        /// entity; only keys listed here can be filtered or sorted on.
        /// </summary>
        public Dictionary<string, string> ColumnNameMapping;
        public Dictionary<string, string> TranslatedEnumMapping;
        public IEnumerable<string> SearchFields;
        public IEnumerable<string> EnumFields;
        public IEnumerable<string> AdvancedSearchFields;
    }
}
