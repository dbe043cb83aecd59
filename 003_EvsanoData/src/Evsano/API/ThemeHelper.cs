/*
 * Turns a relative image-manager path into an absolute URL on the current request's host, then
 * swaps a localhost prefix for a fixed server host.
 */
using System;
using System.Web;

namespace Evsano.API
{
    public static class ThemeHelper
    {
        public static string ValidateImageManagerPath(string imagePath)
        {
            string cleanImagePath = imagePath;
            if (cleanImagePath.EndsWith(".voximg", StringComparison.OrdinalIgnoreCase) &&
            cleanImagePath.IndexOf("http://", StringComparison.OrdinalIgnoreCase) == -1 &&
            cleanImagePath.IndexOf("https://", StringComparison.OrdinalIgnoreCase) == -1)
            {
                cleanImagePath = HttpContext.Current.Request.Url.Scheme + "://"
                                    + HttpContext.Current.Request.Url.Host + "//Torrira.Image.Manager//" + cleanImagePath;
            }
            // Runs after the prefix step, so a rewritten localhost URL is swapped too; https URLs
            // are left unchanged.
            if (cleanImagePath.StartsWith("http://localhost", StringComparison.OrdinalIgnoreCase))
            {
                cleanImagePath = cleanImagePath.Replace("http://localhost", "http://dev-server-cc06.example");
            }
            return cleanImagePath;
        }
    }
}
