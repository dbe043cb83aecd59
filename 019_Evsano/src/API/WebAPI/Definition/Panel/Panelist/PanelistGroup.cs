using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Panel.Panelist
{
    /// <summary>
    /// Panelist group
    /// </summary>
    public class PanelistGroup
    {
        /// <summary>
        /// Id of the panelist
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Id of the panelist")]
        public int PanelistId { get; set; }

        /// <summary>
        /// The ID of the group.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Id of the group")]
        public int Id { get; set; }

        /// <summary>
        /// The name of the group.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Name")]
        public string Name { get; set; }

        /// <summary>
        /// The description of the group.
        /// </summary>
        [DataMember()]
        [Description("Description")]
        public string Description { get; set; }
    }
}
