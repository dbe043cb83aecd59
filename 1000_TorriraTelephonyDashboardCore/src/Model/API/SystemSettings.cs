/*
 * Flags for Pronto and manual modes, plus the naming service address.
 */
namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class SystemSettings
    {
        public bool ProntoEnabled { get; set; }

        public bool ManualEnabled { get; set; }

        public string NamingServiceAddress { get; set; }
    }
}
