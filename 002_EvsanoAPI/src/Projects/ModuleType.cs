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
        // The names the portal's dialer module models give them: ACD is the IVR dialer, manual
        // ACD its blend; the other dialer kinds are the Pronto dialer and, when manual (remote
        // agents included), the manual module.
        IVRDialer = ACD,
        IVRBlend = AcdManual,
        ProntoDialer = Pronto,
        ProntoManualBlend = Manual,
        ProntoManual = Manual,
        ProntoRemote = Manual,
        A4s = A4S
    }
}
