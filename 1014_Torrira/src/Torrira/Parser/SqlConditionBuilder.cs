using Torrira.Common.Sql;

namespace Torrira.Parser
{
    /// <summary>
    /// Builds SQL conditions from a <see cref="WhereConditionStringCollection"/> 
    /// against a specific field, with optional single-quote escaping.
    /// </summary>
    public class SqlConditionBuilder : ISqlConditionBuilder
    {
        /// <summary>
        /// Inserted into SQL as written, so it must be a valid column reference in the query that
        /// uses the condition.
        /// </summary>
        private readonly string _fieldName;
        private readonly bool _useSingleQuotes;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlConditionBuilder"/> class.
        /// </summary>
        /// <param name="fieldName">The SQL field name to build conditions against.</param>
        /// <param name="useSingleQuotes">Whether to quote the rendered values in single quotes.</param>
        public SqlConditionBuilder(string fieldName, bool useSingleQuotes)
        {
            _fieldName = fieldName;
            _useSingleQuotes = useSingleQuotes;
        }

        /// <summary>
        /// Builds the SQL condition using the configured field and quote policy.
        /// </summary>
        /// <param name="collection">The value conditions to convert to SQL.</param>
        /// <returns>The rendered SQL condition.</returns>
        public string BuildSqlCondition(WhereConditionStringCollection collection)
        {
            // Rendering is delegated entirely to the collection; this class only fixes the field
            // and the quoting policy once so callers can swap strategies through
            // ISqlConditionBuilder.
            return collection.BuildSqlCondition(_fieldName, _useSingleQuotes);
        }
    }
}
