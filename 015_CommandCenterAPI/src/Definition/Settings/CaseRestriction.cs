/*
 * CaseRestriction is a serializable rule linking a user to a Criterion string, with a comment and
 * an Enabled switch. Only UserName, Criterion and Comment carry DataTableSearchable, and every
 * Description is empty.
 */
using CommandCenter.API.Attributes;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Settings
{    
    [DataContract]
    public class CaseRestriction
    {
        [DataMember, Description("")]
        public int Id { get; set; }
        [DataMember, Description("")]
        public int UserId { get; set; }
        [DataMember, Description(""), DataTableSearchable]
        public string UserName { get; set; }
        [DataMember, Description(""), DataTableSearchable]
        public string Criterion { get; set; }
        [DataMember, Description(""), DataTableSearchable]
        public string Comment { get; set; }
        [DataMember, Description("")]
        public bool Enabled { get; set; }
    }
}
