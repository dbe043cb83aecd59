using System;
using System.Collections.Generic;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Data object representing a panelist import result
    /// </summary>
    public class PanelistImportResult
    {
        /// <summary>
        /// Starts with no id and an empty error list, so callers can add errors without a null
        /// check.
        /// </summary>
        public PanelistImportResult()
        {
            // Zero means the import has not completed yet.
            ImportationId = 0;
            Errors = new List<PanelistImportErrors>();
        }
        /// <summary>
        /// The Id of the importation. 0 if the the import has not completed yet
        /// </summary>
        public Int32 ImportationId { get; set; }
        /// <summary>
        /// The number of panelist successfully imported
        /// </summary>
        public int ImportedCount { get; set; }
        /// <summary>
        /// The list of import errors
        /// </summary>
        public IList<PanelistImportErrors> Errors { get; set; }
    }
}
