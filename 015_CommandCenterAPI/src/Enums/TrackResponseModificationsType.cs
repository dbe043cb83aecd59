/*
 * Tracking scope: None is zero and the default, followed by All and Selected.
 */
namespace CommandCenter.API.Enums
{
    public enum TrackResponseModificationsType
    {
        None = 0,
        All = 1,
        Selected = 2
    }
}
