/*
 * Stores one named setting as a string Key and Value with an integer Id, all exposed as
 * data-contract members.
 */
using System.Runtime.Serialization;
namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class ClientSetting
    {
        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Key { get; set; }

        [DataMember]
        public virtual string Value { get; set; }
    }
}
