/*
 * Wraps a secured temporary variable question in a basic question model and nothing else.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;


namespace A4Survey.Areas.Survey.Models
{
    public class SecuredTemporaryVariableQuestionModel
    {
        public SecuredTemporaryVariableQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            this.Basic = new BasicQuestionModel(context, question, language);
        }

        public BasicQuestionModel Basic { get; set; }        
    }
}
