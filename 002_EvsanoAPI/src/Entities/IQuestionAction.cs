/*
 * Models an ordered action on a question with a condition string, an execution condition and a
 * list of name/value properties. The action kind is stored as a byte ActionType and is also
 * exposed as the QuestionActionType enum through Action.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Enums;

namespace Evsano.API.Entities
{
    public interface IQuestionAction : IEntity
    {
        int Position { get; set; }
        byte ActionType { get; set; }
        string Condition { get; set; }
        IEnumerable<IQuestionActionProperty> Properties { get; set; }
        IQuestionActionExecutionCondition ExecutionCondition { get; set; }

        /// <summary>
        /// Each property accessor comes in two forms: one takes a plain name, the other an enum
        /// member, with TEnum constrained only to struct.
        /// </summary>
        string GetPropertyValue<TEnum>(TEnum _property) where TEnum : struct;

        string GetPropertyValue(string _name);

        IQuestionActionProperty SetPropertyValue<TEnum>(TEnum _property, string _value) where TEnum : struct;

        IQuestionActionProperty SetPropertyValue(string _name, string _value);

        QuestionActionType Action { get; set; }
    }
}
