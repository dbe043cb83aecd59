/*
 * Looks up localized labels in resource classes named "Strings_" plus a language code, under the
 * app's global resources namespace. When that lookup throws, it retries with Strings_en.
 */
using System.Resources;

namespace LongTablesEx.Helpers
{
    public class LongTablesResources // Template resources
    {
        protected static ResourceManager GetResourceManager(string _resourceFile)
        {
            // Type.GetType returns null for an unknown class, and the ResourceManager constructor
            // then throws, which sends the call to the English fallback.
            return new ResourceManager(System.Type.GetType("LongTablesEx.Torrira_GlobalResources." + _resourceFile));
        }

        protected static string GetResourceString(string _resourceFile, string _resourceId)
        {
            ResourceManager rm = GetResourceManager(_resourceFile);
            return rm.GetString(_resourceId);
        }

        public static string GetLabelFromResources(string _language, string _labelId)
        {
            try
            {
                return GetResourceString("Strings_" + _language, _labelId);
            }
            catch
            {
                // A label missing from a language that does load comes back as null from GetString
                // and does not fall back.
                return GetResourceString("Strings_en", _labelId);
            }
        }
    }
}
