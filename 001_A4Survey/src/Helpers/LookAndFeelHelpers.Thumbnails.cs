// Stand-in: the theme thumbnail renderer. No file of the repository renders a theme to an image, nor shows where the
// thumbnails are kept (ThumbnailPathLocationGenerator, which clears them when a library theme is saved, is in no file).
// This stand-in makes no thumbnail and answers no URL, so the template browser and the theme editor show none.
namespace A4Survey.Helpers
{
    public static partial class LookAndFeelHelpers
    {
        /// <summary>
        /// The URL of the thumbnail of the theme, as the survey (questionnaireId; 0 for a library theme) shows it in the
        /// language; the time stamp keeps browsers from reusing an older image, forceUpdate makes it again. None here.
        /// </summary>
        public static string CreateThumbnail(int clientId, int themeId, int questionnaireId, bool publicTheme, string language, string timeStamp, bool forceUpdate = false)
        {
            return string.Empty;
        }

        /// <summary>
        /// The thumbnail of a library theme (no survey), as the survey templates library lists them.
        /// </summary>
        public static string CreateThumbnail(int clientId, int themeId, bool publicTheme, string language)
        {
            return CreateThumbnail(clientId, themeId, 0, publicTheme, language, null);
        }
    }
}
