/*
 * There is no constructor, so QuestionnaireId is set after creation. A null id is formatted as an
 * empty argument in DeleteQuestionnaireConflict.
 */
namespace Evsano.API.Exceptions
{
    public class DeleteQuestionnaireConflictException : System.ApplicationException
    {
        public int? QuestionnaireId { get; set; }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.DeleteQuestionnaireConflict, this.QuestionnaireId);
            }
        }
    }
}
