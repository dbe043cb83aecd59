/*
 * Two subscriber states numbered from 1, so the default value zero matches neither of them.
 */
namespace Torrira.Notifications.Core.Enum
{
    public enum SubscriberStatus
    {
        Active = 1,
        Inactive = 2,
    }
}
