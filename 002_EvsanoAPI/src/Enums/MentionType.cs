namespace Evsano.API.Enums
{
    /// <summary>
    /// The mention a selection action writes to; Prefilled is the first mention (1), the one the
    /// selection editor gives a new variable row.
    /// </summary>
    public enum MentionType
    {
        Prefilled = 1
    }
}
