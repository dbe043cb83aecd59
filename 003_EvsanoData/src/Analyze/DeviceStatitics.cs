
namespace Evsano.Data.Analyze
{
    /// <summary>
    /// Completion figures for one device type and operating system.
    /// </summary>
    public class DeviceStatitics
    {
        /// <summary>
        /// Gets or sets the device-type.
        /// </summary>
        /// <value>
        /// The device type.
        /// </value>
        public byte? DeviceType { get; set; }

        /// <summary>
        /// Gets or sets name of the device-type.
        /// </summary>
        /// <value>
        /// name of the device type.
        /// </value>
        public string DeviceTypeName { get; set; }

        /// <summary>
        /// Gets or sets the os-version.
        /// </summary>
        /// <value>
        /// The os version.
        /// </value>
        public string OsVersion { get; set; }
        /// <summary>
        /// Raw codes alongside the name and version text.
        /// </summary>
        public byte? DeviceOs { get; set; }
        public string DeviceOsVersion { get; set; }

        /// <summary>
        /// Gets or sets the total completed.
        /// </summary>
        /// <value>
        /// The total completed.
        /// </value>
        public int TotalCompleted { get; set; }
        /// <summary>
        /// Survey-wide divisors for the two percentages below.
        /// </summary>
        public int SurveySessionsCount { get; set; }
        public int SurveyTotalCompleted { get; set; }

        /// <summary>
        /// Gets the total percentage completed.
        /// </summary>
        /// <value>
        /// The total percentage completed.
        /// </value>
        public float? TotalCompletedPercentage { get { return DisplayComputationUtilities.ComputePercentage(TotalCompleted, SurveyTotalCompleted); } }
        /// <summary>
        /// A 0-100 value, null when there are no sessions. For example, 25 of 200 gives 12.5.
        /// </summary>
        public float? CompletionRate { get { return DisplayComputationUtilities.ComputePercentage(TotalCompleted, SurveySessionsCount); } }
    }
}
