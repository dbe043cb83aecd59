/*
 * Static helpers for reflection, string-to-type conversion, building a SQL CASE expression from an
 * enum, and random keys. GenerateRandomKey picks a character set and hands it to
 * GenerateRandomSequence, which draws bytes from a cryptographic generator; the other methods
 * stand alone.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Reflection;

namespace Evsano.Utilities
{
    public class Helper
    {
        /// <summary>
        /// Accepts only a direct member access such as x =&gt; x.Name and returns that member as a
        /// PropertyInfo; a field access fails on the cast, and any other body, including a boxing
        /// conversion to object, throws InvalidOperationException.
        /// </summary>
        public static PropertyInfo GetProperty<T, TValue>(Expression<Func<T, TValue>> selector)
        {
            Expression body = selector;
            if (body is LambdaExpression)
            {
                body = ((LambdaExpression)body).Body;
            }
            switch (body.NodeType)
            {
                case ExpressionType.MemberAccess:
                    return (PropertyInfo)((MemberExpression)body).Member;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Any exception from the type's converter is caught and reported as false, with value set
        /// to default.
        /// </summary>
        public static bool TryParse<T>(string s, out T value)
        {
            var tc = TypeDescriptor.GetConverter(typeof(T));
            try
            {
                value = (T)tc.ConvertFromString(s);
                return true;
            }
            catch
            {
                value = default(T);
                return false;
            }
        }

        public static string GenerateSQLCaseWhenString(Type t, string caseExpression, bool doubleSingleQuotes = true)
        {
            var singleQuote = "'";
            var whenThenString = "";

            if (doubleSingleQuotes)
            {
                singleQuote = "''";
            }

            // Each member becomes WHEN number THEN name, and for an int-backed enum GetHashCode is
            // its numeric value. Example: A = 1 and B = 2 with expression x and doubled quotes
            // give CASE x WHEN 1 THEN ''A'' WHEN 2 THEN ''B'' ELSE ''N/A'' END.
            foreach (Enum value in Enum.GetValues(t))
            {
                whenThenString += string.Format(" WHEN {0} THEN " + singleQuote + "{1}" + singleQuote, value.GetHashCode(), Enum.GetName(t, value));
            }

            return string.Format("CASE {0}{1} ELSE " + singleQuote + "N/A" + singleQuote + " END", caseExpression, whenThenString);
        }

        public static string GenerateRandomKey(int length, bool basic, string preferedChars = "")
        {
            string allowedChars = basic ? ("ABCDEFGHJKMNOPQRSTUVWXYZ23456789") : ("ABCDEFGHJKMNOPQRSTUVWXYZ23456789[]$%!*_-/\\|abcdefghjkmnopqrstuvwxyz");

            if (!string.IsNullOrWhiteSpace(preferedChars))
                allowedChars = preferedChars;

            return GenerateRandomSequence(length, allowedChars);
        }

        public static string GenerateRandomSequence(int lengthOfSequence, string allowedCharset)
        {
            string result = "";
            for (int i = 0; i < lengthOfSequence; i++)
            {
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                byte[] randomNumber = new byte[1];
                int randomIndex = 0;

                // Bytes at or above the charset length are redrawn so every character is equally
                // likely. With the 32-character basic set, bytes 0 to 31 are kept and 224 of the
                // 256 byte values are redrawn.
                do
                {
                    rng.GetBytes(randomNumber);
                    randomIndex = randomNumber[0];
                } while (randomIndex >= allowedCharset.Length);

                result += allowedCharset[randomIndex].ToString();
            }

            return result;
        }
    }
}
