/*
 * Plain data-contract record of one sent email, tying a recipient address to optional survey,
 * invitation and respondent ids. No navigation properties link it to EmailInvitation, so these ids
 * are not synced with any object.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public partial class EmailSentHistory
    {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual Nullable<int> SurveyId { get; set; }
        [DataMember]
        public virtual Nullable<int> InvitationId { get; set; }
        [DataMember]
        public virtual Nullable<int> RespondentId { get; set; }
        [DataMember]
        public virtual string RecipientEmail { get; set; }
        /// <summary>
        /// Non-nullable here, unlike TimeStampGMT on EmailInvitationHistory.
        /// </summary>
        [DataMember]
        public virtual System.DateTime TimeStampGMT { get; set; }
    }
}
