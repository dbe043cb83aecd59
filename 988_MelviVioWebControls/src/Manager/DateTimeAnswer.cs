/*
 * Manages date answer questions. On creation it defaults the answer length to 20 unless the caller
 * supplied one, then passes on to the text question base. Its variable hook creates a single
 * date-typed variable named after the question, and only when the question has no variable yet.
 */
using System.Collections.Generic;
using Evsano.API.SAT;
using Evsano.API.Entities;
using System.Linq;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Manager
{
    public class DateTimeAnswer : BaseTextQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.DateTimeAnswer();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.DateTimeAnswer();
        }

        public override void CreateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            // A caller-supplied MaxAnswerLength is kept. The default of 20 is only added when the
            // key is absent.
            if (!settings.ContainsKey("MaxAnswerLength"))
            {
                settings.Add("MaxAnswerLength", 20);
            }

            base.CreateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }

        protected override void CreateVariable(IQuestionnaireContext context, IQuestion question)
        {
            // Because of this check, repeated calls never create a second variable. The one
            // variable takes the question's name and the Date data type.
            if (question.Variables.FirstOrDefault() == null)
            {
                context.Variables.CreateVariable(question, VariableType.Single, question.Name, VariableDataType.Date, true);
            }
        }
    }
}
