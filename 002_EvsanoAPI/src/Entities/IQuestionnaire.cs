using System.Collections.Generic;
using Evsano.API.Enums;

namespace Evsano.API.Entities
{
    /// <summary>
    /// Represents the interface of a questionnaire.
    /// </summary>
    public interface IQuestionnaire : IEntity, IVersionable
    {
        /// <summary>
        /// Gets or sets name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets status.
        /// </summary>
        byte Status { get; set; }
        int ContextId { get; set; }
        bool UseS2 { get; set; }

        IEnumerable<IQuestionnaireVersion> Versions { get; set; }

        /// <summary>
        /// Returns the version open for editing.
        /// </summary>
        IQuestionnaireVersion GetEditionVersion();
        /// <summary>
        /// Returns the published version; there may be none.
        /// </summary>
        IQuestionnaireVersion GetPublishedVersion();
}
}
