namespace Torrira.DeviceDetection.Core.Model
{
    /// <summary>A device model; Id is the pattern that finds it in a user agent.</summary>
    public class Device
    {
        public string Id { get; set; }
        public int Type { get; set; }
        public string BrandName { get; set; }
        public string ModelName { get; set; }
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public int Priority { get; set; }
    }
}
