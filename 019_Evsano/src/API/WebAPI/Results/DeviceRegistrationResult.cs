/*
 * Response holding a device registration outcome as a DeviceRegistrationCode, under the same
 * lowercase property name as the confirmation result.
 */
using Evsano.API.Enums;
using System.ComponentModel;

namespace Evsano.API.WebAPI.Results
{
    public class DeviceRegistrationResult
    {
        [Description("The state of the registration")]
        public DeviceRegistrationCode registrationStatus { get; set; }
    }
}
