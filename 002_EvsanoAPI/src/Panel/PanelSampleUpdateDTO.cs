/*
 * Identifies a panel sample update request by panel, sample and user.
 */
namespace Evsano.API.Panel
{
    public class PanelSampleUpdateDTO
    {
        public int PanelId { get; set; }
        public int SampleId { get; set; }
        public int UserId { get; set; }
    }
}
