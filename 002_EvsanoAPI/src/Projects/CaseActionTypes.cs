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
    /// Enumeration of case action types.
    /// </summary>
    public enum CaseActionTypes
    {
        /// <summary>
        /// Explicit values: Import 0, CBAssignment 1.
        /// </summary>
        Import = 0,
        CBAssignment = 1
    }
}
