/*
 * Plain data-contract row for one excluded contact, holding an email address, phone, survey and
 * respondent ids, ten free-form custom fields, audit stamps and an Active flag. It has no
 * navigation properties or logic. SurveyId and RespondentId are non-nullable ints, so values that
 * were never set read 0.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public partial class Exclusion
    {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string Email { get; set; }
        [DataMember]
        public virtual Nullable<int> CreatedBy { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> CreationDate { get; set; }
        [DataMember]
        public virtual Nullable<int> ModifiedBy { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> ModificationDate { get; set; }
        [DataMember]
        public virtual int SurveyId { get; set; }
        [DataMember]
        public virtual int RespondentId { get; set; }
        [DataMember]
        public virtual string Custom1 { get; set; }
        [DataMember]
        public virtual string Custom2 { get; set; }
        [DataMember]
        public virtual string Custom3 { get; set; }
        [DataMember]
        public virtual string Custom4 { get; set; }
        [DataMember]
        public virtual string Custom5 { get; set; }
        [DataMember]
        public virtual string Custom6 { get; set; }
        [DataMember]
        public virtual string Custom7 { get; set; }
        [DataMember]
        public virtual string Custom8 { get; set; }
        [DataMember]
        public virtual string Custom9 { get; set; }
        [DataMember]
        public virtual string Custom10 { get; set; }
        [DataMember]
        public virtual string Phone { get; set; }
        /// <summary>
        /// Non-nullable bool, so a new row starts inactive until it is set.
        /// </summary>
        [DataMember]
        public virtual bool Active { get; set; }
    }
}
