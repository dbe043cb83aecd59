/*
 * Serializes grid data with the base converters plus converters for numeric rounding, enum
 * translation and boolean translation, and HTML-escapes strings. Dates default to the short "g"
 * format.
 */
using Evsano.Framework.Configuration;
using Evsano.Framework.JsonConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Web.Mvc;

namespace A4Survey.Results
{
    public class JsonNetGridActionResult : JsonNetActionResult
    {

        public JsonNetGridActionResult(object data, bool convertFromUtc = true, string dateTimeFormat = "g")
            : base(data, convertFromUtc, dateTimeFormat, camelCase: false, encodeHTML: false)
        {
            
        }

        protected override JsonSerializerSettings GetSerializerSettings(ControllerContext context)
        {
            // Settings are built from scratch instead of from the base, so only the converters and
            // HTML escaping apply. The base converters still arrive through GetConverters.
            return new JsonSerializerSettings() { Converters = GetConverters(context), StringEscapeHandling = StringEscapeHandling.EscapeHtml };
        }

        protected override IList<JsonConverter> GetConverters(ControllerContext context)
        {
            var converters = base.GetConverters(context);
            converters.Add(new NumericRoundingConverter());
            converters.Add(new TranslateEnumConverter());
            converters.Add(new TranslateBooleanConverter());

            return converters;

        }
    }
}
