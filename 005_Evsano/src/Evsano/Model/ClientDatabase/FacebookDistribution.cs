/*
 * Distribution subtype that adds a Facebook account name and post id to the inherited distribution
 * data.
 */
namespace Evsano.Model.ClientDatabase
{
    using System.Runtime.Serialization;

    [DataContract]
    public partial class FacebookDistribution : Distribution
    {
        [DataMember]
        public virtual string AccountName { get; set; }
        [DataMember]
        public virtual string PostId { get; set; }
    }
}
