namespace Evsano.Model.EvsanoDatabase
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A change of a panelist to send to the devices that hold the panel.
    /// </summary>
    [DataContract]
    public class PanelistChange
    {
        [DataMember] public virtual int Id { get; set; }
        [DataMember] public virtual int ClientId { get; set; }
        [DataMember] public virtual int PanelId { get; set; }
        [DataMember] public virtual int PanelistId { get; set; }
        [DataMember] public virtual string Email { get; set; }
        /// <summary>"I" for a panelist to add to the devices, "D" for one to remove.</summary>
        [DataMember] public virtual string Command { get; set; }
        [DataMember] public virtual System.DateTime CreationDate { get; set; }
    }
}
