using System.Web;

namespace Torrira.SurveyEngine.SessionStateManagement.DeviceDetection
{
    /// <summary>
    /// Implementations signal failure with DetectionFailedException, which tells DetectionServices
    /// to try the next service.
    /// </summary>
    public interface IDeviceDetectionService
    {
        /// <summary>
        /// Retrieves the Device Object from the given request
        /// </summary>
        /// <param name="request">the http request to detect</param>
        /// <returns>a device</returns>
        /// <exception cref="Evsano.API.Exceptions.DeviceDetection.DetectionFailedException">When the detection failed</exception>
        Evsano.API.Device GetDevice(HttpRequestBase request);
    }
}
