/*
 * Serves the questionnaire editor's AJAX calls, returning results wrapped in JsonNetActionResult.
 * Each action first opens a questionnaire context for the session's client, the survey and the
 * current user. Read actions look up a block or question and return a rendered Razor partial or
 * plain text, or an empty string when the id is not found. Write actions change blocks or
 * questions inside a using-scoped context and call SaveChanges. Several then render from a second,
 * freshly opened context. CreateBlock and CopyQuestionTranslations are shared by the
 * block-creating actions; most write actions log failures and rethrow them as a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Evsano.Model.ClientDatabase;
using Evsano.Data;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using A4Survey.Areas.Survey.Models;
using TelvoTia.Areas.Survey.Models;
using Evsano.API.SAT;
using Evsano.Model.SAT.Enums;
using Resources;
using Evsano.Utilities;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using A4Survey.StateManagement;
using Newtonsoft.Json;
using Torrira.Diagnostic;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;
using Torrira.SAT.DAL.Entities;
using MelviVio.Web.Controls.Manager;

namespace A4Survey.Controllers.Survey.Edit
{
    public partial class QuestionnaireController : Controller
    {
        #region GET Requests
        /// <summary>
        /// Renders the whole questionnaire panel for the context's questionnaire version; options
        /// is passed to the model unchanged, so it may be null here.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public JsonNetActionResult GetQuestionnaireStructure(int surveyId, QuestionnaireBlockStructureOptionsModel options = null)
        {
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "_QuestionnairePanel", new QuestionnaireStructureModel(questionnaireContext.QuestionnaireVersion, options)));
        }

        /// <summary>
        /// Returns an empty string rather than an error when the block id does not resolve, so
        /// callers must treat "" as not found.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public JsonNetActionResult GetBlockItems(int surveyId, int blockId)
        {
            string blockPanelHtml = string.Empty;
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var block = questionnaireContext.Blocks.GetById(blockId);
            if (block != null)
            {
                blockPanelHtml = AjaxHelpers.RenderRazorViewToString(ControllerContext, "_BlockPanel", new QuestionnaireBlockModel(block, null));
            }

            return new JsonNetActionResult(blockPanelHtml);
        }

        /// <summary>
        /// Callers must supply options: both display flags are written to it without a null check,
        /// even though the parameter defaults to null. openQuestions goes to the model unchanged.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public JsonNetActionResult GetBlockStructureItems(int surveyId, int blockId, int[] openQuestions = null, QuestionnaireBlockStructureOptionsModel options = null)
        {
            string blockStructureHtml = string.Empty;
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var block = questionnaireContext.Blocks.GetById(blockId);
            // S1 settings are switched on only for contexts not using S2; this action never
            // switches the flag off, so a value sent by the client stays as it is.
            if (!questionnaireContext.UseS2)
            {
                options.DisplayS1Settings = true;
            }

            options.DisplayQuestionCheckBox = true;
            if (block != null)
            {
                blockStructureHtml = AjaxHelpers.RenderRazorViewToString(ControllerContext, "_BlockStructurePanel", new QuestionnaireBlockStructureModel(block, openQuestions, options));
            }

            return new JsonNetActionResult(blockStructureHtml);
        }

        /// <summary>
        /// Reads the question text in the survey's default language and strips HTML tags, giving
        /// plain text; an unknown question id yields an empty string.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public JsonNetActionResult GetQuestionText(int surveyId, int questionId)
        {
            string questionText = string.Empty;
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = questionnaireContext.Questions.GetById(questionId);
            if (question != null)
            {
                questionText = Html.StripHtmlTags(question.GetText(questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage));
            }

            return new JsonNetActionResult(questionText);
        }

        /// <summary>
        /// Unlike the other panels, this view receives the block entity itself rather than a view
        /// model.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public JsonNetActionResult GetEditBlockPanel(int surveyId, int blockId)
        {
            string editBlockPanelHtml = string.Empty;
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var block = questionnaireContext.Blocks.GetById(blockId);
            if (block != null)
            {
                editBlockPanelHtml = AjaxHelpers.RenderRazorViewToString(ControllerContext, "_EditBlockPanel", block);
            }

            return new JsonNetActionResult(editBlockPanelHtml);
        }
        #endregion

        #region POST Requests
        /// <summary>
        /// Creates an empty block through CreateBlock and returns its id together with its block
        /// panel and the GetBlockValues output for its structure panel.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult AddBlock(int surveyId, int? previousBlockId, int? position)
        {
            IBlock block = null;
            using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                block = CreateBlock(questionnaireContext, previousBlockId, position);

                // Saved before the response is built, because the response reads block.Id and
                // renders the new block.
                questionnaireContext.SaveChanges();
                return new JsonNetActionResult(new
                {
                    blockId = block.Id,
                    blockPanel = AjaxHelpers.RenderRazorViewToString(ControllerContext, "_BlockPanel", new QuestionnaireBlockModel(block, null)),
                    blockStructurePanel = GetBlockValues(surveyId, block.Id)
                });
            }
        }

        /// <summary>
        /// Gives the new block a fresh name based on Labels.Block and decides where it goes. An
        /// explicit atPosition is used as given, and every entity at or below that position is
        /// shifted down first. Without one, CalculateBlockPosition derives the position from
        /// previousBlockId, with -1 standing for no previous block. If it sets positionCalculated,
        /// the shift is skipped.
        /// </summary>
        private IBlock CreateBlock(IQuestionnaireContext questionnaireContext, int? previousBlockId, int? atPosition)
        {
            var blockName = questionnaireContext.Blocks.GetNewBlockName(Labels.Block);

            var position = atPosition;
            bool positionCalculated = false;
            if (!position.HasValue)
            {
                position = CalculateBlockPosition(questionnaireContext.QuestionnaireVersion, previousBlockId ?? -1, ref positionCalculated);
            }

            // Example: atPosition 2 means items at position 2 and below move down before the block
            // is created at 2; a computed position skips this only when the helper reported it as
            // already calculated.
            if (!positionCalculated)
            {
                EntitySortingHelper.MoveDownAllUnder(questionnaireContext.QuestionnaireVersion, position.Value);
            }

            var block = questionnaireContext.Blocks.CreateBlock(blockName, position);
            return block;
        }

        /// <summary>
        /// Duplicates a block by exporting it and importing the export at a target position, then
        /// copies its non-default-language translations. Unlike CreateBlock, a missing
        /// previousBlockId means position 0. nbQuestions is the caller's count for the limit check.
        /// Example: atPosition and previousBlockId both null give position 0 with the flag false,
        /// so every block shifts down and the copy goes first.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult CopyBlock(int surveyId, int blockId, int? previousBlockId, int? atPosition, int nbQuestions)
        {
            try
            {
                using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    var block = questionnaireContext.Blocks.GetById(blockId);
                    var position = atPosition;
                    bool positionCalculated = false;
                    if (!position.HasValue)
                    {
                        position = !previousBlockId.HasValue ? 0 : CalculateBlockPosition(questionnaireContext.QuestionnaireVersion, previousBlockId.Value, ref positionCalculated);
                    }

                    if (!positionCalculated)
                    {
                        EntitySortingHelper.MoveDownAllUnder(questionnaireContext.QuestionnaireVersion, position.Value);
                    }

                    // Only items of type Question are counted, both for the limit check and for
                    // choosing the import mode.
                    var nbQuestionsInBlock = block.Items.OfType<Question>().Count();

                    // Run before any export or import; together with the question count above, it
                    // decides whether this copy may add that many questions.
                    ValidateMaxQuestionsLimit(questionnaireContext, nbQuestions, nbQuestionsInBlock);

                    // The fourth argument turns on the memory import mode only when the source
                    // block has more questions than IMPORT_MEMORY_MODE_MIN_ITEMS.
                    var dataService = new QuestionnaireDataService(questionnaireContext, StateManagement.Context.Current.Session.User.Id, false, nbQuestionsInBlock > IMPORT_MEMORY_MODE_MIN_ITEMS, nbQuestions);
                    var data = dataService.ExportSingleBlock(block.Questionnaire, block);
                    var newBlock = dataService.ImportSingleBlock(data, position.Value);
                    questionnaireContext.SaveChanges();

                    // Runs after SaveChanges. Source and copied questions are paired by list
                    // order, and CopyQuestionTranslations does nothing when the two counts differ.
                    CopyQuestionTranslations(questionnaireContext, block.Items.OfType<IQuestion>().ToList(), newBlock.Items.OfType<IQuestion>().ToList(), questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage);

                    return new JsonNetActionResult(new
                    {
                        blockId = newBlock.Id,
                        blockPanel = AjaxHelpers.RenderRazorViewToString(ControllerContext, "_BlockPanel", new QuestionnaireBlockModel(newBlock, null)),
                        blockStructurePanel = GetBlockValues(surveyId, newBlock.Id)
                    });
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception, then throws a new Exception carrying only the message,
                // so the original exception type and stack trace are not passed on to the caller.
                Logger.Error(ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Moves the given question and every item after it in its block into a new block placed
        /// directly after the original block. The new block is saved first so its id is known. A
        /// second context then reloads it for rendering, so the panel shows the moved items. The
        /// requested name goes through GetNewBlockName with true before use.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult SplitBlock(int surveyId, int questionId, string newBlockName)
        {
            try
            {
                int newBlockId = 0;
                using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    var question = questionnaireContext.Questions.GetById(questionId);
                    // Example: a block at position 4 puts the new block at 5, and whatever was at
                    // 5 or below is shifted down by the next call.
                    var newPosition = question.Block.Position + 1;
                    EntitySortingHelper.MoveDownAllUnder(questionnaireContext.QuestionnaireVersion, newPosition);

                    var newBlockNameTest = questionnaireContext.Blocks.GetNewBlockName(newBlockName, true);
                    var newBlock = questionnaireContext.Blocks.CreateBlock(newBlockNameTest, newPosition);
                    questionnaireContext.SaveChanges();

                    newBlockId = newBlock.Id;

                    // Selection is by item position within the block. Example: with items at
                    // positions 1 to 5 and the question at 3, items 3, 4 and 5 move, so the
                    // question ends up in the new block.
                    foreach (var blockItem in question.Block.Items.Where(x => x.Position >= question.Position))
                    {
                        questionnaireContext.Questions.MoveBlockItemToBlock(blockItem.Id, newBlock.Id);
                    }
                }

                // A separate context is opened so the new block is read after the moves, not from
                // the first context's loaded objects.
                using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    var newBlock = questionnaireContext.Blocks.GetById(newBlockId);

                    return new JsonNetActionResult(new
                    {
                        blockId = newBlock.Id,
                        blockPanel = AjaxHelpers.RenderRazorViewToString(ControllerContext, "_BlockPanel", new QuestionnaireBlockModel(newBlock, null))
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Deletes a block, or only reports what deleting it would trigger, and returns the
        /// warnings as a list. An unknown block id returns an empty list. AddAdvanceSettingMessage
        /// is given the same list and the check type.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult DeleteBlock(int surveyId, int blockId, IntegrityCheckType checkType)
        {
            var warnings = new List<string>();
            try
            {
                using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    var block = questionnaireContext.Blocks.GetById(blockId);
                    if (block != null)
                    {
                        warnings = questionnaireContext.Blocks.Delete(block, checkType);
                        AddAdvanceSettingMessage(warnings, checkType);
                        // In Simulate mode the warnings are collected but nothing is saved, so the
                        // client can show them before confirming.
                        if (checkType != IntegrityCheckType.Simulate)
                        {
                            questionnaireContext.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new Exception(ex.Message);
            }

            return new JsonNetActionResult(new
            {
                warnings = warnings
            });
        }

        /// <summary>
        /// Copies translations from each question in questions to the question at the same index in
        /// newQuestions. It covers every language except the given one, compared ignoring case.
        /// Nothing happens when the questionnaire has no other language or the two lists differ in
        /// length. Export errors are logged with the client, survey and question ids and then
        /// swallowed. In that case data stays null, no import runs, and the calling copy still
        /// succeeds without translations.
        /// </summary>
        private void CopyQuestionTranslations(IQuestionnaireContext questionnaireContext, IList<IQuestion> questions, IList<IQuestion> newQuestions, string language)
        {
            IQuestionnaireLanguage[] languages = questionnaireContext.QuestionnaireVersion.Languages.Where(x => !x.Language.Equals(language, StringComparison.OrdinalIgnoreCase)).ToArray();
            DataTable data = null;
            IEnumerable<string> languagesToCopy = languages.Select(x => x.Language);
            if (languages.Count() > 0 && questions.Count == newQuestions.Count)
            {
                try
                {
                    var block = questions.FirstOrDefault().Block;
                    // When the first source question has a block, the export uses a context opened
                    // for that block's questionnaire id; otherwise it uses the caller's context.
                    IQuestionnaireContext context = (block == null) ?
                        questionnaireContext : ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, block.QuestionnaireId, Context.Session.User.Id);
                    TranslationDataService translationDataService = new TranslationDataService(context);
                    data = translationDataService.ExportQuestions(questions, newQuestions, languagesToCopy);

                }
                catch (Exception ex)
                {
                    Logger.Error(ex, 
                        $"Error while importing translation for client id: {Session.ClientId}, surveyId: {questionnaireContext.QuestionnaireId}, questionIds: {string.Join(", ", questions.Select(x => x.Id))}");
                }
            }
            // The import runs in its own using-scoped context for the caller's questionnaire,
            // disposed once the import finishes.
            if (data != null)
            {
                using (var translationContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, questionnaireContext.QuestionnaireId, Context.Session.User.Id))
                {
                    var translationService = new TranslationDataService(translationContext);
                    translationService.Import(data, languagesToCopy);
                }
            }
        }

        /// <summary>
        /// Creates a new block and fills it with every question of a library category, taken from
        /// the user's library or the public library depending on section. Each imported question
        /// then gets a change-log entry naming its library source. The changes are saved twice,
        /// once after the import and once after the log entries.
        /// </summary>
        public JsonNetActionResult ImportLibraryCategory(int surveyId, int categoryId, string section, int? previousBlockId, int? atPosition, int nbQuestions)
        {
            IBlock block = null;
            try
            {
                using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    block = CreateBlock(questionnaireContext, previousBlockId, atPosition);

                    QuestionBrowserSections sectionEnum = QuestionBrowserSections.MyLibrary;
                    // If section does not parse, TryParse overwrites sectionEnum with the enum's
                    // default value, not the MyLibrary initialiser.
                    Enum.TryParse(section, out sectionEnum);
                    IEnumerable<IQuestion> questions = null;
                    if (sectionEnum == QuestionBrowserSections.MyLibrary)
                    {
                        questions = questionnaireContext.Questions.GetLibraryQuestionsByCategory(categoryId);
                    }
                    else if (sectionEnum == QuestionBrowserSections.PublicLibrary)
                    {
                        questions = ContextProvider.GetPublicContentContext().GetQuestionsByCategory(categoryId);
                    }

                    // Any section other than the two libraries leaves questions null, and the
                    // action fails with ItemNotFound after the block has already been created in
                    // the context.
                    if (questions == null)
                    {
                        throw new Exception(ErrorMessages.ItemNotFound);
                    }

                    var nbQuestionsToImport = questions.Count();
                    ValidateMaxQuestionsLimit(questionnaireContext, nbQuestions, nbQuestionsToImport);

                    var dataService = new QuestionnaireDataService(questionnaireContext, StateManagement.Context.Current.Session.User.Id, false, nbQuestionsToImport > IMPORT_MEMORY_MODE_MIN_ITEMS, nbQuestions);
                    var data = dataService.ExportBlockItems(questionnaireContext.QuestionnaireVersion, questions);
                    // Imported questions start at position 0 inside the newly created block.
                    var importedQuestions = dataService.ImportQuestions(data, block, 0);
                    questionnaireContext.SaveChanges();

                    var loggedQuestions = new List<int>();
                    // Links each library question to an imported one for logging. The match is the
                    // first imported question whose name starts with the library name in upper
                    // case and that has not been linked yet. Example: library "q1" links to
                    // imported "Q1"; a second library question named "q1" then links to the next
                    // name starting with "Q1".
                    foreach (var importedQ in questions)
                    {
                        var newQ = importedQuestions.FirstOrDefault(x => x.Name.StartsWith(importedQ.Name.ToUpper()) && !loggedQuestions.Contains(x.Id));
                        if (newQ != null)
                        {
                            loggedQuestions.Add(newQ.Id);
                            questionnaireContext.AppendChangeLogWithDescription(
                                ChangeLogEventType.Copy, ChangeLogObjectType.Question, newQ.Id, newQ.Name,
                                $"##ChangeLog_QuestionCopyFromLibrary:{newQ.Name};{importedQ.Name}##"
                                );
                        }
                    }
                    // Second save, needed to persist the change-log entries added after the import
                    // was saved.
                    questionnaireContext.SaveChanges();

                    return new JsonNetActionResult(new
                    {
                        blockId = block.Id,
                        blockPanel = AjaxHelpers.RenderRazorViewToString(ControllerContext, "_BlockPanel", new QuestionnaireBlockModel(block, null)),
                        blockStructurePanel = GetBlockValues(surveyId, block.Id)
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reorders one block relative to a neighbour. Moving up places it over nextBlockId, and
        /// moving down places it below previousBlockId. Any other combination, such as moving up
        /// with no next id, changes nothing but still saves and returns true.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult MoveBlock(int surveyId, int blockId, int? previousBlockId, int? nextBlockId, bool moveUp)
        {
            try
            {
                using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    var block = questionnaireContext.Blocks.GetById(blockId);

                    if (moveUp && nextBlockId.HasValue)
                    {
                        var nextBlock = questionnaireContext.Blocks.GetById(nextBlockId.Value);
                        EntitySortingHelper.MoveUp(block, nextBlock, EntitySortingHelper.MoveTo.Over);
                    }
                    else if (!moveUp && previousBlockId.HasValue)
                    {
                        var previousBlock = questionnaireContext.Blocks.GetById(previousBlockId.Value);
                        EntitySortingHelper.MoveDown(block, previousBlock, EntitySortingHelper.MoveTo.Below);
                    }

                    questionnaireContext.SaveChanges();
                    return new JsonNetActionResult(true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Validates and applies a question's settings through the manager for its type, logs a
        /// rename, and refreshes lookup table references when they changed. A second context then
        /// reloads the question and returns its rendered panel plus optional skip-logic, range and
        /// NPS fragments. The result is null when the question is not found.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        [SkipValidateJsonXss]
        public JsonNetActionResult UpdateQuestion(int surveyId, int id, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings)
        {
            try
            {
                // Both flags depend only on which keys the client sent; they decide which banners
                // are rendered after the update.
                bool skipLogicIsModified = settings.ContainsKey("skipLogic");
                bool noAdvancedLogicOnHidden = settings.ContainsKey("preLoad");

                // When HasTopicAnalysis is true, HasSentimentAnalysis must also be present, since
                // it is cast without a key check; topic analysis without sentiment is rejected.
                if (settings.ContainsKey("HasTopicAnalysis") && (bool)settings["HasTopicAnalysis"] && !(bool)settings["HasSentimentAnalysis"])
                {
                    throw new QuestionSettingValidationException(Labels.Sentiment, Pages.Survey_AdvancedAnalytics_TextAndSentimentAnalysis);
                }

                using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    // S2 contexts always tag the settings with Version "1.0.0" before the manager
                    // sees them.
                    if (questionnaireContext.UseS2)
                    {
                        settings.Add("Version", "1.0.0");
                    }

                    var question = questionnaireContext.Questions.GetById(id);
                    var language = questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                    if (question != null)
                    {
                        // The validated name replaces the requested one and is the name returned
                        // to the client.
                        name = questionnaireContext.Questions.ValidatedQuestionName(name);
                        var oldName = question.Name;
                        if (settings.ContainsKey("DisabledDates"))
                        {
                            var disabledDates = JsonConvert.DeserializeObject<Evsano.API.SurveyEngine.DisabledDatesDefinition>((string)settings["DisabledDates"]);
                            // Rejects a definition that disables every weekday. Entries are
                            // trimmed and lower-cased before distinct ones are counted against the
                            // 7 DayOfWeek values. Example: "Monday" and " monday" count once, so
                            // seven differently spelled days are needed to trigger the error.
                            int dayOfWeekCount = Enum.GetValues(typeof(DayOfWeek)).Length;
                            if (disabledDates?.Weekdays != null && disabledDates.Weekdays.Select(x => x.Trim().ToLowerInvariant()).Distinct().Count() == dayOfWeekCount)
                            {
                                throw new ApplicationException(ErrorMessages.DisableAllDatesError);
                            }
                        }
                        // Switching the all-columns search bar off forces the three table-hiding
                        // settings to the string "False".
                        if (settings.ContainsKey("SearchBarForAllColumns") && !(bool)settings["SearchBarForAllColumns"])
                        {
                            settings["HideTableByDefault"] = "False";
                            settings["HideTableHeader"] = "False";
                            settings["HideTablePageNavigation"] = "False";
                        }

                        if (!SurveyHelper.ShouldRenderSoftPromptChoiceCode(questionnaireContext, question))
                        {
                            // The Select blanks each SoftPromptChoiceCode value as a side effect;
                            // ToList forces the lazy query to run, and its result is discarded.
                            question.Settings.Where(q => q.QuestionSettingDefinition.Name == "SoftPromptChoiceCode").Select
                                (q =>
                                {
                                    q.Value = string.Empty;
                                    return q;
                                }).ToList();
                        }

                        // The license is set on the manager before UpdateQuestion, which receives
                        // the validated name and both settings dictionaries.
                        var manager = QuestionTypeManagerFactory.Instance.GetManager(question.Type);
                        manager.SetLicenseFacade(DataContext.Current.License);
                        manager.UpdateQuestion(questionnaireContext, question, language, name, settings, translatableSettings, StateManagement.Context.Current.Session.User.Id);

                        // A change-log entry is written only when the validated name differs from
                        // the question's previous name.
                        if (oldName != name)
                        {
                            questionnaireContext.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Question, question.Id, oldName, $"##ChangeLog_QuestionRename:{oldName};{name}##");

                        }

                        // Lookup table references for the whole survey are rebuilt only when a
                        // lookup table manager reports that the question's table reference
                        // changed.
                        if (manager is MelviVio.Web.Controls.Manager.LookupTable && ((MelviVio.Web.Controls.Manager.LookupTable)manager).TableReferenceChange)
                        {
                            DataContext.Current.LookupTables.UpdateQuestionnaireReferences(surveyId, questionnaireContext.Questions.GetAllLookupTableReferences().ToList());
                        }
                    }
                }

                // Opens a second context so that rendering reads the question as it stands after
                // the update, not through the first context's objects.
                using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    var question = questionnaireContext.Questions.GetById(id);

                    if (question != null)
                    {
                        string skipLogicBannerHtml = skipLogicIsModified
                            ? AjaxHelpers.RenderRazorViewToString(ControllerContext, "Logic/_QuestionSkipLogicBanner", new SkipLogicBannerModel(question))
                            : string.Empty;
                        string advanceBanner = string.Empty;
                        string npsHtml = string.Empty;
                        if (question.Type.Name == QuestionTypes.NetPromoter.ToString()) //If converting to NPS, rendering the NPS preview order
                        {
                            npsHtml = AjaxHelpers.RenderRazorViewToString(ControllerContext, "_BlockItemPanelNpsPreview", new BlockItemPanelNpsPreviewModel(question, questionnaireContext));
                        }
                        // The range banner is rendered only when preLoad was among the submitted
                        // settings and the logic model produces an advance banner.
                        if (noAdvancedLogicOnHidden)
                        {
                            var model = new QuestionnaireQuestionLogicModel(questionnaireContext, question);
                            if (model.AdvanceBanner != null)
                            {
                                advanceBanner = AjaxHelpers.RenderRazorViewToString(ControllerContext, "Logic/_LogicBanner", model.AdvanceBanner);
                            }
                        }

                        return new JsonNetActionResult(new { name, questionPanel = QuestionnaireHelpers.RenderQuestion(question, questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage).ToHtmlString(), skipLogicBanner = skipLogicBannerHtml, range = advanceBanner, nps = npsHtml });
                    }
                }
                // Reached only when the question id is not found in the second context.
                return null;
            }
            catch (Exception ex)
            {
                // Question validation exceptions are rethrown without logging; every other
                // exception is logged with the id and name. The bare throw keeps the original
                // exception and stack trace, unlike the block actions.
                if (!IsQuestionValidationException(ex))
                {
                    Logger.Error(ex, $"Exception while updating question {id} '{name}', error: {ex.Message}");
                }

                throw;
            }
        }

        #endregion
    }
}
