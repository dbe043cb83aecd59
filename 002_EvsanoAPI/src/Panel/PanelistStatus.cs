/*
 * Byte codes for a panelist's state, covering import outcomes, activation and invitation states.
 * Implicit members run from 0 to 7 and explicit ones from 8 to 16.
 */
#region using
#endregion

namespace Evsano.API.Panel
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Panelist status.
    /// </summary>
    public enum PanelistStatus : byte
    {
        Commited = 0x0,
        Unprocessed,
        Valid,
        Error,
        FileDuplicate,
        PanelDuplicate,
        Inactive,
        EmailActivationRequired,
		/// <summary>
		/// Active aliases Valid (2), so the two compare equal, and ToString on 2 may give either
		/// name.
		/// </summary>
		Active = Valid,
        BadCredentials = 8,
        DuplicateSuspected = 9,
        FileDuplicationSuspected = 10,
        PanelDuplicationSuspected = 11,
        Attached = 12,
        Detached = 13,
        Invited = 14,
        InvitationBounced = 15,
        Dequalified = 16,
    }
}
