/*
 * Converts enum values to and from the text of their DescriptionAttribute, falling back to field
 * names when parsing.
 */
using Torrira.Resources.Translator;
using System;

namespace Torrira.Agent.UIHelper.Extensions
{
    public static class EnumExtension
    {
        /// <summary>
        /// Returns an empty string when the member has no Description. A value with no matching
        /// field (such as a flags combination "A, B") makes GetField return null, which then
        /// throws.
        /// </summary>
        public static string ToEnumDescritpion<T>(this T val)
        {
            var descriptionAttributes = val.GetType().GetField(val.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false) as System.ComponentModel.DescriptionAttribute[];
            if (descriptionAttributes.Length == 0)
            {
                return string.Empty;
            }
            else
            {
                return descriptionAttributes[0].Description;
            }
        }

        /// <summary>
        /// A field with a Description matches only on that description; a field without one matches
        /// on its name. No match returns default(T), the zero value, whether or not a member has
        /// it. A type that is not an enum throws InvalidOperationException.
        /// </summary>
        public static T GetEnumValueFromDescription<T>(this string description)
        {
            var type = typeof(T);
            if (!type.IsEnum) throw new InvalidOperationException();
            foreach (var field in type.GetFields())
                if (Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute)) is System.ComponentModel.DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }

            return default(T);
        }
    }
}
