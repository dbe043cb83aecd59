using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Evsano.API.WebAPI.Definition.Survey
{
    /// <summary>
    /// Definition of a survey folder.
    /// </summary>
    [DataContract]
    public class Folder
    {
        /// <summary>
        /// Folder Id.
        /// </summary>
        [DataMember]
        [Description("Folder Id")]
        public int Id { get; set; }

        /// <summary>
        /// Folder name.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Folder name")]
        public string Name { get; set; }

        /// <summary>
        /// Parent Id.
        /// </summary>
        [DataMember]
        [Description("Parent Id")]
        public int ParentId { get; set; }

    }
}
