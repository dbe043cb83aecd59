/*
 * One scheduled integration task run, holding its type, status, raw Result text and a message
 * parsed from that text.
 */
using System;
using System.Runtime.Serialization;
using Evsano.API.Enums;
using Newtonsoft.Json;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class IntegrationTaskHistoryDTO
    {
        [DataMember]
        public DateTime ScheduleDateTime { get; set; }
        [DataMember]
        public IntegrationTaskType Type { get; set; }
        [DataMember]
        public IntegrationTaskStatus Status { get; set; }
        [DataMember]
        public string Result { get; set; }
        [DataMember]
        public string ResultMessage
        {
            get
            {
                var result = string.Empty;
                try
                {
                    // Parses Result as JSON on every read. If Result is null, the JSON is
                    // malformed, or it is the literal null, an exception is thrown and the empty
                    // catch swallows it, so the getter returns an empty string.
                    result = JsonConvert.DeserializeObject<IntegrationTaskResultDTO>(Result).Message;
                }
                catch { }

                return result;
            }
        }
    }
    [DataContract]
    public class IntegrationTaskResultDTO
    {
        [DataMember]
        public IntegrationTaskStatus Status { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
