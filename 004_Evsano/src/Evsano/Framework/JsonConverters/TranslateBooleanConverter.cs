using System;
using Newtonsoft.Json;

namespace Evsano.Framework.JsonConverters
{
    /// <summary>
    /// Writes booleans as the "Yes" and "No" labels in the user's language. Written from its
    /// callers (A4Survey JsonNetGridActionResult).
    /// </summary>
    public class TranslateBooleanConverter : JsonConverter
    {
        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            return (Nullable.GetUnderlyingType(objectType) ?? objectType) == typeof(bool);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
                writer.WriteNull();
            else
                writer.WriteValue((bool)value ? global::Resources.Labels.Yes : global::Resources.Labels.No);
        }
    }
}
