using Evsano.API.Enums;
using System.ComponentModel;

namespace Evsano.API.WebAPI.Results
{
    public class ImportSampleResult
    {
        [Description("The id of imported sample")]
        public int SampleId { get; set; }

        /// <summary>
        /// TaskStatus resolves to the Evsano.API.Enums type, the only imported one.
        /// </summary>
        [Description("The current status of the importation")]
        public TaskStatus Status { get; set; }
    }
}
