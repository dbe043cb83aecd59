/*
 * Origin of an event; Unknown is 0, the default for a new EventData.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
    public enum EventSource
    {
        Unknown,
        Pronto,
        Number
    }
}
