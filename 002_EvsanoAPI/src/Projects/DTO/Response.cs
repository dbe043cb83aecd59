/*
 * Defines three serializable shapes for survey responses. The first is a full response with
 * matrix, mention and ordering details plus a mask. The second is a lighter row keyed by
 * respondent. The third is a change log entry that keeps old and new content side by side.
 * ResponseDTO alone has logic: a read-only property that supplies a default matrix format.
 */
using Evsano.API.Enums;
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ResponseDTO
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Question { get; set; }
        /// <summary>
        /// A long here, while Row on ResponseRowDTO is a string, so moving between the two shapes
        /// needs a conversion.
        /// </summary>
        [DataMember]
        public long Matrix { get; set; }
        [DataMember]
        public string MatrixFormat { get; set; }
        [DataMember]
        public string MatrixFormatValue
        {
            get
            {
                // A null or empty MatrixFormat yields "1", and any other value, such as "2",
                // passes through unchanged; this is recomputed on every read.
                return string.IsNullOrEmpty(MatrixFormat) ? "1" : MatrixFormat;
            }
        }
        [DataMember]
        public int Mention { get; set; }
        [DataMember]
        public string Content { get; set; }
        [DataMember]
        public string OpenEnd { get; set; }
        [DataMember]
        public int Type { get; set; }
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember]
        public int CollectMode { get; set; }
        /// <summary>
        /// An int here but a string in ResponseModifLogDTO.
        /// </summary>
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
        [DataMember]
        public ResponseMaskDTO Mask { get; set; }
    }

    [DataContract]
    public class ResponseRowDTO
    {
        [DataMember]
        public string RespondentId { get; set; }
        [DataMember]
        public string Question { get; set; }
        [DataMember]
        public string Row { get; set; }
        /// <summary>
        /// Nullable, unlike the int Mention on ResponseDTO, so a row can have no mention.
        /// </summary>
        [DataMember]
        public int? Mention { get; set; }
        [DataMember]
        public string Content { get; set; }
        [DataMember]
        public string OpenEnd { get; set; }
    }

    [DataContract]
    public class ResponseModifLogDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string RespondentId { get; set; }
        [DataMember]
        public string Question { get; set; }
        [DataMember]
        public long Matrix { get; set; }
        [DataMember]
        public int Mention { get; set; }
        [DataMember]
        public string Content { get; set; }
        /// <summary>
        /// Old and new values are stored as pairs for both Content and OpenEnd, so one entry can
        /// describe a change to either.
        /// </summary>
        [DataMember]
        public string OldContent { get; set; }
        [DataMember]
        public string OpenEnd { get; set; }
        [DataMember]
        public string OldOpenEnd { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }
        [DataMember]
        public DateTime Modified { get; set; }
        [DataMember]
        public int CallId { get; set; }
    }
}
