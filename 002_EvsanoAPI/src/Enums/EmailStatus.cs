namespace Evsano.API.Enums
{
    /// <summary>
    /// Byte-backed e-mail status filters from 0 to 9; All is zero and None is 9.
    /// </summary>
    public enum EmailStatus : byte
    {
        All = 0,
        NoMailSent = 1,
        AtLeastOneMailSent = 2,
        Bounced = 3,
        NotBounced = 4,
        Email_NonSent = 5,
        Email_NonValid = 6,
        Email_Sent = 7,
        Email_Valid = 8,
        None = 9,
    }
}
