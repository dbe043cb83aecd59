/*
 * Carries one answer from a respondent to a question, identified by question, matrix and mention.
 * It also holds layout details such as the question and choice order, the position, the maximum
 * number of answers, the matrix length, the code width and an optional mask with bounds. The
 * members that come from stored response columns carry a Column attribute with an Rps-prefixed
 * name.
 */
using CommandCenter.API.Attributes;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Responses
{
    /// <summary>
    /// Holds a mask string with lower and upper bounds, all as strings, for the Mask member of
    /// Response.
    /// </summary>
    public class ResponseMaskDTO
    {
        [DataMember]
        public string Mask { get; set; }

        [DataMember]
        public string LowerBound { get; set; }

        [DataMember]
        public string UpperBound { get; set; }

    }
 

    [DataContract]
    public class Response
    {
        /// <summary>
        /// The respondent id is stored in the property named Id, linked through its Column
        /// attribute to the RpsRespondent name.
        /// </summary>
        [DataMember]
        [Column(Name = "RpsRespondent")]
        public string Id { get; set; }

        [DataTableSearchable]
        [DataMember]
        [Column(Name = "RpsQuestion")]

        public string Question { get; set; }

        [DataMember]
        [Column(Name = "RpsMatrix")]
        public long Matrix { get; set; }

        /// <summary>
        /// From MatrixFormat onward, most members have no Column attribute, so they are not linked
        /// to any Rps-prefixed column name.
        /// </summary>
        [DataMember]
        public string MatrixFormat { get; set; }

        [DataMember]
        [Column(Name = "RpsMention")]
        public int Mention { get; set; }

        [DataMember]
        [Column(Name = "RpsContent")]
        public string Content { get; set; }

        [DataMember]
        [Column(Name = "RpsOpened")]
        public string OpenEnd { get; set; }

        [DataMember]
        [Column(Name = "RpsType")]
        public int Type { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public int CollectMode { get; set; }

        [DataMember]
        public int ModifiedBy { get; set; }

        [DataMember]
        public DateTime Modified { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public int CallId { get; set; }

        [DataMember]
        public int QuestionOrder { get; set; }

        [DataMember]
        public int ChoiceOrder { get; set; }

        [DataMember]
        public int QuestionPosition { get; set; }

        [DataMember]
        public int MaxAnswers { get; set; }

        [DataMember]
        public int MatrixLength { get; set; }

        [DataMember]
        public int MatrixNo { get; set; }

        [DataMember]
        public int CodeWidth { get; set; }

        [DataMember]
        public string MergedMentions { get; set; }

        [DataMember]
        public bool HasOpenEnd { get; set; }

        /// <summary>
        /// A null Mask and a mask whose strings are empty are both possible, so readers should
        /// handle null.
        /// </summary>
        [DataMember]
        public ResponseMaskDTO Mask { get; set; }



    }
}
