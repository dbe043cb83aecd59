/*
 * Manages the respondent language question. On creation it adds a system variable and builds one
 * choice per language of the questionnaire version, labelled in the editing language. It stores
 * those choices in the settings and then runs the single-variable create.
 */
using System.Collections.Generic;
using Evsano.API.SAT;
using Evsano.API.Enums;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Manager
{
    public class RespondentLanguage : SingleVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.RespondentLanguage();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.RespondentLanguage();
        }

        public override void CreateQuestion(IQuestionnaireContext _context, IQuestion _question, string _language, string _name, IDictionary<string, object> _settings, IDictionary<string, object> _translatableSettings, int createdBy)
        {
            // The variable is created before the base create, so the base CreateVariable finds it
            // and does not add its own Copy variable.
            _context.Variables.CreateVariable(_question, VariableType.System);

            IEnumerable<IQuestionnaireLanguage> languages = _context.QuestionnaireVersion.Languages;
            List<IDictionary<string, object>> choices = new List<IDictionary<string, object>>();

            // Each questionnaire language becomes one visible, exclusive choice whose code is the
            // language code. For a language "de", the label comes from the resource
            // "LanguageLabel_de", translated into the editing language.
            foreach (IQuestionnaireLanguage language in languages)
            {
                string text = Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate($"LanguageLabel_{language.Language}", _language);

                choices.Add(new Dictionary<string, object>
                {
                    {"Id","0"},
                    {"Code",language.Language},
                    {"Text",text},
                    {"Visible", true},
                    {"Exclusive", true}
                });
            }

            // Any caller-supplied "choices" entry is overwritten. The value stored is a list of
            // dictionaries, not a JSON string.
            _settings["choices"] = choices;

            base.CreateQuestion(_context, _question, _language, _name, _settings, _translatableSettings, createdBy);
        }
    }
}
