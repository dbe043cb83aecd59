using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Evsano.API.DTO;
using Newtonsoft.Json;
using Resources;

namespace A4Survey.Helpers
{
    /// <summary>
    /// Writes enums and option lists into a page as script objects, so that the page scripts read members, values
    /// and labels by name. Each call gives a whole script element, as the views and the models' option texts
    /// (written with Html.Raw) place them.
    /// </summary>
    public static class EnumHelpers
    {
        /// <summary>The enum's members by name: var DtsTypes = {"Access": 1, ...}; with valuesAsStrings, "1".</summary>
        public static MvcHtmlString RenderJavascriptEnum<T>(this HtmlHelper helper, bool valuesAsStrings = true) where T : struct
        {
            var members = Enum.GetNames(typeof(T)).ToDictionary(name => name, name => Value((T)Enum.Parse(typeof(T), name), valuesAsStrings));
            return Script(typeof(T).Name, members);
        }

        /// <summary>
        /// The enum's members with their translated labels, less the excluded ones:
        /// var QuotaStatusDetails = [{"Name": "Open", "Value": "0", "Label": "..."}, ...].
        /// </summary>
        public static MvcHtmlString RenderJavascriptEnumDetails<T>(this HtmlHelper helper, IEnumerable<T> excluded = null, bool valuesAsStrings = true) where T : struct
        {
            var skip = new HashSet<T>(excluded ?? Enumerable.Empty<T>());
            var details = Enum.GetNames(typeof(T)).Select(name => new { name, value = (T)Enum.Parse(typeof(T), name) }).Where(member => !skip.Contains(member.value))
                .Select(member => new NameValueLabelDTO<object>(member.name, Value(member.value, valuesAsStrings), TypeTranslator.TranslateEnum(member.value) ?? member.name));
            return Script(typeof(T).Name + "Details", details);
        }

        /// <summary>An option list under the given name: var Roles = [{"Name": ..., "Value": ..., "Label": ...}, ...].</summary>
        public static MvcHtmlString RenderJavascriptEnumList<TValue>(string name, IEnumerable<NameValueLabelDTO<TValue>> items)
        {
            return Script(name, items);
        }

        private static object Value<T>(T value, bool asString)
        {
            long number = Convert.ToInt64(value);
            return asString ? (object)number.ToString() : number;
        }

        private static MvcHtmlString Script(string name, object value)
        {
            return MvcHtmlString.Create(string.Format("<script type=\"text/javascript\">var {0} = {1};</script>", name, JsonConvert.SerializeObject(value)));
        }
    }
}
