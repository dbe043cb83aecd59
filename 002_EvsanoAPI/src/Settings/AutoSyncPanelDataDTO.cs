/*
 * Holds whether panel data sync runs and its filter text.
 */
namespace Evsano.API.Settings
{
    public class AutoSyncPanelDataDTO
    {
        public bool IsEnabled { get; set; }
        public string Filter { get; set; }
    }
}
