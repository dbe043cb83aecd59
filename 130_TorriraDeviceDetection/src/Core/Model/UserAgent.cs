namespace Torrira.DeviceDetection.Core.Model
{
    /// <summary>A user agent header and what was detected for it.</summary>
    public class UserAgent
    {
        public int Id { get; set; }
        public string RequestHeader { get; set; }
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public string BrowserName { get; set; }
        public string BrowserVersion { get; set; }
        public string DeviceName { get; set; }
    }

    /// <summary>A user agent recorded as not detected.</summary>
    public class UndefinedUserAgent : UserAgent
    {
    }
}
