using System.Text.RegularExpressions;

namespace Evsano.Framework
{
    public class PasswordHelper
    {
        /// <summary>
        /// Displays our default password (instead of sending the actual password)
        /// </summary>
        public const string DefaultDisplayPassword = "     ";

        /// <summary>
        /// Returns the value used to represent the user's existing password
        /// If the password already exists, we display a generic placeholder
        /// </summary>
        public static string GetPasswordDisplayValue(string password)
        {
            // Only null and empty count as no password. A whitespace-only password still shows the
            // placeholder.
            if (string.IsNullOrEmpty(password))
            {
                //the password is blank
                return string.Empty;
            }
            else
            {
                //the password already exists - display a placeholder
                return DefaultDisplayPassword;
            }
        }

        /// <summary>
        /// Checks if the password contains any digits and either upper or lower case letters
        /// </summary>
        public static bool PasswordHasDigitsAndLetters(string password)
        {
            // Requires at least one digit and at least one ASCII letter of either case.
            return PasswordHasDigits(password) &&
                   (PasswordHasLowerCaseLetters(password) || PasswordHasUpperCaseLetters(password));
        }

        /// <summary>
        /// Checks that a password has at least one lower and one upper case letter
        /// </summary>
        public static bool PasswordHasLowerAndUpperCase(string password)
        {
            return PasswordHasLowerCaseLetters(password) && PasswordHasUpperCaseLetters(password);
        }

        /// <summary>
        /// Checks if the password contains at least one digit
        /// </summary>
        private static bool PasswordHasDigits(string password)
        {
            // Throws ArgumentNullException for null. \d also matches non-ASCII Unicode digits.
            return Regex.IsMatch(password, @"\d");
        }

        /// <summary>
        /// Lower case letters from a to z
        /// </summary>
        private static bool PasswordHasLowerCaseLetters(string password)
        {
            // Only ASCII letters count, so accented letters do not satisfy this check.
            return Regex.IsMatch(password, "[a-z]");
        }

        /// <summary>
        /// Upper case letters from A to Z
        /// </summary>
        private static bool PasswordHasUpperCaseLetters(string password)
        {
            return Regex.IsMatch(password, "[A-Z]");
        }
    }
}
