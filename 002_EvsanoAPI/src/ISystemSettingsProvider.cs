/*
 * Returns the available languages and time zones as string-to-string dictionaries.
 */
using System.Collections.Generic;

namespace Evsano.API
{
    public interface ISystemSettingsProvider
    {
        Dictionary<string, string> GetLanguages();

        Dictionary<string, string> GetTimeZones();
    }
}
