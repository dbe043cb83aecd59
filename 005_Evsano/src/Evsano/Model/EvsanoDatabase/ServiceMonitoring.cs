namespace Evsano.Model.EvsanoDatabase
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A service host that reports it is alive: its name and the time of its last activity (UTC).
    /// </summary>
    [DataContract]
    public class ServiceMonitoring
    {
        [DataMember] public virtual int Id { get; set; }
        [DataMember] public virtual string Name { get; set; }
        [DataMember] public virtual System.DateTime LastActivity { get; set; }
    }
}
