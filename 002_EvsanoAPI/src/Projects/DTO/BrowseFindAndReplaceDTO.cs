/*
 * Describes one find-and-replace entry as a data contract: a case Id, a variable name and its
 * value, the mention and matrix position, the project Id and a location string.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class BrowseFindAndReplaceDTO
    {
        #region Constructors

        public BrowseFindAndReplaceDTO() { }

        #endregion

        #region Properties

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string VariableName { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public int Mention { get; set; }

        /// <summary>
        /// Matrix is a long here, the same type as in BrowseFindReplaceParamsDTO, so a matrix value
        /// moves between the two without narrowing.
        /// </summary>
        [DataMember]
        public long Matrix { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string Location { get; set; }

        #endregion
    }
}
