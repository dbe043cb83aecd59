/*
 * Extends Distribution with an account name and a tweet Id, both serialized as data members.
 */
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class TwitterDistribution : Distribution
    {
        [DataMember]
        public virtual string AccountName { get; set; }
        [DataMember]
        public virtual string TweetId { get; set; }
    }
}
