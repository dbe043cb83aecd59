/*
 * Serializable data contract pairing a byte identifier with a name, both exposed as virtual
 * auto-properties.
 */
namespace Lorvelin.Model.ClientReportingDatabase
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ReportSource
    {
        [DataMember]
        public virtual byte Id
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Name
        {
            get;
            set;
        }

    }
}
