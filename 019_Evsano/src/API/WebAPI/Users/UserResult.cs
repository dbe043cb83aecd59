/*
 * Response returning only the id of a newly created user.
 */
using System.ComponentModel;
using System.Web;

namespace Evsano.API.WebAPI.Users
{
    public class UserResult
    { 
        [Description("The id of the created user")]
        public int UserId { get; set; }
    }
}
