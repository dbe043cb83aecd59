using System;
using System.Web;
using Newtonsoft.Json;

namespace Evsano.Framework.JsonConverters
{
    /// <summary>
    /// Writes every string HTML-encoded, so that text shown by the page's scripts cannot carry
    /// markup. Written from its callers (A4Survey JsonNetActionResult with encodeHTML).
    /// </summary>
    public class EncodeHtmlConverter : JsonConverter
    {
        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(HttpUtility.HtmlEncode((string)value));
        }
    }
}
