/*
 * Holds an administrator flag and two maps, permissions and features, each from a name to an int
 * value.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO
{
    public class MultiModeObjectPermissionsDTO
    {
        /// <summary>
        /// Both maps start out empty so lookups work before any entries are added, unless a caller
        /// later sets them to null.
        /// </summary>
        public MultiModeObjectPermissionsDTO()
        {
            Permissions = new Dictionary<string, int>();
            Features = new Dictionary<string, int>();
        }

        public bool IsAdministrator { get; set; }

        public IDictionary<string, int> Permissions { get; set; }

        public IDictionary<string, int> Features { get; set; }
    }
}
