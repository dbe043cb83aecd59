/*
 * SMS message states in a byte, numbered 0 to 13 without gaps; All at 0 is also the default value.
 */
namespace Evsano.API.Enums
{
    public enum SMSMessageStatus : byte
    {
        All = 0,
        Sent = 1,
        Undelivered = 2,
        None = 3,
        Started = 4,
        Completed = 5,
        Delivered = 6,
        Bounced = 7,
        Dropped = 8,
        Blocked = 9,
        Unsubscribed = 10,
        Sending = 11,
        Error = 12,
        Active = 13
    }
}
