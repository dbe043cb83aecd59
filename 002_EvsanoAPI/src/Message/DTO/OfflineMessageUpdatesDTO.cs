/*
 * Added items carry full OfflineMessageDTO objects, while Read and Deleted carry only integer ids.
 */
using System.Collections.Generic;
namespace Evsano.API.Message.DTO
{
    public class OfflineMessageUpdatesDTO
    {
        public IEnumerable<OfflineMessageDTO> Added { get; set; }

        public IEnumerable<int> Read { get; set; }

        public IEnumerable<int> Deleted { get; set; }
    }
}
