/*
 * Codes how a dichotomized header is labelled, as Index 0 or Code 1. Each member carries a
 * lowercase Description string.
 */
namespace Evsano.API.Projects
{
    #region System

    using System.ComponentModel;

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Choice for Dichotomized header type.
    /// </summary>
    public enum DichotomizedHeaderChoice
    {
        [Description("index")]
        Index=0,
        [Description("code")]
        Code
    }
}
