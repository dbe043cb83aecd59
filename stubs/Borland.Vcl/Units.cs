// Stand-in for the Delphi for .NET VCL (Borland.Vcl.dll): the SysUtils and Math units, with
// the routines uLegacyParser calls.
using System;
using System.Globalization;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    public static class SysUtils
    {
        private static string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        /// <summary>The process-wide decimal separator that StrToFloat and FloatToStr use.</summary>
        public static string DecimalSeparator
        {
            get { return decimalSeparator; }
            set { decimalSeparator = value; }
        }

        private static NumberFormatInfo NumberFormat()
        {
            NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            format.NumberDecimalSeparator = decimalSeparator;
            return format;
        }

        public static string UpperCase(string value)
        {
            return (value ?? "").ToUpperInvariant();
        }

        /// <summary>Trims spaces and control characters at both ends.</summary>
        public static string Trim(string value)
        {
            value = value ?? "";
            int start = 0, end = value.Length - 1;
            while (start <= end && value[start] <= ' ')
                start++;
            while (end >= start && value[end] <= ' ')
                end--;
            return value.Substring(start, end - start + 1);
        }

        public static double StrToFloat(string value)
        {
            double result;
            if (!double.TryParse(Trim(value), NumberStyles.Float, NumberFormat(), out result))
                throw new FormatException("'" + value + "' is not a valid floating point value");
            return result;
        }

        public static string FloatToStr(double value)
        {
            // For 1E20 and 1E-6, G15 writes 1E+20 and 1E-06, where Delphi's FloatToStr writes 1E20
            // and 1E-6.
            return value.ToString("G15", NumberFormat());
        }

        public static int StrToInt(string value)
        {
            int result;
            // Only decimal text is read. Delphi's StrToInt also accepts hexadecimal with a $
            // prefix, so $FF gives 255 there, and it raises EConvertError rather than
            // FormatException.
            if (!int.TryParse(Trim(value), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                throw new FormatException("'" + value + "' is not a valid integer value");
            return result;
        }

        public static string BoolToStr(bool value, bool useBoolStrs)
        {
            if (useBoolStrs)
                return value ? "True" : "False";
            return value ? "-1" : "0";
        }

        public static TDateTime Now()
        {
            return new TDateTime(DateTime.Now.ToOADate());
        }

        public static TDateTime EncodeDate(ushort year, ushort month, ushort day)
        {
            return new TDateTime(new DateTime(year, month, day).ToOADate());
        }

        public static void DecodeDate(TDateTime date, ref ushort year, ref ushort month, ref ushort day)
        {
            DateTime value = date.ToDateTime();
            year = (ushort)value.Year;
            month = (ushort)value.Month;
            day = (ushort)value.Day;
        }

        /// <summary>1 for Sunday up to 7 for Saturday.</summary>
        public static int DayOfWeek(TDateTime date)
        {
            return (int)date.ToDateTime().DayOfWeek + 1;
        }

        /// <summary>Delphi's Format: %s, %d and %g (with optional width and precision) and %%.</summary>
        public static string Format(string format, object[] args)
        {
            StringBuilder result = new StringBuilder();
            int argument = 0;
            for (int i = 0; i < format.Length; i++)
            {
                char c = format[i];
                if (c != '%')
                {
                    result.Append(c);
                    continue;
                }
                int start = i + 1;
                int j = start;
                // Width, precision and the minus flag are read past but not applied, so %5d of 3
                // gives "3" where Delphi pads it to five characters. Index specifiers, * widths
                // and other kinds such as %x or %f throw here.
                while (j < format.Length && (char.IsDigit(format[j]) || format[j] == '.' || format[j] == '-'))
                    j++;
                if (j >= format.Length)
                    throw new FormatException("Format '" + format + "' invalid or incompatible with argument");
                char kind = char.ToLowerInvariant(format[j]);
                if (kind == '%')
                {
                    result.Append('%');
                    i = j;
                    continue;
                }
                if (argument >= args.Length)
                    throw new FormatException("Format '" + format + "' invalid or incompatible with argument");
                object value = args[argument++];
                switch (kind)
                {
                    case 's':
                        result.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                        break;
                    case 'd':
                        result.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                        break;
                    case 'g':
                        result.Append(Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("G15", NumberFormat()));
                        break;
                    default:
                        throw new FormatException("Format '" + format + "' invalid or incompatible with argument");
                }
                i = j;
            }
            return result.ToString();
        }
    }

    public static class Math
    {
        public static double Power(double baseValue, double exponent)
        {
            return global::System.Math.Pow(baseValue, exponent);
        }

        public static double Log10(double value)
        {
            return global::System.Math.Log10(value);
        }

        public static double Log2(double value)
        {
            return global::System.Math.Log(value, 2);
        }

        public static int Min(int left, int right)
        {
            return global::System.Math.Min(left, right);
        }

        public static double Min(double left, double right)
        {
            return global::System.Math.Min(left, right);
        }
    }
}
