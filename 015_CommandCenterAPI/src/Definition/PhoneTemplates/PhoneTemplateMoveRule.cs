/*
 * Asks for one rule of a phone template to be moved, naming the rule id, the template id and a
 * MoveDirection.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.PhoneTemplates
{
    [DataContract]
    public class PhoneTemplateMoveRule
    {

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int PhoneTemplateId { get; set; }

        [DataMember]
        public MoveDirection Direction { get; set; }


    }
}
