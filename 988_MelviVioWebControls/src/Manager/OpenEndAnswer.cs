/*
 * Manages open-ended answer questions that keep one copy variable. On update it normalises the
 * answer code and the maximum number of coded answers before running the base update. Afterwards
 * it marks the first variable as open-ended and stores the maximum on it.
 */
using System;
using System.Collections.Generic;
using Evsano.API.SAT;
using Evsano.API.Entities;
using System.Linq;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Manager
{
    public class OpenEndAnswer : BaseTextQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.OpenEndAnswer();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.OpenEndAnswer();
        }

        protected override void CreateVariable(IQuestionnaireContext context, IQuestion question)
        {
            // A Copy variable is only created when the question has none, so repeated creates or
            // updates reuse the existing one.
            if (question.Variables.FirstOrDefault() == null)
            {
                context.Variables.CreateVariable(question, VariableType.Copy);
            }
        }

        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            // A blank or whitespace answer code is stored as 0 instead of an empty string.
            if (settings.ContainsKey("AnswerCode") && string.IsNullOrWhiteSpace(Convert.ToString(settings["AnswerCode"])))
            {
                settings["AnswerCode"] = 0;
            }

            int intMaxMention = 1;

            if (settings.ContainsKey("MaxCodedAnswers"))
            {
                // Non-numeric or sub-1 values fall back to 1 and are written back, so "0" or "abc"
                // becomes 1. If the key is missing, the value stays 1 but nothing is added to the
                // settings.
                if (!int.TryParse(Convert.ToString(settings["MaxCodedAnswers"]), out intMaxMention) || intMaxMention < 1)
                {
                    intMaxMention = 1;
                    settings["MaxCodedAnswers"] = intMaxMention;
                }
            }

            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);

            // These flags are set after the base update and only on the first variable. The step
            // is skipped if there is none.
            IVariable variable = question.Variables.FirstOrDefault();

            if (variable != null)
            {
                variable.HasOpenEnd = true;
                variable.MaxMention = intMaxMention;
            }
        }
    }
}
