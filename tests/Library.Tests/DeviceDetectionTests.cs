/*
 * Builds the repository through DeviceDataFactory with false and checks one iPhone user agent
 * against its operating systems, devices and user agents.
 */
using System.Linq;
using Torrira.DeviceDetection.Core.Model;
using Torrira.DeviceDetection.Services.Data;
using Xunit;

namespace Library.Tests
{
    public class DeviceDetectionTests
    {
        [Fact]
        public void StandaloneRepositoryReadsShippedReferenceData()
        {
            var repository = DeviceDataFactory.Create(false);
            const string ua = "Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) AppleWebKit/605.1.15 (KHTML, like Gecko) Version/17.0 Mobile/15E148 Safari/604.1";
            // Several systems may match the same string, so the lowest Priority value decides
            // which one is taken, and First throws if none matches.
            Os os = repository.GetOperatingSystems().Where(o => o.DetectionRegex.IsMatch(ua)).OrderBy(o => o.Priority).First();
            Assert.Equal("iOS", os.Name);
            Device device = repository.GetDevices().First(d => System.Text.RegularExpressions.Regex.IsMatch(ua, d.Id));
            Assert.Equal("Apple", device.BrandName);
            Assert.Equal(2, device.Type);
            Assert.Single(repository.GetUserAgents());
        }
    }
}
