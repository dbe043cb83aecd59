/*
 * A subscriber is either a single user (1) or a user group (2).
 */
namespace CommandCenter.API.Enums
{
    public enum ReportPublishSubscriberType
    {
        User = 1,
        UserGroup = 2
    }
}
