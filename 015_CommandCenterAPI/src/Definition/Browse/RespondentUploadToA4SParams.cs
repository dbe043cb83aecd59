using CommandCenter.API.Definition.CasesFilter;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Browse
{
    /// <summary>
    /// Parameters used when calling /Browse/UploadToA4S
    /// </summary>
    [DataContract]
    public class RespondentUploadToA4SParams
    {
        /// <summary>
        /// Gets or sets the number of days inactive before respondent auto delete.
        /// </summary>
        /// <value>
        /// The number of days inactive before respondent auto delete.
        /// </value>
        [DataMember]
        public int NumberOfDaysInactiveBeforeRespondentAutoDelete { get; set; }

        /// <summary>
        /// Gets or sets the case filter.
        /// </summary>
        /// <value>
        /// The case filter.
        /// </value>
        [DataMember]
        public CaseFilter CaseFilter { get; set; }
    }
}
