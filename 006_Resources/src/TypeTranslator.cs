/*
 * Looks up localized text in the Types resources under Types.Culture: enum values by type name
 * plus member name, strings by their own text; any other value, or null, yields an empty string.
 */
using System;

namespace Resources
{
    public static class TypeTranslator
    {
        public static string Translate<T>(T value)
        {
            // First check if its an Enum
            String translation = String.Empty;

            if (value is Enum)
            {
                translation = TranslateEnum(value);
            }
            else if (value is string)
            {
                translation = Types.ResourceManager.GetString(String.Format("{0}", value),Types.Culture);
            }

            return translation;
        }

        public static string TranslateEnum<T>(T value)
        {
            // The key joins type and member name, so a value Red of an enum Color looks up
            // "ColorRed".
            return Types.ResourceManager.GetString(String.Format("{0}{1}", value.GetType().Name, value), Types.Culture);
        }
    }
}
