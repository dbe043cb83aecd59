using System;

namespace Evsano.API.Exceptions.DeviceDetection
{
    /// <summary>
    /// A device detection service could not tell the device of a user agent; DetectionServices then
    /// asks the next service.
    /// </summary>
    public class DetectionFailedException : Exception
    {
        public DetectionFailedException(string userAgent) : base("Device detection failed for user agent: " + userAgent)
        {
            UserAgent = userAgent;
        }

        public string UserAgent { get; private set; }
    }
}
