using System.ComponentModel;
using Evsano.API.Enums;

namespace Evsano.API.WebAPI.Results
{
    /// <summary>
    /// Not a DataContract, so serializers that go by member names emit registrationStatus exactly
    /// as spelled here, and renaming it changes the output.
    /// </summary>
    public class DeviceConfirmationResult
    {
        /// <summary>
        /// The state of the confirmation
        /// </summary>
        [Description("The state of the confirmation")]
        public DeviceConfirmationCode registrationStatus { get; set; }
    }
}
