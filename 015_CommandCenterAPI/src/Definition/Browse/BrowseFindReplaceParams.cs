using CommandCenter.API.Definition.CasesFilter;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Browse
{
    /// <summary>
    /// Parameters used when calling /Browse/FindReplace
    /// </summary>
    [DataContract]
    public class BrowseFindReplaceParams
    {
        /// <summary>
        /// Gets or sets a value indicating whether to search Case fields or in profile fields.
        /// </summary>
        /// <value>
        ///   <c>true</c>, Case fields; <c>false</c> in profile fields.
        /// </value>
        [DataMember]
        public bool CaseResult { get; set; }

        /// <summary>
        /// Gets or sets the variable name.
        /// </summary>
        /// <value>
        /// The variable name.
        /// </value>
        [DataMember]
        public string VariableName { get; set; }

        /// <summary>
        /// Gets or sets the matrix.
        /// </summary>
        /// <value>
        /// The matrix.
        /// </value>
        [DataMember]
        public long Matrix { get; set; }

        /// <summary>
        /// Gets or sets the mention.
        /// </summary>
        /// <value>
        /// The mention.
        /// </value>
        [DataMember]
        public int Mention { get; set; }

        /// <summary>
        /// Gets or sets the find.
        /// </summary>
        /// <value>
        /// The find.
        /// </value>
        [DataMember]
        public string Find { get; set; }

        /// <summary>
        /// Gets or sets the replace.
        /// </summary>
        /// <value>
        /// The replace.
        /// </value>
        [DataMember]
        public string Replace { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to replace all.
        /// </summary>
        /// <value>
        ///   <c>true</c> replace all; <c>false</c> otherwise.
        /// </value>
        [DataMember]
        public bool ReplaceAll { get; set; }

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
