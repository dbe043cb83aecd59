/*
 * Holds a client id, a user id and an access key for a system user.
 */
using System.Web;

namespace Evsano.API.WebAPI.Users
{
    public class SystemUserResult
    {
        public int ClientId { get; set; }

        public int UserId { get; set; }

        public string AccessKey { get; set; }
    }
}
