/*
 * Describes one survey variable, along with the question that owns it and the choices it offers.
 * The only constructor sets every scalar property and gives Choices an empty list, so choices are
 * added after construction. Id, Name, Type, DataType, QuestionId and QuestionName carry
 * [Required]. On the int and enum properties that attribute cannot fail, because they always hold
 * a value.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Evsano.API.Enums;

namespace Evsano.API.WebAPI.Definition.Survey.Question
{
    /// <summary>
    /// Definition of a Variable.
    /// </summary>
    [DataContract]
    public class Variable
    {
        /// <summary>
        /// The parameter order differs from the order the properties are declared in (text comes
        /// before type). Positional callers must follow this list, not the property layout.
        /// </summary>
        public Variable(int id
            , string name
            , string text
            , VariableType type
            , bool hasOpenEnd
            , VariableDataType vdt
            , int maxAnswers
            , int maxLength
            , int questionId
            , string questionName
            , string questionText) 
        {
            Id = id;
            Name = name;
            Text = text;
            Type = type;
            HasOpenEnd = hasOpenEnd;
            // The vdt parameter fills DataType, and Type receives the separate VariableType value.
            DataType = vdt;
            MaxAnswers = maxAnswers;
            MaxLength = maxLength;
            QuestionId = questionId;
            QuestionName = questionName;
            QuestionText = questionText;
            // Only this constructor creates the list. If a serializer builds the object without
            // calling it, as the data-contract serializer does, Choices stays null unless the
            // payload carries it.
            Choices = new List<Choice>();
        }

        /// <summary>
        /// Variable Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Variable Id")]
        public int Id { get; set; }

        /// <summary>
        /// Variable name.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Variable name")]
        public string Name { get; set; }

        /// <summary>
        /// Variable type.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Variable type")]
        public VariableType Type { get; set; }

        /// <summary>
        /// Variable text.
        /// </summary>
        [DataMember]
        [Description("Variable text")]
        public string Text { get; set; }

        /// <summary>
        /// Variable has open end.
        /// </summary>
        [DataMember]
        [Description("Variable has open end")]
        public bool HasOpenEnd { get; set; }

        /// <summary>
        /// Variable data type.
        /// </summary>
        [DataMember]
        [Required]
        [Description("Variable data type")]
        public VariableDataType DataType { get; set; }

        /// <summary>
        /// Variable max. answers.
        /// </summary>
        [DataMember]
        [Description("Variable max. answers")]
        public int MaxAnswers { get; set; }

        /// <summary>
        /// Variable max. length.
        /// </summary>
        [DataMember]
        [Description("Variable max. length")]
        public int MaxLength { get; set; }

        /// <summary>
        /// Question id.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Question id")]
        public int QuestionId { get; set; }

        /// <summary>
        /// Question name.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Question name")]
        public string QuestionName { get; set; }

        /// <summary>
        /// Question text.
        /// </summary>
        [DataMember]
        [Description("Question text")]
        public string QuestionText { get; set; }

        /// <summary>
        /// Variable choices.
        /// </summary>
        [DataMember]
        [Description("Variable choices")]
        public IList<Choice> Choices { get; set; }

    }
}
