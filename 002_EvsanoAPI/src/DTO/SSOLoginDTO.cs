/*
 * Carries a single sign-on login's client, user and optional context.
 */
namespace Evsano.API.DTO
{
    public class SSOLoginDTO
    {
        public int ClientId { get; set; }

        public int UserId { get; set; }

        public string UserName { get; set; }

        public int? ContextId { get; set; }

        public string ContextName { get; set; }
    }
}
