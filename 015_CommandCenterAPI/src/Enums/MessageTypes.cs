/*
 * Inbox is zero, so an unset value reads as Inbox.
 */
namespace CommandCenter.API.Enums
{
    public enum MessageTypes
    {
        Outbox = 1,
        Inbox = 0
    }
}
