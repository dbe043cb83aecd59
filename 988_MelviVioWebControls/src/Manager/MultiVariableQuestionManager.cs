/*
 * Provides shared variable handling for questions that store their answers in several variables.
 * Subclasses call these helpers from their update methods. They look up a variable by id or name,
 * then create or rename it, checking that the name is valid and unused. They also share one choice
 * list across all of a question's variables and check that submitted names are unique. Variables
 * missing from a submitted name list are deleted, along with their skip logic, after an integrity
 * check.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Questionnaire_Model.DTO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.Linq;
using Evsano.Utilities;

namespace MelviVio.Web.Controls.Manager
{
    /// <summary>
    /// Base manager holding the variable helpers used by multi-variable question managers.
    /// </summary>
    public class MultiVariableQuestionManager : BaseQuestionManager
    {
        #region Methods

        /// <summary>
        /// Creates a new variable of the given type on the question through the context's variable
        /// repository.
        /// </summary>
        public virtual IVariable CreateVariable(IQuestionnaireContext context, IQuestion question, VariableType type, string name)
        {
            return context.Variables.CreateVariable(question, type, name, VariableDataType.None, true);
        }

        /// <summary>
        /// Validates the name format, rejects a name already used by another variable, and only
        /// then assigns it; nothing is saved here.
        /// </summary>
        public virtual void RenameVariable(IQuestionnaireContext context, IVariable variable, string newVariableName)
        {
            context.Variables.ValidateVariableName(newVariableName);
            // The variable's own id is passed so that the variable does not clash with itself.
            if (context.Variables.CheckVariableNameExists(variable.Id, newVariableName))
            {
                throw new ItemAlreadyExistsException(typeof(IVariable), newVariableName);
            }
            variable.Name = newVariableName;
        }

        /// <summary>
        /// Removes variables that are no longer being used.
        /// If the variables were used by other objects (such as skip logic conditions) these objects will be removed as well.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="question"></param>
        /// <param name="names"></param>
        public virtual void DeleteRemovedVariables(IQuestionnaireContext context, IQuestion question, IEnumerable<string> names)
        {
            // Computed variables are never removed; names are compared ignoring case, and the
            // array copy keeps the set fixed while variables are deleted.
            IEnumerable<IVariable> variablesToRemove = question.Variables.Where(v => v.VariableTypeEnum != VariableType.Computed && !names.Contains(v.Name, StringComparer.OrdinalIgnoreCase)).ToArray();

            if (variablesToRemove.Count() > 0)
            {
                // The integrity check runs on the whole set before any variable is deleted.
                context.VerifyQuestionnaireIntegrityBeforeDelete(question.Block.QuestionnaireId, null, new List<int>(), variablesToRemove, null, IntegrityCheckType.NonNecessaryVariables);

                // Remove skiplogics connected with variables to remove
                foreach (IVariable variable in variablesToRemove.ToArray())
                {
                    // A variable's own skip logic is deleted before the variable itself.
                    if (variable.SkipLogic != null) context.SkipLogics.Delete(variable.SkipLogic);
                    context.Variables.Delete(variable.Id);
                }
            }
        }

        /// <summary>
        /// Throws when the name occurs more than once in the list, ignoring case; for example "a"
        /// against "A", "a", "B" counts 2 and throws. A name absent from the list counts 0 and
        /// passes.
        /// </summary>
        public virtual void CheckVariableNameUnique(IQuestionnaireContext context, string name, IEnumerable<string> names)
        {
            int count = names.Where(x => x.Equals(name, StringComparison.OrdinalIgnoreCase)).Count();
            if (count > 1)
            {
                throw new ItemAlreadyExistsException(typeof(IVariable), name);
            }
        }

        /// <summary>
        /// Writes the choices to the first variable that has a choice list, or else the first
        /// variable. It then gives every variable of the question that variable's choice list and
        /// MaxMention; nothing happens when the question has no variables.
        /// </summary>
        public virtual void SetVariableChoicesWithUniqueChoiceList(IQuestionnaireContext context, IQuestion question, string language, IEnumerable<IChoice> choices)
        {
            if (question.Variables != null && question.Variables.Count() > 0)
            {
                IVariable existed = question.Variables.FirstOrDefault(v => v.ChoiceList != null) ?? question.Variables.First();
                this.SetVariableChoices(context, language, existed, choices);
                foreach (IVariable variable in question.Variables)
                {
                    variable.ChoiceList = existed.ChoiceList; // For those variables without choicelist, assign same with others.
                    variable.MaxMention = existed.MaxMention; // Sync MaxMention from varibles to question.
                }
            }
        }

        /// <summary>
        /// Works like the overload above, but fills the chosen variable's choice list from choice
        /// list entries, keyed by the question name.
        /// </summary>
        public virtual void SetVariableChoicesWithUniqueChoiceList(IQuestionnaireContext context, IQuestion question, string language, IEnumerable<ChoiceDTO> choices)
        {
            if (question.Variables != null && question.Variables.Count() > 0)
            {
                IVariable existed = question.Variables.FirstOrDefault(v => v.ChoiceList != null) ?? question.Variables.First();
                this.SetChoiceListChoices(context, question.Name, false, language, existed.ChoiceList, choices);
                foreach (IVariable variable in question.Variables)
                {
                    variable.ChoiceList = existed.ChoiceList; // For those variables without choicelist, assign same with others.
                    variable.MaxMention = existed.MaxMention; // Sync MaxMention from varibles to question.
                }
            }
        }

        /// <summary>
        /// Finds the variable by id (0 means none), and with overwrite falls back to a
        /// case-insensitive name match. If still not found it creates a new one, otherwise it
        /// renames it when the name differs in more than letter case, and finally it applies a
        /// non-empty shared choice list.
        /// </summary>
        public virtual IVariable CreateOrUpdateVariable(IQuestionnaireContext context, IQuestion question, int variableId, string variableName, string sharedChoiceList, bool overwrite = false)
        {
            IVariable variable = variableId == 0 ? null : question.Variables.FirstOrDefault(v => v.Id == variableId);
            // Runs before any create or rename, and may receive null when no variable was found by
            // id.
            UpdatePIIVariableName(context, variable, variableName);

            if (overwrite)
            {
                // With overwrite, a row whose id is unknown or points to a differently named
                // variable reuses an existing variable of the same name instead of creating a
                // duplicate.
                if (variable == null || !variable.Name.Equals(variableName, StringComparison.InvariantCultureIgnoreCase))
                {
                    variable = question.Variables.FirstOrDefault(v => string.Compare(v.Name, variableName, StringComparison.InvariantCultureIgnoreCase) == 0);
                }
            }

            if (variable == null)
            {
                variable = context.Variables.CreateVariable(question, default(VariableType), variableName, VariableDataType.None, true);
            }
            else if (!variable.Name.Equals(variableName, StringComparison.InvariantCultureIgnoreCase))
            {
                // A change of letter case alone, such as "age" to "Age", does not rename.
                RenameVariable(context, variable, variableName);
            }

            if (!string.IsNullOrEmpty(sharedChoiceList))
            {
                SetSharedChoiceList(context, variable, sharedChoiceList);
            }

            return variable;
        }
        #endregion
    }
}
