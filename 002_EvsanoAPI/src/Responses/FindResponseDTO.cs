namespace Evsano.API.Responses
{
    /// <summary>
    /// Wraps a filter for find rezult in the extraction module
    /// </summary>
    public class FindResponseDTO
    {
        /// <summary>
        /// Gets or sets the respondent id to filter
        /// </summary>
        public int RespondentId { get; set; }

        /// <summary>
        /// Gets or sets the variable matrix to filter
        /// </summary>
        public int Matrix { get; set; }

        /// <summary>
        /// Gets or sets the variable mention to filter
        /// </summary>
        public int Mention { get; set; }

        /// <summary>
        /// Gets or sets the variable answer to filter
        /// </summary>
        public string Answer { get; set; }
    }
}
