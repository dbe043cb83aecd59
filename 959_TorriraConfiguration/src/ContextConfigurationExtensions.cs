/*
 * Reads an integer setting for a given context and falls back to the plain key.
 */
namespace Torrira.Configuration;

public static class ContextConfigurationExtensions
{
    public static bool TryGetContextInt(this IConfiguration configuration, string key, string context, out int value)
    {
        if (configuration != null)
        {
            // For key "Limit" and context "Api", this tries "Limit_Api" first, then "Limit".
            return configuration.TryGetInt(key + "_" + context, out value) || configuration.TryGetInt(key, out value);
        }
        value = 0;
        return false;
    }
}
