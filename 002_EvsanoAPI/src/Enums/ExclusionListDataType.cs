namespace Evsano.API.Enums
{
    /// <summary>
    /// What a list covers; Both (3) is numerically Email (1) plus Phone (2).
    /// </summary>
    public enum ExclusionListDataType
    {
        All = 0,
        Email = 1,
        Phone = 2,
        Both = 3,
    }
}
