/*
 * Runs the device detection service on hand-built requests and checks the device type, operating
 * system and browser it derives. The requests override only UserAgent and Browser. Any other
 * request member would throw NotImplementedException as HttpRequestBase does, so detection here
 * works from those two inputs alone.
 */
using System.Web;
using Evsano.API;
using Torrira.DeviceDetection.Core.Model;
using Torrira.DeviceDetection.Services;
using Torrira.DeviceDetection.Services.Data;
using Xunit;

namespace SurveyEngine.Tests
{
    public class DeviceDetectionServiceTests
    {
        private sealed class Capabilities : HttpBrowserCapabilitiesBase
        {
            private readonly string browser, version;
            public Capabilities(string browser, string version) { this.browser = browser; this.version = version; }
            public override string Browser { get { return browser; } }
            public override string Version { get { return version; } }
        }

        private sealed class Request : HttpRequestBase
        {
            private readonly string userAgent; private readonly HttpBrowserCapabilitiesBase capabilities;
            public Request(string userAgent, string browser, string version) { this.userAgent = userAgent; capabilities = new Capabilities(browser, version); }
            public override string UserAgent { get { return userAgent; } }
            public override HttpBrowserCapabilitiesBase Browser { get { return capabilities; } }
        }

        /// <summary>
        /// The capabilities default to Safari 17.0, which is the version the iPhone case expects
        /// back.
        /// </summary>
        private static DeviceResult Detect(string userAgent, string browser = "Safari", string version = "17.0")
        {
            return new DeviceDetectionService(DeviceDataFactory.Create(false)).Detect(new Request(userAgent, browser, version));
        }

        [Fact]
        public void DetectsThePhoneItsSystemAndBrowserFromTheUserAgent()
        {
            DeviceResult result = Detect("Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) AppleWebKit/605.1.15 Version/17.0 Mobile/15E148 Safari/604.1");
            Assert.Equal(DeviceType.Smartphone, result.DeviceType);
            Assert.Equal(DeviceOS.IOS, result.OsNameEnum);
            Assert.Equal(DeviceBrowserType.Safari, result.BrowserNameEnum);
            Assert.Equal("17.0", result.BrowserVersion);
        }

        [Fact]
        public void AnUnlistedWindowsMachineIsAGenericPcAndEdgeIsReadFromTheAgent()
        {
            // The capabilities say Chrome 99.0, yet the result is Edge 99.1 from the agent's
            // Edg/99.1 token, so here the agent wins over the capabilities.
            DeviceResult result = Detect("Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 Chrome/99.0 Safari/537.36 Edg/99.1", "Chrome", "99.0");
            Assert.Equal(DeviceType.Desktop, result.DeviceType);
            Assert.Equal(DeviceOS.Windows, result.OsNameEnum);
            // Windows NT 6.1 in the agent is reported as OS version "7".
            Assert.Equal("7", result.OsVersion);
            Assert.Equal(DeviceBrowserType.Edge, result.BrowserNameEnum);
            Assert.Equal("99.1", result.BrowserVersion);
        }
    }
}
