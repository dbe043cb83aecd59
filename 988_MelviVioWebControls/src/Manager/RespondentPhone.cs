/*
 * Manager for a respondent phone question, built on the text question manager, with standard and
 * mobile controls.
 */
using System.Collections.Generic;
using MelviVio.Web.Controls.Standard;
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Manager
{
	public class RespondentPhone : BaseTextQuestionManager
    {

        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.RespondentPhone();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new MelviVio.Web.Controls.Mobile.RespondentPhone();
        }

        /// <summary>
        /// Creates one normal variable and records the creator without calling the base
        /// CreateQuestion, then passes all settings to UpdateQuestion so a new question goes
        /// through the same path as an edit.
        /// </summary>
        public override void CreateQuestion(IQuestionnaireContext _context, IQuestion _question, string _language, string _name, System.Collections.Generic.IDictionary<string, object> _settings, System.Collections.Generic.IDictionary<string, object> _translatableSettings, int createdBy)
        {
            _context.Variables.CreateVariable(_question, VariableType.Normal);
            _question.CreatedBy = createdBy;
            UpdateQuestion(_context, _question, _language, _name, _settings, _translatableSettings, createdBy);
        }
    }
}
