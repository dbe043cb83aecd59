/*
 * Tests two parts of the engine's session handling: how PageSessionIdManager issues and validates
 * session IDs, and device detection through DetectionServices, which is given a list of detection
 * services and reads the request's user agent. A minimal HttpRequestBase subclass supplies only
 * the UserAgent, which is all these tests need from the request. With no user agent, detection
 * falls back to the default device without asking any service.
 */
using System.Web;
using Evsano.API;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.SessionStateManagement.DeviceDetection;
using Xunit;

namespace SurveyEngine.Tests
{
    public class SessionStateManagementTests
    {
        [Fact]
        public void HandsOutSessionIdsThatItAcceptsBack()
        {
            var manager = new PageSessionIdManager();
            string first = manager.CreateSessionID(null);
            string second = manager.CreateSessionID(null);
            // Each id is 24 characters long and differs from the one issued just before it.
            Assert.Equal(24, first.Length);
            Assert.NotEqual(first, second);
            Assert.True(manager.Validate(first));
            // Upper-casing and replacing zeros with nines keeps the length at 24, yet Validate
            // refuses the result, so validation checks more than the length.
            Assert.False(manager.Validate(first.ToUpperInvariant().Replace('0', '9')));
            Assert.False(manager.Validate(null));
        }

        private sealed class Request : HttpRequestBase
        {
            private readonly string userAgent;
            public Request(string userAgent) { this.userAgent = userAgent; }
            /// <summary>
            /// Every other request member keeps the base behaviour; detection in these tests reads
            /// only this one.
            /// </summary>
            public override string UserAgent { get { return userAgent; } }
        }

        [Fact]
        public void DetectsTheDeviceWithTheLocalServiceTheConfigurationNames()
        {
            // As SurveyEngineConfig builds it from DeviceDetectionServices = "Evsano".
            var service = (IDeviceDetectionService)System.Activator.CreateInstance("Torrira.SurveyEngine.SessionStateManagement",
                "Torrira.SurveyEngine.SessionStateManagement.DeviceDetection.EvsanoDeviceDetectionService").Unwrap();
            // The user agent carries Android, Chrome, Mobile Safari and a trailing Edg token; the
            // expected browser is Edge, so the Edg token takes precedence over the others.
            Device device = new DetectionServices(new[] { service }).GetDevice(
                new Request("Mozilla/5.0 (Linux; Android 14; Pixel 8) AppleWebKit/537.36 Chrome/120.0 Mobile Safari/537.36 Edg/120.1"));
            Assert.Equal(DeviceType.Smartphone, device.Type);
            Assert.Equal(DeviceOS.Android, device.OS);
            Assert.Equal(DeviceBrowserType.Edge, device.Browser);
        }

        [Fact]
        public void WithoutAUserAgentNoServiceIsAskedAndTheDefaultDeviceComesBack()
        {
            // An empty service list and a null user agent still give a device, whose type equals
            // Device.DefaultDevice's and whose OS is Unknown.
            Device device = new DetectionServices(new IDeviceDetectionService[0]).GetDevice(new Request(null));
            Assert.Equal(Device.DefaultDevice.Type, device.Type);
            Assert.Equal(DeviceOS.Unknown, device.OS);
        }
    }
}
