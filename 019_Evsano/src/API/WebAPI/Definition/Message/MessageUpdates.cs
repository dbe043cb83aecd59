using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Message
{
    /// <summary>
    /// Message updates
    /// </summary>
    public class MessageUpdates
    {
        /// <summary>
        /// Ids of Read Messages
        /// </summary>
        public IEnumerable<int> Read { get; set; }
        /// <summary>
        /// Ids of Deleted Messages
        /// </summary>
        public IEnumerable<int> Deleted { get; set; }
    }
}
