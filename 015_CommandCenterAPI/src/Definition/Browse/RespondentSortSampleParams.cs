using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Browse
{    
    /// <summary>
    /// Parameters used when calling /Browse/SortSample
    /// </summary>
    [DataContract]
    public class RespondentSortSampleParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether cases should be sorted randomly.
        /// </summary>
        /// <value>
        ///   <c>true</c> sort randomly; otherwise, <c>false</c> to use Sort property.
        /// </value>
        [DataMember]
        public bool RandomShuffle { get; set; }

        /// <summary>
        /// Gets or sets the sort.
        /// </summary>
        /// <value>
        /// The sort.
        /// </value>
        [DataMember]
        public BrowseSortEnum Sort { get; set; }

        /// <summary>
        /// Gets or sets the variables.
        /// </summary>
        /// <value>
        /// The variables.
        /// </value>
        [DataMember]
        public string Variables { get; set; }
    }
}
