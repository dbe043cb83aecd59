/*
 * Models a versioned library style for a question type, scoped by ContextId. Its name/value
 * properties are added or updated by name.
 */
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface IQuestionTypeStyle : IEntity, IVersionable, IBaseQuestionTypeStyle
    {
        int ContextId { get; set; }
        /// <summary>
        /// The new modifier hides the Name inherited from IBaseQuestionTypeStyle.
        /// </summary>
        new string Name { get; set; }
        int QuestionTypeId { get; set; }
        IEnumerable<IQuestionTypeStyleProperty> QuestionTypeStyleProperties { get; set; }
        IQuestionType QuestionType { get; set; }

        IQuestionTypeStyleProperty AddProperty(string _name, string _value);

        void UpdateProperty(string _name, string _value);
    }
}
