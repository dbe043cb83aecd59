/*
 * One open-end answer row holds the respondent case id, question, matrix, mention, text content
 * and opened value, plus language, project, interviewer and pre-code details. Six properties carry
 * a Column name attribute, such as resRespondent or RpsContent, and the rest have none. Ten
 * numbered variable value and name pairs follow, and Location is the one property without
 * DataMember.
 */
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.OpenEnd
{
    [DataContract]
    public class OpenEnds
    {
        /// <summary>
        /// This is the only property here marked DataTableSearchable, and its Column name is the
        /// only one without the Rps prefix.
        /// </summary>
        [DataTableSearchable]
        [DataMember]
        [Column(Name = "resRespondent")]
        public string CaseId { get; set; }
        [DataMember]
        [Column(Name = "RpsQuestion")]
        public string Question { get; set; }
        [DataMember]
        [Column(Name = "RpsMatrix")]
        public long Matrix { get; set; }
        /// <summary>
        /// MatrixFormat is a separate string with no Column attribute, unlike the long Matrix above
        /// it.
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
        /// <summary>
        /// Language is a string here, while OpenEndParams.Language is an int, and LanguageText sits
        /// beside it as its own string.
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
        /// PreCode and EditablePreCode are two independent strings, and nothing in this class keeps
        /// them in step.
        /// </summary>
        [DataMember]
        public string EditablePreCode { get; set; }
        /// <summary>
        /// Without DataMember, data-contract serialization skips this property, so it is neither
        /// sent nor received.
        /// </summary>
        public string Location { get; set; }

        #region System Variables
        /// <summary>
        /// Ten slots, Variable0 to Variable9, are each paired with a VariableNName string, and
        /// slots never set stay null.
        /// </summary>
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
        /// <summary>
        /// Recoded sits inside the System Variables region but is a bool, not one of the numbered
        /// pairs.
        /// </summary>
        [DataMember]
        public bool Recoded { get; set; } 
        #endregion
    }
}
