namespace Evsano.API.DTO.WordImport
{
    using Evsano.Model.SAT.Enums;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the payload of parsed word imported questions  
    /// </summary>
    public class WordImportQuestion
    {
        /// <summary>
        /// Gets or sets the list of text paragraphs.
        /// </summary>
        /// <value>
        /// The list of text paragraphs.
        /// </value>
        public IEnumerable<string> TextParagraphs { get; set; }

        /// <summary>
        /// Gets or sets the type of the question.
        /// </summary>
        /// <value>
        /// The type of the question.
        /// </value>
        public QuestionTypes Type { get; set; }

        /// <summary>
        /// Gets or sets the list of options.
        /// </summary>
        /// <value>
        /// The list of options.
        /// </value>
        public IEnumerable<string> Options { get; set; }
    }
}
