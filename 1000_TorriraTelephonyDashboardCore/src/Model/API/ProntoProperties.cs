/*
 * Pronto number and name attached to a module.
 */
namespace Torrira.Telephony.Dashboard.Core.Model.API
{
    public class ProntoProperties
    {
        public int ProntoNo { get; set; }

        public string ProntoName { get; set; }
    }
}
