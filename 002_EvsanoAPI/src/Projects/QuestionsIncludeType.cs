namespace Evsano.API.Projects
{
    /// <summary>
    /// Include type
    /// </summary>
    public enum QuestionsIncludeType
    {
        /// <summary>
        /// Yes is 0, the default.
        /// </summary>
        Yes = 0,
        No,
        Only
    }
}
