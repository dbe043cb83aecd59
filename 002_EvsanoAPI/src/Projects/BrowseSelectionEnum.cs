/*
 * Codes which records a browse takes: all (0), the first ones, or random ones.
 */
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

    public enum BrowseSelectionEnum
    {
        All = 0,
        First,
        Random
    }
}
