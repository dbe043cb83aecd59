namespace Evsano.API.Responses
{
    /// <summary>
    /// Wraps a mention of a variable with a value
    /// </summary>
    public class ResponseMentionDTO
    {
        /// <summary>
        /// Gets or sets the mention for the variable
        /// </summary>
        public int Mention { get; set; }

        /// <summary>
        /// Gets or sets the value of the mention
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the open end for the variable mention
        /// </summary>
        public string OpenEnd { get; set; }
    }
}
