using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommandCenter.API.Definition.System;
using Torrira.Common.Collections;

namespace CommandCenter.WebAPI.Converters
{
    /// <summary>
    /// A server's settings as the server parameters list gives them: one parameter a property of the
    /// server's page, by its name and its value as text (empty for none). Written from its caller, the
    /// server parameters controller.
    /// </summary>
    public static class ServerParameterConverter
    {
        public static IEnumerable<ServerParameter> Convert(this ISortedListEx properties)
        {
            return properties.Cast<DictionaryEntry>()
                .Select(p => new ServerParameter { Name = System.Convert.ToString(p.Key), Value = System.Convert.ToString(p.Value) })
                .ToList();
        }
    }
}
