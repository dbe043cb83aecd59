/*
 * Turns DateTime values into UTC when Json.NET reads them and back into the TimeZone zone when it
 * writes them, with ISO formatting left to the base converter. TimeZone defaults to the machine's
 * local zone and can be replaced before serialization.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Torrira.WebScheduler.App_Start.Converters {
    public class UserTimeZoneDateTimeConverter : IsoDateTimeConverter {
        public TimeZoneInfo TimeZone { get; set; }
        public UserTimeZoneDateTimeConverter() {
            TimeZone = TimeZoneInfo.Local;
        }

        public override object ReadJson(JsonReader _reader, Type _objectType, object _existingValue, JsonSerializer _serializer) {
            object retVal = base.ReadJson(_reader, _objectType, _existingValue, _serializer);
            if (retVal is DateTime dt) {
                // The parsed value is read as a wall-clock time in TimeZone. ConvertTimeToUtc
                // throws if that time does not exist in the zone or if its Kind does not fit the
                // zone.
                retVal = TimeZoneInfo.ConvertTimeToUtc(dt, TimeZone);
            }
            return retVal;
        }
        public override void WriteJson(JsonWriter _writer, object _value, JsonSerializer _serializer) {
            if (_value is DateTime time) {
                // The value must already be UTC or unspecified, since ConvertTimeFromUtc rejects a
                // Kind of Local.
                _value = TimeZoneInfo.ConvertTimeFromUtc(time, TimeZone);
            }
            base.WriteJson(_writer, _value, _serializer);
        }
    }
}
