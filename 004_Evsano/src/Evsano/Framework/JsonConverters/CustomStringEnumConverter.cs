using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evsano.Framework.JsonConverters
{
    /// <summary>
    /// Writes enum values by name, in lower case when UseLowerCase is set (the charts' series and
    /// axis types). Written from its callers (A4Survey JsonNetChartActionResult).
    /// </summary>
    public class CustomStringEnumConverter : StringEnumConverter
    {
        public bool UseLowerCase { get; set; }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value != null && UseLowerCase)
            {
                writer.WriteValue(value.ToString().ToLowerInvariant());
                return;
            }
            base.WriteJson(writer, value, serializer);
        }
    }
}
