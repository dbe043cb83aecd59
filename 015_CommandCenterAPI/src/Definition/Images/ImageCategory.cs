/*
 * Image category holding an id, a name and the same IsBaseCategory flag that Image carries.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Images
{
    [DataContract]
    public class ImageCategory
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsBaseCategory { get; set; }
    }
}
