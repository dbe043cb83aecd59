namespace Torrira.Common.String
{
    /// <summary>
    /// Inside namespace Torrira.Common.String the name String is the namespace itself, so 937's Tools.cs
    /// (built here) reaches System.String's Compare and IsNullOrEmpty through this class.
    /// </summary>
    internal static class String
    {
        public static int Compare(string strA, string strB, bool ignoreCase)
        {
            return string.Compare(strA, strB, ignoreCase);
        }

        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
