/*
 * Holds one portal image as raw bytes with a hash key and the id of its portal.
 */
using Evsano.API.DTO;
using Evsano.API.Interfaces;

namespace Evsano.API.Reporting
{
    public class PortalImageDTO
    {
        public int Id { get; set; }
        public byte[] Content { get; set; }
        public int HashKey { get; set; }
        public int PortalId { get; set; }
    }
}
