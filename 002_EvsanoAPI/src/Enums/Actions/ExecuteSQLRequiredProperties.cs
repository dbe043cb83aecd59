/*
 * Required ExecuteSQL properties: ConnectionString is 0 here but 1 in ExecuteSQLProperties.
 */
namespace Evsano.API.Enums.Actions
{
    public enum ExecuteSQLRequiredProperties
    {
        ConnectionString,
        SQLStatement
    }
}
