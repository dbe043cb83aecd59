/*
 * Payload for sending one email to a panelist. It carries recipient identity, activation code,
 * sender details, subject and HTML body.
 */
namespace Evsano.API.Panel
{
    public class PanelistEmailDTO
    {
        public int ClientId { get; set; }
        public int PanelId { get; set; }
        public int PanelistId { get; set; }
        public string UserName { get; set; }
        public string ActivationCode { get; set; }
        public string PanelistEmail { get; set; }
        public string HtmlBody { get; set; }
        public string Subject { get; set; }
        public string FromEmail { get; set; }
        public string FromDiplayName { get; set; }

        public PanelistEmailDTO()
        {
            // Subject defaults to "Confirmation"; every other field stays null or zero until the
            // caller sets it.
            Subject = "Confirmation";
        }
    }
}
