/*
 * Checks whether a string can be a file name by rejecting blank input and any character the
 * platform reports as invalid in file names.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace Evsano.API.Utilities
{
    public class FileHelper
    {
        public static bool IsValidFileName(string fileName)
        {
            // Get invalid characters for file names
            Regex containsABadCharacter = new Regex("[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]");
            bool valid = true;

            // Null, empty or whitespace-only names fail without the regex; "a/b" fails because '/'
            // is in the invalid set on every platform.
            if (string.IsNullOrWhiteSpace(fileName) || containsABadCharacter.IsMatch(fileName))
            {
                valid = false;
            }

            return valid;
        }
    }
}
