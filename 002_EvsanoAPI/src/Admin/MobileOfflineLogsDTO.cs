/*
 * Describes one offline log entry from a mobile device as a data contract; all eleven properties
 * carry DataMember, so DataContractSerializer writes every one, including the File and FileName
 * strings and the device model and Guid.
 */
using Evsano.API.Settings;
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Admin
{
    [DataContract]
    public class MobileOfflineLogsDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public int ClientId { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public MobileOfflineLogType Type { get; set; }

        [DataMember]
        public string File { get; set; }

        [DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// FileDate is kept apart from CreateDate, and nothing here ties the two together.
        /// </summary>
        [DataMember]
        public DateTime FileDate { get; set; }

        [DataMember]
        public string DeviceModel { get; set; }

        [DataMember]
        public Guid DeviceUuid { get; set; }
    }
}
