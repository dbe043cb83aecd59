/*
 * Image record for data-contract serialization holding raw Content bytes, an Id, HashKey and
 * ExternalId; Portal refers to it by Id, with no link back.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class PortalImage
    {
        
    
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        public virtual byte[] Content { get; set; }
    
        [DataMember]
        public virtual Nullable<int> HashKey { get; set; }
    
        [DataMember]
        public virtual Nullable<int> ExternalId { get; set; }

    }
}
