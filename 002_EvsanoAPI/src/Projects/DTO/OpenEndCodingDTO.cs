/*
 * Describes one open-ended answer as a data contract: the case, question, matrix position and
 * mention it belongs to, the Content and OpenEnd text, its language, the interviewer, two pre-code
 * strings and ten name/value variable slots. Unlike BrowseRespondentDTO, its slots have no
 * recording file member and no scalar is nullable, so unset ints read 0 and Recoded reads false.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class OpenEndCodingDTO
    {
        #region Constructors

        public OpenEndCodingDTO() { }

        #endregion

        #region Properties

        [DataMember]
        public string CaseId { get; set; }

        [DataMember]
        public string Question { get; set; }

        /// <summary>
        /// Matrix is a long here, while RespondentCaseDTO stores it as an int, so values above
        /// int.MaxValue cannot pass between the two unchanged.
        /// </summary>
        [DataMember]
        public long Matrix { get; set; }

        [DataMember]
        public string MatrixFormat { get; set; }

        [DataMember]
        public int Mention { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public string OpenEnd { get; set; }

        /// <summary>
        /// Language is a string here, whereas OpenEndParamsDTO.Language is an int, so the two need
        /// a conversion before being compared.
        /// </summary>
        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public string LanguageText { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string IntervId { get; set; }

        [DataMember]
        public string IntervName { get; set; }

        [DataMember]
        public string PreCode { get; set; }

        /// <summary>
        /// PreCode and EditablePreCode are separate strings; nothing here keeps them equal, so
        /// changing one leaves the other as it was.
        /// </summary>
        [DataMember]
        public string EditablePreCode { get; set; }

        [DataMember]
        public string Variable0 { get; set; }

        [DataMember]
        public string Variable0Name { get; set; }

        [DataMember]
        public string Variable1 { get; set; }

        [DataMember]
        public string Variable1Name { get; set; }

        [DataMember]
        public string Variable2 { get; set; }

        [DataMember]
        public string Variable2Name { get; set; }

        [DataMember]
        public string Variable3 { get; set; }

        [DataMember]
        public string Variable3Name { get; set; }

        [DataMember]
        public string Variable4 { get; set; }

        [DataMember]
        public string Variable4Name { get; set; }

        [DataMember]
        public string Variable5 { get; set; }

        [DataMember]
        public string Variable5Name { get; set; }

        [DataMember]
        public string Variable6 { get; set; }

        [DataMember]
        public string Variable6Name { get; set; }

        [DataMember]
        public string Variable7 { get; set; }

        [DataMember]
        public string Variable7Name { get; set; }

        [DataMember]
        public string Variable8 { get; set; }

        [DataMember]
        public string Variable8Name { get; set; }

        [DataMember]
        public string Variable9 { get; set; }

        [DataMember]
        public string Variable9Name { get; set; }

        [DataMember]
        public bool Recoded { get; set; }
        #endregion
    }
}
