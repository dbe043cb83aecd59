/*
 * Manages image area evaluator questions, where each marked area of an image becomes its own
 * variable and all of them share one choice list. Unless the request is flagged as a logic edit,
 * the update parses the areas and either a choice set or choice lists from JSON settings. It
 * rejects empty ones and creates or renames one variable per area, writing the area's remaining
 * keys as its settings. It then applies the choices to every variable and deletes variables for
 * areas that were not sent. An invalid highlight colour is blanked before the remaining settings
 * reach the base update.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Questionnaire_Model.DTO;
using Evsano.API.SAT;
using static Evsano.API.SurveyControls.WebControlSettings;
using Evsano.Model.SAT.Converters;
using Evsano.Model.SAT.DTO;
using Evsano.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Torrira.SAT.DAL.Entities;
using MelviVio.Web.Controls.Mobile;
using MelviVio.Web.Controls.Standard;
using CustomSettings = Evsano.API.SurveyControls.WebControlSettings;
namespace MelviVio.Web.Controls.Manager
{
    /// <summary>
    /// Question manager for image area evaluator questions, built on the multi-variable helpers.
    /// </summary>
    public class ImageAreaEvaluator : MultiVariableQuestionManager
    {
        #region Methods

        /// <summary>
        /// Control used for standard rendering.
        /// </summary>
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.ImageAreaEvaluator();
        }
        /// <summary>
        /// Control used for mobile rendering.
        /// </summary>
        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Mobile.ImageAreaEvaluator();
        }

        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // An optional shared choice list id, removed from the settings and applied to every
            // area variable created or updated below.
            string sharedChoiceList = null;
            if (settings.ContainsKey("sharedchoicelistid"))
            {
                sharedChoiceList = settings["sharedchoicelistid"].ToString();
                settings.Remove("sharedchoicelistid");
            }
            // A missing "editLogic" key counts as false, so the area and choice handling runs by
            // default.
            bool editLogic = settings.ContainsKey("editLogic") ? Convert.ToBoolean(settings["editLogic"]) : false;
            if (!editLogic)
            {
                IEnumerable<Dictionary<string, object>> areas = null;
                IEnumerable<IChoice> choices = null;
                IEnumerable<ChoiceDTO> choicelists = null;
                if (settings.ContainsKey("areas"))
                {
                    areas = JsonConvert.DeserializeObject<IEnumerable<Dictionary<string, object>>>((string)settings["areas"], new JsonChoiceConverter(context));
                    settings.Remove("areas");

                    // Areas that are sent must not be empty or null; omitting the key skips all
                    // variable handling below.
                    if (areas == null || areas.Count() == 0)
                    {
                        throw new TorriraTranslatableException(Resources.ErrorMessages.AreaIsRequired);
                    }
                }

                // The "choices" key takes precedence; "choiceLists" is only read when "choices" is
                // absent.
                if (settings.ContainsKey("choices"))
                {
                    choices = JsonConvert.DeserializeObject<IEnumerable<Choice>>((string)settings["choices"], new JsonChoiceConverter(context));
                    if (choices == null || choices.Count() == 0)
                    {
                        throw new TorriraTranslatableException(Resources.ErrorMessages.ChoiceIsRequired);
                    }
                }
                else if (settings.ContainsKey("choiceLists"))
                {
                    choicelists = JsonConvert.DeserializeObject<IEnumerable<ChoiceDTO>>((string)settings["choiceLists"]);
                    if (choicelists == null || choicelists.Count() == 0)
                    {
                        throw new TorriraTranslatableException(Resources.ErrorMessages.ChoiceIsRequired);
                    }
                }

                if (areas != null)
                {
                    // Starts with the explicit names only; generated default names are appended in
                    // the loop so the final deletion keeps their variables too.
                    IList<string> columnNames = areas.Where(a => a.ContainsKey("VariableName")).Select(x => Convert.ToString(x["VariableName"])).ToList();

                    // One-based position of the area, used for default names.
                    int number = 1;
                    // Example: for question "Q5", a third area with no VariableName gets the name
                    // "Q5_3"; the counter advances for every area, named or not.
                    foreach (IDictionary<string, object> area in areas)
                    {
                        // Validate column name an variable name exists
                        string variableName = string.Format("{0}_{1}", question.Name, number);
                        // Explicit names are checked for duplicates among the submitted names,
                        // ignoring case, and the key is removed so it is not written as a variable
                        // setting.
                        if (area.ContainsKey("VariableName"))
                        {
                            variableName = Convert.ToString(area["VariableName"]);
                            CheckVariableNameUnique(context, variableName, columnNames);
                            area.Remove("VariableName");
                        }
                        else
                        {
                            columnNames.Add(variableName);
                        }

                        // Each area must carry a "Text" key, since the indexer throws otherwise;
                        // the text is HTML-decoded in place before being stored as a setting.
                        area["Text"] = HttpUtility.HtmlDecode(Convert.ToString(area["Text"]));
                        // An explicitly blank name creates no variable, though the position
                        // counter still advances.
                        if (!string.IsNullOrWhiteSpace(variableName))
                        {
                            // Without an "Id" key the value stays 0, which creates a new variable;
                            // the key is removed so it is not written as a setting.
                            int variableId = 0;
                            if (area.ContainsKey("Id"))
                            {
                                variableId = Convert.ToInt32(area["Id"]);
                                area.Remove("Id");
                            }
                            IVariable variable = CreateOrUpdateVariable(context, question, variableId, variableName, sharedChoiceList);
                            // Every key still left in the area dictionary is written as a setting
                            // of this variable.
                            SetVariableSettings(context, variable, language, area);

                        }
                        number++;
                    }

                    // All area variables end up sharing the choice list of the first variable that
                    // already has one.
                    if (choices != null)
                    {
                        SetVariableChoicesWithUniqueChoiceList(context, question, language, choices);
                    }
                    else if (choicelists != null)
                    {
                        SetVariableChoicesWithUniqueChoiceList(context, question, language, choicelists);
                    }

                    // Delete variables that has been removed
                    DeleteRemovedVariables(context, question, columnNames);
                }
            }
            

            // Only string values are checked; a colour that fails validation is replaced with an
            // empty string rather than rejected.
            if (settings.ContainsKey("HighlightColor") && settings["HighlightColor"] is string && !Html.IsColorValid((string)settings["HighlightColor"]))
            {
                settings["HighlightColor"] = string.Empty;
            }
            

            
            // The base update runs for logic edits as well, with whatever settings were not
            // consumed above.
            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }
        #endregion
    }
}
