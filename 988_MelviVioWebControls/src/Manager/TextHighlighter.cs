/*
 * Saves a text highlighting question. Categories sent as JSON become the question's variables, the
 * sent choices are attached to them, and each variable ends up marked as open-ended. Consumed keys
 * are removed from settings, and category variables are created or updated and then pruned. Colors
 * are validated, and the base UpdateQuestion runs last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;
using MelviVio.Web.Controls.Mobile;
using System.Web.Script.Serialization;
using Evsano.Model.SAT.DTO;
using Torrira.SAT.DAL.Entities;
using System.Collections;
using MelviVio.Web.Controls.Standard;
using Resources;
using Evsano.API.Enums;
using Evsano.Utilities;
using Evsano.API.Exceptions;
using Evsano.Model.SAT.Converters;

namespace MelviVio.Web.Controls.Manager
{
    internal class TextHighlighter : MultiVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.TextHighlighter();
        }

        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string listName = null;
            IEnumerable<LocalizedCategorySettings> categorySettingsList = null;
            IEnumerable<Evsano.API.Entities.IChoice> choiceSettingsList = null;
            IEnumerable<Evsano.API.Questionnaire_Model.DTO.ChoiceDTO> choiceListSettingsList = null;
            // A missing "categories" key leaves existing category variables alone. A present key
            // must yield at least one category, and at least one of them must not be marked
            // invisible.
            bool hasCategorySettings = settings.ContainsKey("categories");
            if (hasCategorySettings)
            {
                categorySettingsList = JsonConvert.DeserializeObject<IEnumerable<LocalizedCategorySettings>>(settings["categories"].ToString(), new JsonCategoryConverter(context));
                settings.Remove("categories");
            }
            if (hasCategorySettings && (!categorySettingsList.Any()))
            {
                throw new System.ApplicationException(ErrorMessages.CategoryIsRequired);
            }
            // Visibility is compared with "false" ignoring case, so "False" and "FALSE" count as
            // hidden, while null or any other value counts as visible; the request throws only
            // when every category is hidden.
            if (hasCategorySettings && categorySettingsList.All(c => string.Equals(c.Visible, "false", StringComparison.OrdinalIgnoreCase)))
            {
                throw new System.ApplicationException(ErrorMessages.VisibleCategoryIsRequired);
            }
            if (settings.ContainsKey("choices"))
            {
                choiceSettingsList = JsonConvert.DeserializeObject<IEnumerable<Torrira.SAT.DAL.Entities.Choice>>(settings["choices"].ToString(), new JsonChoiceConverter(context));
                if (choiceSettingsList == null || (!choiceSettingsList.Any()))
                {
                    throw new TorriraTranslatableException(ErrorMessages.ChoiceIsRequired);
                }
                // At most 200 choices are accepted: 200 passes and 201 throws.
                if (choiceSettingsList.Count() > 200)
                {
                    throw new System.ApplicationException(ErrorMessages.MaxTextHighlightTokensExceeded);
                }

                // At least one choice must have a Highlightable setting other than "false",
                // compared ignoring case.
                if (choiceSettingsList.All(choice => string.Equals(choice.GetSetting<string>("Highlightable"), "false", StringComparison.OrdinalIgnoreCase)))
                {
                    throw new System.ApplicationException(ErrorMessages.HighlightableWordIsRequired);
                }
            }
            else if (settings.ContainsKey("choiceLists"))
            {
                choiceListSettingsList = JsonConvert.DeserializeObject<IEnumerable<Evsano.API.Questionnaire_Model.DTO.ChoiceDTO>>(settings["choiceLists"].ToString());
            }

            categorySettingsList = categorySettingsList ?? Enumerable.Empty<LocalizedCategorySettings>();

            // This is a deferred query over the same category objects, so when it is read after
            // the loop it includes the names generated inside it.
            var variableNames = categorySettingsList.Select(x => x.Name);
            var index = 1;
            foreach (var categorySettings in categorySettingsList)
            {
                if (!string.IsNullOrWhiteSpace(categorySettings.Name))
                {
                    CheckVariableNameUnique(context, categorySettings.Name, variableNames);
                }
                else
                {
                    // A blank name becomes the question name plus the 1-based position, for
                    // example T1_2 for the second category of question T1.
                    categorySettings.Name = string.Format("{0}_{1}", question.Name, index);
                }

                if (!string.IsNullOrWhiteSpace(categorySettings.Name))
                {
                    var variable = CreateOrUpdateVariable(context, question, categorySettings.Id, categorySettings.Name, listName, true);

                    // The skip logic found by the hide condition's id is reused, or one is created
                    // for the variable; without a hide condition, any skip logic already on the
                    // variable is deleted.
                    if (categorySettings.HideIf != null)
                    {
                        var skipLogic = context.SkipLogics.GetById(categorySettings.HideIf.Id) ?? context.Variables.CreateSkipLogic(variable);
                        context.SkipLogics.SetSkipLogic(skipLogic, categorySettings.HideIf, typeof(IVariableSkipLogic), categorySettings.Name);
                    }
                    else if (variable.SkipLogic != null)
                    {
                        context.SkipLogics.Delete(variable.SkipLogic.Id);
                    }

                    SetVariableSetting(context, variable, language, "Text", System.Web.HttpUtility.HtmlDecode(categorySettings.Text));

                    // Color and Visible are written only for categories not flagged as new, while
                    // Text is written for all.
                    if (!categorySettings.New)
                    {
                        SetVariableSetting(context, variable, language, "Color", categorySettings.Color);
                        SetVariableSetting(context, variable, language, "Visible", System.Web.HttpUtility.HtmlDecode(categorySettings.Visible));
                    }
                }

                ++index;
            }

            if (choiceSettingsList != null)
            {
                SetVariableChoicesWithUniqueChoiceList(context, question, language, choiceSettingsList);
            }
            else if (choiceListSettingsList != null)
            {
                SetVariableChoicesWithUniqueChoiceList(context, question, language, choiceListSettingsList);
            }

            // An invalid highlight color string is replaced by an empty string before the settings
            // go to the base call.
            if (settings.ContainsKey("HighlightColor") && settings["HighlightColor"] is string && !Evsano.Utilities.Html.IsColorValid((string)settings["HighlightColor"]))
            {
                settings["HighlightColor"] = string.Empty;
            }
            if (hasCategorySettings)
            {
                DeleteRemovedVariables(context, question, variableNames);
            }
            // Runs after pruning, so every variable the question still has, category or not, is
            // marked open-ended.
            foreach (var variable in question.Variables.ToList())
            {
                variable.HasOpenEnd = true;
            }
            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }
    }
}
