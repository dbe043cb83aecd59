namespace Evsano.API.Enums
{
    /// <summary>
    /// Dashboard state. Unknown is zero, so it is the default.
    /// </summary>
    public enum DashboardAvailbilityStatus : byte
    {
        Unknown = 0,
        DataNotAvailable = 1,
        CreationInProgress = 2,
        AlreadyCreated = 3,
        NoResponseAvailable = 4
    }
}
