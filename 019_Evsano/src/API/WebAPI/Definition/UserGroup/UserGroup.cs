/*
 * Represents a user group by id and a required name. The multi-factor flag is nullable, so an
 * unset value stays null rather than false.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.UserGroup
{
    [DataContract]
    public class UserGroup
    {
        [DataMember()]
        [Description("Id of the group")]
        public int Id { get; set; }

        [DataMember(IsRequired = true)]
        [Required]
        [Description("Name of the group")]
        public string Name { get; set; }

        [DataMember()]
        [Description("Group enforces Multi-Factor Authentication")]
        public bool? MfaActive { get; set; }

    }
}
