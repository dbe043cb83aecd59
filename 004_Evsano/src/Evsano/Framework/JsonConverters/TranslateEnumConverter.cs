using System;
using Newtonsoft.Json;

namespace Evsano.Framework.JsonConverters
{
    /// <summary>
    /// Writes enum values as their text in the user's language (the Types resources, key
    /// "{EnumType}{Member}"); a value with no text is written by name. Written from its callers
    /// (A4Survey JsonNetGridActionResult).
    /// </summary>
    public class TranslateEnumConverter : JsonConverter
    {
        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            return (Nullable.GetUnderlyingType(objectType) ?? objectType).IsEnum;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            writer.WriteValue(global::Resources.TypeTranslator.TranslateEnum(value) ?? value.ToString());
        }
    }
}
