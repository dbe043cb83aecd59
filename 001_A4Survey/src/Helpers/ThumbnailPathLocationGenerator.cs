// Stand-in: where the theme thumbnails are kept. No file of the repository renders a theme to an image
// (LookAndFeelHelpers.CreateThumbnail, a stand-in too, makes none), so there is no cached thumbnail to clear.
namespace A4Survey.Helpers
{
    public static class ThumbnailPathLocationGenerator
    {
        /// <summary>
        /// Clears the cached thumbnails of a library theme of the client, which the look and feel editor calls when
        /// it saves such a theme. None are kept here.
        /// </summary>
        public static void DeleteCachedThumbnails(int themeId, int clientId)
        {
        }
    }
}
