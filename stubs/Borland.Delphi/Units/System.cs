// Stand-in for the Delphi for .NET run time (Borland.Delphi.dll): the System unit, with the
// compiler helpers that uLegacyParser calls (short strings, exception object, rounding, copy).
namespace Borland.Delphi.Units
{
    public static class System
    {
        private static readonly global::System.Random random = new global::System.Random();

        /// <summary>The exception object being handled (ExceptObject).</summary>
        public static object __n27183e02080b4dd4d85181a9;

        /// <summary>Copies a short string into another 256-byte buffer.</summary>
        public static void __n09688b0716ad84475c4fbc4d(ref byte[] destination, byte[] source)
        {
            if (destination == null)
                destination = new byte[256];
            int length = source == null || source.Length == 0 ? 0 : global::System.Math.Min(source[0], source.Length - 1);
            destination[0] = (byte)length;
            if (length > 0)
                global::System.Array.Copy(source, 1, destination, 1, length);
        }

        /// <summary>Reads a short string as a string.</summary>
        public static string __n433a4fb8f6cf7cb9320e9275(byte[] shortString)
        {
            if (shortString == null || shortString.Length == 0)
                return "";
            int length = global::System.Math.Min(shortString[0], shortString.Length - 1);
            char[] chars = new char[length];
            for (int i = 0; i < length; i++)
                chars[i] = (char)shortString[i + 1];
            return new string(chars);
        }

        /// <summary>Stores a string in a short string of at most maxLength characters.</summary>
        public static void __nf957b88e6f47dace8bdf982e(ref byte[] destination, int maxLength, string value)
        {
            if (destination == null)
                destination = new byte[maxLength + 1];
            value = value ?? "";
            int length = global::System.Math.Min(global::System.Math.Min(value.Length, maxLength), destination.Length - 1);
            destination[0] = (byte)length;
            for (int i = 0; i < length; i++)
                destination[i + 1] = (byte)value[i];
        }

        /// <summary>Round: to the nearest whole number, halves to even.</summary>
        public static long __nc995c433d07adee8dfab3c3e(double value)
        {
            return (long)global::System.Math.Round(value);
        }

        /// <summary>The class (metaclass) of an object.</summary>
        public static Borland.Delphi.TClass __nef0726f7190bd53527b35cfc(object instance)
        {
            return Borland.Delphi.TObjectHelper.ClassType(instance);
        }

        /// <summary>Compares two strings ordinally: below, at or above zero.</summary>
        public static int __n5c13c701d68c16d38d30a747(string left, string right)
        {
            return string.CompareOrdinal(left ?? "", right ?? "");
        }

        /// <summary>Copy(s, index, count) with a 1-based index, clipped to the string.</summary>
        public static string __n96faef23f3f411bd0cf79c45(string value, int index, int count)
        {
            value = value ?? "";
            if (index < 1)
                index = 1;
            if (index > value.Length || count <= 0)
                return "";
            return value.Substring(index - 1, global::System.Math.Min(count, value.Length - index + 1));
        }

        public static double Sqrt(double value)
        {
            return global::System.Math.Sqrt(value);
        }

        public static double Exp(double value)
        {
            return global::System.Math.Exp(value);
        }

        /// <summary>A random whole number from 0 to range - 1.</summary>
        public static int Random(int range)
        {
            lock (random)
                return random.Next(range);
        }
    }
}
