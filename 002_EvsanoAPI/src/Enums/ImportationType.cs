namespace Evsano.API.Enums
{
    /// <summary>
    /// Insert and Update are bits; InsertOrUpdate is three. Unknown (zero) is a type never set.
    /// </summary>
    public enum ImportationType : byte
    {
        Unknown = 0,
        Insert = 1,
        Update = 2,
        InsertOrUpdate = 3,
    }
}
