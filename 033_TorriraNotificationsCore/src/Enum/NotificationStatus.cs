/*
 * Numbers notification states from 1, so the default value zero matches no named state.
 */
namespace Torrira.Notifications.Core.Enum
{
    public enum NotificationStatus
    {
        New = 1,
        Read = 2,
        Muted = 3,
        MarkedAsDeleted = 4,
    }
}
