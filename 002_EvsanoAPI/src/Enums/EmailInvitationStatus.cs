namespace Evsano.API.Enums
{
    /// <summary>
    /// Same members and values as the e-mail range of DistributionItemStatus, so matching casts
    /// between them keep their meaning.
    /// </summary>
    public enum EmailInvitationStatus : byte
    {
        All       = 0,
        Sent      = 1,
        Started   = 2,
        Bounced   = 3,
        Completed = 4,
        None      = 5,
        Delivered = 6,
        Opened    = 7,
        Clicked   = 8,
        Dropped   = 9,
        Blocked   = 10,
        Unsubscribed = 11,
        SPAM      = 12,
        // Statuses the portal's Mailjet webhook records, with no counterpart above.
        HardBounced = 13,
        Processing = 14,
        Failed = 15
    }
}
