/*
 * Records one change to a respondent field: what action it was, which field, the new and old
 * values, the source as a ModifLogTypeEnum, a comment, who made the change (as a string) and when,
 * and the id of the related action.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Respondents
{
    [DataContract]
    public class ModifLog
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string RespondentId { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string Action { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string FieldName { get; set; }

        [DataMember]
        [DataTableSearchable(IsPersonalInformation = true)]
        [Obfuscatable]
        public string FieldValue { get; set; }

        [DataMember]
        [DataTableSearchable(IsPersonalInformation = true)]
        [Obfuscatable]
        public string OldFieldValue { get; set; }

        [DataMember]
        [DataTableSearchable]
        public ModifLogTypeEnum Source { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string ModifiedBy { get; set; }

        [DataMember]
        [DataTableSearchable]
        public DateTime Modified { get; set; }

        /// <summary>
        /// ActionId is an int, so there is no null value to say that no action is linked.
        /// </summary>
        [DataMember]
        public int ActionId { get; set; }

    }
}
