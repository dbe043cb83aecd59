/*
 * Describes one rule of a phone template. It holds its template's id and name, the rule's name
 * together with its previous name, an action string, variables, a length, a list of condition
 * strings and a flag marking the last rule.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.PhoneTemplates
{
    [DataContract]
    public class PhoneTemplateRule
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int PhoneTemplateId { get; set; }

        [DataMember]
        public string PhoneTemplateName { get; set; }

        /// <summary>
        /// OldName sits beside Name, so a rename can carry both the previous name and the new one
        /// in one object.
        /// </summary>
        [DataMember]
        public string OldName { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public IList<PhoneTemplateVariable> Variables { get; set; }
        [DataMember]
        public int Length { get; set; }

        /// <summary>
        /// The conditions are kept as raw strings, so this contract does no parsing or checking of
        /// them.
        /// </summary>
        [DataMember]
        public IList<string> Conditions { get; set; }

        /// <summary>
        /// LastRule is a plain Boolean, and no other member of the contract enforces it.
        /// </summary>
        [DataMember]
        public Boolean LastRule { get; set; }

    }
}
