namespace Evsano.Model.EvsanoDatabase
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A one-time token that signs a user on to MarketSight.
    /// </summary>
    [DataContract]
    public class MarketSightSSOToken
    {
        [DataMember] public virtual int Id { get; set; }
        [DataMember] public virtual string Token { get; set; }
        [DataMember] public virtual int UserId { get; set; }
        [DataMember] public virtual int ClientId { get; set; }
        [DataMember] public virtual System.DateTime Expiration { get; set; }
    }
}
