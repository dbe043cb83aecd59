namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Defines the type of questions selector used to create question selection within different contexts.
    /// </summary>
    public enum QuestionSelectorType
    {
        /// <summary>
        /// Used for creating browse listing.
        /// </summary>
        All = 1,
        /// <summary>
        /// Used for extraction when using filters by case status.
        /// </summary>
        Extraction = 2,
        /// <summary>
        /// Used when importing cases.
        /// </summary>
        Importation = 3
    }
}
