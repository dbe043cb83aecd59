namespace Evsano.API.Themes
{
    /// <summary>
    /// A theme of the library, as listed for picking: its id, name, owning client, category and thumbnail.
    /// </summary>
    public class LibraryThemeDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int ClientId { get; set; }

        public int CategoryId { get; set; }

        public string Category { get; set; }

        public bool UseS2 { get; set; }

        public string ThumbnailUrl { get; set; }
    }
}
