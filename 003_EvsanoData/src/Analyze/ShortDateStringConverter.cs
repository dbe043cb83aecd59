/*
 * Converts DateTime and nullable DateTime values for Json.NET to short date text with no time
 * part, and reads them back as dates at midnight.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Evsano.Data.Analyze
{
    /// <summary>
    /// Writes a date as its short date in the current culture, without the time, and reads it back.
    /// </summary>
    public class ShortDateStringConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
                writer.WriteNull();
            else
                writer.WriteValue(((DateTime)value).ToString("d", CultureInfo.CurrentCulture));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            // When the reader has already parsed the token as a date, only its date part is kept.
            if (reader.Value is DateTime date)
                return date.Date;
            // Any other token is turned into invariant text and then parsed in the current
            // culture, so reading expects the same culture that wrote the value.
            return DateTime.Parse(Convert.ToString(reader.Value, CultureInfo.InvariantCulture), CultureInfo.CurrentCulture).Date;
        }
    }
}
