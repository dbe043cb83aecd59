/*
 * Request data for a panel data synchronisation: an all-attributes flag and the requesting user.
 */
namespace Evsano.API.Panel
{
    public class PanelDataSyncronizationDTO
    {
        public bool AllAttributes { get; set; }
        public int UserId { get; set; }
    }
}
