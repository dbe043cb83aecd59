/*
 * Reads values from an event's elements by key: as text, typed, as a fixed-size array, or as a
 * project name.
 */
using System.Collections.Concurrent;

namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    public interface IEventDataHelper
    {
        string GetProjectName(EventData eventData, string key);

        string GetElementValue(EventData eventData, string key);

        T GetElementValue<T>(EventData eventData, string key);

        T[] GetElementValues<T>(EventData eventData, string key, int arraySize);
    }
}
