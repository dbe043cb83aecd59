/*
 * Describes a phone template: an id, a name, the ZalviZo string, and lists of PhoneTemplateRule
 * and PhoneTemplateVariable contracts that are serialized together with it.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.PhoneTemplates
{
    [DataContract]
    public class PhoneTemplate
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }
        [DataMember]
        public String ZalviZo { get; set; }
        /// <summary>
        /// A null list and an empty list are both possible after deserialization, so readers should
        /// check for null before enumerating.
        /// </summary>
        [DataMember]
        public IList<PhoneTemplateRule> Rules { get; set; }
        [DataMember]
        public IList<PhoneTemplateVariable> Variables { get; set; }
    }

}
