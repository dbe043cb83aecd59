/*
 * A serializable data-contract entity of plain auto-properties with no behaviour of its own. It
 * holds an integer Id, name and rule text, an active flag, a byte status, a priority, SQL
 * statement text, and nullable audit fields for creator, modifier and their dates.
 * IsReference=true makes the serializer keep object identity when the same instance appears more
 * than once in a graph.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Runtime.Serialization;
    
    [DataContract(IsReference=true)]
    public partial class CaseAssignmentRule
    {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string Rule { get; set; }
        [DataMember]
        public virtual bool Active { get; set; }
        [DataMember]
        public virtual byte Status { get; set; }
        [DataMember]
        public virtual Nullable<int> OfflineUserId { get; set; }
        [DataMember]
        public virtual int Priority { get; set; }
        [DataMember]
        public virtual string SQLStatement { get; set; }
        [DataMember]
        public virtual Nullable<int> CreatedBy { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> CreationDate { get; set; }
        [DataMember]
        public virtual Nullable<int> ModifiedBy { get; set; }
        [DataMember]
        public virtual Nullable<System.DateTime> ModificationDate { get; set; }
    }
}
