using System.Globalization;
using System.Threading;
using System.Web;
using Torrira.SurveyEngine.Web;

namespace Torrira.S2.Helpers
{
    public static class LanguageHelper
    {
        /// <summary>
        /// Sets the request's culture to the survey language the request asks for, else the browser's
        /// first language. A language that makes no culture leaves the default one.
        /// </summary>
        public static void InitializeCulture(HttpRequestBase request)
        {
            string language = new S2Request().Language;
            if (string.IsNullOrEmpty(language) && request.UserLanguages != null && request.UserLanguages.Length > 0)
                language = request.UserLanguages[0].Split(';')[0];
            if (string.IsNullOrEmpty(language))
                return;

            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(language);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            }
            catch (CultureNotFoundException)
            {
            }
        }
    }
}
