/*
 * Serializable key/value setting row with its own id and an Active flag; nothing here enforces
 * unique keys or reads Active.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class ApplicationSetting
    {
        [DataMember] public virtual int ApplicationSettingId { get; set; }
        [DataMember] public virtual string Key { get; set; }
        [DataMember] public virtual string Value { get; set; }
        [DataMember] public virtual bool Active { get; set; }
    }
}
