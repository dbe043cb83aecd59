/*
 * Carries a rule import for one phone template: the file content as a string, a name, and a flag
 * that asks to overwrite the default.
 */
using CommandCenter.API.Attributes;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.PhoneTemplates
{
    [DataContract]
    public class PhoneTemplateImportRule
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// The data member name defaults to the property name, so this value appears on the wire as
        /// lowercase "phoneTemplateId", unlike PhoneTemplateId in the sibling contracts.
        /// </summary>
        [DataMember]
        public int phoneTemplateId { get; set; }
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string FileContent { get; set; }

        [DataMember]
        public Boolean OverwriteDefault { get; set; }
    }
}
