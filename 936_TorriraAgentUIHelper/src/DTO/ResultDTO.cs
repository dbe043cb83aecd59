/*
 * Plain result payload with a result text, a soft message, several URL fields and a pending-user
 * flag.
 */
using Torrira.Resources.Translator;

namespace Torrira.Agent.UIHelper.DTO
{
    public class ResultDTO
    {
        public string Result { get; set; }
        public string SoftMessage { get; set; }
        public string HiddenUrl { get; set; }
        public string RedirectToUrl { get; set; }
        public bool HasPendingUser { get; set; }
        public string RedirectIntwebUrl { get; set; }
    }
}
