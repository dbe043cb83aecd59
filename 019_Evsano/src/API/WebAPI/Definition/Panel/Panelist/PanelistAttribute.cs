using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Panel.Panelist
{
    /// <summary>
    /// Panelist Attribute
    /// </summary>
    [DataContract()]
    public class PanelistAttribute : PanelistAttributeValue
    {
        /// <summary>
        /// Panelist ID
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Range(1, int.MaxValue)]
        [Description("Id of the attribute panelist")]
        public int PanelistId { get; set; }

        /// <summary>
        /// Last modification date
        /// </summary>
        [DataMember()]
        [Description("Last modification date")]
        public DateTime? LastModification { get; set; }
    }
}
