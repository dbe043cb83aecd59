#region using

#endregion
namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Denotes the place where we want to search.
    /// </summary>
    public enum SearchInType
    {
        /// <summary>
        /// Search where pattern is found in a code.
        /// </summary>
        Code = 0,

        /// <summary>
        /// Search where pattern is found in OpenEnd DP2400.
        /// </summary>
        OpenEnd = 1
    }
}
