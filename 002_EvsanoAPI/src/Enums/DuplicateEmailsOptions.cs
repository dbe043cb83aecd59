namespace Evsano.API.Enums
{
    /// <summary>
    /// Action on duplicate e-mails. Zero ignores them.
    /// </summary>
    public enum DuplicateEmailsOptions : byte
    {
        Ignore = 0,
        Allow = 1,
        Abort = 2,
        /// <summary>
        /// The record of a duplicate e-mail is skipped, or the import stops on it when the
        /// database refuses the duplicate (sample import).
        /// </summary>
        SkipRecord = 3,
        OverwriteRecord = 4
    }
}
