using Torrira.Diagnostic;

namespace System.Web
{
    /// <summary>
    /// Typed reads of request values for page code; a value that fails to convert falls back
    /// instead of throwing.
    /// </summary>
    public static class HttpRequest_Extensions
    {
        public static T GetParam<T>(this HttpRequest request, string key)
        {
            return request.GetParam(key, default(T));
        }

        public static T GetParam<T>(this HttpRequest request, string key, T defaultValue)
        {
            var value = request[key];
            // The key is used as a regular expression, so characters like "." or "+" in a key
            // match more than the literal text; the count is how many times the key appears
            // anywhere in the raw URL.
            var argCount = Text.RegularExpressions.Regex.Matches(request.RawUrl, key).Count;

            // id number in url when required is equal to 2(old application asp style url). In .net we sometime use only 1 id in url without name like admin pages
            // urlimport is an exception for a key
            if ((argCount < 2 && !request.RawUrl.Contains("urlimport=1")) || key == "urlimport")
            {
                // An absent or empty value, or a key seen two or more times in the URL, yields the
                // default.
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        // Only FormatException is caught; an InvalidCastException or
                        // OverflowException from ChangeType still reaches the caller.
                        return (T)Convert.ChangeType(value, typeof(T));
                    }
                    catch (FormatException e)
                    {
                        Logger.Error(e);
                    }
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns true both when the value converts and when it falls back to the default; false
        /// only when the text is present but not in the right format.
        /// </summary>
        public static bool TryGetParam<T>(this HttpRequest request, string key, out T value)
        {
            return request.TryGetParam(key, default(T), out value);
        }

        public static bool TryGetParam<T>(this HttpRequest request, string key, T defaultValue, out T value)
        {
            var stringValue = request[key];

            // Same key-count rule as GetParam, so both methods agree on when a value is ignored.
            var argCount = Text.RegularExpressions.Regex.Matches(request.RawUrl, key).Count;

            // id number in url when required is equal to 2(old application asp style url) in .net we sometime use only 1 id in url without name
            // urlimport is an exception for a key
            if ((argCount < 2 && !request.RawUrl.Contains("urlimport=1")) || key == "urlimport")
            {
                if (!string.IsNullOrEmpty(stringValue))
                {
                    try
                    {
                        value = (T)Convert.ChangeType(stringValue, typeof(T));
                        return true;
                    }
                    catch (FormatException)
                    {
                        // On a format failure the out value is default(T), not the caller's
                        // defaultValue.
                        value = default(T);
                        return false;
                    }
                }
            }

            value = defaultValue;
            return true;
        }
    }
}
