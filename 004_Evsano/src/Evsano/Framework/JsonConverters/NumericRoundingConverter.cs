/*
 * Write-only Newtonsoft.Json converter that rounds double, float and decimal values, nullable or
 * not, to Decimals places before writing; reading throws NotSupportedException.
 */
using System;
using Newtonsoft.Json;

namespace Evsano.Framework.JsonConverters
{
    /// <summary>
    /// Writes floating-point and decimal values rounded to two decimals, as the grids show them.
    /// Written from its callers (A4Survey JsonNetGridActionResult).
    /// </summary>
    public class NumericRoundingConverter : JsonConverter
    {
        public int Decimals { get; set; } = 2;

        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            // Unwraps Nullable so double? and decimal? properties also match.
            Type type = Nullable.GetUnderlyingType(objectType) ?? objectType;
            return type == typeof(double) || type == typeof(float) || type == typeof(decimal);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Decimal rounds as decimal, while float and double go through double. Math.Round
            // rounds halves to even by default, so 2.125m becomes 2.12, and 3.14159 becomes 3.14.
            if (value == null)
                writer.WriteNull();
            else if (value is decimal d)
                writer.WriteValue(Math.Round(d, Decimals));
            else
                writer.WriteValue(Math.Round(Convert.ToDouble(value), Decimals));
        }
    }
}
