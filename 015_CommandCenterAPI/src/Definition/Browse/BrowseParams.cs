using CommandCenter.API.Definition.CasesFilter;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Browse
{    
    /// <summary>
    /// Parameters used when calling /Browse/Index
    /// </summary>
    [DataContract]
    public class BrowseParams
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
    }
}
