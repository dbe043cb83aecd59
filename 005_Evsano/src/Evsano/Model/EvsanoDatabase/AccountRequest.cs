/*
 * Serializable record of a request for an account. It carries contact, company, locale and
 * free-text details, plus a date, a signature string and a confirmation flag. Every property is
 * both a data member and virtual.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class AccountRequest
    {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual int Application { get; set; }
        [DataMember]
        public virtual string Email { get; set; }
        [DataMember]
        public virtual string FirstName { get; set; }
        [DataMember]
        public virtual string LastName { get; set; }
        [DataMember]
        public virtual string Company { get; set; }
        [DataMember]
        public virtual string Language { get; set; }
        [DataMember]
        public virtual string Country { get; set; }
        [DataMember]
        public virtual string JobTitle { get; set; }
        [DataMember]
        public virtual string Phone { get; set; }
        [DataMember]
        public virtual string Industry { get; set; }
        [DataMember]
        public virtual string Comments { get; set; }
        [DataMember]
        public virtual System.DateTime Date { get; set; }
        [DataMember]
        public virtual string Signature { get; set; }
        /// <summary>
        /// Plain flag with no logic of its own; it is false on a new instance until set.
        /// </summary>
        [DataMember]
        public virtual bool Confirmed { get; set; }
    }
}
