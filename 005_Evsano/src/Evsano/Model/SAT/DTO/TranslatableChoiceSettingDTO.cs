namespace Evsano.Model.SAT.DTO
{
    /// <summary>
    /// This class is used for converting json input from the browser to backend based on the json format sent from the browser.
    /// </summary>
    public class TranslatableChoiceSettingDTO
    {
        /// <summary>
        /// Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Language.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public TranslatableChoiceSettingDTO()
        { }

        /// <summary>
        /// Overriding Constructor.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="language"></param>
        /// <param name="text"></param>
        public TranslatableChoiceSettingDTO(int id, string name, string language, string text)
        {
            // Constructor parameter order is id, name, language, text. The two trailing strings
            // are easy to swap by mistake.
            Id = id;
            Name = name;
            Language = language;
            Text = text;
        }
    }
}
