using CommandCenter.API.Attributes;
using CommandCenter.API.Definition.CallBack;
using CommandCenter.API.Enums;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Respondents
{
    /// <summary>this entity is used to store respondent's historic entries.</summary>
    [DataContract]
    public class Historic
    {

        /// <summary>
        /// Respondent's unique Id.
        /// </summary>
        [DataMember]
        public string RespondentId { get; set; }

        /// <summary>
        /// Call Number.
        /// </summary>
        [DataMember]
        public int CallNumber { get; set; }

        /// <summary>
        /// Interviewer ID.
        /// </summary>
        [DataMember]
        public string Interviewer { get; set; }

        /// <summary>Interviewer Name</summary>
        [DataMember]
        public string InterviewerName { get; set; }

        /// <summary>Call Result.</summary>
        [DataMember]
        public string Result { get; set; }

        /// <summary>
        /// Call date.
        /// </summary>
        [DataMember]
        public DateTime CallDate { get; set; }

        /// <summary>
        /// Time Slot.
        /// </summary>
        [DataMember]
        public int TimeSlot { get; set; }

        /// <summary>
        /// Call Duration.
        /// </summary>
        [DataMember]
        public DateTime CallDuration { get; set; }

        /// <summary>Gets or sets the id of the project.</summary>
        [DataMember]
        public int ProjectId { get; set; }

        /// <summary>le mode d'enregistrement</summary>
        [DataMember]
        public int CollectMode { get; set; }

        /// <summary>c’est la valeur du mode d'enregistrement</summary>
        [DataMember]
        public string CollectModeValue { get; set; }

        [Obfuscatable]
        /// <summary>numéro de téléphone</summary>
        [DataMember]
        public string Phone { get; set; }

        /// <summary>
        /// Dialing Mode.
        /// </summary>
        [DataMember]
        public string DialingMode { get; set; }

        /// <summary>
        /// Rule Id.
        /// </summary>
        [DataMember]
        public int? RuleId { get; set; }

        /// <summary>
        /// Ext Rule Id.
        /// </summary>
        [DataMember]
        public int? ExtRuleId { get; set; }

        /// <summary>
        ///Next Call Back.
        /// </summary>
        [DataMember]
        public DateTime? NextCallBack { get; set; }

        /// <summary>
        /// Diagnostics.
        /// </summary>
        [DataMember]
        public string Diagnostics { get; set; }

        /// <summary>
        /// Historic Notes.
        /// </summary>
        [DataMember]
        public HistoricNotes Notes { get; set; }

        /// <summary>Gets the Rule.</summary>
        [DataMember]
        public Rule Rule { get; set; }

        /// <summary>Gets the ExtendedRule.</summary>
        [DataMember]
        public ExtendedRule ExtendedRule { get; set; }
        /// <summary>Gets a value indicating whether the personal information is obfuscated</summary>
        [DataMember]
        public bool IsPersonalInformationObfuscated { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Historic"/> class.
        /// </summary>
        public Historic()
        {

        }
    }

    /// <summary>this entity is used to store respondent's historic notes</summary>
    public class HistoricNotes
    {
        /// <summary>
        /// Respondent's unique Id.
        /// </summary>
        [DataMember]
        public string RespondentId { get; set; }

        /// <summary>
        /// Call Number.
        /// </summary>
        [DataMember]
        public int CallNumber { get; set; }

        /// <summary>
        /// Notes.
        /// </summary>
        [DataMember]
        public string Notes { get; set; }
    }
}
