using System.Collections;
using System.Text.RegularExpressions;
using System;
using System.Text;


namespace Torrira.Common.String
{
    /// <summary>
    /// String helper methods.
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// <c>CR</c> constant.
        /// </summary>
        public const string CR = "\r";

        /// <summary>
        /// <c>LF</c> constant.
        /// </summary>
        public const string LF = "\n";
        /// <summary>
        /// Converts string into Bye Array
        /// </summary>
        /// <param name="s">String</param>
        /// <returns>Byte Array</returns>
        public static Byte[] StringToByteArray(string s)
        {
            // Characters outside ASCII become '?' and cannot be recovered.
            return (new ASCIIEncoding()).GetBytes(s);
        }
        /// <summary>
        /// Converts Byte Array into string
        /// </summary>
        /// <param name="b">Byte Array</param>
        /// <returns>String</returns>
        public static string ByteArrayToString(Byte[] b)
        {
            try
            {
                return (new ASCIIEncoding()).GetString(b);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Converts bool into Numeric string, eg. true into "1"
        /// </summary>
        /// <param name="value">bool</param>
        /// <returns>Numeric string</returns>
        public static string BoolToNumericString(bool value)
        {
            if (value) return ("1");
            else return ("0");

        }



        /// <summary>
        /// Converts string representation in "True", "False" or "1", "0" or "On", "Off" to bool.
        /// </summary>
        /// <param name="_value">string representation</param>
        /// <returns>bool</returns>
        public static bool StringToBoolean(string _value)
        {
            // The comparison ignores case. Any other value, including null, gives false.
            return ((String.Compare(_value, "True", true) == 0) ||
                (String.Compare(_value, "1", true) == 0) ||
                (String.Compare(_value, "On", true) == 0));
        }

        /// <summary>
        /// Check E-mail format and return true if _sMailAddr is a valid e-mail address.
        /// </summary>
        /// <param name="_sMailAddr">string</param>
        /// <returns>bool</returns>
        public static bool CheckEMailFormat(string _sMailAddr)
        {
            if (String.IsNullOrEmpty(_sMailAddr))
            {
                return (false);
            }

            // The domain ends in two to four letters or in one to three digits for a bracketed IP
            // form, so longer top-level domains are rejected.
            if (Regex.IsMatch(_sMailAddr, "^([\\w-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([\\w-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$"))
            {
                return (true);
            }

            return (false);

        }

        /// <summary>
        /// Is the string numeric?
        /// </summary>
        /// <param name="s">the string to evaluate</param>
        /// <returns>false if the string is null, empty or otherwise non-numeric - true if the string is numeric.</returns>
        public static bool IsNumeric(string s)
        {
            try
            {
                if(s == null) return false;

                // Only values that fit Int32 count as numeric. Decimals and larger numbers return
                // false.
                Int32.Parse(s);
            }
            catch
            {
                return false;
            }

            return true;
        }    

      

        /// <summary>
        /// Check's whether string is a valid Hex string.
        /// </summary>        
        public static bool IsHexString(string str)
        {
            if ( String.IsNullOrEmpty( str ) ) { return false; }

            foreach (char ch in str )
            {
                // Char.IsNumber also accepts non-ASCII digits, and letters are rejected.
                if ( !Char.IsNumber( ch ) ) { return false; }
            }

            return true;
        }

        /// <summary>
        /// Removes all chars in _str that are non-numeric.
        /// </summary>
        /// <param name="_str">string from witch to remove non-numeric chars</param>
        /// <returns>string with removed non-numeric chars</returns>
        public static string RemoveNonNumericChars(string _str)
        {
            if (String.IsNullOrEmpty(_str))
            {
                return (_str);
            }

            StringBuilder sb = new StringBuilder(_str.Length);
            foreach (char c in _str)
            {
                // Char.IsNumber keeps Unicode digits and numeric characters as well as 0 to 9.
                if (Char.IsNumber(c))
                {
                    sb.Append(c);
                }
            }

            return (sb.ToString());
        }

        /// <summary>
        /// Removes all double quotes found in <c>str</c> string.
        /// </summary>
        /// <param name="str">string to proceed</param>
        /// <returns>method returns <c>str</c> after double quotes are removed</returns>
        public static string RemoveAllQuotes(string str)
        {
            if (String.IsNullOrEmpty(str))
            {
                return (str);
            }
            return (str.Replace("\"", ""));
        }

        /// <summary>
        /// Removes leading and ending quotes from string.
        /// </summary>
        /// <param name="str">string to process</param>
        /// <returns>processed string</returns>
        public static string UnQuoteString(string str)
        {
            string sb = str;
            // Each end is handled on its own, so a lone leading or trailing quote is removed too.
            // A null str throws.
            if (str.StartsWith("\""))
            {
                sb = str.Remove(0, 1);
            }
            if (sb.EndsWith("\""))
            {
                sb = sb.Remove(sb.Length - 1, 1);
            }
            return sb;
        }

       
        /// <summary>
        /// replace single quote with its escape sequence for SQL
        /// </summary>
        /// <param name="_value">string to parse</param>
        /// <returns>parsed string</returns>
        public static string EscapeSQLSingleQuote(string _value)
        {
            return _value.Replace("'", "''");
        }
        /// <summary>
        /// Escapes any " and ' that is found in _text.
        /// </summary>
        /// <param name="str">string to escape characters in</param>
        /// <returns>escaped string</returns>
        public static string EscapeCharacters(string str)
        {
            return str.Replace("\"", "\\\"").Replace("'", "\\'");
        }

        /// <summary>
        /// Splits text into string array, _seperator string is not in quotes (quotes can be " or '). 
        /// <para>
        /// If text ends or starts with _seperator resulting string array will have last/first element empty ("").
        /// </para>
        /// </summary>
        /// <param name="_line">text to process</param>
        /// <param name="_seperator">seperators</param>
        /// <returns>string array</returns>
        public static string[] SplitQuotedEx(string _line, string _seperator)
        {
            if (_line == null)
            {
                throw new ArgumentNullException("text", "text is null.");
            }

            // The separator is used as a regular expression, and the default " \t" matches a space
            // followed by a tab.
            if (_seperator == null || _seperator.Length < 1)
            {
                _seperator = " \t";
            }
            // The lookahead splits only where an even number of double quotes follows, meaning
            // outside quotes. Single quotes are not treated as quotes.
            Regex regex = new Regex(_seperator + "(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
            string[] returnVal = regex.Split(_line);
            for (int i = 0; i < returnVal.Length; ++i)
            {
                // Only fields wrapped in double quotes on both ends have those quotes removed.
                if (returnVal[i].StartsWith("\"") && returnVal[i].EndsWith("\""))
                    returnVal[i] = returnVal[i].Substring(1, returnVal[i].Length - 2);
            }
            return returnVal;
        }
    
        /// <summary>
        /// Splits text into string array, _seperator string is not in quotes (quotes can be " or '). 
        /// <para>
        /// If text ends or starts with _seperator resulting string array will have last/first element empty ("").
        /// </para>
        /// </summary>
        /// <param name="text">text to process</param>
        /// <param name="seperators">seperators</param>
        /// <returns>string array</returns>
        [Obsolete("Use SplitQuotedEx instead, cause this one is bugy")]
        public static string[] SplitQuoted(string text, string seperators)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text", "text is null.");
            }

            if (seperators == null || seperators.Length < 1)
            {
                seperators = " \t";
            }

            ArrayList ret = new ArrayList();
            // The separators are placed inside a character class, so each character separates on
            // its own.
            string regex = "\"([^\"\\\\]*[\\\\.[^\"\\\\]*]*)\"|([^" + seperators + "]+)";
            const int CONTENT = 1;
            const int SEP = 2;
            foreach (Match m in Regex.Matches(text, regex))
            {
                string quot = m.Groups[CONTENT].Value;
                string noquot = m.Groups[SEP].Value;

                if (noquot != null)
                    if (noquot.Length > 0)
                        ret.Add(noquot);
                    else
                        ret.Add(quot);
            }

            return (string[])(ret.ToArray(typeof(string)));
        }

    }
}
