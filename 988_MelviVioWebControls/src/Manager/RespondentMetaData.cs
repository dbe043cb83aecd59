/*
 * Manages a respondent metadata question whose variables are driven by the settings named in
 * MetaDataVariableSettings.AllSettings, each holding a variable name. Creation passes straight to
 * the base manager. An update first rejects duplicate names. It then collects the variables whose
 * setting was cleared and runs the questionnaire integrity check on them. Next it creates or
 * renames variables from the new settings and deletes the collected ones. Last, it hands
 * everything to the base update. Existing variables are found by the name in the question's
 * current setting, which is read before base.UpdateQuestion runs.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.Resources;
using System.Collections.Generic;
using System.Linq;
using MelviVio.Web.Controls.Settings;

namespace MelviVio.Web.Controls.Manager
{
    public class RespondentMetaData : MultiVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.RespondentMetaData();
        }

        public override void CreateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {           
            base.CreateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }        

        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            ValidateNonDuplicateVariableName(settings);

            // The deletions are gathered and the integrity check runs before any variable is
            // created, renamed or deleted.
            List<IVariable> variablesToDelete = VerifyVariableToDelete(context, question, settings);

            CreateOrUpdateVariablesFromSettings(context, question, settings);

            DeleteRemovedVariables(context, question, variablesToDelete);

            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }

        #region private methods

        /// <summary>
        /// Throws ItemAlreadyExistsException when two metadata settings hold the same raw name. The
        /// check is exact and case-sensitive on the unformatted value. Empty names are never
        /// recorded, so several blank settings are allowed.
        /// </summary>
        private void ValidateNonDuplicateVariableName(IDictionary<string, object> settings)
        {
            List<string> variableNames = new List<string>();

            foreach (string metadataVariable in MetaDataVariableSettings.AllSettings)
            {
                if (settings.ContainsKey(metadataVariable))
                {
                    string newVariableName = settings[metadataVariable].ToString();

                    if (variableNames.Contains(newVariableName)) throw new ItemAlreadyExistsException(typeof(IVariable), newVariableName);

                    if (!string.IsNullOrEmpty(newVariableName)) variableNames.Add(newVariableName);
                }
            }
        }
        /// <summary>
        /// For each setting whose name is non-blank after formatting, a new Meta variable is
        /// created if no variable matches the name stored in the question's current setting.
        /// Otherwise the variable is renamed only when the names differ ignoring case. Example:
        /// "user agent" formats to USER_AGENT, and if USER_AGENT is already stored, nothing
        /// changes.
        /// </summary>
        private void CreateOrUpdateVariablesFromSettings(IQuestionnaireContext context, IQuestion question, IDictionary<string, object> settings)
        {
            foreach (string settingName in MetaDataVariableSettings.AllSettings)
            {
                if (settings.ContainsKey(settingName))
                {
                    string variableName = FormatVariableName(settings[settingName].ToString());
                    if (!string.IsNullOrEmpty(variableName))
                    {
                        IVariable variable = question.Variables.FirstOrDefault(o => o.Name.Equals(question.GetSetting<string>(settingName), System.StringComparison.InvariantCultureIgnoreCase));

                        if (variable == null)
                        {
                            this.CreateVariable(context, question, VariableType.Meta, variableName);
                        }
                        else if (!variable.Name.Equals(variableName, System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            this.RenameVariable(context, variable, variableName);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Picks the variables whose setting now formats to empty, meaning the setting was cleared.
        /// They are matched by the currently stored name, and Password variables are skipped. The
        /// integrity check receives them with null and an empty id list.
        /// </summary>
        private List<IVariable> VerifyVariableToDelete(IQuestionnaireContext context, IQuestion question, IDictionary<string, object> settings)
        {
            List<IVariable> variablesToDelete = new List<IVariable>();

            foreach (string settingName in MetaDataVariableSettings.AllSettings)
            {
                if (settings.ContainsKey(settingName))
                {
                    string variableName = FormatVariableName(settings[settingName].ToString());
                    if (string.IsNullOrEmpty(variableName))
                    {
                        IVariable variable = question.Variables.FirstOrDefault(o => o.VariableTypeEnum != VariableType.Password && o.Name.Equals(question.GetSetting<string>(settingName), System.StringComparison.InvariantCultureIgnoreCase));

                        if (variable != null) variablesToDelete.Add(variable);
                    }
                }
            }

            context.VerifyQuestionnaireIntegrityBeforeDelete(question.Block.QuestionnaireId, null, new List<int>(), variablesToDelete);

            return variablesToDelete;
        }
        /// <summary>
        /// Any skip logic attached to a variable is deleted before the variable itself.
        /// </summary>
        private void DeleteRemovedVariables(IQuestionnaireContext context, IQuestion question, List<IVariable> variablesToDelete)
        {
            if (variablesToDelete.Count() > 0)
            {
                foreach (IVariable variableToDelete in variablesToDelete)
                {
                    if (variableToDelete.SkipLogic != null) context.SkipLogics.Delete(variableToDelete.SkipLogic);
                    context.Variables.Delete(variableToDelete.Id);
                }
            }
        }
        /// <summary>
        /// Spaces become underscores and letters become uppercase, e.g. "browser name" gives
        /// "BROWSER_NAME". Other characters are left as they are.
        /// </summary>
        private string FormatVariableName(string name)
        {
            return name.Replace(" ", "_").ToUpper();
        }
        #endregion
    }
}
