/*
 * Collects the neutral cultures known to the runtime, keeping only those that can be looked up
 * again by their two-letter ISO language name.
 */
using System.Globalization;
using System.Collections.Generic;

namespace Torrira.Reporting.Data
{
    public class ApplicationLogs
    {
        public static System.Data.DataSet Get()
        {
            return null;
        }

        public void Delete()
        {
        }

    }

    public class CultureInfos
    {

        public static List<CultureInfo> Get()
        {
            List<CultureInfo> availableCultures = new List<CultureInfo>();
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
            {
                try
                {
                    // The result is discarded because the call is only a probe. When the lookup
                    // throws, the empty catch drops that culture, so one failure never stops the
                    // loop.
                    CultureInfo.GetCultureInfo(culture.TwoLetterISOLanguageName);
                    availableCultures.Add(culture);
                }
                catch { }
            }
            return availableCultures;
        }
    }
}
