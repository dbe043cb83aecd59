using CommandCenter.API.Definition.CasesFilter;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Browse
{    
    /// <summary>
    /// Parameters used when calling /Browse/CaseListing
    /// </summary>
    [DataContract]
    public class RespondentCaseListingParams
    {
        /// <summary>
        /// Gets or sets the variables.
        /// </summary>
        /// <value>
        /// The variables.
        /// </value>
        [DataMember]
        public string Variables { get; set; }

        /// <summary>
        /// Gets or sets the case filter.
        /// </summary>
        /// <value>
        /// The case filter.
        /// </value>
        [DataMember]
        public CaseFilter CaseFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include call history.
        /// </summary>
        /// <value>
        ///   <c>true</c> to include call history; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IncludeCallHistory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include open end
        /// </summary>
        /// <value>
        ///   <c>true</c> to include open end; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IncludeOpenEnd { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether advanced output is needed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if advanced output is needed; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool AdvancedOutput { get; set; }

        /// <summary>
        /// Gets or sets the questionnaire language.
        /// </summary>
        /// <value>
        /// The questionnaire language.
        /// </value>
        [DataMember]
        public string QuestionnaireLanguage { get; set; }
    }
}
