using Evsano.API.DTO;
using System;

namespace Evsano.API.Multimedia
{
    /// <summary>
    /// Used to transfer user controlled properties of MultimediaFile model only.
    /// </summary>
    public class MultimediaFileDTO
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataTableSearchable]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        [DataTableSearchable]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the type of the media.
        /// </summary>
        /// <value>
        /// The type of the media.
        /// </value>
        public int MediaTypeId { get; set; }

        /// <summary>
        /// Gets the type of the media.
        /// </summary>
        /// <value>
        /// The type of the media.
        /// </value>
        public MediaType MediaTypeName => (MediaType)MediaTypeId;

        /// <summary>
        /// Gets or sets the type of the media.
        /// </summary>
        /// <value>
        /// The type of the media.
        /// </value>
        [DataTableSearchable]
        public string MediaType { get; set; }

        /// <summary>
        /// Gets or sets the category id.
        /// </summary>
        /// <value>
        /// The category id.
        /// </value>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        [DataTableSearchable]
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataTableSearchable]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the questionnaire id.
        /// </summary>
        /// <value>
        /// The questionnaire id.
        /// </value>
        public int QuestionnaireId { get; set; }

        /// <summary>
        /// Gets or sets the date and time this multimedia was uploaded.
        /// </summary>
        /// <value>
        /// The creation date.
        /// </value>
        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the content of the file.
        /// </summary>
        /// <value>
        /// The content of the file.
        /// </value>
        public byte[] Content { get; set; }

        /// <summary>
        /// Indicates whether this is a base (root) category or not.
        /// </summary>
        public bool IsBaseCategory { get; set; }
    }
}
