/*
 * Pairs a string of digits with a variable name.
 */
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.PhoneTemplates
{
    [DataContract]
    public class PhoneTemplateVariable
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public String Digits { get; set; }
        /// <summary>
        /// Variable is a public field, not a property, and DataContractSerializer serializes
        /// DataMember fields as well as properties.
        /// </summary>
        [DataMember]
        public String Variable;       


    }
}
