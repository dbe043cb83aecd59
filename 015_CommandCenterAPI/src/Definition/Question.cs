/*
 * Holds two data contracts for questionnaire content. Question is a node linked to its parent
 * through ParentId and flagged by IsQuestion and IsPersonalInformation. QuestionCodes is one
 * answer code with its label and a double distribution value.
 */
using CommandCenter.API.Attributes;

using System.Runtime.Serialization;
using System.Web;

namespace CommandCenter.API.Definition
{
    [DataContract]
    public class Question
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int ParentId { get; set; }
        [DataMember]
        public bool IsQuestion { get; set; }
        [DataMember]
        public bool IsPersonalInformation { get; set; }
    }
    [DataContract]
    public class QuestionCodes
    {
        [DataMember]
        [DataTableSearchable]
        public string Code { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string Label { get; set; }
        [DataMember]
        public double Distribution { get; set; }
    }
}
