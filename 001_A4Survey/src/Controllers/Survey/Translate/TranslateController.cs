/*
 * Serves the survey translation screens. The page actions build models around a reference language
 * and a target language, and the partial actions render the editors for one question, for messages
 * and for look and feel. The update actions write the edited texts for one language back through a
 * questionnaire context and commit them with SaveChanges. Find-and-replace round-trips the whole
 * translation set as a DataTable exported and imported by TranslationDataService. The
 * auto-translation actions gather reference-language texts, send them to the Azure helper in one
 * batch, slice the result back into sections and pass it through the same UpdateQuestion and
 * UpdateMessages paths that manual edits use.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Settings;
using Evsano.Data;
using Evsano.Model.ClientDatabase;
using A4Survey.Areas.Survey.Translate.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using A4Survey.Results;
using Resources;
using TelvoTia.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;

namespace A4Survey.Controllers.Survey.Translate
{
    /// <summary>
    /// The class-level filter only requires view permission on the translation. Actions that write
    /// either carry a second SurveyAuthorizationFilter for the modify permission or check
    /// HasPermission themselves, as UpdateQuestion does.
    /// </summary>
    [SurveyAuthorizationFilter(Permissions.ViewQuestionnaireTranslation)]
    [EvsanoSurveyFilter]
    [SurveyVersionFilter]
    public class TranslateController : Controller
    {
        #region Constants
        /// <summary>
        /// These five values are compared with question.Type.TranslatorControlName in
        /// GetQuestionEditor. The same name also forms the partial view path, so each one needs a
        /// matching view under Editors.
        /// </summary>
        private const string BasicQuestionTranslator = "BasicQuestionTranslator";
        private const string CustomQuestionTranslator = "CustomQuestionTranslator";
        private const string HybridGridQuestionTranslator = "HybridGridQuestionTranslator";
        private const string ChoiceGridQuestionTranslator = "ChoiceGridQuestionTranslator";
        /// <summary>
        /// The value contains "Grid" although the constant name does not. The view resolved for it
        /// is therefore _StarRatingGridQuestionTranslatorEditor.
        /// </summary>
        private const string StarRatingQuestionTranslator = "StarRatingGridQuestionTranslator";
        /// <summary>
        /// This key and the two below are resource keys looked up in Exceptions.ResourceManager by
        /// ValidateAutoTranslation. The user sees the localized text, not the key.
        /// </summary>
        private const string OutOfLicenseException = "License_AutoTranslation";
        private const string NotSupportedException = "AutoTranslation_NotSupported";
        private const string SameLanguageException = "AutoTranslation_SameLanguage";
        #endregion

        #region ViewResult Actions

        [UpdateLastSurveyFilter]
        public ActionResult Questions(int surveyId)
        {
            // Stays 0 when the questionnaire has no questions, and the model receives 0 as the
            // first question to show.
            var firstQuestionId = 0;
            // Computed before the context is opened and passed into the model, so the view can
            // switch between read-only and editable mode.
            var canModifyTranslations = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaireTranslation, surveyId, Session.User.Id);
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id))
            {
                var firstQuestion = context.Questions.GetAllQuestions().FirstOrDefault();
                if (firstQuestion != null)
                {
                    firstQuestionId = context.Questions.GetAllQuestions().First().Id;
                }

                //Get the reference and default translation languages
                var referenceLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                // With several languages the target is the first one that differs from the
                // default. For example, languages [en, fr, de] with default en give fr. With a
                // single language, reference and target are the same language. The list needs at
                // least one entry, or First throws.
                var translationLanguage = context.QuestionnaireVersion.Languages.Count() > 1 ? context.QuestionnaireVersion.Languages.First(l => l.Language != referenceLanguage).Language : context.QuestionnaireVersion.Languages.First().Language;

                var model = new QuestionsTranslateModel(context, firstQuestionId, referenceLanguage, translationLanguage, canModifyTranslations);
                return View(model);
            }
        }

        [UpdateLastSurveyFilter]
        public ActionResult Messages(int surveyId)
        {
            // Same permission and language selection as Questions, but no question lookup is
            // needed for the messages page.
            var canModifyTranslations = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaireTranslation, surveyId, Session.User.Id);
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id))
            {
                //Get the reference and default translation languages
                var referenceLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                // Same rule as in Questions: the first non-default language, or the only language
                // when there is just one.
                var translationLanguage = context.QuestionnaireVersion.Languages.Count() > 1 ? context.QuestionnaireVersion.Languages.First(l => l.Language != referenceLanguage).Language : context.QuestionnaireVersion.Languages.First().Language;

                // Every questionnaire language is offered as a reference choice, labelled through
                // LanguageHelpers, including the target language itself.
                var referenceLanguages = context.QuestionnaireVersion.Languages.Select(l => new SelectListItem() { Text = LanguageHelpers.GetLanguageLabel(l.Language), Value = l.Language }).ToList();
                // The page opens on the error-message category of translatable messages.
                var model = new MessagesTranslateModel(surveyId, referenceLanguage, translationLanguage, canModifyTranslations, referenceLanguages, TranslationMessageType.ErrorMessage);
                return View(model);
            }
        }

        [UpdateLastSurveyFilter]
        public ActionResult LookAndFeel(int surveyId)
        {
            var canModifyTranslations = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaireTranslation, surveyId, Session.User.Id);
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id))
            {
                //Get the reference and default translation languages
                var referenceLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                // Same target-language rule as in Questions and Messages.
                var translationLanguage = context.QuestionnaireVersion.Languages.Count() > 1 ? context.QuestionnaireVersion.Languages.First(l => l.Language != referenceLanguage).Language : context.QuestionnaireVersion.Languages.First().Language;

                var model = new LookAndFeelTranslateModel(context, referenceLanguage, translationLanguage, canModifyTranslations);
                return View(model);
            }
        }
        #endregion

        #region Find and Replace

        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaireTranslation)]
        [UpdateLastSurveyFilter]
        public ActionResult FindAndReplace(int surveyId)
        {
            // The default language comes from the questionnaire entry keyed by surveyId, with the
            // session language passed as the fallback argument, rather than from a questionnaire
            // context.
            var defaultLanguage = DataContext.Current.Questionnaire[surveyId].GetDefaultLanguage(Session.Language);
            var model = new FindAndReplaceModel
            {
                DefaultLanguage = defaultLanguage,
                CanMofifyTranslations = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaireTranslation, surveyId, Session.User.Id)
            };
            // The view only holds language and permission. The table data is loaded later through
            // GetTranslations.
            return View(model);
        }

        /// <summary>
        /// Returns every translation row of the current questionnaire version as JSON. It adds two
        /// display columns so the grid can show readable labels instead of internal item and
        /// property keys.
        /// </summary>
        public JsonNetActionResult GetTranslations(int surveyId)
        {
            DataTable translations = null;
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id))
                {
                    // Export yields one row per translatable item and property. The loop below
                    // reads the Item and Property columns of each row.
                    translations = new TranslationDataService(context).Export(context.QuestionnaireVersion);
                    translations.Columns.Add("ItemLabel", typeof(string));
                    translations.Columns.Add("PropertyLabel", typeof(string));

                    // The two marker items, matched case-insensitively, get localized labels.
                    // Every other row shows its raw item and property names.
                    foreach (DataRow d in translations.Rows)
                    {
                        if (d["Item"].ToString().Equals("MESSAGES_&_ERRORS", StringComparison.InvariantCultureIgnoreCase))
                        {
                            d["ItemLabel"] = Titles.Messages;
                            // The label resource key is built from the property. For example,
                            // Property "X" looks up TranslateMessage_X. ResourceManager.GetString
                            // gives null when the key is missing.
                            d["PropertyLabel"] = Types.ResourceManager.GetString($"TranslateMessage_{d["Property"]}");
                        }
                        else if (d["Item"].ToString().Equals("LOOK_&_FEEL", StringComparison.InvariantCultureIgnoreCase))
                        {
                            d["ItemLabel"] = Titles.LookAndFeel;
                            d["PropertyLabel"] = Types.ResourceManager.GetString($"TranslateTheme_{d["Property"]}");
                        }
                        else
                        {
                            d["ItemLabel"] = d["Item"];
                            d["PropertyLabel"] = d["Property"];
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message survives. The original exception type and stack trace are not
                // carried into the ApplicationException.
                throw new ApplicationException(e.Message);
            }
            return new JsonNetActionResult(new { translations });
        }

        /// <summary>
        /// Takes the edited grid back from the client as an HTML-encoded JSON array of rows. It
        /// decodes it into a DataTable and imports it into the questionnaire version for all of the
        /// version's languages.
        /// </summary>
        public JsonNetActionResult UpdateTranslations(int surveyId, string translations)
        {
            try
            {
                // The text is HTML-decoded first because the client posts it encoded. JSON.NET
                // then infers the columns from the object properties.
                DataTable translations_dt = JsonConvert.DeserializeObject<DataTable>(HttpUtility.HtmlDecode(translations));

                // A blank row is inserted at position 0 and filled with the column names. The
                // table handed to Import thus carries its header again as its first data row, in
                // the layout Export produces.
                translations_dt.Rows.InsertAt(translations_dt.NewRow(), 0);
                foreach (DataColumn dc in translations_dt.Columns)
                {
                    translations_dt.Rows[0][dc] = dc.ColumnName;
                }

                using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id))
                {
                    // The change-log entry is appended in the same context before the import, so
                    // both are committed by the single SaveChanges.
                    context.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Questionnaire, context.QuestionnaireId, context.Questionnaire.Name, "##ChangeLog_TranslationFindAndReplace##");
                    // Only the version's own languages are passed, which limits which language
                    // columns Import considers.
                    new TranslationDataService(context).Import(translations_dt, context.QuestionnaireVersion.Languages.Select(x => x.Language));
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }
            return new JsonNetActionResult(new { success = true });
        }
        #endregion

        #region Partial Actions

        /// <summary>
        /// Chooses the editor model from the question type's translator control name. It then
        /// renders the partial view with the same name, so the model class and the view must agree.
        /// </summary>
        public ActionResult GetQuestionEditor(int surveyId, int questionId, string referenceLanguageCode, string translateLanguageCode)
        {
            object model = null;

            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id))
            {
                // The question is looked up without a null check. A missing id fails on
                // question.Type below.
                var question = context.Questions.GetById(questionId);
                var defaultLanguageCode = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                // Collects what every editor model shares: the language pair, the default
                // language, the modify permission and two per-survey or per-client switches. The
                // lookup-table upgrade switch is read as a client setting and defaults to false.
                var baseTranslateModel = new BaseTranslateModel()
                {
                    QuestionnaireId = surveyId,
                    ReferenceLanguageCode = referenceLanguageCode,
                    TranslateLanguageCode = translateLanguageCode,
                    DefaultLanguageCode = defaultLanguageCode,
                    CanModifyTranslations = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaireTranslation, surveyId, Session.User.Id),
                    UseS2 = DataContext.Current.Survey.GetSurvey(surveyId).UseS2,
                    EnableLookUpTableUpgrades = DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableLookUpTableUpgrades.ToString(), false)
                };
                // An unrecognised control name leaves model null, but the partial view is still
                // resolved from that name.
                switch (question.Type.TranslatorControlName)
                {
                    case BasicQuestionTranslator:
                        // Custom questions reuse the basic editor model. Only the view rendered
                        // for them differs.
                        model = new BasicQuestionTranslatorEditorModel(EagerLoadQuestion(context, question), baseTranslateModel);
                        break;
                    case CustomQuestionTranslator:
                        model = new BasicQuestionTranslatorEditorModel(EagerLoadQuestion(context, question), baseTranslateModel);
                        break;
                    case HybridGridQuestionTranslator:
                        // The grid editor models receive the context as well, on top of the
                        // eagerly loaded question.
                        model = new HybridGridQuestionTranslatorEditorModel(context, EagerLoadQuestion(context, question), baseTranslateModel);
                        break;
                    case ChoiceGridQuestionTranslator:
                        model = new ChoiceGridQuestionTranslatorEditorModel(context, EagerLoadQuestion(context, question), baseTranslateModel);
                        break;
                    case StarRatingQuestionTranslator:
                        model = new StarRatingGridQuestionTranslatorEditorModel(context, EagerLoadQuestion(context, question), baseTranslateModel);
                        break;
                }
                return PartialView("Editors/_" + question.Type.TranslatorControlName + "Editor", model);
            }
        }

        /// <summary>
        /// Builds the messages editor from three sources. The first is the full message catalog
        /// from the management context. The second is the questionnaire's own texts in the
        /// reference and target languages. The third is the default texts for those two languages
        /// plus the questionnaire default language.
        /// </summary>
        public ActionResult GetMessagesEditor(int surveyId, string referenceLanguageCode, string translateLanguageCode)
        {
            IEnumerable<IMessageText> messages = null, defaultMessages = null;

            var baseTranslateModel = new BaseTranslateModel()
            {
                ReferenceLanguageCode = referenceLanguageCode,
                TranslateLanguageCode = translateLanguageCode,
                CanModifyTranslations = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaireTranslation, surveyId, Session.User.Id)
            };

            // The management context is opened first and stays open while the questionnaire
            // context is used and disposed. The catalog is read after the inner using ends.
            using (var managementContext = ContextProvider.GetQuestionnaireManagementContext(Session.ClientId))
            {
                using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id))
                {
                    baseTranslateModel.DefaultLanguageCode = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                    messages = context.Messages.GetTextsForQuestionnaire(context.QuestionnaireVersion.Id, new string[] { referenceLanguageCode, translateLanguageCode });
                    // The default language is requested here as well, so the model has a fallback
                    // text even when neither chosen language has a default.
                    defaultMessages = context.Messages.GetDefaultMessages(new string[] { referenceLanguageCode, translateLanguageCode, context.QuestionnaireVersion.SurveyOption.DefaultLanguage });
                }
                // The catalog order is not relied on. The OrderBy below sets the display order.
                var unorderedMessages = managementContext.ErrorMessages.GetAllMessages();

                //the custom order map thats needed is:
                Dictionary<int, int> customOrderMap = new Dictionary<int, int>
                {
                   { 5216, 5100 },
                   { 5217, 5101 },
                   { 5218, 5102 },
                   { 5219, 5103 },
                   { 5220, 5104 }
                };

                //the assumption: 
                // a map is passed: map[messageId]-> pos (positioning number)
                //the remaining id's (except for the 5 collisions, are simply sorted by their id)
                var orderedMessages = unorderedMessages
                    .OrderBy(
                    msg =>
                    {
                        // The sort key is a double. A mapped message is placed half a step before
                        // its target. For example, 5216 gets 5099.5 and lands just before 5100,
                        // and 5217 gets 5100.5 and lands between 5100 and 5101. Every other
                        // message sorts by its own id.
                        if (customOrderMap.ContainsKey(msg.Id))
                        {
                            return customOrderMap[msg.Id] - 0.5;   // move it up by 0.5 in the order
                        }
                        else if (customOrderMap.ContainsValue(msg.Id))
                        {
                            return msg.Id; // place it at the default location, where the exact opposite of the previous ID was pefore, since the opposite was moved
                        }
                        else
                        {
                            return msg.Id;  // return the default ID for it so it can be sorted by it
                        }
                    }).ToList();
                // The ordered catalog fixes which messages appear and in what order. The two text
                // lists only supply the values shown for each message.
                var model = new MessagesTranslatorEditorModel(orderedMessages, messages, defaultMessages, baseTranslateModel, TranslationMessageType.ErrorMessage);
                return PartialView("Editors/_MessagesEditor", model);
            }
        }

        /// <summary>
        /// A blockThemeId of 0 edits the questionnaire-level theme. Any other value is a block id
        /// whose own theme is edited.
        /// </summary>
        public ActionResult GetLookAndFeelEditor(int surveyId, string referenceLanguageCode, string translateLanguageCode, int blockThemeId = 0)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id))
            {
                var defaultLanguageCode = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                var baseTranslateModel = new BaseTranslateModel()
                {
                    ReferenceLanguageCode = referenceLanguageCode,
                    TranslateLanguageCode = translateLanguageCode,
                    DefaultLanguageCode = defaultLanguageCode,
                    CanModifyTranslations = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaireTranslation, surveyId, Session.User.Id)
                };

                LookAndFeelTranslatorEditorModel model;
                if (blockThemeId == 0)
                {
                    model = new LookAndFeelTranslatorEditorModel(context, baseTranslateModel);
                }
                else
                {
                    // The block is looked up without a null check, so an unknown block id fails
                    // here.
                    var theme = context.Blocks.GetById(blockThemeId).Theme;
                    model = new LookAndFeelTranslatorEditorModel(context, theme, baseTranslateModel);
                }

                return PartialView("Editors/_LookAndFeelEditor", model);
            }
        }
        #endregion

        #region Update Actions
        /// <summary>
        /// Writes translated message texts for one language in two stages. It first sets the texts
        /// on the questionnaire version and saves them. It then copies four of them into the
        /// project settings and saves those separately. The isAutoTranslate flag tells it the
        /// values arrive JSON-encoded.
        /// </summary>
        private void UpdateMessages(int surveyId, IDictionary<string, object> errorMessages, string toLanguage, bool isAutoTranslate)
        {
            try
            {
                var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);
                var managementContext = ContextProvider.GetQuestionnaireManagementContext(Session.ClientId);
                // The change log names the questionnaire and target language. It is committed with
                // the message texts by the SaveChanges below.
                context.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Questionnaire, context.QuestionnaireId, context.Questionnaire.Name, $"##ChangeLog_QuestionnaireTranslationUpdate:{context.Questionnaire.Name};{toLanguage}##");
                foreach (var key in errorMessages.Keys)
                {
                    int messageId;
                    // Keys that are not numeric are skipped in this first loop.
                    if (int.TryParse(key, out messageId))
                    {
                        var errorMessage = managementContext.ErrorMessages.GetById(messageId);
                        var value = (string)errorMessages[key];
                        if (isAutoTranslate)
                        {
                            // Auto-translated values arrive as JSON string literals and are
                            // decoded to plain text here. Manual values are used as posted.
                            value = JsonConvert.DeserializeObject<string>(value);
                        }
                        // Only ids that exist in the management catalog are written. An unknown id
                        // is silently ignored.
                        if (errorMessage != null)
                        {
                            context.QuestionnaireVersion.SetErrorMessageText(messageId, toLanguage, value);
                        }
                    }
                }
                context.SaveChanges();

                /* Establish project settings to update the messages */
                var projectSettings = new ProjectSettings(Session.ClientId, surveyId);
                // Per the inline labels, four message ids double as project-level messages. In
                // this loop their values are always JSON-decoded, whatever isAutoTranslate says.
                foreach (var key in errorMessages.Keys)
                {
                    /* Termination page */
                    if (5100.Equals(int.Parse(key)))
                    {
                        var originalAction = projectSettings.TerminationAction;
                        // The action is switched to its display-message value only around the Set
                        // call and then restored. The saved settings keep their previous action,
                        // and only the message text for toLanguage changes.
                        projectSettings.TerminationAction = TerminationActions.DisplayMessage;
                        projectSettings.SetTerminationMessage(toLanguage, JsonConvert.DeserializeObject<string>((string)errorMessages[key]));
                        projectSettings.TerminationAction = originalAction;
                    }
                    /* Quotamet */
                    else if (5101.Equals(int.Parse(key)))
                    {
                        var originalAction = projectSettings.QuotaMetOrCloseAction;
                        projectSettings.QuotaMetOrCloseAction = QuotaMetOrCloseActions.DisplayMessageAndExit;
                        projectSettings.SetQuotaMetOrCloseMessage(toLanguage, JsonConvert.DeserializeObject<string>((string)errorMessages[key]));
                        projectSettings.QuotaMetOrCloseAction = originalAction;
                    }
                    /* Reaccess Block */
                    else if (5205.Equals(int.Parse(key)))
                    {
                        var originalAction = projectSettings.SurveyReaccessAction;
                        projectSettings.SurveyReaccessAction = SurveyReaccessActions.DisplayMessage;
                        projectSettings.SetSurveyReaccessMessage(toLanguage, JsonConvert.DeserializeObject<string>((string)errorMessages[key]));
                        projectSettings.SurveyReaccessAction = originalAction;
                    }
                    /* Survey Inaccessible */
                    else if (5204.Equals(int.Parse(key)))
                    {
                        var originalAction = projectSettings.InactiveSurveyAction;
                        projectSettings.InactiveSurveyAction = TerminationActions.DisplayMessage;
                        projectSettings.SetInactiveSurveyMessage(toLanguage, JsonConvert.DeserializeObject<string>((string)errorMessages[key]));
                        projectSettings.InactiveSurveyAction = originalAction;
                    }

                }
                // The project settings are saved on their own, after the questionnaire context has
                // already committed the message texts.
                projectSettings.Save(this.Context.Session.User.Id);
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }

        }

        /// <summary>
        /// Manual entry point: the values are used as posted in the first loop of the private
        /// overload.
        /// </summary>
        public ActionResult UpdateMessages(int surveyId, IDictionary<string, object> errorMessages, string toLanguage)
        {
            UpdateMessages(surveyId, errorMessages, toLanguage, false);
            return new JsonNetActionResult(new { success = true });
        }

        /// <summary>
        /// Writes every translated part of one question for toLanguage. That covers title, text and
        /// short text, choice texts, choice settings, grid row and column settings, question
        /// settings and variable settings. Everything except the grid wrapper is committed by one
        /// SaveChanges at the end.
        /// </summary>
        public ActionResult UpdateQuestion(int surveyId, string questionId, string questionTitle, string questionText, string questionShortText,
                                           IDictionary<string, object> settingTexts, IDictionary<string, object> variableSettingTexts, IDictionary<string, string> choiceTexts, IDictionary<string, IDictionary<string, string>> choiceSettings, string toLanguage)
        {
            // The class filter only grants view rights, so writing requires this explicit check.
            // The auto-translate actions also pass through it because they call this method.
            if (!DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaireTranslation, surveyId, Session.User.Id))
            {
                throw new PermissionDeniedException();
            }
            try
            {
                var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);
                var question = context.Questions.GetById(int.Parse(questionId));
                context.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Questionnaire, question.Id, question.Name, $"##ChangeLog_QuestionTranslationUpdate:{question.Name};{toLanguage}##");
                // All posted texts are HTML-decoded before storage, because the client sends them
                // encoded.
                if (question != null)
                {
                    question.SetTitle(toLanguage, HttpUtility.HtmlDecode(questionTitle));
                    question.SetText(toLanguage, HttpUtility.HtmlDecode(questionText));
                    question.SetShortText(toLanguage, HttpUtility.HtmlDecode(questionShortText));
                }

                // Keys are choice ids. Non-numeric keys and unknown choices are skipped.
                foreach (var key in choiceTexts.Keys)
                {
                    int choiceId;
                    if (int.TryParse(key, out choiceId))
                    {
                        var choice = context.Questions.GetChoiceById(choiceId);
                        if (choice != null)
                        {
                            choice.SetText(toLanguage, HttpUtility.HtmlDecode(choiceTexts[key]));
                        }
                    }
                }

                // Nested map: choice id, then setting label, then text. Each label is written as
                // its own translatable setting on the choice.
                foreach (var key in choiceSettings.Keys)
                {
                    if (!string.IsNullOrWhiteSpace(key))
                    {
                        IChoice choice = null;
                        int choiceId;
                        if (int.TryParse(key, out choiceId))
                        {
                            if ((choice = context.Questions.GetChoiceById(choiceId)) != null)
                            {
                                foreach (string label in choiceSettings[key].Keys)
                                {
                                    choice.SetTranslatableSetting(toLanguage, label, HttpUtility.HtmlDecode(choiceSettings[key][label]));
                                }
                            }
                        }
                    }
                }

                // save grid settings separately with WritableGridWrapper
                if (question != null && question.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    // clean object {"theme":{"useCustomTheme":"false","textSize":"Normal","textColor":null,"fontBold":null,"fontItalic":null},"autoTranslationEnabled":"true","labels":["dddsdddddddddddd","erwrwrr"]} for grid fields, only label changes apply
                    IEnumerable<IDictionary<string, object>> rowTranslatableSettings = null;
                    IEnumerable<IDictionary<string, object>> columnTranslatableSettings = null;

                    // Grid rows and columns arrive as JSON strings holding an array of
                    // dictionaries, one per row or column in grid order. They are removed from
                    // settingTexts so the general settings loop below does not write them again as
                    // plain question settings.
                    if (settingTexts.ContainsKey("RowTranslatableSettings"))
                    {
                        rowTranslatableSettings = JsonConvert.DeserializeObject<IEnumerable<IDictionary<string, object>>>((string)settingTexts["RowTranslatableSettings"]);
                        settingTexts.Remove("RowTranslatableSettings");
                    }

                    if (settingTexts.ContainsKey("ColumnTranslatableSettings"))
                    {
                        columnTranslatableSettings = JsonConvert.DeserializeObject<IEnumerable<IDictionary<string, object>>>((string)settingTexts["ColumnTranslatableSettings"]);
                        settingTexts.Remove("ColumnTranslatableSettings");
                    }

                    // The wrapper is only created when at least one of the two lists was sent.
                    if (rowTranslatableSettings != null || columnTranslatableSettings != null)
                    {
                        var writableGrid = new WritableGridWrapper(context, question, toLanguage);
                        if (rowTranslatableSettings != null)
                        {
                            // Rows are matched by position: the i-th JSON entry updates the i-th
                            // grid row. Extra entries find no row through ElementAtOrDefault and
                            // are skipped, and null entries still advance the index.
                            int i = 0;
                            foreach (var row in rowTranslatableSettings)
                            {
                                Row riw = writableGrid.Rows.ElementAtOrDefault(i);
                                if (row != null && riw != null)
                                {
                                    foreach (var ts in row)
                                    {
                                        // Keys starting with Labels_ are row labels and only apply
                                        // to title and text rows. Other row types ignore them.
                                        if (ts.Key.StartsWith("Labels_", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            if (riw is TitleRow)
                                                ((TitleRow)riw).SetLabel(ts.Key, HttpUtility.HtmlDecode(ts.Value as string));
                                            else if (riw is TextRow)
                                                ((TextRow)riw).SetLabel(ts.Key, HttpUtility.HtmlDecode(ts.Value as string));
                                        }
                                        else
                                        {
                                            // Values are converted with Convert.ToString, so a
                                            // non-string JSON value is stored as its string form.
                                            riw.TranslatableSettings[ts.Key] = HttpUtility.HtmlDecode(Convert.ToString(ts.Value));
                                        }
                                    }
                                }
                                i++;
                            }
                        }
                        if (columnTranslatableSettings != null)
                        {
                            int i = 0;
                            foreach (var col in columnTranslatableSettings)
                            {
                                // Columns follow the same positional matching as rows, but every
                                // key is written as a translatable setting.
                                Column ciw = writableGrid.Columns.ElementAtOrDefault(i);
                                if (col != null && ciw != null)
                                {
                                    foreach (var ts in col)
                                    {
                                        ciw.TranslatableSettings[ts.Key] = HttpUtility.HtmlDecode(Convert.ToString(ts.Value));
                                    }
                                }
                                i++;
                            }
                        }
                        // The grid wrapper saves on its own, before the context's SaveChanges at
                        // the end of the method.
                        writableGrid.Save();
                    }
                }

                foreach (var key in settingTexts.Keys)
                {
                    if (!string.IsNullOrWhiteSpace(key))
                    {
                        // An empty array is skipped. Otherwise the type of the first element
                        // decides the cast for the whole array: a string gives a list of strings,
                        // anything else a list of dictionaries.
                        if (settingTexts[key] is Array)
                        {
                            var settings = ((Array)settingTexts[key]);
                            if (settings.Length > 0)
                            {
                                if (settings.GetValue(0) is string)
                                {
                                    context.Questions.SetTranslatableSettings(question, toLanguage, key, settings.Cast<string>());
                                }
                                else
                                {
                                    context.Questions.SetTranslatableSettings(question, toLanguage, key, settings.Cast<Dictionary<string, object>>());
                                }
                            }
                        }
                        else
                        {
                            // Non-array values are stored as one decoded string under the setting
                            // key.
                            context.Questions.SetTranslatableSetting(question, toLanguage, key, HttpUtility.HtmlDecode(Convert.ToString(settingTexts[key])));
                        }
                    }
                }

                foreach (var key in variableSettingTexts.Keys)
                {
                    int varId;
                    if (!string.IsNullOrWhiteSpace(key) && int.TryParse(key, out varId))
                    {
                        var variable = context.Variables.GetById(varId);
                        // Each value is a JSON object of config key to text. Every entry is
                        // written as a separate translatable setting on the variable.
                        var translatedConfigs = JsonConvert.DeserializeObject<IDictionary<string, object>>((string)variableSettingTexts[key]);
                        foreach (var config in translatedConfigs)
                        {
                            context.Variables.SetTranslatableSetting(variable, toLanguage, config.Key, HttpUtility.HtmlDecode(config.Value.ToString()));
                        }
                    }
                }

                // One commit for the question, choices, settings, variables and the change-log
                // entry.
                context.SaveChanges();
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }
            return new JsonNetActionResult(new { success = true });
        }

        /// <summary>
        /// Writes theme texts for toLanguage and, for the questionnaire-level theme only, shortcut
        /// texts. themeBlockId selects the theme the same way blockThemeId does in
        /// GetLookAndFeelEditor.
        /// </summary>
        public ActionResult UpdateLookAndFeel(int themeBlockId, int surveyId, IDictionary<string, object> themeTexts, IDictionary<string, object> shortcutTexts, string toLanguage)
        {
            try
            {
                var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);
                context.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Questionnaire, context.QuestionnaireId, context.Questionnaire.Name, $"##ChangeLog_QuestionnaireThemeTranslationUpdate:{context.Questionnaire.Name};{toLanguage}##");

                foreach (var key in themeTexts.Keys)
                {
                    int textId;
                    if (int.TryParse(key, out textId))
                    {
                        // Keys are ids of theme default texts. The text is stored on the theme
                        // against that default text entry, and unknown ids are skipped.
                        var defaultText = context.ThemeDefaultTexts.GetById(textId);
                        if (defaultText != null)
                        {
                            // The theme is resolved inside the loop, once per written text, and is
                            // the same for every key.
                            var theme = themeBlockId == 0 ? context.QuestionnaireVersion.Theme : context.Blocks.GetById(themeBlockId).Theme;
                            theme.SetThemeText(defaultText, toLanguage, HttpUtility.HtmlDecode((string)themeTexts[key]));
                        }
                    }
                }

                // Shortcuts belong to the questionnaire-level theme, so they are ignored when a
                // block theme is being edited.
                if (themeBlockId == 0)
                {
                    foreach (var key in shortcutTexts.Keys)
                    {
                        int shortcutId;
                        if (int.TryParse(key, out shortcutId))
                        {
                            var shortcut = context.Shortcuts.GetById(shortcutId);
                            if (shortcut != null)
                            {
                                shortcut.SetText(toLanguage, (string)shortcutTexts[key]);
                            }
                        }
                    }
                }


                context.SaveChanges();
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }
            return new JsonNetActionResult(new { success = true });
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Preloads the question, its variables and the choice list of each variable that has one,
        /// before the editor models read them. The variables are loaded before the loop walks
        /// question.Variables. A null question is returned as is, without loading anything.
        /// </summary>
        private IQuestion EagerLoadQuestion(IQuestionnaireContext context, IQuestion question)
        {
            if (question != null)
            {
                context.EagerLoadQuestion(question.Id);
                context.EagerLoadVariables(question.Id);
                foreach (var variable in question.Variables)
                {
                    if (variable.ChoiceListId != null)
                    {
                        context.EagerLoadChoices(variable.ChoiceListId.Value);
                    }
                }
            }
            return question;
        }
        #endregion

        #region Autotranslation

        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaireTranslation)]
        [FeatureToggleFilter(FeatureToggleKey.EnableAutoTranslate)]
        public async Task<ActionResult> AutoTranslateQuestion(IQuestionnaireContext context, int surveyId, string questionId, string referenceLanguageCode, string targetLanguageCode)
        {
            var question = context.Questions.GetById(int.Parse(questionId));
            var title = question.GetTitle(referenceLanguageCode);
            var text = question.GetText(referenceLanguageCode);
            var shortText = question.GetShortText(referenceLanguageCode);

            var settingTextExtraction = TranslateHelper.ExtractSettingTexts(question, referenceLanguageCode);
            var gridTextExtraction = TranslateHelper.ExtractGridTexts(context, question, referenceLanguageCode);
            var variableTextExtraction = TranslateHelper.ExtractVariableTexts(question, referenceLanguageCode);
            var choiceTextExtraction = TranslateHelper.ExtractChoiceTexts(question, referenceLanguageCode);
            // Combines every extracted text into one flat list. SliceCountMap records how many
            // entries each named section contributed, so the translated list can be cut back into
            // sections.
            var textExtract = TranslateHelper.CombineTextExtraction(title, text, shortText, settingTextExtraction, gridTextExtraction, variableTextExtraction, choiceTextExtraction);

            // Translate the complete list in one call, specifying the reference language, so we do this

            var translatedResult = await AzureTranslationHelpers.TranslateAsync(textExtract.AllTextInRefLang, new[] { targetLanguageCode });

            // Only one target language is requested, so index 0 holds that language's translated
            // list and its character count.
            var textToTranslate = translatedResult.Item1[0];  // the result we want is the first result index
            var charactersTranslated = translatedResult.Item2[0];  // get the translated character result afterwards
            // The translated character count is charged against the auto-translation license.
            AzureTranslationHelpers.UpdateTranslationLicense(charactersTranslated);

            // Each call takes one named section's slice out of the flat translated list, using the
            // counts recorded at extraction time.
            var settingTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "settings");
            var columnTitleTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "columnTitleTexts");
            var rowLeftRightTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "rowLeftRightLabelTexts");
            var columnSettingTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "columnTranslatableSettingTexts");
            var cellContentsTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "cellContentsTexts");
            var variableTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "variables");
            var choiceTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "choices");
            var choiceSettingTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "choiceSettings");

            // Rebuilds the settingTexts shape UpdateQuestion expects. Grid sections are folded in
            // under their row and column keys.
            var translatedSettingTexts = TranslateHelper.GetTranslatedSettingTexts(textExtract, gridTextExtraction, settingTexts, columnTitleTexts, rowLeftRightTexts, columnSettingTexts, cellContentsTexts);
            var translatedVariableTexts = TranslateHelper.GetTranslatedVariableTexts(textExtract, variableTexts);
            var translatedChoiceTexts = TranslateHelper.GetTranslatedChoiceTexts(textExtract, choiceTexts);

            var translatedChoiceSettingTexts = TranslateHelper.GetTranslatedChoiceSettingTexts();

            // Entries 0, 1 and 2 are passed as title, text and short text. The result returned by
            // UpdateQuestion is discarded.
            UpdateQuestion(surveyId, questionId, textToTranslate[0], textToTranslate[1], textToTranslate[2],
                            translatedSettingTexts, translatedVariableTexts, translatedChoiceTexts, translatedChoiceSettingTexts, targetLanguageCode);

            return new JsonNetActionResult(new { success = true });
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaireTranslation)]
        [FeatureToggleFilter(FeatureToggleKey.EnableAutoTranslate)]
        public async Task<ActionResult> AutoTranslateQuestions(int surveyId, string referenceLanguageCode, string translateLanguageCode)
        {
            // Validated once for the whole run, before any question is translated.
            ValidateAutoTranslation(referenceLanguageCode, translateLanguageCode);

            var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);
            var allQuestionIds = context.Questions.GetAllQuestions().Select(x => x.Id.ToString()).ToArray();
            // Questions are translated one after another, with one Azure call and one save per
            // question. A failure stops the loop, and questions already handled stay saved.
            foreach (var id in allQuestionIds)
            {
                await AutoTranslateQuestion(context, surveyId, id, referenceLanguageCode, translateLanguageCode);
            }

            return new JsonNetActionResult(new { success = true });
        }

        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaireTranslation)]
        [FeatureToggleFilter(FeatureToggleKey.EnableAutoTranslate)]
        public async Task<ActionResult> AutoTranslateMessages(int surveyId, string referenceLanguageCode, string translateLanguageCode)
        {
            ValidateAutoTranslation(referenceLanguageCode, translateLanguageCode);
            var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);

            var messageExtraction = TranslateHelper.ExtractMessageText(context, referenceLanguageCode);
            // All message texts go in one call, mapped back by position in
            // GetTranslatedMessagesText.
            var translatedResult = await AzureTranslationHelpers.TranslateAsync(messageExtraction.MessageTexts, new[] { translateLanguageCode });

            var textToTranslate = translatedResult.Item1[0];  // the result we want is the first result index
            var charactersTranslated = translatedResult.Item2[0];  // get the translated character result afterwards
            AzureTranslationHelpers.UpdateTranslationLicense(charactersTranslated);

            var translatedMessages = TranslateHelper.GetTranslatedMessagesText(messageExtraction, textToTranslate.ToArray());
            // Passing true makes UpdateMessages JSON-decode each translated value before storing
            // it.
            UpdateMessages(surveyId, translatedMessages, translateLanguageCode, true);

            return new JsonNetActionResult(new { success = true });
        }

        /// <summary>
        /// Checks run in this order: license, then language support, then different languages. For
        /// example, a remaining count of 0 without an unlimited license fails on the license check
        /// even if both languages are the same.
        /// </summary>
        private static void ValidateAutoTranslation(string referenceLanguageCode, string translateLanguageCode)
        {
            var counter = DataContext.Current.License.GetRemainingValue(LicenseCounterType.AutoTranslation).Value;
            bool isUnlimitedCharacters = DataContext.Current.License.GetRemainingValue(LicenseCounterType.AutoTranslation).IsUnlimited;
            if (counter == 0 && !isUnlimitedCharacters)
            {
                throw new ApplicationException(Exceptions.ResourceManager.GetString(OutOfLicenseException));
            }
            // Both codes must be supported by the Azure helper. Either one failing raises the same
            // message.
            if (!AzureTranslationHelpers.IsSupportedByAzure(referenceLanguageCode) || !AzureTranslationHelpers.IsSupportedByAzure(translateLanguageCode))
            {
                throw new ApplicationException(Exceptions.ResourceManager.GetString(NotSupportedException));
            }
            if (referenceLanguageCode == translateLanguageCode)
            {
                throw new ApplicationException(Exceptions.ResourceManager.GetString(SameLanguageException));
            }
        }

        public ActionResult IsAutoTranslateLicenseActive()
        {
            // Uses the license maximum, not the remaining count. A license whose quota is used up
            // still reports active, and ValidateAutoTranslation catches that at translation time.
            var counter = DataContext.Current.License.GetMaxValue(LicenseCounterType.AutoTranslation);
            var hasAutoTranslateCharacters = counter.Value > 0 || counter.IsUnlimited;
            return new JsonNetActionResult(new { isActive = hasAutoTranslateCharacters });
        }

        #endregion

        #region Survey Templates Autotranslation

        /// <summary>
        /// Same translation pipeline as AutoTranslateQuestion, but without the action filters and
        /// without charging the character count to the license. It returns true once UpdateQuestion
        /// has finished, and failures surface as exceptions.
        /// </summary>
        public async Task<bool> AutoTranslateQuestionForSurveyTemplates(IQuestionnaireContext context, int surveyId, string questionId, string referenceLanguageCode, string targetLanguageCode)
        {
            var question = context.Questions.GetById(int.Parse(questionId));
            var title = question.GetTitle(referenceLanguageCode);
            var text = question.GetText(referenceLanguageCode);
            var shortText = question.GetShortText(referenceLanguageCode);

            var settingTextExtraction = TranslateHelper.ExtractSettingTexts(question, referenceLanguageCode);
            var gridTextExtraction = TranslateHelper.ExtractGridTexts(context, question, referenceLanguageCode);
            var variableTextExtraction = TranslateHelper.ExtractVariableTexts(question, referenceLanguageCode);
            var choiceTextExtraction = TranslateHelper.ExtractChoiceTexts(question, referenceLanguageCode);
            var textExtract = TranslateHelper.CombineTextExtraction(title, text, shortText, settingTextExtraction, gridTextExtraction, variableTextExtraction, choiceTextExtraction);

            // Translate the complete list in one call, specifying the reference language, so we do this

            var translatedResult = await AzureTranslationHelpers.TranslateAsync(textExtract.AllTextInRefLang, new[] { targetLanguageCode });

            // Single target language, so index 0 is the only result. The character count is read
            // here but not used.
            var textToTranslate = translatedResult.Item1[0];  // the result we want is the first result index
            var charactersTranslated = translatedResult.Item2[0];  // get the translated character result afterwards

            var settingTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "settings");
            var columnTitleTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "columnTitleTexts");
            var rowLeftRightTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "rowLeftRightLabelTexts");
            var columnSettingTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "columnTranslatableSettingTexts");
            var cellContentsTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "cellContentsTexts");
            var variableTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "variables");
            var choiceTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "choices");
            var choiceSettingTexts = TranslateHelper.ExtractTranslatedSectionText(textToTranslate, textExtract.SliceCountMap, "choiceSettings");

            var translatedSettingTexts = TranslateHelper.GetTranslatedSettingTexts(textExtract, gridTextExtraction, settingTexts, columnTitleTexts, rowLeftRightTexts, columnSettingTexts, cellContentsTexts);
            var translatedVariableTexts = TranslateHelper.GetTranslatedVariableTexts(textExtract, variableTexts);
            var translatedChoiceTexts = TranslateHelper.GetTranslatedChoiceTexts(textExtract, choiceTexts);

            var translatedChoiceSettingTexts = TranslateHelper.GetTranslatedChoiceSettingTexts();

            // Writes through UpdateQuestion, so the caller's session user still needs modify
            // permission on the survey.
            UpdateQuestion(surveyId, questionId, textToTranslate[0], textToTranslate[1], textToTranslate[2],
                            translatedSettingTexts, translatedVariableTexts, translatedChoiceTexts, translatedChoiceSettingTexts, targetLanguageCode);

            return true;
        }


        #endregion
    }
}
