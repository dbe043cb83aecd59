/*
 * Response holding a device confirmation outcome as a DeviceConfirmationCode, under the lowercase
 * registrationStatus property.
 */
using Evsano.API.Enums;
using System.ComponentModel;

namespace Evsano.API.WebAPI.Results
{
    public class DeviceAssociationsResult
    {
        [Description("The state of the confirmation")]
        public DeviceConfirmationCode registrationStatus { get; set; }
    }
}
