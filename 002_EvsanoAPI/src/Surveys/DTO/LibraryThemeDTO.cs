namespace Evsano.API.Surveys.DTO
{
    /// <summary>
    /// A library theme as the look and feel editor lists it for picking (its theme auto-complete and preview list):
    /// its id, name, category and whether it comes from the public library rather than the client's own. Written
    /// from its caller, the portal's look and feel controller.
    /// </summary>
    public class LibraryThemeDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Category { get; set; }

        public bool Public { get; set; }
    }
}
