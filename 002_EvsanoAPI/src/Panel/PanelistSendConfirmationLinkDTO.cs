/*
 * Request to send confirmation links to the listed panelists of one panel, with user and language.
 */
using System.Collections.Generic;

namespace Evsano.API.Panel
{
    public class PanelistSendConfirmationLinkDTO
    {
        public int UserId { get; set; }
        public string Language { get; set; }
        public int PanelId { get; set; }
        public List<int> PanelistIds { get; set; }
    }
}
