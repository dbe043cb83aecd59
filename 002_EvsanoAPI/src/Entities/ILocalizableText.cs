namespace Evsano.API.Entities
{
    /// <summary>
    /// Represents a text attached to a source and a language.
    /// </summary>
    public interface ILocalizableText : IEntity
    {
        /// <summary>
        /// Gets or sets language.
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// Gets or sets text.
        /// </summary>
        string Text { get; set; }
    }
}
