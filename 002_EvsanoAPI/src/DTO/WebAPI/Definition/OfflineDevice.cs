using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.DTO.WebAPI.Definition
{
    /// <summary>
    /// A synching device
    /// </summary>
    [DataContract, Description("Describes an offline device")]
    public class OfflineDevice
    {
        /// <summary>
        /// Device ID
        /// </summary>
        [DataMember, Description("Id of the device")]
        public string Id { get; set; }

        /// <summary>
        /// Devie model
        /// </summary>
        [DataMember, Description("Model of the device")]
        public string Model { get; set; }

        /// <summary>
        /// Device type (tablet or phone)
        /// </summary>
        [DataMember, Description("Device type")]
        public DeviceType Type { get; set; }

        /// <summary>
        /// Operating system (iOS, Android)
        /// </summary>
        [DataMember, Description("Device OS")]
        public DeviceOS OS { get; set; }

        /// <summary>
        /// OS version
        /// </summary>
        [DataMember, Description("Device OS version")]
        public string OSVersion { get; set; }

        /// <summary>
        /// App version
        /// </summary>
        [DataMember, Description("App version")]
        public string AppVersion { get; set; }

        /// <summary>
        /// Date the app was first installed
        /// </summary>
        [DataMember, Description("Date the app was first installed")]
        public DateTime InstallDate { get; set; }

        /// <summary>
        /// Date the app was last updated
        /// </summary>
        [DataMember, Description("Date the app was last updated")]
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// A list of respondents currently active in the device
        /// </summary>
        [DataMember, Description("Respondents currently on the device")]
        public IEnumerable<OfflineDeviceRespondent> Respondents { get; set; }

        /// <summary>
        /// A list of audio recordings currently active in the device
        /// </summary>
        [DataMember, Description("Audio files currently on the device")]
        public IEnumerable<OfflineDeviceFile> AudioFiles { get; set; }

        /// <summary>
        /// A list of file recordings currently active in the device
        /// </summary>
        [DataMember, Description("File uploads currently on the device")]
        public IEnumerable<OfflineDeviceFile> FileUploads { get; set; }
    }
}
