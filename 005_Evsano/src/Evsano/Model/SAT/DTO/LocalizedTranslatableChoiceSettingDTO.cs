namespace Evsano.Model.SAT.DTO
{
    /// <summary>
    /// This class is used for converting json input from the browser to backend based on the json format sent from the browser.
    /// </summary>
    public class LocalizedTranslatableChoiceSettingDTO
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
        /// Value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Language.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public LocalizedTranslatableChoiceSettingDTO()
        { }

        /// <summary>
        /// Overriding Constructor.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="language"></param>
        public LocalizedTranslatableChoiceSettingDTO(int id, string name, string value, string language)
        {
            // Values are stored as given; none is checked or trimmed.
            Id = id;
            Name = name;
            Value = value;
            Language = language;
        }
    }
}
