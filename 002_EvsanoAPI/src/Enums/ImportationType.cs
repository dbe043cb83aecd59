namespace Evsano.API.Enums
{
    /// <summary>
    /// Values start at one; InsertOrUpdate is three.
    /// </summary>
    public enum ImportationType : byte
    {
        Insert = 1,
        Update = 2,
        InsertOrUpdate = 3,
    }
}
