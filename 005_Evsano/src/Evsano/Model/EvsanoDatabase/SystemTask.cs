namespace Evsano.Model.EvsanoDatabase
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A system task run by the task server: status and schedule type are stored codes, the scheduled date is UTC, and Frequence above 0 makes it recurring.
    /// </summary>
    [DataContract]
    public class SystemTask
    {
        [DataMember] public virtual int Id { get; set; }
        [DataMember] public virtual byte Status { get; set; }
        /// <summary>The kind of system task, a TaskApplication value.</summary>
        [DataMember] public virtual byte Type { get; set; }
        [DataMember] public virtual byte ScheduleType { get; set; }
        [DataMember] public virtual System.DateTime ScheduledDate { get; set; }
        [DataMember] public virtual int Frequence { get; set; }
    }
}
