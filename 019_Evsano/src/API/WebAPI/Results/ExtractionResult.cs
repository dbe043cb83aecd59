using Evsano.API.Enums;
using System.ComponentModel;

namespace Evsano.API.WebAPI.Results
{
    public class ExtractionResult
    {
        [Description("The id of the extraction")]
        public int ExtractionId { get; set; }

        [Description("The name of the extraction")]
        public string Name { get; set; }

        /// <summary>
        /// TaskStatus resolves to the Evsano.API.Enums type, the only imported namespace that can
        /// supply it.
        /// </summary>
        [Description("The current status of the extraction")]
        public TaskStatus Status { get; set; }

        /// <summary>
        /// Not nullable: when no file is provided it carries the int default, 0.
        /// </summary>
        [Description("The file id to retrieve the extraction result. Provided when the extraction has successfully completed")]
        public int FileId { get; set; }
    }
}
