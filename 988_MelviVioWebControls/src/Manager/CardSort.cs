/*
 * Applies card sort edits: it turns the posted card list into one variable per card, sets each
 * card's text, hide rule and display settings, and replaces the shared choices. Cards come in as
 * JSON under "cards" and the choices as JSON under "choices" or "choiceLists". The
 * "sharedchoicelistid" and "cards" keys are taken out of the settings before the base update runs.
 * When a card list was posted, variables that no longer match a card are deleted.
 */
using System;
using System.Collections.Generic;
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Enums;
using System.Linq;
using Newtonsoft.Json;
using Evsano.Model.SAT.Converters;
using Evsano.Model.SAT.DTO;
using Evsano.API.Questionnaire_Model.DTO;
using Evsano.Utilities;
using Resources;
using Evsano.Model.SAT;
using System.Web;

namespace MelviVio.Web.Controls.Manager
{
    public class CardSort : MultiVariableQuestionManager
    {
        #region Methods

        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.CardSort();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.CardSort();
        }

        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            // The shared choice list id is removed from the settings. It is handed to every card
            // variable instead, so the base update never sees it.
            string choiceListId = null;

            if (settings.ContainsKey("sharedchoicelistid"))
            {
                choiceListId = settings["sharedchoicelistid"].ToString();
                settings.Remove("sharedchoicelistid");
            }

            IEnumerable<LocalizedCardSettings> cards = null;
            IEnumerable<IChoice> choices = null;
            IEnumerable<ChoiceDTO> choiceLists = null;

            // This flag is kept separately because "cards" is removed from the settings right
            // after parsing, and the flag later decides whether stale variables get deleted.
            bool hasCards = settings.ContainsKey("cards");

            if (hasCards)
            {
                cards = JsonConvert.DeserializeObject<IEnumerable<LocalizedCardSettings>>((string)settings["cards"], new JsonConverter[] { new JsonCardConverter(context) });
                settings.Remove("cards");
            }

            // Posting "[]" is rejected. Leaving out the "cards" key entirely is allowed and leaves
            // the existing card variables alone.
            if (hasCards && cards.Count() == 0)
            {
                throw new ApplicationException(ErrorMessages.CardIsRequired);
            }

            // If both keys are present, "choices" wins and "choiceLists" is ignored.
            if (settings.ContainsKey("choices"))
            {
                choices = JsonConvert.DeserializeObject<IEnumerable<Torrira.SAT.DAL.Entities.Choice>>((string)settings["choices"], new JsonConverter[] { new JsonChoiceConverter(context) });
            }
            else if (settings.ContainsKey("choiceLists"))
            {
                choiceLists = JsonConvert.DeserializeObject<IEnumerable<ChoiceDTO>>((string)settings["choiceLists"]);
            }

            cards = cards ?? new LocalizedCardSettings[0];
            // The query is deferred, so each enumeration reads the card names at that moment. The
            // uniqueness check and the later delete therefore see any names the loop has
            // generated, as long as the sequence holds the same card objects.
            IEnumerable<string> varNames = cards.Select(x => x.Name);
            int i = 1;

            // The counter goes up for every card, named or not. In a question "Q5" whose third
            // card has a blank name, that card becomes "Q5_3".
            foreach (LocalizedCardSettings card in cards)
            {
                if (!string.IsNullOrWhiteSpace(card.Name))
                {
                    // Only names typed in by the user are checked for uniqueness. Generated names
                    // are not checked.
                    CheckVariableNameUnique(context, card.Name, varNames);
                }
                else
                {
                    card.Name = $"{question.Name}_{i}";
                }

                if (!string.IsNullOrWhiteSpace(card.Name))
                {
                    IVariable variable = CreateOrUpdateVariable(context, question, card.Id, card.Name, choiceListId, true);

                    if (card.HideIf != null)
                    {
                        // If the posted hide rule's id matches an existing skip logic, that one is
                        // reused. Otherwise a new one is created for this card's variable.
                        context.SkipLogics.SetSkipLogic(context.SkipLogics.GetById(card.HideIf.Id) ?? context.Variables.CreateSkipLogic(variable), card.HideIf, typeof(IVariableSkipLogic), card.Name);
                    }
                    else if (variable.SkipLogic != null)
                    {
                        // A card posted without a hide rule loses any skip logic its variable
                        // already had.
                        context.SkipLogics.Delete(variable.SkipLogic.Id);
                    }

                    // The text is HTML-decoded before it is stored, and so is Group below. Color
                    // and ImageUrl are stored as posted.
                    SetVariableSetting(context, variable, language, "Text", HttpUtility.HtmlDecode(card.Text));

                    //only set group, color and imageUrl for existing cards
                    if (!card.New)
                    {
                        SetVariableSetting(context, variable, language, "Group", HttpUtility.HtmlDecode(card.Group));
                        SetVariableSetting(context, variable, language, "Color", card.Color);
                        SetVariableSetting(context, variable, language, "ImageUrl", card.ImageUrl);
                    }
                }

                i++;
            }

            // The choices are applied once for the whole question, after every card variable
            // exists, and not once per card.
            if (choices != null)
            {
                SetVariableChoicesWithUniqueChoiceList(context, question, language, choices);
            }
            else if (choiceLists != null)
            {
                SetVariableChoicesWithUniqueChoiceList(context, question, language, choiceLists);
            }

            // An invalid colour string is blanked rather than rejected. Values that are not
            // strings pass through unchanged.
            if (settings.ContainsKey("CardColor") && settings["CardColor"] is string && !Html.IsColorValid((string)settings["CardColor"]))
            {
                settings["CardColor"] = string.Empty;
            }

            if (settings.ContainsKey("ChoiceColor") && settings["ChoiceColor"] is string && !Html.IsColorValid((string)settings["ChoiceColor"]))
            {
                settings["ChoiceColor"] = string.Empty;
            }

            // Variables are only deleted when a card list was posted. The names used include the
            // ones generated in the loop.
            if (hasCards)
            {
                DeleteRemovedVariables(context, question, varNames);
            }

            // At this point the settings no longer hold "sharedchoicelistid" or "cards", but they
            // still hold any choice keys.
            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }

        #endregion
    }
}
