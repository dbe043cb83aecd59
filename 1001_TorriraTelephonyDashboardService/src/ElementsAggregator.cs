/*
 * Merges event element values from one or more source events into a destination event, filtering
 * cross-type elements through the element validator.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Enums;
using Torrira.Telephony.Dashboard.Core.Interfaces;

namespace Torrira.Telephony.Dashboard.Services;

public class ElementsAggregator : IElementsAggregator
{
    private IElementsValidator validator;

    public ElementsAggregator(IElementsValidator validator)
    {
        this.validator = validator;
    }

    /// <summary>
    /// Copies source elements onto destination, overwriting existing keys. When the two events
    /// differ in Type, each element must pass ValidateElement for the source type. Keys are
    /// snapshotted with ToArray before filtering, and destination is changed in place and returned.
    /// </summary>
    public EventData Combine(EventData destination, EventData source)
    {
        var elements = source.Elements.Keys
            .ToArray()
            .Where(e => destination.Type == source.Type || this.validator.ValidateElement(source.Type, e));

        foreach (var element in elements)
        {
            var value = source.Elements[element];
            destination.Elements.AddOrUpdate(element, value, (k, v) => value);
        }

        // NumberServerId is taken only from number-server events and only when positive, so a
        // zero never clears a known id.
        if (source.Source == EventSource.Number && source.NumberServerId > 0)
        {
            destination.NumberServerId = source.NumberServerId;
        }

        return destination;
    }

    public EventData Combine(EventData destination, IEnumerable<EventData> sources)
    {
        // Sources are applied oldest Updated first, so where two set the same element, the most
        // recently updated value is the one that stays.
        var orderedEvents = sources.OrderBy(s => s.Updated);

        foreach (var source in orderedEvents)
        {
            destination = Combine(destination, source);
        }

        return destination;
    }
}
