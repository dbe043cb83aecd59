/*
 * Serves a survey's theme CSS, custom JavaScript and custom HEAD markup as streams, taken from the
 * most recently published questionnaire version and optionally from one named block. Each public
 * method resolves that version and builds a cache key from client, survey, version number and
 * block name. It then hands dataServiceCache.GetOrAdd that key and a callback that writes the
 * content into the stream it is given. GetTheme chooses the block's own theme or falls back to the
 * version's theme.
 */
using Evsano.API.Entities;

using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;

using System.IO;
using System.Linq;

namespace Evsano.WebAPI
{
    public class ThemeHelper
    {
        private static DataServiceCache dataServiceCache = new DataServiceCache();

        public static Stream GetCSS(int clientId, int userId, int surveyId, bool mobile = false, string language = null, string blockName = null)
        {
            var version = GetQuestionnaireVersion(clientId, userId, surveyId);
            
            // Example: mobile true, client 5, survey 12, version 3 and no block give
            // "SurveyMobileCSS_Client5_Survey12.3_Default"; publishing a new version changes the
            // key.
            var key = string.Format("Survey{0}CSS_Client{1}_Survey{2}.{3}_{4}", mobile ? "Mobile" : "", clientId, surveyId, version.Version, string.IsNullOrWhiteSpace(blockName) ? "Default" : blockName);

            return dataServiceCache.GetOrAdd(key, s =>
            {
                // The rendered theme CSS, a newline, then the CustomCSS of the version's theme,
                // which is used even when a block theme was rendered.
                var css = new Evsano.API.Themes.ThemeRenderer(GetTheme(version, blockName), language, version.SurveyOption.DefaultLanguage).Render(mobile, false) + "\n"
                +  version.Theme.CustomCSS;

                // Disposing the writer flushes the text and also closes the stream s.
                using (var sw = new StreamWriter(s))
                {
                    sw.Write(css);
                }
            });
        }

        public static Stream GetJavascript(int clientId, int userId, int surveyId, string blockName = null)
        {
            var version = GetQuestionnaireVersion(clientId, userId, surveyId);

            var key = string.Format("SurveyJavascript_Client{0}_Survey{1}.{2}_{3}", clientId, surveyId, version.Version, string.IsNullOrWhiteSpace(blockName) ? "Default" : blockName);

            return dataServiceCache.GetOrAdd(key, s =>
            {
                // A null custom script becomes an empty string, so an empty stream is written.
                var javascript = GetTheme(version, blockName).CustomJavascript ?? "";

                using (var sw = new StreamWriter(s))
                {
                    sw.Write(javascript);
                }
            });
        }

        public static Stream GetHEAD(int clientId, int userId, int surveyId, string blockName = null)
        {
            var version = GetQuestionnaireVersion(clientId, userId, surveyId);
 
            var key = string.Format("SurveyHEAD_Client{0}_Survey{1}.{2}_{3}", clientId, surveyId, version.Version, string.IsNullOrWhiteSpace(blockName) ? "Default" : blockName);

            return dataServiceCache.GetOrAdd(key, s =>
            {
                var html = GetTheme(version, blockName).HEAD ?? "";

                using (var sw = new StreamWriter(s))
                {
                    sw.Write(html);
                }
            });
        }

        private static IQuestionnaireVersion GetQuestionnaireVersion(int clientId, int userId, int surveyId)
        {
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(clientId, surveyId, userId, false);
            // Picks the version with the latest PublishedDate; the result is null when the
            // questionnaire has no versions.
            return questionnaireContext.Questionnaire.Versions.OrderByDescending(v => v.PublishedDate).FirstOrDefault();
        }

        private static ITheme GetTheme(IQuestionnaireVersion version, string blockName = null)
        {
            var theme = version.Theme;

            if (!string.IsNullOrWhiteSpace(blockName))
            {
                // The block name match ignores case; the block's theme replaces the version theme
                // only when the block is found, is not set to use the default theme, and has a
                // theme.
                var block = version.Blocks.FirstOrDefault(b => b.Name.Equals(blockName, System.StringComparison.InvariantCultureIgnoreCase));
                if (block != null && !block.UseDefaultTheme && block.Theme != null)
                {
                    theme = block.Theme;
                }
            }

            return theme;
        }
    }
}
