/*
 * Decides whether an element name is allowed for an event type, using the AllowedElements map from
 * options.
 */
using Microsoft.Extensions.Options;
using Torrira.Telephony.Dashboard.Core.Enums;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model;

namespace Torrira.Telephony.Dashboard.Services;

public class ElementsValidator : IElementsValidator
{
    private readonly IDictionary<EventType, HashSet<string>> allowedElements;

    public ElementsValidator(
        IOptions<DashboardOptions> options)
    {
        this.allowedElements = options.Value.AllowedElements;
    }

    /// <summary>
    /// A type with no entry allows every name. Otherwise the name is upper-cased before lookup, so
    /// "agent.name" matches a stored AGENT.NAME.
    /// </summary>
    public bool ValidateElement(EventType type, string name)
    {
        return !this.allowedElements.ContainsKey(type)
            || this.allowedElements[type].Contains(name.ToUpper());
    }
}
