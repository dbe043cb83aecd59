using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evsano.Framework.JsonConverters
{
    /// <summary>
    /// Dates are kept in UTC and shown in the user's time zone (TimeZone, the server's own zone
    /// until set); the text follows the Culture and DateTimeFormat of the ISO converter.
    /// Written from its callers (A4Survey JsonNetActionResult).
    /// </summary>
    public class UserTimeZoneDateTimeConverter : IsoDateTimeConverter
    {
        public TimeZoneInfo TimeZone { get; set; }

        public UserTimeZoneDateTimeConverter()
        {
            TimeZone = TimeZoneInfo.Local;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object value = base.ReadJson(reader, objectType, existingValue, serializer);
            if (value is DateTime date)
            {
                return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(date, DateTimeKind.Unspecified), TimeZone);
            }
            return value;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is DateTime date)
            {
                value = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(date, DateTimeKind.Utc), TimeZone);
            }
            base.WriteJson(writer, value, serializer);
        }
    }
}
