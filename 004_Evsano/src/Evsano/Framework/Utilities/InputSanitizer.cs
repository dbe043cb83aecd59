/*
 * Cleans user-supplied text before it reaches SQL text, file names, HTTP responses or panelist
 * filter definitions. Most helpers return null or empty input unchanged. The typed helpers check
 * that a value parses, return the original text when it does, and return a fixed fallback when it
 * does not. SanitizeFilterDefinition walks a filter definition, picks the helper for each
 * condition from its attribute type, and changes the definition in place.
 */
using System;
using System.Linq;
using System.Web.Security.AntiXss;
using Evsano.API.Enums;
using Evsano.API.Panel;


namespace Evsano.Framework.Utilities
{
    public static class InputSanitizer
    {
        [Veracode.Attributes.SqlQueryCleanserAttribute]
        public static string SanitizeString(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Doubles single quotes: O'Brien becomes O''Brien.
                return value.Replace("'", "''");
            }

            return value;
        }

        public static string SanitizeFileName(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Removes both kinds of path separator: dir/sub\file.txt becomes dirsubfile.txt.
                return value.Replace(@"\", "").Replace("/", "");
            }

            return value;
        }

        public static string SanitizeDateTime(string datetime)
        {
            if (string.IsNullOrEmpty(datetime))
            {
                return datetime;
            }

            DateTime date;
            // Parsing uses the current culture. A value that parses is returned exactly as given,
            // and one that does not is replaced by the current local time as text.
            bool successResult = DateTime.TryParse(SanitizeString(datetime), out date);
            if (!successResult)
            {
                return DateTime.Now.ToString();
            }

            return datetime;
        }

        public static string SanitizeIntToString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            int numResult;
            // Example: 42 is returned as is, while 12a becomes -2147483648 (int.MinValue).
            bool successResult = int.TryParse(SanitizeString(value), out numResult);

            if (!successResult)
            {
                return int.MinValue.ToString();
            }

