namespace Evsano.API.Enums
{
    /// <summary>
    /// Action on duplicate e-mails. Zero ignores them.
    /// </summary>
    public enum DuplicateEmailsOptions : byte
    {
        Ignore = 0,
        Allow = 1,
        Abort = 2
    }
}
