/*
 * User is 1 as in ReportPublishSubscriberType, but Group is 0 here rather than 2.
 */
namespace Evsano.API.Enums
{
    public enum UserOrGroupType
    {
        Group = 0,
        User = 1
    }
}
