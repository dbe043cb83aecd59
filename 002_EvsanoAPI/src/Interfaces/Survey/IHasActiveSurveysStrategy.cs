namespace Evsano.API.Interfaces.Survey
{
    /// <summary>
    /// This interface defines strategy used to check if any survey from hierarchy with specific folder at the root is active.
    /// </summary>
    public interface IHasActiveSurveysStrategy
    {
        /// <summary>
        /// Checks if any survey from hierarchy with specific folder at the root is active.
        /// </summary>
        /// <param name="folderId">Folder identifier.</param>
        /// <returns>A boolean value that determines if any survey from hierarchy with specific folder at the root is active.</returns>
        bool HasActiveSurveys(int folderId);
    }
}
