/*
 * A question type style is an entity exposing name/value properties, both as a sequence and one at
 * a time by name through GetProperty.
 */
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public  interface IBaseQuestionTypeStyle : IEntity
    {
        IBaseQuestionTypeStyleProperty GetProperty(string _name);

        IEnumerable<IBaseQuestionTypeStyleProperty> QuestionTypeStyleProperties { get; }
    }


    public  interface IBaseQuestionTypeStyleProperty
    {
        string Name { get; }

        string Value { get; }
    }
}
