/*
 * Codes a browse as Inactive (0, the default) or Active (1).
 */
namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    public enum BrowseStateEnum
    {
        Inactive = 0,
        Active
    }
}
