namespace Evsano.Model.SAT.DTO
{
    /// <summary>
    /// This class is used for converting json input from the browser to backend based on the json format sent from the browser.
    /// </summary>
    public class ChoiceSettingDTO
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
        /// Default Constructor.
        /// </summary>
        public ChoiceSettingDTO()
        { }

        /// <summary>
        /// Overriding Constructor.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public ChoiceSettingDTO(int id, string name, string value)
        {
            // Values are stored unchanged; duplicate names are not detected here.
            Id = id;
            Name = name;
            Value = value;
        }
    }
}
