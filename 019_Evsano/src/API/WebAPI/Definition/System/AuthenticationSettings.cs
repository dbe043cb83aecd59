/*
 * Carries authentication settings: a flag for Active Directory sign-in and the domain name, both
 * marked required in the data contract and for validation.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.System
{
    [DataContract]
    public class AuthenticationSettings
    {
        [DataMember(IsRequired = true)]
        [Required]
        [Description("ADAuthentication")]
        public bool UseADAuthentication { get; set; }

        [DataMember(IsRequired = true)]
        [Required]
        [Description("ADDomain")]
        public string ADDomain { get; set; }

    }
}
