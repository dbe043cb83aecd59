namespace Evsano.Model.EvsanoDatabase
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    /// <summary>
    /// An outgoing mail server of a client (or of the system where ClientId is null).
    /// </summary>
    [DataContract]
    public class OutgoingMailConfiguration
    {
        [DataMember] public virtual int Id { get; set; }
        [DataMember] public virtual int? ClientId { get; set; }
        [DataMember] public virtual string Name { get; set; }
        [DataMember] public virtual bool Active { get; set; }
        [DataMember] public virtual string DisplayName { get; set; }
        [DataMember] public virtual byte ServerType { get; set; }
        [DataMember] public virtual string ServerAddress { get; set; }
        [DataMember] public virtual int? ServerPort { get; set; }
        [DataMember] public virtual bool UseSSL { get; set; }
        [DataMember] public virtual string Username { get; set; }
        [DataMember] public virtual string Password { get; set; }
        [DataMember] public virtual string TenantID { get; set; }
        [DataMember] public virtual bool DefaultConfiguration { get; set; }
        [DataMember] public virtual bool? Connected { get; set; }
        [DataMember] public virtual string StatusMessage { get; set; }
        [DataMember] public virtual DateTime? LastConnectionDate { get; set; }
        [DataMember] public virtual int? CreatedBy { get; set; }
        [DataMember] public virtual DateTime CreationDate { get; set; }
        [DataMember] public virtual int? ModifiedBy { get; set; }
        [DataMember] public virtual DateTime? ModificationDate { get; set; }
        /// <summary>The sender addresses of this server, loaded by the facade, not stored.</summary>
        [NotMapped] public virtual IEnumerable<string> SenderEmailAddresses { get; set; }
        /// <summary>
        /// The stored server type as its enum, as the e-mail client factory (957) reads it.
        /// </summary>
        [NotMapped] public virtual Evsano.API.Email.OutgoingServerType ServerTypeEnum => (Evsano.API.Email.OutgoingServerType)ServerType;
        [DataMember] public virtual Client Client { get; set; }
        [DataMember] public virtual AmazonSesOutgoingMailConfiguration AmazonSesOutgoingMailConfiguration { get; set; }
    }
}
