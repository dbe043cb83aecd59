/*
 * Describes the device a respondent used, as a data contract: device type, operating system and
 * browser as nullable enums, plus free-text version strings for the operating system and the
 * browser. Respondent exposes it through its Device member.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition
{
    [DataContract]
    public class Device
    {
        [DataMember]
        [Description("The name to give to the importation. Must be unique")]
        public DeviceType? Type { get; set; }

        [DataMember]
        [Description("The name to give to the importation. Must be unique")]
        public DeviceOS? OS { get; set; }

        [DataMember]
        [Description("The name to give to the importation. Must be unique")]
        public string OSVersion { get; set; }

        [DataMember]
        [Description("The name to give to the importation. Must be unique")]
        public DeviceBrowserType? Browser { get; set; }

        [DataMember]
        [Description("The name to give to the importation. Must be unique")]
        public string BrowserVersion { get; set; }
    }
}
