/*
 * Provides the shared create, update and rename logic for question types backed by one variable.
 * Create and update both first make sure a variable exists through the overridable CreateVariable
 * hook. Update then applies the shared choice list, JSON choices and JSON choice lists to that
 * variable before deferring to the base update. Renaming also renames the variable that carries
 * the question's name.
 */
using System;
using System.Collections.Generic;
using Evsano.API.SAT;
using Evsano.API.Entities;
using System.Linq;
using Evsano.API.Enums;
using Evsano.Model.SAT.Converters;
using Newtonsoft.Json;
using Evsano.Model.SAT.DTO;
using Evsano.API.Questionnaire_Model.DTO;
using Resources;

namespace MelviVio.Web.Controls.Manager
{
    /// <summary>
    /// Subclasses change how the single variable is made by overriding CreateVariable. Both create
    /// and update call that hook.
    /// </summary>
    public abstract class SingleVariableQuestionManager : BaseQuestionManager
    {
        /// <summary>
        /// Creates the question.
        /// </summary>
        /// <param name="_context">The _context.</param>
        /// <param name="_question">The _question.</param>
        /// <param name="_language">The _language.</param>
        /// <param name="_name">The _name.</param>
        /// <param name="_settings">The _settings.</param>
        /// <param name="_translatableSettings">The translatable settings.</param>
        public override void CreateQuestion(IQuestionnaireContext _context, IQuestion _question, string _language, string _name, IDictionary<string, object> _settings, IDictionary<string, object> _translatableSettings, int createdBy)
        {
            // Only the context and the question are checked. The remaining arguments go to the
            // base unchecked.
            if (_context == null)
            {
                throw new ArgumentNullException("_context");
            }

            if (_question == null)
            {
                throw new ArgumentNullException("_question");
            }

            // The variable must exist before the base create runs. Subclasses that pre-create a
            // System variable rely on this hook then doing nothing.
            CreateVariable(_context, _question);
            base.CreateQuestion(_context, _question, _language, _name, _settings, _translatableSettings, createdBy);
        }

        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            // Calling the hook again here lets questions that have no variable get one on update.
            // First() relies on this to find a variable.
            CreateVariable(context, question);
            IVariable variable = question.Variables.First();

            // The shared choice list is attached and the key removed, so the base update does not
            // treat it as an ordinary setting.
            if (settings.ContainsKey("sharedchoicelistid"))
            {
                SetSharedChoiceList(context, variable, settings["sharedchoicelistid"].ToString());
                settings.Remove("sharedchoicelistid");
            }

            // "choices" must be a JSON string; it is deserialized into choice entities and applied
            // to the variable.
            if (settings.ContainsKey("choices"))
            {
                IEnumerable<IChoice> choices = JsonConvert.DeserializeObject<IEnumerable<Torrira.SAT.DAL.Entities.Choice>>((string)settings["choices"], new JsonConverter[] { new JsonChoiceConverter(context) });
                SetVariableChoices(context, language, variable, choices);
            }

            // This is not an else branch. When both keys are present, both updates run, and choice
            // lists go to the variable's current ChoiceList.
            if (settings.ContainsKey("choiceLists"))
            {
                IEnumerable<ChoiceDTO> choiceLists = JsonConvert.DeserializeObject<IEnumerable<ChoiceDTO>>((string)settings["choiceLists"]);

                SetChoiceListChoices(context, name, false, language, variable.ChoiceList, choiceLists);
            }

            // "choices" and "choiceLists" stay in the settings when they reach the base update.
            // Only "sharedchoicelistid" has been removed.
            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }

        /// <summary>
        /// Handles the question rename scenario.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="_question"></param>
        /// <param name="_newName"></param>
        protected override void ChangeQuestionName(IQuestionnaireContext context, IQuestion _question, string _newName)
        {
            // Update PII variable naming scheme
            var variable = _question.Variables.Where(_v => string.Equals(_v.Name, _question.Name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            // Only the variable whose name matches the old question name, ignoring case, is
            // renamed. For question "Q1" with variable "q1", the variable takes the new name. The
            // PII naming update runs first, while the old name is still set.
            if (variable != null)
            {
                UpdatePIIVariableName(context, variable, _newName);
                variable.Name = _newName;
            }

            // The base rename runs last, after the variable has been renamed.
            base.ChangeQuestionName(context, _question, _newName);
        }

        /// <summary>
        /// Creates the variable.
        /// </summary>
        /// <param name="_context">The _context.</param>
        /// <param name="_question">The _question.</param>
        protected virtual void CreateVariable(IQuestionnaireContext _context, IQuestion _question)
        {
            // A Copy variable is created only when the question has none. Existing variables are
            // never replaced.
            if (_question.Variables.FirstOrDefault() == null)
            {
                _context.Variables.CreateVariable(_question, VariableType.Copy);
            }
        }
    }
}
