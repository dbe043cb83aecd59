/*
 * Kind of entity an event or client item describes; Unknown is 0.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
    public enum EventType
    {
        Unknown,
        Module,
        Number,
        ACD,
        Line,
        Agent
    }
}
