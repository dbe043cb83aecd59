/*
 * Plain data-contract row for a sender email address, optionally tied to an outgoing mail
 * configuration by id, with no navigation properties.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public partial class EmailSenderAddress
    {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string Email { get; set; }
        [DataMember]
        public virtual Nullable<int> OutgoingMailConfigurationId { get; set; }
    }
}
