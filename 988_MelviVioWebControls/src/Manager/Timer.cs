/*
 * Manages timer questions, whose variables record the first click, last click, click count and
 * total time. On update, each of the four name settings that is sent renames the variable
 * currently holding the stored name. A blank name or a variable missing for the stored name throws
 * before the base update runs. Creation is left entirely to the base manager.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using System.Collections.Generic;
using System.Linq;
using MelviVio.Web.Controls.Standard;
using External = Evsano.API.SurveyControls;
using Ext2 = MelviVio.Web.Controls.Mobile;

namespace MelviVio.Web.Controls.Manager
{
    /// <summary>
    /// Question manager for timer questions, built on the multi-variable helpers.
    /// </summary>
    public class Timer : MultiVariableQuestionManager
    {
        /// <summary>
        /// Adds nothing to the base creation.
        /// </summary>
        public override void CreateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            base.CreateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }


        /// <summary>
        /// Control used for standard rendering.
        /// </summary>
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.Timer();
        }

        /// <summary>
        /// Control used for mobile rendering.
        /// </summary>
        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Ext2.Timer();
        }

        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            // Renames run before the base update, reading each stored setting as the variable's
            // current name.
            UpdateVariablesFromSettings(context, question, settings);
            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }
        private void UpdateVariablesFromSettings(IQuestionnaireContext context, IQuestion question, IDictionary<string, object> settings)
        {
            RenameVariableFromSetting(context, question, "FirstClickVariableName", settings);
            RenameVariableFromSetting(context, question, "LastClickVariableName", settings);
            RenameVariableFromSetting(context, question, "ClickCountVariableName", settings);
            RenameVariableFromSetting(context, question, "TotalTimeVariableName", settings);
        }

        /// <summary>
        /// Does nothing when the setting is not sent. A blank value throws ItemEmptyException, and
        /// a value equal to the stored name, ignoring case, leaves the variable alone. Otherwise
        /// the variable with the stored name is renamed, and if none exists ItemNotFoundException
        /// is thrown.
        /// </summary>
        private void RenameVariableFromSetting(IQuestionnaireContext context, IQuestion question, string settingName, IDictionary<string, object> settings)
        {
            if (settings.ContainsKey(settingName))
            {
                string newVariableName = settings[settingName].ToString();
                if (newVariableName.Trim().Length > 0)
                {
                    string currentVariableName = question.GetSetting<string>(settingName);
                    // A change of letter case alone does not trigger a rename.
                    if (!newVariableName.Equals(currentVariableName, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        IVariable variable = question.Variables.FirstOrDefault(v => v.Name.Equals(currentVariableName, System.StringComparison.InvariantCultureIgnoreCase));
                        if (variable != null)
                        {
                            RenameVariable(context, variable, newVariableName);
                        }
                        else
                        {
                            throw new ItemNotFoundException(null, currentVariableName);
                        }
                    }
                }
                else
                {
                    throw new ItemEmptyException(typeof(IVariable), settingName);
                }
            }
        }

        private class VariableMap
        {
            public int FirstClickVariableId { get; set; }
            public int LastClickVariableId { get; set; }
            public int ClickCountVariableId { get; set; }
            public int TotalTimeVariableId { get; set; }
        }
    }
}