            return value;
        }

        public static string SanitizeBooleanToString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            bool boolResult;
            // bool.TryParse accepts true or false in any letter case, so TRUE passes unchanged and
            // yes becomes False.
            bool successResult = bool.TryParse(value, out boolResult);

            if (!successResult)
            {
                return bool.FalseString;
            }

            return value;
        }

        public static string SanitizeNumericToString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // The leading plus sign is stripped only for parsing. The returned value keeps it.
            var sanitized = SanitizeString(value).TrimStart('+');
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Example, in a culture using a dot as the decimal separator: +3.5 fails int but
            // parses as decimal, so +3.5 is returned. abc fails every parse and becomes 0.
            int numResult;
            if (int.TryParse(sanitized, out numResult))
            {
                return value;
            }
            decimal decResult;
            if (decimal.TryParse(sanitized, out decResult))
            {
                return value;
            }

            byte byteResult;
            if (byte.TryParse(sanitized, out byteResult))
            {
                return value;
            }

            return "0";
        }

		[Veracode.Attributes.CRLFCleanserAttribute]
        public static string RemoveCRLFSequences(this string stringToSanitize)
        {
            if (string.IsNullOrEmpty(stringToSanitize))
            {
                return stringToSanitize;
            }
            // Removes carriage returns and line feeds plus their percent-encoded forms %0d and %0a
            // in either case: a%0D%0Ab becomes ab.
            return stringToSanitize.Replace("\r", string.Empty).Replace("%0d", string.Empty).Replace("%0D", string.Empty).Replace("\n", string.Empty).Replace("%0a", string.Empty).Replace("%0A", string.Empty);
        }

		[Veracode.Attributes.RedirectUrlCleanserAttribute]
        public static string SanitizeHttpResponseInput(string stringToSanitize)
        {
            if (string.IsNullOrEmpty(stringToSanitize))
            {
                return stringToSanitize;
            }
            var crlfRemovedString = RemoveCRLFSequences(stringToSanitize);
            // After line breaks are removed, the AntiXSS encoder URL-encodes the text, so
            // characters outside its safe set become percent escapes.
            var encodedString = AntiXssEncoder.UrlEncode(crlfRemovedString);
            return encodedString;
        }

		[Veracode.Attributes.RedirectUrlCleanserAttribute]
        public static string SanitizeRequestInput(string stringToSanitize)
        {
            if (string.IsNullOrEmpty(stringToSanitize))
            {
                return stringToSanitize;
            }

            var strippedString = StripHTMLTags(stringToSanitize);
            return strippedString;
        }

		/// <summary>
		/// Single pass that drops everything from a tag opener to the next &gt;. A &lt; counts as
		/// an opener only when a letter, ! or / follows it, so &lt;b&gt;Hi&lt;/b&gt; 1&lt;2 becomes
		/// Hi 1&lt;2. An opener with no closing &gt; drops the rest of the string: x&lt;a gives x.
		/// </summary>
		private static string StripHTMLTags(string source)
        {
            // The output is never longer than the input, so a buffer of the input's length is
            // enough.
            char[] array = new char[source.Length];
            int arrayIndex = 0;
            bool inside = false;

            for (int i = 0; i < source.Length; i++)
            {
                char let = source[i];
                int nextIdx = i + 1;
                if (let == '<' && nextIdx < source.Length)
                {
                    if (char.IsLetter(source[nextIdx]) || source[nextIdx] == '!' || source[nextIdx] == '/')
                    {
                        inside = true;
                        continue;
                    }
                }

                if (inside && let == '>')
                {
                    inside = false;
                    continue;
                }

                if (!inside)
                {
                    array[arrayIndex] = let;
                    arrayIndex++;
                }
            }

            return new string(array, 0, arrayIndex);
        }

        public static PanelistFilterDefinition SanitizeFilterDefinition(PanelistFilterDefinition definition)
        {
            if (definition == null)
            {
                return null;
            }

            // Survey Conditions
            if (definition.SurveyData != null)
            {
                definition.SurveyData.CustomCondition = SanitizeString(definition.SurveyData.CustomCondition);
                if (definition.SurveyData.Conditions != null)
                {
                    foreach (var condition in definition.SurveyData.Conditions)
                    {
                        condition.VariableName = SanitizeString(condition.VariableName);
                        condition.Value = SanitizeString(condition.Value);
                        condition.SurveyName = SanitizeString(condition.SurveyName);
                    }
                }
            }

            // Panelist Conditions
            if (definition.PanelistAttributes != null)
            {
                definition.PanelistAttributes.CustomCondition = SanitizeString(definition.PanelistAttributes.CustomCondition);
                if (definition.PanelistAttributes.Conditions != null)
                {
                    foreach (var condition in definition.PanelistAttributes.Conditions)
                    {
                        // When these operator's used then AttributeType sent from UI don't sanitize as it doesn't provide valid value
                        if (condition.Operator == OperatorType.IsJoinedInTimeRange ||
                             condition.Operator == OperatorType.IsNotJoinedInTimeRange ||
                             condition.Operator == OperatorType.InGroup ||
                             condition.Operator == OperatorType.NotInGroup)
                        {
                            // These operators always get text handling whatever attribute type
                            // arrived, so their values are only quote-doubled.
                            condition.AttributeType = AttributeType.Text;
                        }

                        // The attribute name is quote-doubled for every attribute type.
                        condition.Attribute = SanitizeString(condition.Attribute);
                        // Attribute types without a case below keep their value unchanged.
                        switch (condition.AttributeType)
                        {
                            case AttributeType.Text:
                                condition.Value = SanitizeString(condition.Value);
                                break;
                            case AttributeType.Numeric:
                                condition.Value = SanitizeNumericToString(condition.Value);
                                break;
                            case AttributeType.Boolean:
                                condition.Value = SanitizeBooleanToString(condition.Value);
                                break;
                            case AttributeType.Date:
                                // A date given as a count of elapsed days is checked as a number.
                                // Any other date must parse as a date.
                                if (condition.DateAsElapsedDays)
                                {
                                    condition.Value = SanitizeNumericToString(condition.Value);
                                }
                                else
                                {
                                    condition.Value = SanitizeDateTime(condition.Value);
                                }

                                break;
                            case AttributeType.PII:
                                condition.Value = SanitizeString(condition.Value);
                                break;
                        }
                    }
                }
            }

            // Returns the same instance, now modified.
            return definition;
        }
    }
}
