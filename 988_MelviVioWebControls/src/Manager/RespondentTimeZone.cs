/*
 * Manages the respondent time zone question. It creates a system variable, defaults the answer
 * length to 255, and then runs the single-variable create.
 */
using System.Collections.Generic;
using Evsano.API.SAT;
using Evsano.API.Enums;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Manager
{
    public class RespondentTimeZone : SingleVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.RespondentTimeZone ();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.RespondentTimeZone();
        }

        public override void CreateQuestion(IQuestionnaireContext _context, IQuestion _question, string _language, string _name, IDictionary<string, object> _settings, IDictionary<string, object> _translatableSettings, int createdBy)
        {
            // The System variable is created first, so the base CreateVariable sees an existing
            // variable and adds no Copy variable.
            _context.Variables.CreateVariable(_question, VariableType.System);

            // The default of 255 only applies when the caller passed no MaxAnswerLength.
            if (!_settings.ContainsKey("MaxAnswerLength"))
            {
                _settings.Add("MaxAnswerLength", 255);
            }

            base.CreateQuestion(_context, _question, _language, _name, _settings, _translatableSettings, createdBy);
        }
    }
}
