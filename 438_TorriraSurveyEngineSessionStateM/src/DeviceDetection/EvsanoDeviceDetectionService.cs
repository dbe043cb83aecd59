using System.Web;
using Evsano.API;
using Torrira.DeviceDetection.Core.Model;
using Torrira.DeviceDetection.Services;
using Torrira.DeviceDetection.Services.Data;

namespace Torrira.SurveyEngine.SessionStateManagement.DeviceDetection
{
    /// <summary>
    /// Local detection. The detection service is built once per instance, and the DeviceResult
    /// fields are mapped onto an Evsano Device.
    /// </summary>
    public class EvsanoDeviceDetectionService : IDeviceDetectionService
    {
        private DeviceDetectionService service;

        public EvsanoDeviceDetectionService()
        {
            service = new DeviceDetectionService(DeviceDataFactory.Create(false));
        }


        public Evsano.API.Device GetDevice(HttpRequestBase request)
        {
            // Exceptions from Detect propagate unchanged. Only a DetectionFailedException lets
            // DetectionServices move on.
            DeviceResult info = this.service.Detect(request);
            return new Evsano.API.Device(info.DeviceType, info.OsNameEnum, info.OsVersion,
                                            info.BrowserNameEnum, info.BrowserVersion);
        }
    }
}
