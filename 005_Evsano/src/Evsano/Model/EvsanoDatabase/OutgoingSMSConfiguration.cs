namespace Evsano.Model.EvsanoDatabase
{
    using System.Runtime.Serialization;

    /// <summary>
    /// An outgoing SMS account of a client: its number, provider account and credentials, and the reply messages.
    /// </summary>
    [DataContract]
    public class OutgoingSMSConfiguration
    {
        [DataMember] public virtual int Id { get; set; }
        [DataMember] public virtual int? ClientId { get; set; }
        [DataMember] public virtual string Name { get; set; }
        [DataMember] public virtual string Number { get; set; }
        [DataMember] public virtual byte Account { get; set; }
        /// <summary>The provider of the account, as Account stores it.</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public Evsano.API.Email.SMSProviderType AccountType => (Evsano.API.Email.SMSProviderType)Account;
        [DataMember] public virtual string AuthenticationId { get; set; }
        [DataMember] public virtual string AuthenticationToken { get; set; }
        [DataMember] public virtual bool Active { get; set; }
        [DataMember] public virtual string ReplyMessages { get; set; }
        [DataMember] public virtual string TestToNumber { get; set; }
        [DataMember] public virtual string StatusMessage { get; set; }
        [DataMember] public virtual System.DateTime? LastConnectionDate { get; set; }
        [DataMember] public virtual Client Client { get; set; }
    }
}
