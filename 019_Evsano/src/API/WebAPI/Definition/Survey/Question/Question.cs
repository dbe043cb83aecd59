using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Evsano.Model;
using Evsano.Model.SAT;
using Evsano.Model.SAT.Enums;

namespace Evsano.API.WebAPI.Definition.Survey.Question
{
    /// <summary>
    /// Definition of a Question.
    /// </summary>
    [DataContract]
    public class Question
    {
        /// <summary>
        /// Question name.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Question name")]
        public string Name { get; set; }

        /// <summary>
        /// Question type.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Question type")]
        public QuestionTypes Type { get; set; }

        /// <summary>
        /// Block position.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Block position")]
        public int BlockPosition { get; set; }

        /// <summary>
        /// Question position.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Question position")]
        public int Position { get; set; }

        /// <summary>
        /// Question text.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Question text")]
        public string Text { get; set; }

        /// <summary>
        /// Question variables.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Question variables")]
        public string[] Variables { get; set; }

    }
}
