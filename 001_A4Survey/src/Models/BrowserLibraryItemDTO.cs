namespace A4Survey.Models
{
    /// <summary>
    /// One theme of the look and feel template browser: its name, id, source (the ThemePreviewZoneSource
    /// name) and thumbnail URL, as TemplateBrowserModel and the look and feel controller fill it.
    /// </summary>
    public class BrowserLibraryItemDTO
    {
        public string Name { get; set; }

        public int ThemeId { get; set; }

        public string ThemeSource { get; set; }

        public string ThumbnailUrl { get; set; }
    }
}
