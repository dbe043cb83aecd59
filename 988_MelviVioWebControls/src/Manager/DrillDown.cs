/*
 * Manages drill-down questions, where each dropdown of the question is stored as its own variable.
 * The manager picks the standard or mobile control and stores a vertical display order when the
 * question is created. On update it reads the dropdown list and choice lists from JSON settings
 * and validates the names. For each dropdown it creates, renames or reuses a variable, replaces
 * its choices and writes its per-variable settings. It then deletes variables whose names were not
 * sent and passes the remaining settings to the base update.
 */
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Questionnaire_Model.DTO;
using Evsano.Model.SAT.DTO;
using Evsano.Model.SAT.Converters;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MelviVio.Web.Controls.Standard;
using System.Web.Script.Serialization;
using MelviVio.Web.Controls.Mobile;
using static Evsano.API.SurveyControls.WebControlSettings;

namespace MelviVio.Web.Controls.Manager
{
    /// <summary>
    /// Question manager for drill-down questions; builds on the multi-variable helpers for variable
    /// creation, renaming, uniqueness checks and deletion.
    /// </summary>
    public class DrillDown : MultiVariableQuestionManager
    {
        #region orverides

        /// <summary>
        /// Control used for the standard (non-mobile) rendering of the question.
        /// </summary>
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.DrillDown();
        }

        /// <summary>
        /// Control used for mobile rendering of the question.
        /// </summary>
        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.DrillDown();
        }
        public override void CreateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            // Stores the enum's name, "Vertical", as the DisplayOrder setting before the base
            // creation runs with the caller's settings.
            context.Questions.SetSetting(question, "DisplayOrder", DisplayOrder.Vertical.ToString());
            base.CreateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }

        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            //#6978- Remove sharedchoicelistId from the settings
            settings.Remove("sharedchoicelistid");

            // Fetch dropdowns so they dont have to be modified one by one
            IEnumerable<LocalizedDropdownDTO> dropdowns = null;
            // Stays null when no "choiceLists" key is sent.
            IEnumerable<ChoiceDTO> choiceLists = null;
            // Whether the caller sent the dropdowns at all; this decides both the empty-list check
            // and whether unsent variables are deleted at the end.
            bool dropdownsSent = settings.ContainsKey("dropdowns");
            if (dropdownsSent)
            {
                // The converter receives the context, and the raw JSON key is then removed so the
                // base update does not see it.
                dropdowns = JsonConvert.DeserializeObject<IEnumerable<LocalizedDropdownDTO>>((string)settings["dropdowns"], new JsonDropdownConverter(context));
                settings.Remove("dropdowns");
            }
            // An explicitly sent but empty list is rejected, while omitting the key leaves the
            // existing dropdown variables untouched.
            if (dropdownsSent && dropdowns.Count() == 0)
            {
                throw new ApplicationException(Resources.ErrorMessages.DropdownIsRequired);
            }
            if (settings.ContainsKey("choiceLists"))
            {
                // The key is removed after parsing so it is not handed on to the base update.
                choiceLists = JsonConvert.DeserializeObject<IEnumerable<ChoiceDTO>>((string)settings["choiceLists"]);
                settings.Remove("choiceLists");
            }

            // Keeps the loop and the name list below valid when no dropdowns were sent; the loop
            // then runs zero times.
            dropdowns = dropdowns ?? new List<LocalizedDropdownDTO>();

            // Variable names of the dropdowns
            IEnumerable<string> columnNames = dropdowns.Select(x => x.Name);

            // Dropdowns with a blank name are skipped entirely and get no variable.
            foreach (LocalizedDropdownDTO drilldownColumn in dropdowns)
            {
                // Validate drilldown column name an variable name exists
                if (!string.IsNullOrWhiteSpace(drilldownColumn.Name))
                {
                    // Rejects a name that appears more than once among the submitted dropdowns,
                    // compared without regard to case; for example "Region" and "region" together
                    // throw.
                    CheckVariableNameUnique(context, drilldownColumn.Name, columnNames);

                    // An Id of 0 makes a new variable; a known Id reuses that variable and renames
                    // it if the name changed.
                    IVariable variable = CreateOrUpdateVariable(context, question, drilldownColumn.Id, drilldownColumn.Name, drilldownColumn.SharedListId.ToString());

                    // Manage choice lists
                    IEnumerable<ChoiceDTO> selectedChoicelists = choiceLists.Where(x => x.ChoiceListId == variable.ChoiceListId);
                    // Choices are replaced only when a submitted list matches the choice list the
                    // variable already has.
                    if (selectedChoicelists.Count() > 0)
                    {
                        SetChoiceListChoices(context, variable.Name, true, language, variable.ChoiceList, selectedChoicelists);
                    }

                    // Add other settings only for existing dropdowns
                    if (!drilldownColumn.New)
                    {
                        // Text is HTML-decoded before storage, so "&amp;" is stored as "&".
                        SetVariableSetting(context, variable, language, "Text", HttpUtility.HtmlDecode(drilldownColumn.Text));
                        SetVariableSetting(context, variable, language, "Width", drilldownColumn.Width);
                        SetVariableSetting(context, variable, language, "Height", drilldownColumn.Height);
                        SetVariableSetting(context, variable, language, "MinRequiredAnswers", drilldownColumn.MinAnswers);
                        SetVariableSetting(context, variable, language, "MaxAllowedAnswers", drilldownColumn.MaxAnswers);
                        // A missing randomization pattern is stored as 0.
                        SetVariableSetting(context, variable, language, "RandomizationPattern", drilldownColumn.Pattern.HasValue ? (int)drilldownColumn.Pattern.Value : 0);
                        SetVariableSetting(context, variable, language, "RandomizationGroupCount", drilldownColumn.PatternGroupCount);
                        SetVariableSetting(context, variable, language, "RandomizationSynchronizedQuestionId", drilldownColumn.PatternSyncWith);
                        SetVariableSetting(context, variable, language, "EliminateChoicesIfVariablesAnswered", drilldownColumn.EliminateIf);
                        SetVariableSetting(context, variable, language, "EliminateChoicesIfVariablesNotAnswered", drilldownColumn.EliminateIfNot);
                    }


                    // Update max variable
                    variable.MaxMention = Math.Max(drilldownColumn.MaxAnswers.GetValueOrDefault(1), 1);
                }
            }

            // Delete variables that has been removed
            if (dropdownsSent)
            {
                // Only when dropdowns were sent, because otherwise the name list is empty and
                // every non-computed variable of the question would be deleted.
                DeleteRemovedVariables(context, question, columnNames);
            }
            // The base update receives the settings without the keys consumed above.
            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }

        #endregion
    }
}
