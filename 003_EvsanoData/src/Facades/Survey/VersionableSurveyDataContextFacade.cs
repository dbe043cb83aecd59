using System;
using Evsano.Data;
using Evsano.Data.Facades.Survey;

namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    /// Versionable Survey Data Context
    /// </summary>
    public class VersionableSurveyDataContextFacade : SurveyDataContextFacade
    {
        /// <summary>
        /// Gets the version.
        /// </summary>
        public int Version { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionableSurveyDataContextFacade"/> class.
        /// </summary>
        /// <param name="context">The data context.</param>
        public VersionableSurveyDataContextFacade(DataContext context) : base(context) { }
    }
}
