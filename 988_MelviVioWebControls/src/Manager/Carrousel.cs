/*
 * Saves a question made of cards from the editor's settings dictionary. Card, choice and
 * shared-list entries are taken out and deserialized, and each card becomes a variable of the
 * question with its own hide condition and localized settings. Choices are then applied to those
 * variables and invalid colors are blanked. The consumed keys are removed before the remaining
 * settings go to the base UpdateQuestion, which runs last. The two factory overrides return the
 * standard or mobile Carrousel control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Model.SAT.Converters;
using Evsano.Model.SAT.DTO;
using Evsano.Utilities;
using Newtonsoft.Json;
using MelviVio.Web.Controls.Standard;
using Resources;
namespace MelviVio.Web.Controls.Manager
{
	public class Carrousel : MultiVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.Carrousel();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new MelviVio.Web.Controls.Mobile.Carrousel();
        }

        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string listName = null;
            // The shared list id is removed from settings so the base call never receives it, and
            // it is passed to every card variable created or updated below.
            if (settings.ContainsKey("sharedchoicelistid"))
            {
                listName = settings["sharedchoicelistid"].ToString();
                settings.Remove("sharedchoicelistid");
            }
            IEnumerable<LocalizedCardSettings> cardSettingsList = null;
            IEnumerable<Evsano.API.Entities.IChoice> choiceSettingsList = null;
            IEnumerable<Evsano.API.Questionnaire_Model.DTO.ChoiceDTO> choiceListSettingsList = null;
            // Whether "cards" was sent is recorded on its own. An absent key leaves cards
            // untouched. A present key that yields no cards is rejected. Only a present key lets
            // removed card variables be deleted at the end.
            bool hasCardSettings = settings.ContainsKey("cards");
            if (hasCardSettings)
            {
                cardSettingsList = JsonConvert.DeserializeObject<IEnumerable<LocalizedCardSettings>>(settings["cards"].ToString(), new JsonCardConverter(context));
                settings.Remove("cards");
            }
            if (hasCardSettings && cardSettingsList.Count() == 0)
            {
                throw new ApplicationException(ErrorMessages.StatementIsRequired);
            }
            // Explicit choices take precedence, so "choiceLists" is ignored when both keys are
            // present; a null or empty choices array throws.
            if (settings.ContainsKey("choices"))
            {
                choiceSettingsList = JsonConvert.DeserializeObject<IEnumerable<Torrira.SAT.DAL.Entities.Choice>>(settings["choices"].ToString(), new JsonChoiceConverter(context));
                if (choiceSettingsList == null || choiceSettingsList.Count() == 0)
                {
                    throw new ApplicationException(ErrorMessages.AtleastOneChoiceIsRequired);
                }
            }
            else if (settings.ContainsKey("choiceLists"))
            {
                choiceListSettingsList = JsonConvert.DeserializeObject<IEnumerable<Evsano.API.Questionnaire_Model.DTO.ChoiceDTO>>(settings["choiceLists"].ToString());
            }

            cardSettingsList = cardSettingsList ?? Enumerable.Empty<LocalizedCardSettings>();

            // This is a deferred query over the same card objects, so when it is read after the
            // loop it includes the names generated inside it.
            var variableNames = cardSettingsList.Select(x => x.Name);
            // The 1-based index advances for every card, named or not, so a generated name follows
            // position: a blank third card of question Q5 becomes Q5_3.
            var index = 1;
            foreach (LocalizedCardSettings cardSettings in cardSettingsList)
            {
                if (!string.IsNullOrWhiteSpace(cardSettings.Name))
                {
                    CheckVariableNameUnique(context, cardSettings.Name, variableNames);
                }
                else
                {
                    cardSettings.Name = string.Format("{0}_{1}", question.Name, index);
                }

                if (!string.IsNullOrWhiteSpace(cardSettings.Name))
                {
                    var variable = CreateOrUpdateVariable(context, question, cardSettings.Id, cardSettings.Name, listName, true);

                    // With a hide condition, the skip logic found by its id is reused, or one is
                    // created for the variable; without one, any skip logic already on the
                    // variable is deleted.
                    if(cardSettings.HideIf != null)
                    {
                        var skipLogic = context.SkipLogics.GetById(cardSettings.HideIf.Id) ?? context.Variables.CreateSkipLogic(variable);
                        context.SkipLogics.SetSkipLogic(skipLogic, cardSettings.HideIf, typeof(IVariableSkipLogic), cardSettings.Name);
                    }
                    else if (variable.SkipLogic != null)
                    {
                        context.SkipLogics.Delete(variable.SkipLogic.Id);
                    }

                    // Text is written for every card, while group, color and image are written
                    // only for cards not flagged as new.
                    SetVariableSetting(context, variable, language, "Text", System.Web.HttpUtility.HtmlDecode(cardSettings.Text));
                    if (!cardSettings.New)
                    {
                        SetVariableSetting(context, variable, language, "Group", System.Web.HttpUtility.HtmlDecode(cardSettings.Group));
                        SetVariableSetting(context, variable, language, "Color", cardSettings.Color);
                        SetVariableSetting(context, variable, language, "ImageUrl", cardSettings.ImageUrl);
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

            // A color that is a string but fails validation is replaced by an empty string;
            // non-string values are left as they are.
            if (settings.ContainsKey("CardColor") && settings["CardColor"] is string && !Evsano.Utilities.Html.IsColorValid((string)settings["CardColor"]))
            {
                settings["CardColor"] = string.Empty;
            }
            if (settings.ContainsKey("ChoiceColor") && settings["ChoiceColor"] is string && !Evsano.Utilities.Html.IsColorValid((string)settings["ChoiceColor"]))
            {
                settings["ChoiceColor"] = string.Empty;
            }
            // Variables are pruned against the card names only when cards were supplied, so an
            // update without "cards" keeps all existing card variables.
            if (hasCardSettings)
            {
                DeleteRemovedVariables(context, question, variableNames);
            }
            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }
    }
}
