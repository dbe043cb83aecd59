namespace Evsano.API.Themes
{
    /// <summary>
    /// A theme of the library, as listed for picking: its id, name and owning client.
    /// </summary>
    public class LibraryThemeDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int ClientId { get; set; }
    }
}
