namespace Evsano.Model.EvsanoDatabase
{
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
        [DataMember] public virtual Client Client { get; set; }
        [DataMember] public virtual AmazonSesOutgoingMailConfiguration AmazonSesOutgoingMailConfiguration { get; set; }
    }
}
