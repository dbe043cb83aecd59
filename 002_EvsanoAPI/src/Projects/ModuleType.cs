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
    /// Denotes the module type.
    /// </summary>
    public enum ModuleType
    {
        /// <summary>
        /// Unknown module.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Numbered from 1 after Unknown; AcdAll is 9.
        /// </summary>
        CATI,
        CAWI,
        CAPI,
        A4S,
        Pronto,
        ACD,
        AcdManual,
        Manual,
        AcdAll,
    }
}
