using System.Collections.Generic;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Data object representing a panelist association result
    /// </summary>
    public class PanelistAssociationResultDTO
    {
        /// <summary>
        /// A list of input panelists associations
        /// </summary>
        public IEnumerable<PanelistAssociationDTO> associations { get; set; }
    }
}
