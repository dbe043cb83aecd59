/*
 * Byte codes for an import's progress, from Analyzing 0 to Warning 10. Commited (4) and Completed
 * (9) are distinct values, as are Error (5) and Failed (8).
 */
namespace Evsano.API.Panel
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Import Status.
    /// </summary>
    public enum ImportStatus : byte
    {
        Analyzing = 0x0,
        NeedsValidation = 1,
        Validated = 2,
        Committing = 3,
        Commited = 4,
        Error = 5,
        Processing = 6,
        Pending = 7,
        Failed = 8,
        Completed = 9,
        Warning = 10,
    }
}
