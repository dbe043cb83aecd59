/*
 * Sort order codes. Random is -1, so Asc takes 0 and Desc 1.
 */
namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    public enum BrowseSortEnum
    {
        Random = -1,
        Asc,
        Desc
    }
}
