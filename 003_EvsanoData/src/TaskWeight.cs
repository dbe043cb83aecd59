namespace Evsano.Data
{
    /// <summary>
    /// The weight (Task.Weight, a byte) a task tracking row is queued with; SystemTaskFacade
    /// gives new tasks the normal weight.
    /// </summary>
    public enum TaskWeight : byte
    {
        Normal = 0
    }
}
