namespace Evsano.Model.EvsanoDatabase
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The tracking row of a client task (invitation, distribution ...) that the task server picks up: status and schedule type are stored as enum names, the schedule date in UTC.
    /// </summary>
    [DataContract]
    public class Task
    {
        [DataMember] public virtual int Id { get; set; }
        [DataMember] public virtual int ClientId { get; set; }
        [DataMember] public virtual int TaskId { get; set; }
        [DataMember] public virtual byte TaskApplication { get; set; }
        [DataMember] public virtual string Status { get; set; }
        [DataMember] public virtual string ScheduleType { get; set; }
        [DataMember] public virtual System.DateTime? ScheduleDateTime { get; set; }
        [DataMember] public virtual byte Weight { get; set; }
    }
}
