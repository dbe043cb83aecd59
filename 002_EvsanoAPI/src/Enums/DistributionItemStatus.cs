namespace Evsano.API.Enums
{
    /// <summary>
    /// Byte-backed delivery statuses in two ranges: e-mail-style statuses from 0 to 12 and SMS
    /// statuses from 20 to 30, with 13 to 19 unused. Any value of 20 or more therefore belongs to
    /// the SMS group.
    /// </summary>
    public enum DistributionItemStatus : byte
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

        SMSAll         = 20,
        SMSSent        = 21,
        Undelivered    = 22,
        SMSNone        = 23,
        SMSStarted     = 24,
        SMSCompleted   = 25,
        SMSDelivered   = 26,
        SMSBounced     = 27,
        SMSDropped     = 28,
        SMSBlocked     = 29,
        SMSUnsubscribed=30
    }
}
