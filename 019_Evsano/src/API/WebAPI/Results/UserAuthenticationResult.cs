/*
 * Response returned when a user authenticates, bundling profile fields, time zone, client
 * membership, an admin flag and an authentication token in one object.
 */
using System.ComponentModel;

namespace Evsano.API.WebAPI.Results
{
	public class UserAuthenticationResult
	{
        [Description("User id")]
        public int Id { get; set; }

        [Description("User email")]
        public string Email { get; set; }

        [Description("User username")]
        public string UserName { get; set; }

        [Description("User first name")]
        public string FirstName { get; set; }

        [Description("User last name")]
        public string LastName { get; set; }

        [Description("User language")]
        public string Language { get; set; }

        [Description("User time zone")]
        public string TimeZoneName { get; set; }

        /// <summary>
        /// Nullable, so a user can be returned without any client id.
        /// </summary>
        [Description("User client id")]
        public int? ClientId { get; set; }

        [Description("User client name")]
        public string ClientName { get; set; }

        [Description("User has administrative access")]
        public bool IsAdmin { get; set; }

        /// <summary>
        /// Plays the same role as the token in AuthenticationResult, here issued for a user rather
        /// than a panelist.
        /// </summary>
        [Description("Authentification token for the user")]
        public string Token { get; set; }
    }
}
