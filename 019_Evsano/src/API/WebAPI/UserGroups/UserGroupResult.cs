/*
 * Response for one user group: its id and name, whether multi-factor authentication is enforced
 * for it, and its members as an array of User definitions.
 */
using System.ComponentModel;
using System.Web;
using Evsano.API.WebAPI.Definition.User;

namespace Evsano.API.WebAPI.UserGroups
{
    public class UserGroupResult
    {
        [Description("The id of the user group")]
        public int GroupId { get; set; }

        [Description("The name of the user group")]
        public string Name { get; set; }

        [Description("Group enforces Multi-Factor Authentication")]
        public bool MfaActive { get; set; }

        [Description("Users of the group")]
        public User[] Users { get; set; }        
    }
}
