namespace Evsano.Model.SAT.DTO
{
    /// <summary>
    /// Translated choice text for one language, keyed by the choice Id.
    /// </summary>
    public class LocalizedChoiceTextDTO
    {
        /// <summary>
        /// Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Language.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public LocalizedChoiceTextDTO()
        { }

        /// <summary>
        /// Overriding Constructor.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="text"></param>
        /// <param name="language"></param>
        public LocalizedChoiceTextDTO(int id, string text, string language)
        {
            // Text is stored as given, and a null or empty value is not rejected.
            Id = id;
            Text = text;
            Language = language;
        }
    }
}
