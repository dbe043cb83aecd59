/*
 * Reports the outcome of testing a phone number against a phone template: the expression, action
 * and condition that were selected, the resulting dial number, the line group and an integer
 * checksum.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.PhoneTemplates
{
    [DataContract]
    public class PhoneTemplateTestResult
    {
        [DataMember]
        public int PhoneTemplateId { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string SelectedExpression { get; set; }

        [DataMember]
        public string SelectedAction { get; set; }

        [DataMember]
        public string SelectedCondition { get; set; }

        [DataMember]
        public string DialNumber { get; set; }

        [DataMember]
        public string LineGroup { get; set; }

        [DataMember]
        public int Checksum { get; set; }
    }
}
