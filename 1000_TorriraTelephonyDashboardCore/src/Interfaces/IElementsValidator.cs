/*
 * Checks whether an element name is accepted for a given event type.
 */
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    public interface IElementsValidator
    {
        bool ValidateElement(EventType type, string name);
    }
}
