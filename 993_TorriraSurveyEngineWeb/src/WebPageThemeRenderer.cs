/*
 * Renders theme CSS through ThemeRenderer and, on Dispose, deletes the CSS files recorded in
 * cachedThemes and empties that list under a lock. A shared instance is exposed through Instance.
 */
namespace Torrira.SurveyEngine.Web
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Evsano.API.Entities;
    using Evsano.API.Themes;

    public class WebPageThemeRenderer : IDisposable
    {
        private const string CSS_FOLDER = "Styles/Projects/";
        private const string CSS_FILENAME_FORMAT = "{0}TID{1}_V{2}.css";

        /// <summary>
        ///     The Singleton instance.
        /// </summary>
        private static readonly WebPageThemeRenderer instance = new WebPageThemeRenderer();

        private readonly List<ThemeFileDefinition> cachedThemes = new List<ThemeFileDefinition>();
        private readonly object syncRoot = new object();

        public WebPageThemeRenderer()
        {
        }

        public static WebPageThemeRenderer Instance
        {
            get { return instance; }
        }

        public void Dispose()
        {
            lock (this.syncRoot)
            {
                // A failed delete is only logged, so the remaining files are still tried and the
                // list is cleared regardless.
                foreach (ThemeFileDefinition theme in cachedThemes)
                {
                    try
                    {
                        // The path is the string from ThemeFileDefinition.ToString, which is
                        // relative and so resolves against the process's current directory.
                        System.IO.File.Delete(theme.ToString());
                    }
                    catch (Exception e)
                    {
                        Torrira.Diagnostic.Logger.Error(e,
                            string.Format("Unable to delete css cache file. Filename:{0}", theme.ToString()));
                    }
                }

                cachedThemes.Clear();
            }
        }

        public string Render(ITheme theme, string language, string defaultLanguage, bool isMobile)
        {
            ThemeRenderer renderer = new ThemeRenderer(theme, language, defaultLanguage);
            // The second argument to ThemeRenderer.Render is always true here; only isMobile
            // varies.
            string result = renderer.Render(isMobile, true);
            return result;
        }

        /// <summary>
        /// A value type that identifies one cached CSS file by theme id, version and language.
        /// </summary>
        private struct ThemeFileDefinition
        {
            private int themeID;
            private int version;
            private string language;

            public ThemeFileDefinition(ITheme theme, string language)
            {
                this.themeID = theme.Id;
                this.version = theme.Version;
                this.language = language;
            }

            public override string ToString()
            {
                // Example: theme 12, version 3 gives "Styles/Projects/TID12_V3.css".
                return string.Format(CSS_FILENAME_FORMAT, CSS_FOLDER, themeID, version, language);
            }
        }
    }
}
