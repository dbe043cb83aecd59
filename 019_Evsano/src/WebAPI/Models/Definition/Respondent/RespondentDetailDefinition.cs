/*
 * Defines two data contracts that describe a respondent: the device and browser in use, and Cati
 * call-back settings. Every member is optional. The nullable enum and date types let an omitted
 * value stay null instead of taking a default.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Web.Http;

// Models
using Torrira;
using Evsano.Model;



namespace Evsano.WebAPI.Models.Definition.Respondent
{
    [DataContract]
    public class DeviceDefinition
    {
        [DataMember(IsRequired = false)]
        public API.DeviceType? Type { get; set; }
        [DataMember(IsRequired = false)]
        public API.DeviceOS? OS { get; set; }
        [DataMember(IsRequired = false)]
        public string OSVersion { get; set; }
        [DataMember(IsRequired = false)]
        public API.DeviceBrowserType? Browser { get; set; }
        [DataMember(IsRequired = false)]
        public string BrowserVersion { get; set; }
    }

    [DataContract]
    public class RespondentCatiDefinition
    {
        [DataMember(IsRequired = false), global::System.ComponentModel.Description("Call-back date and time of the respondent")]
        public DateTime? CallBackDate { get; set; }

        /// <summary>
        /// This bool is not nullable, so an omitted value reads as false rather than as unknown.
        /// </summary>
        [DataMember(IsRequired = false), global::System.ComponentModel.Description("Is respondent manually dialed")]
        public bool ManualDialing { get; set; }
    }
}
