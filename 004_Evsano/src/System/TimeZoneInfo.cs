/*
 * Time zone helpers plus small independent type, enum, principal and string helpers, all as
 * extension methods. The conversion helpers wrap TimeZoneInfo so that nullable values pass through
 * and wall-clock times that fall in a daylight-saving gap convert instead of throwing. The
 * parameterless overload picks the zone from DateTime.Kind. TryFindSystemTimeZoneById turns a
 * failed lookup into a false result, and TimeZoneMapping supplies integer-keyed zone ids that can
 * be passed to it. The other classes keep no state, apart from the two static type sets read by
 * the numeric checks.
 */
using System.Collections.Generic;
namespace System
{
    public static class TimeZoneInfoHelper
    {
        public static DateTime ConvertTimeFromUtc(this DateTime dateTime, TimeZoneInfo destinationTimeZone)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime, destinationTimeZone);
        }

        /// <summary>
        /// A null input stays null; only a present value is converted.
        /// </summary>
        public static DateTime? ConvertTimeFromUtc(this DateTime? dateTime, TimeZoneInfo destinationTimeZone)
        {
            return dateTime.HasValue == false
                       ? new DateTime?()
                       : ConvertTimeFromUtc(dateTime.Value, destinationTimeZone);
        }

        /// <summary>
        /// Converts from the source time zone to the UTC time. Handles DST Corrections
        /// </summary>
        /// <param name="dateTime">DateTime</param>
        /// <param name="sourceTimeZone">TimeZoneInfo</param>
        /// <returns>DateTime</returns>
        public static DateTime DstSafeConvertTimeToUtc(this DateTime dateTime, TimeZoneInfo sourceTimeZone)
        {
            // check for IsInvalidTime -> in that case, add an hour ... time is actually the 
            // first valid time after the timechange
            if (sourceTimeZone != null && sourceTimeZone.IsInvalidTime(dateTime))
            {
                // An invalid time lies in the hour skipped when clocks spring forward, and
                // ConvertTimeToUtc throws ArgumentException for it. Adding an hour moves the time
                // past a one-hour gap: with clocks jumping from 02:00 to 03:00, 02:30 becomes
                // 03:30 and converts normally.
                return TimeZoneInfo.ConvertTimeToUtc(dateTime.AddHours(1), sourceTimeZone);
            }
            else
            {
                // Ambiguous times in the repeated autumn hour take this path and are converted
                // using the zone's standard offset.
                return TimeZoneInfo.ConvertTimeToUtc(dateTime, sourceTimeZone);
            }
        }

        /// <summary>
        /// ConvertTimeToUtc throws when Kind is Utc and the zone isn't Utc, or when Kind is Local
        /// and the zone isn't Local, so the zone is chosen to match the Kind. Unspecified is
        /// treated as local time.
        /// </summary>
        public static DateTime DstSafeConvertTimeToUtc(this DateTime dateTime)
        {
            //does dateTime have a kind 
            var sourceTimeZone = dateTime.Kind == DateTimeKind.Utc ? TimeZoneInfo.Utc : TimeZoneInfo.Local;

            return DstSafeConvertTimeToUtc(dateTime, sourceTimeZone);
        }

        /// <summary>
        /// A null id returns false without a lookup. Only TimeZoneNotFoundException is caught, so
        /// other lookup errors such as an invalid zone definition still propagate. On failure the
        /// out value is null.
        /// </summary>
        public static bool TryFindSystemTimeZoneById(string id, out TimeZoneInfo timeZoneInfo)
        {
            if (id != null)
            {
                try
                {
                    timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(id);
                    return true;
                }
                catch (TimeZoneNotFoundException)
                { }
            }
            timeZoneInfo = null;
            return false;
        }

        /// <summary>
        /// Integer keys 1 through 77 map to time zone id strings in the Windows naming style, which
        /// can be passed to TryFindSystemTimeZoneById. As a public static field that isn't
        /// readonly, it is shared by all callers and can be edited or replaced at run time.
        /// </summary>
        public static Dictionary<int, string> TimeZoneMapping = new Dictionary<int, string>()
        {
            {1,"Dateline Standard Time"},
            {2,"UTC-11"},
            {3,"Hawaiian Standard Time"},
            {4,"Alaskan Standard Time"},
            {5,"Pacific Standard Time"},
            {6,"Mountain Standard Time (Mexico)"},
            {7,"Mountain Standard Time"},
            {8,"US Mountain Standard Time"},
            {9,"Central Standard Time (Mexico)"},
            {10,"Canada Central Standard Time"},
            {11,"Central America Standard Time"},
            {12,"Central Standard Time"},
            {13,"Eastern Standard Time"},
            {14,"SA Pacific Standard Time"},
            {15,"US Eastern Standard Time"},
            {16,"Venezuela Standard Time"},
            {17,"Newfoundland Standard Time"},
            {18,"Pacific SA Standard Time"},
            {19,"Atlantic Standard Time"},
            {20,"E. South America Standard Time"},
            {21,"Greenland Standard Time"},
            {22,"Argentina Standard Time"},
            {23,"Mid-Atlantic Standard Time"},
            {24,"Azores Standard Time"},
            {25,"Cape Verde Standard Time"},
            {26,"Morocco Standard Time"},
            {27,"GMT Standard Time"},
            {28,"Central Europe Standard Time"},
            {29,"Central European Standard Time"},
            {30,"Romance Standard Time"},
            {31,"W. Central Africa Standard Time"},
            {32,"W. Europe Standard Time"},
            {33,"South Africa Standard Time"},
            {34,"Israel Standard Time"},
            {35,"GTB Standard Time"},
            {36,"FLE Standard Time"},
            {37,"E. Europe Standard Time"},
            {38,"Egypt Standard Time"},
            {39,"E. Africa Standard Time"},
            {40,"Arab Standard Time"},
            {41,"Arabic Standard Time"},
            {42,"Russian Standard Time"},
            {43,"Afghanistan Standard Time"},
            {44,"Arabian Standard Time"},
            {45,"Azerbaijan Standard Time"},
            {46,"Iran Standard Time"},
            {47,"Ekaterinburg Standard Time"},
            {48,"Pakistan Standard Time"},
            {49,"Sri Lanka Standard Time"},
            {50,"Myanmar Standard Time"},
            {51,"N. Central Asia Standard Time"},
            {52,"Nepal Standard Time"},
            {53,"India Standard Time"},
            {54,"Central Asia Standard Time"},
            {55,"North Asia Standard Time"},
            {56,"SE Asia Standard Time"},
            {57,"Singapore Standard Time"},
            {58,"Taipei Standard Time"},
            {59,"North Asia East Standard Time"},
            {60,"China Standard Time"},
            {61,"W. Australia Standard Time"},
            {62,"Yakutsk Standard Time"},
            {63,"Korea Standard Time"},
            {64,"Tokyo Standard Time"},
            {65,"Vladivostok Standard Time"},
            {66,"West Pacific Standard Time"},
            {67,"Tasmania Standard Time"},
            {68,"AUS Central Standard Time"},
            {69,"AUS Eastern Standard Time"},
            {70,"Cen. Australia Standard Time"},
            {71,"E. Australia Standard Time"},
            {72,"Central Pacific Standard Time"},
            {73,"Fiji Standard Time"},
            {74,"New Zealand Standard Time"},
            {75,"Tonga Standard Time"},
            {76,"UTC"},
            {77,"Yukon Standard Time"}};
    }

    /// <summary>
    /// Classifies built-in numeric types, looking through Nullable&lt;T&gt;; the two private sets
    /// are only read after initialization.
    /// </summary>
    public static class Type_Extensions
    {
        private static HashSet<Type> integerTypes = new HashSet<Type> {
          typeof(int),
          typeof(uint),
          typeof(long),
          typeof(ulong),
          typeof(byte),
          typeof(sbyte),
          typeof(short),
          typeof(ushort)};

        private static HashSet<Type> decimalTypes = new HashSet<Type> {
          typeof(float),
          typeof(double),
          typeof(decimal)};

        /// <summary>
        /// Nullable.GetUnderlyingType returns null for non-nullable types, so ?? falls back to t,
        /// and int? and int both give true. Enums, char and bool give false.
        /// </summary>
        public static Boolean IsInteger(this Type t)
        {
            return integerTypes.Contains(Nullable.GetUnderlyingType(t) ?? t);
        }
        /// <summary>
        /// Covers float and double as well as decimal, so any non-integer built-in numeric type.
        /// </summary>
        public static Boolean IsDecimal(this Type t)
        {
            return decimalTypes.Contains(Nullable.GetUnderlyingType(t) ?? t);
        }
        public static Boolean IsNumeric(this Type t)
        {
            var ut = IsNullable(t) ? Nullable.GetUnderlyingType(t) : t;

            return integerTypes.Contains(ut) || decimalTypes.Contains(ut);
        }
        public static Boolean IsNullable(this Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
        public static Boolean IsNullableEnum(this Type t)
        {
            // The underlying type is null for non-nullable types, so a plain enum gives false;
            // only Nullable<SomeEnum> gives true.
            var u = Nullable.GetUnderlyingType(t);
            return (u != null) && u.IsEnum;
        }
    }

    public static class Enum_Extensions
    {
        public static String ToValueString(this Enum en)
        {
            // Returns the numeric value, so a member declared as 2 becomes "2". Values outside the
            // Int32 range, possible with long or uint enums, throw OverflowException.
            return Convert.ToInt32(en).ToString();
        }

        /// <summary>
        /// Non C# comilient support method (PHP does not have enums) to return
        /// the enum value in lower case.
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public static String ToLowerString(this Enum en)
        {
            // ToString gives the member name, a comma-separated list for flag combinations, or the
            // number for undefined values; the result is then lowercased with the invariant
            // culture.
            return en.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// <para>Returns the enum's DescriptionAttirbute to be used when
        /// describing the enum.</para>
        /// <para>If the enum does not have a DescriptionAtribute then
        /// the enum's value as a string is returned.</para>
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum en)
        {
            // Undefined values and flag combinations have no member with that name, so the array
            // is empty and the plain ToString result is returned.
            var memberInfo = en.GetType().GetMember(en.ToString());
            if (memberInfo != null && memberInfo.Length > 0)
            {
                var attributes = memberInfo[0].GetCustomAttributes(typeof(ComponentModel.DescriptionAttribute), false);
                if (attributes != null && attributes.Length > 0)
                {
                    return ((ComponentModel.DescriptionAttribute)attributes[0]).Description;
                }
            }
            return en.ToString();
        }

        /// <summary>
        /// Retrieves an Enum value from its description.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="description"></param>
        /// <returns></returns>
        public static T GetEnumValueFromDescription<T>(this string description)
        {
            var type = typeof(T);
            if (!type.IsEnum) throw new InvalidOperationException();
            // Fields with a Description are matched only by that text, and others only by name;
            // both comparisons are exact and case-sensitive. With no match the result is
            // default(T), the zero value, whether or not a member has it.
            foreach (var field in type.GetFields())
            {
                var attribute = Attribute.GetCustomAttribute(field,
                typeof(ComponentModel.DescriptionAttribute)) as ComponentModel.DescriptionAttribute;
                if (attribute != null)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }
            return default(T);
        }
    }

    public static class IPrincipal_Extensions
    {
        public static Boolean IsInRole(this Security.Principal.IPrincipal principal, Enum enumRole)
        {
            // The role checked is the enum member's name, not its number.
            return principal.IsInRole(enumRole.ToString());
        }
    }

    public static class String_Extensions
    {
        /// <summary>
        /// Lowercases only the first character, so "FirstName" becomes "firstName". An empty string
        /// comes back unchanged, and null throws NullReferenceException on Length.
        /// </summary>
        public static string ToFirstCharLower(this string theString)
        {
            string retVal = theString;

            if (theString.Length > 0)
            {
                if (theString.Length > 1)
                {
                    retVal = string.Concat(theString[0].ToString().ToLowerInvariant(), theString.Substring(1));
                }
                else
                {
                    // One-character strings use culture-sensitive ToLower, unlike the invariant
                    // lowering used above.
                    retVal = theString.ToLower();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Truncates this <see cref="string"/> to a specified maximum length.
        /// </summary>
        /// <param name="value">The <see cref="string"/> to truncate.</param>
        /// <param name="maxLength">The maximum length.</param>
        /// <returns>
        /// A truncated <see cref="string"/>.  If the <see cref="string"/> is already
        /// shorter than <paramref name="maxLength"/>, this method returns the
        /// unchanged <see cref="string"/>.
        /// </returns>
        public static string Truncate(this string value, int maxLength)
        {
            // Null and empty strings are returned as they are. Otherwise "abcdef" with 3 gives
            // "abc"; a negative maxLength reaches Substring and throws
            // ArgumentOutOfRangeException.
            return string.IsNullOrEmpty(value) ? value : value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}
