/*
 * Byte codes for the bulk action applied to filtered panelists, from Delete 0 to PointTransaction
 * 6.
 */
namespace Evsano.API.Panel
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Panel action type.
    /// </summary>
    public enum PanelistFilterActionType : byte
    {
        Delete = 0x00,
        Anonymize,
        Activate,
        Deactivate,
        Export,
        SendConfirmationLink,
        PointTransaction
    }
}
