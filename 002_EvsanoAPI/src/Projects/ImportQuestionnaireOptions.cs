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
    /// An enumeration of options that can be used when importing a PIN dictionary values.
    /// </summary>
    public enum ImportQuestionnaireOptions
    {
        /// <summary>
        /// Append is 0, the default.
        /// </summary>
        Append = 0,
        Overwrite,
        AppendNew,
        /// <summary>
        /// The code is also updated
        /// </summary>
        Update
    }
}
