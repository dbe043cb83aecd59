/*
 * Carries two collections of integer ids, grouped as Read and Deleted.
 */
using System.Collections.Generic;

namespace Evsano.API.Message.DTO
{
    public class MessageUpdatesDTO
    {
        public IEnumerable<int> Read { get; set; }

        public IEnumerable<int> Deleted { get; set; }
    }
}
