/*
 * Models one name/value property of a questionnaire's question type style, keyed by both the
 * questionnaire and the style id.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionnaireQuestionTypeStyleProperty: IEntity, IBaseQuestionTypeStyleProperty
    {
        int QuestionnaireId { get; set; }
        int QuestionnaireQuestionTypeStyleId { get; set; }
        new string Name { get; set; }
        new string Value { get; set; }
    }
}
