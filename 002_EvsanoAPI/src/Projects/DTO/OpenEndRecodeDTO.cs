/*
 * Describes a recode of open-ended answers: the listing parameters, the recode and search kinds,
 * the old and new codes, a flag for all filtered answers, and two collections of respondent
 * mentions. RespondentCaseDTO is one item of the typed collection, and OpenEndImportParamsDTO is a
 * separate import result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class OpenEndRecodeDTO
    {
        #region Constructors

        public OpenEndRecodeDTO() { }

        #endregion

        #region Properties

        [DataMember]
        public OpenEndParamsDTO OpenEndParams { get; set; }

        [DataMember]
        public RecodeType RecodeType { get; set; }

        [DataMember]
        public SearchInType SearchInType { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string NewCode { get; set; }

        [DataMember]
        public bool ApplyToAllFilteredAnswers { get; set; }

        /// <summary>
        /// Hashtable keys and values are untyped objects, so readers must cast each one, and each
        /// key can appear only once.
        /// </summary>
        [DataMember]
        /// <summary>
        /// a collection of {int,int} ie. lRow and Mention
        /// </summary>
        public Hashtable SelectedRespondentAndMentions { get; set; }

        /// <summary>
        /// A List keeps order and allows duplicates, so the same case can appear several times with
        /// different mentions.
        /// </summary>
        [DataMember]
        public List<RespondentCaseDTO> RespondentAndMentions { get; set; }

        #endregion
    }

    [DataContract]
    public class OpenEndImportParamsDTO
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string SourceFileName { get; set; }
    }

    [DataContract]
    public class RespondentCaseDTO
    {
        [DataMember]
        public string CaseId { get; set; }

        [DataMember]
        public int Mention { get; set; }

        [DataMember]
        public int Matrix { get; set; }
    }
}
