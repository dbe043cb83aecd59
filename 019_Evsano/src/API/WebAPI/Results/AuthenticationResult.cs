/*
 * Response for a panelist sign-in, pairing the panelist id with its API token.
 */
using System.ComponentModel;

namespace Evsano.API.WebAPI.Results
{
	public class AuthenticationResult
    {
        [Description("Panelist Id")]
        public int Id { get; set; }

        [Description("Panelist API Token")]
        public string Token { get; set; }
	}
}
