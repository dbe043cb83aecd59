namespace Evsano.API.Enums.Actions
{
    /// <summary>
    /// When an execute-SQL action runs; stored as its byte value in the action's
    /// CommandTimeOfExecution property.
    /// </summary>
    public enum ExecuteSQLCommandExecutionTime : byte
    {
        BeforeProcessingTheQuestion = 0
    }
}
