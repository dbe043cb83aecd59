namespace Evsano.API.Enums
{
    /// <summary>
    /// Byte-backed recipient sources from 0 to 7; None is the last value, 7, and not zero.
    /// </summary>
    public enum EmailInvitationRecipientType : byte
    {
        Addresses = 0,
        RecipientLists = 1,
        RespondentFilter = 2,
        CustomList = 3,
        EmailAddress = 4,
        File = 5,
        FilterSet = 6,
        None = 7,
    }
}
