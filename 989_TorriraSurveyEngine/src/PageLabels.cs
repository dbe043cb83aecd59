using System.Globalization;
using System.Web.UI;
using Torrira.SurveyEngine.Web.Resources;

namespace Torrira.SurveyEngine
{
    /// <summary>
    /// Label texts of the survey access pages, read from the engine's page labels in the current
    /// UI culture.
    /// </summary>
    public static class PageLabels
    {
        /// <summary>
        /// The text of the label named <paramref name="labelName"/>; null when the labels hold none.
        /// </summary>
        public static string GetTranslatedLabel(this Page page, string labelName)
        {
            return Labels.ResourceManager.GetString(labelName, CultureInfo.CurrentUICulture);
        }
    }
}
