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
        NoResponseAvailable = 4,
        // A question with responses and no dashboard yet, whose dashboard can be created (new value, the state the
        // portal's advanced analytics page names).
        CanBeGenerate = 5
    }
}
