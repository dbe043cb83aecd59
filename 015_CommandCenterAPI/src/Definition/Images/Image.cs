/*
 * An image record with id, name, URL, category id and base-category flag. Content carries the raw
 * bytes and is null unless assigned.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Images
{
    [DataContract]
    public class Image
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Url { get; set; }
        [DataMember]
        public int CategoryId { get; set; }
        [DataMember]
        public byte[] Content { get; set; }
        [DataMember]
        public bool IsBaseCategory { get; set; }
    }
}
