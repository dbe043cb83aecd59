using Evsano.API;
using System.Web;

namespace Torrira.SurveyEngine.SessionStateManagement.DeviceDetection
{
    /// <summary>
    /// The interface class used to invoke the device detection service
    /// </summary>
    public interface IDeviceDetectionService
    {
        /// <summary>
        /// Gets the client device details for the current http request
        /// </summary>
        /// <param name="request">The current http request</param>
        Device GetDevice(HttpRequestBase request);
    }
}
