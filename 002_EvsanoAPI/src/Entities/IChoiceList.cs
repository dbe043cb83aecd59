/*
 * Models a list of choices, optionally owned by a questionnaire version because its id is
 * nullable, together with its compiled JSON form and variables. Choices can be added by value,
 * optionally at a given position, or as an existing instance. They can be found by id, by value or
 * by index.
 */
using Evsano.API.Entities;
using System.Collections;
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface IChoiceList : IEntity
    {
        int MaxChoicesCodeLength { get; set; }
        int? QuestionnaireVersionId { get; set; }
        string CompiledJSON { get; set; }
        IEnumerable<IChoice> Choices { get; set; }
        IQuestionnaireVersion QuestionnaireVersion { get; set; }
        IEnumerable<IVariable> Variables { get; set; }
     

        IChoice AddChoice(string _value);
        IChoice AddChoice(string _value, int _position);
        /// <summary>
        /// This overload takes a ready-made choice and returns nothing, unlike the value-based
        /// overloads.
        /// </summary>
        void AddChoice(IChoice _choice);
        IChoice GetById(int _id);
        IChoice GetByValue(string _choiceValue);
        IChoice GetByIndex(int index);

        /// <summary>
        /// Returns a list of all the choices' values.
        /// </summary>
        ArrayList GetCodes();
    }
}
