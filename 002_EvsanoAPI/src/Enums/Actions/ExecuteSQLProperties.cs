/*
 * Names ExecuteSQL properties; Mapping and CommandTimeOfExecution are pinned to 4 and 5.
 */
namespace Evsano.API.Enums.Actions
{
    public enum ExecuteSQLProperties
    {
        DataSourceType,
        ConnectionString,
        SQLStatement,
        ResultMapping,
        Mapping = 4,
        CommandTimeOfExecution = 5
    }
}
