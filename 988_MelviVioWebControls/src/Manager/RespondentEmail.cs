/*
 * Manages respondent email questions. On creation it builds a system variable itself and goes
 * straight to the update step, bypassing the base creation path.
 */
using System.Collections.Generic;
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Manager
{
    public class RespondentEmail : EmailAddressAnswer
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.RespondentEmail();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.RespondentEmail();
        }

        public override void CreateQuestion(IQuestionnaireContext _context, IQuestion _question, string _language, string _name, IDictionary<string, object> _settings, IDictionary<string, object> _translatableSettings, int createdBy)
        {
            // Unlike the base create, this adds a System variable without checking for an existing
            // one. It never calls base.CreateQuestion; it only records the creator and then
            // delegates to UpdateQuestion.
            _context.Variables.CreateVariable(_question, VariableType.System);
            _question.CreatedBy = createdBy;
            UpdateQuestion(_context, _question, _language, _name, _settings, _translatableSettings, createdBy);
        }
    }
}
