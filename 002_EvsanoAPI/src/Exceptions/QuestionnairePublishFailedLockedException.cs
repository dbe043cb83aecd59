/*
 * Subclass of QuestionnairePublishFailedException, so handlers for that type also catch it; its
 * text is QuestionnairePublishFailedLocked.
 */
namespace Evsano.API.Exceptions
{
    public class QuestionnairePublishFailedLockedException : QuestionnairePublishFailedException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.QuestionnairePublishFailedLocked;
            }
        }
    }
}
