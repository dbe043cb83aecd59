/*
 * Turns enum types into parsed values, localized labels and sorted option lists. Labels come from
 * the Types resource under the enum type name followed by the member name. The two list builders
 * share one pipeline: it pairs each member with its underlying numeric value, filters, sorts by
 * that number, and emits name, value and label. They differ only in whether the filter excludes by
 * predicate or includes by list. GetEnumDescription reads a member's Description attribute
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using Evsano.Resources;
using Evsano.API.DTO;

namespace Evsano.API {
    public static class EnumHelper {

        public static TEnum SafeParse<TEnum>(string value, TEnum defaultValue) where TEnum : struct {
            return SafeParse<TEnum>(value, defaultValue, false);
        }
        /// <summary>
        /// Enum.TryParse overwrites result with the default on failure, so the fallback is returned
        /// explicitly. Numeric strings parse even when no member has that number.
        /// </summary>
        public static TEnum SafeParse<TEnum>(string value, TEnum defaultValue, bool ignoreCase) where TEnum : struct {
            TEnum result = defaultValue;
            return Enum.TryParse(value, ignoreCase, out result) ? result : defaultValue;
        }

        public static string GetEnumLabel<TEnum>(TEnum value) {
            var enumType = typeof(TEnum);

            // Support Nullable<Enum>
            var underlyingType = Nullable.GetUnderlyingType(enumType);
            // A nullable enum's own type name is Nullable`1, so the label key has to come from the
            // underlying enum type.
            if (underlyingType != null && underlyingType.IsEnum)
                enumType = underlyingType;

            return GetEnumLabel(enumType, value.ToString());
        }

        public static string GetEnumLabel(Type enumType, string value) {
            // For a type named Color and a member Red, the key is "ColorRed". A missing resource
            // gives null.
            return Types.ResourceManager.GetString(enumType.Name + value);
        }

        public static IEnumerable<NameValueLabelDTO<object>> GetEnumValues<TEnum>(Func<TEnum, bool> isExcluded, bool useNameValue = false) {
            var enumType = typeof(TEnum);
            // Enum.GetUnderlyingType throws for a type that is not an enum, and this includes
            // nullable enums.
            var underlyingType = Enum.GetUnderlyingType(enumType);
            // The query is deferred, so filtering and label lookups run each time the result is
            // enumerated. For Red = 2, Value is "2", or "Red" when useNameValue is set.
            IEnumerable<NameValueLabelDTO<object>> result =
                Enum.GetValues(enumType)
                    .Cast<TEnum>()
                    .Select(value => new { value = value, stringValue = value.ToString() })
                    .Select(a => new { a, underlyingValue = Convert.ChangeType(a.value, underlyingType) })
                    .Where(a => isExcluded == null || isExcluded(a.a.value) != true)
                    .OrderBy(a => a.underlyingValue)
                    .Select(a => new NameValueLabelDTO<object>() {
                        Name = a.a.stringValue,
                        Value = useNameValue == true ? a.a.stringValue : a.underlyingValue.ToString(),
                        Label = EnumHelper.GetEnumLabel(enumType, a.a.stringValue)
                    });
            return result;
        }

        public static IEnumerable<NameValueLabelDTO<object>> GetEnumValuesFromList<TEnum>(List<TEnum> includedValues, bool useNameValue = false) {
            var enumType = typeof(TEnum);
            var underlyingType = Enum.GetUnderlyingType(enumType);

            IEnumerable<NameValueLabelDTO<object>> result =
                Enum.GetValues(enumType)
                    .Cast<TEnum>()
                    .Select(value => new { value = value, stringValue = value.ToString() })
                    .Select(a => new { a, underlyingValue = Convert.ChangeType(a.value, underlyingType) })
                    .Where(a => includedValues.Contains(a.a.value))
                    .OrderBy(a => a.underlyingValue)
                    .Select(a => new NameValueLabelDTO<object>() {
                        Name = a.a.stringValue,
                        Value = useNameValue == true ? a.a.stringValue : a.underlyingValue.ToString(),
                        Label = EnumHelper.GetEnumLabel(enumType, a.a.stringValue),
                    });
            return result;
        }

        public static string GetEnumDescription(Enum value) {
            var attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            if (attributes != null && attributes.Any()) {
                // Falls back to the member name when the member has no Description attribute.
                return attributes.First().Description;
            }
            return value.ToString();
        }

    }
}
