/*
 * Records one change made to a questionnaire as a data contract. The change carries an action and
 * a status from enums, the change time, and the acting user's id and name. It also holds a list of
 * QuestionnaireChangeParameter entries, each pairing a parameter type with a string value.
 */
using System;
using CommandCenter.API.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition
{
    [DataContract]
    public class QuestionnaireChange
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string Alias { get; set; }
        [DataMember]
        public QuestionnaireChangeActionType Action { get; set; }
        [DataMember]
        [DataTableSearchable]
        public QuestionnaireChangeStatusType Status { get; set; }
        [DataMember]
        public DateTime ChangeDate { get; set; }
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public IEnumerable<QuestionnaireChangeParameter> Parameters { get; set; }

    }
    public class QuestionnaireChangeParameter
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public QuestionnaireChangeParameterType Type { get; set; }
        /// <summary>
        /// Every parameter value is a string whatever its Type, so Type is the only indication here
        /// of how a value is meant to be read.
        /// </summary>
        [DataMember]
        public string Value { get; set; }
    }
}
