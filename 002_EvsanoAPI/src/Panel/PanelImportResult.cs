using System.Collections.Generic;

namespace Evsano.API.Panel
{
    public class PanelImportResult
    {
        /// <summary>
        /// Starts Errors as an empty list, so callers can add messages without a null check.
        /// </summary>
        public PanelImportResult()
        {
            Errors = new List<string>();
        }

        public int ImportedCount { get; set; }

        public IList<string> Errors { get; set; }
    }
}
