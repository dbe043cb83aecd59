/*
 * Response for a panelist import: the importation id plus an ImportStatus from Evsano.API.Panel,
 * not the TaskStatus that sample imports use.
 */
using Evsano.API.Panel;
using System.ComponentModel;

namespace Evsano.API.WebAPI.Results
{
	public class ImportPanelistResult
    {
        [Description("The id of panelist importation")]
        public int ImportationId { get; set; }

        [Description("The current status of the importation")]
        public ImportStatus Status { get; set; }
    }
}
