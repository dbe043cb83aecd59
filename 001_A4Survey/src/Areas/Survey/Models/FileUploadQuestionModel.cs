/*
 * Wraps a file-upload question in the common question base model with no extra settings.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace A4Survey.Areas.Survey.Models
{
    public class FileUploadQuestionModel : QuestionModelBase
    {
        public FileUploadQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
            : base(context, question, language)
        {
        }

    }
}
