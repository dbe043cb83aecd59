/*
 * Replaces every case-insensitive occurrence of a literal substring; escaping keeps both the
 * pattern and any dollar signs in the replacement literal.
 */
using System.Text.RegularExpressions;

namespace DirectoryServer.ProjectManagement
{
    public static class StringExtensions
    {
        public static string ReplaceInsensitive(this string str, string from, string to)
        {
            str = Regex.Replace(str, Regex.Escape(from), to.Replace("$", "$$"), RegexOptions.IgnoreCase);
            return str;
        }
    }
}
