/*
 * Response holding a single sign-on token string.
 */
using System.ComponentModel;

namespace Evsano.API.WebAPI.Results
{
    public class SSOTokenResult
    {
        [Description("SSO Token")]
        public string Token { get; set; }
    }
}
