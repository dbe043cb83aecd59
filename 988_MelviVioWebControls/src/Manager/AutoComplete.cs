/*
 * Picks the standard or mobile autocomplete control for a single-variable question. When the
 * question is updated, it copies the InvalidAsOpenEnd setting onto the first variable's open-end
 * flag and then saves.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using MelviVio.Web.Controls.Mobile;

namespace MelviVio.Web.Controls.Manager
{
    public class AutoComplete : SingleVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.AutoComplete();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.AutoComplete();
        }
        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);

            // The setting is read after the base update has run, and it decides whether the first
            // variable accepts an open end. A question with no variables is left unchanged, but
            // SaveChanges still runs.
            var invalidAsOpenEnd = question.GetSetting<bool>("InvalidAsOpenEnd");

            var variable = question.Variables.FirstOrDefault();
            if(variable != null)
            {
                variable.HasOpenEnd = invalidAsOpenEnd;
            }

            context.SaveChanges();
        }
    }
}
