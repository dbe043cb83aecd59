/*
 * One entry in a schedule's run log: the schedule it belongs to, when it was written in UTC, who
 * sent it, and the message.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using System.Web;

namespace Evsano.API.TaskSchedule.DTO
{
    public class TaskScheduleLogDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public Guid ScheduleId { get; set; }
        [DataMember]
        public DateTime? WrittenOnUTC { get; set; }
        [DataMember]
        public string Sender { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
