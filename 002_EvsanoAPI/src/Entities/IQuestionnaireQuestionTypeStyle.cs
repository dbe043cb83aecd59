/*
 * Models a question type style held within one questionnaire, with name/value properties of its
 * own. Its last-modification date and modifier id are both nullable.
 */
using System;
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface IQuestionnaireQuestionTypeStyle: IEntity, IBaseQuestionTypeStyle
    {
        int QuestionnaireId { get; set; }
        new string Name { get; set; }
        DateTime? LastModificationDate { get; set; }
        int? LastModifiedBy { get; set; }
        int QuestionTypeId { get; set; }
        IEnumerable<IQuestionnaireQuestionTypeStyleProperty> QuestionnaireQuestionTypeStyleProperties { get; set; }
        IQuestionType QuestionType { get; set; }
    }
}
