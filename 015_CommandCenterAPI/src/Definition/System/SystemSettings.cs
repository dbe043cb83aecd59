using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Specifies the collection of system properties
    /// </summary>
	[DataContract]
    public class SystemSettings
    {
        /// <summary>
        /// Gets or sets a value that indicates if the system is CAPI enabled/disabled.
        /// </summary>
        [DataMember]
        public bool CAPIEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates if the system is Pronto enabled/disabled.
        /// </summary>
        [DataMember]
        public bool ProntoEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates if public manual feature is enabled
        /// </summary>
        [DataMember]
        public bool ManualEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates if the system telephony servers are configured.
        /// </summary>
        [DataMember]
        public bool HasTelephonyServers { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates if multi-context selector should be displayed when logging in if the user has access to more then one context.
        /// </summary>
        [DataMember]
        public bool DisplayLoginMultiContextSelector { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates if user configuration NIS Filtering is enabled/disabled.
        /// </summary>
        [DataMember]
        public bool NisFilteringActive { get; set; }

        /// <summary>
        /// Gets or sets the reporting url
        /// </summary>
        [DataMember]
        public string ReportingUrl { get; set; }

        /// <summary>
        /// Gets or sets the VIC url
        /// </summary>
        [DataMember]
        public string VICUrl { get; set; }

        /// <summary>
        /// Gets or sets a Boolean indicating if global quota tracking by period is enabled.
        /// </summary>
        [DataMember]
        public bool GlobalQuotaTrackingByPeriodEnabled { get; set; }

        /// <summary>
        /// Gets or sets the naming service address
        /// </summary>
        [DataMember]
        public string NamingServiceAddress { get; set; }
    }
}
