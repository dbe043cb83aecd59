/*
 * Models an indexed value of a question, keyed by the question's id and version, the indexed
 * object's id and byte type, and the questionnaire, with the question name stored alongside.
 */
using Evsano.API.Enums;

namespace Evsano.API.Entities
{
    public interface IIndexedQuestionProperty : IEntity
    {
        int QuestionId { get; set; }
        int QuestionVersion { get; set; }
        int IndexedObjectId { get; set; }
        byte IndexedObjectType { get; set; }
        int QuestionnaireId { get; set; }
        string QuestionName { get; set; }
        string Value { get; set; }
        IQuestion Question { get; set; }
    }
}
