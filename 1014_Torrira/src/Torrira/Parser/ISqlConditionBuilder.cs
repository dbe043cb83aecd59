using Torrira.Common.Sql;

namespace Torrira.Parser
{
    /// <summary>
    /// Renders a set of values as a SQL condition; RespondentFilterGeneratorOptions holds the one used
    /// for interviewer ids.
    /// </summary>
    public interface ISqlConditionBuilder
    {
        string BuildSqlCondition(WhereConditionStringCollection collection);
    }
}
