/*
 * Plain data-contract row pairing an email address with an invitation by InvitationId, with no
 * navigation reference.
 */
namespace Evsano.Model.ClientDatabase
{
    using System.Runtime.Serialization;

    [DataContract]
    public partial class EmailRecipient
    {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual int InvitationId { get; set; }
        [DataMember]
        public virtual string Email { get; set; }
    }
}
