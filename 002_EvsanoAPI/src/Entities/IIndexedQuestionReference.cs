/*
 * Links a referent question to a reference question through a referenced object id and byte type,
 * scoped to one questionnaire.
 */
namespace Evsano.API.Entities
{
    public interface IIndexedQuestionReference : IEntity
    {
        int ReferentQuestionId { get; set; }
        int ReferenceQuestionId { get; set; }
        int ReferenceObjectId { get; set; }
        byte ReferenceObjectType { get; set; }
        int QuestionnaireId { get; set; }
        IQuestion ReferentQuestion { get; set; }
        IQuestion ReferenceQuestion { get; set; }
    }
}
