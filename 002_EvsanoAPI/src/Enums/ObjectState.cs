namespace Evsano.API.Enums
{
    /// <summary>
    /// Entity tracking state stored as a byte; New is zero.
    /// </summary>
    public enum ObjectState : byte
    {
        New = 0,
        Existing = 1,
        Deleted = 2,
        Updated = 3,
        // The names the portal's models give the same states.
        Added = New,
        Unchanged = Existing,
        Modified = Updated
    }
}
