using System.Text.RegularExpressions;

namespace Torrira.DeviceDetection.Core.Model
{
    /// <summary>A browser version and the expression that finds it in a user agent.</summary>
    public class Browser
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public Regex DetectionRegex { get; set; }
        public int Priority { get; set; }
    }
}
