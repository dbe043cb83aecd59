/*
 * Handles the questionnaire editor's AJAX requests for questions, choice lists, the library
 * browser, blocks, skip logic and question actions. Most actions open a questionnaire context from
 * the session's client id, the survey id and the current user id. They then read or change
 * entities through that context's repositories, and either save with SaveChanges or return a
 * rendered Razor partial or JSON data in a JsonNetActionResult. Edits that change a question's
 * structure rebuild its property index and reference index after the change and before saving.
 * Several actions rethrow any failure as an ApplicationException that carries only the message,
 * and two of them log the failure first.
 */
using A4Survey.Areas.Survey.Models;
using TelvoTia.Areas.Survey.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using A4Survey.StateManagement;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums.Security;
using Evsano.API.Indexers;
using Evsano.API.Library;
using Evsano.API.SAT;
using Evsano.Model.ClientDatabase;
using Evsano.Data;
using Evsano.Model.SAT.Converters;
using A4Survey.Helpers;
using Torrira.Diagnostic;
using Torrira.SAT.BLL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using MelviVio.Web.Controls.Converters;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;

namespace A4Survey.Controllers.Survey.Edit
{
    public partial class QuestionnaireController
    {
        /// <summary>
        /// Converts a question to the named type and returns the question's re-rendered HTML. It
        /// returns null when either the question id or the type name does not resolve. When the
        /// question already has that type, nothing is changed or saved, but the HTML is still
        /// returned.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult ChangeQuestionType(int surveyId, int id, string questionType)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                // Read up front because the question is rendered in the default language after all
                // edits are done.
                var defaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;

                var question = context.Questions.GetById(id);
                var type = context.QuestionTypes.GetByName(questionType);

                if (question != null && type != null)
                {
                    if (question.Type != type)
                    {
                        // The update is logged before any change is made, using the question's id
                        // and name as they stand now.
                        context.AppendUpdateChangeLog(ChangeLogObjectType.Question, question.Id, question.Name);

                        // The morpher is chosen by the question's current type, not the target
                        // type. A single-variable question goes through
                        // SingleVariableQuestionMorpher even when the target type has several
                        // variables.
                        IQuestionMorpher morpher;
                        if (question.Type.IsSingleVariable)
                        {
                            morpher = new SingleVariableQuestionMorpher(context);
                        }
                        else
                        {
                            morpher = new MultiVariablesQuestionMorpher(context);
                        }
                        morpher.MorphToType(question, type);

                        // The property index is rebuilt only after the morph, so it is created
                        // from the question in its new shape. The old entries are deleted first
                        // and then recreated.
                        context.Questions.DeleteIndex(question);
                        new QuestionIndexer(context).CreateIndexedQuestionProperties(question);

                        // These are the same delete-then-recreate steps as
                        // UpdateQuestionReferences. The indexer is disposed when the using block
                        // ends, and then SaveChanges stores the morph, the change log and both
                        // indexes together.
                        context.Questions.DeleteReferences(question);
                        using (var indexer = new QuestionReferencesIndexer(context))
                        {
                            indexer.CreateIndexedQuestionReferences(question);
                        }

                        context.SaveChanges();
                    }

                    // Reached whether or not the type actually changed.
                    return new JsonNetActionResult(QuestionnaireHelpers.RenderQuestion(question, defaultLanguage).ToHtmlString());
                }
            }
            // Reached only when the question or the type lookup failed.
            return null;
        }

        /// <summary>
        /// Copies each listed question into the client's library and returns the created names
        /// joined by ", ". For example, questions Q1 and Q2 copied with no name given return "Q1,
        /// Q2". Ids that do not resolve to a question are skipped without error.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult AddQuestionsToLibrary(int surveyId, int[] blockItemIds, string name, int categoryId)
        {
            var createdQuestions = new List<string>();
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    // A non-empty name overrides the name of every copy, so all copies made in one
                    // call share it. Otherwise each copy keeps its source question's name.
                    var hasQuestionProvided = !string.IsNullOrEmpty(name);
                    var defaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                    foreach (var blockItemId in blockItemIds)
                    {
                        var question = context.Questions.GetById(blockItemId);
                        if (question != null)
                        {
                            var library = context.Questions
                                .CreateLibraryQuestion(Context.Current.Session.ClientId, question, hasQuestionProvided ? name : question.Name, Context.Current.Session.User.Id, defaultLanguage);

                            // A categoryId of 0 means no category was chosen, so the library
                            // question keeps whatever category the create call gave it.
                            if (library != null && categoryId != 0)
                            {
                                library.QuestionCategoryId = categoryId;
                            }

                            // Saved once per question, so copies made before a later failure stay
                            // stored.
                            context.SaveChanges();
                            createdQuestions.Add(library.Name);
                        }
                    }
                }
            }
            catch (Exception ec)
            {
                // The full exception is logged, but only its message reaches the caller.
                Logger.Error(ec);
                throw new ApplicationException(ec.Message);
            }

            return new JsonNetActionResult(string.Join(", ", createdQuestions));
        }

        /// <summary>
        /// Returns 0 both for an empty choice list and for an id that does not resolve.
        /// </summary>
        public int GetChoiceListCount(int surveyId, int choiceListId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                return context.ChoiceLists.GetById(choiceListId)?.Choices.Count() ?? 0;
            }
        }

        /// <summary>
        /// Renders the list's choices through the _ChoiceListContent partial in the survey's
        /// default language. Returns null when the id does not resolve.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public JsonNetActionResult GetChoiceListContent(int surveyId, int choiceListId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var choiceList = context.ChoiceLists.GetById(choiceListId);
                if (choiceList != null)
                {
                    return new JsonNetActionResult(A4Survey.Helpers.AjaxHelpers.RenderRazorViewToString(ControllerContext, "Controls/_ChoiceListContent", new ChoiceListContentModel(choiceList, context.QuestionnaireVersion.SurveyOption.DefaultLanguage, true, new ChoiceListChoiceDisplay(context))));
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the choices as table data from GetChoicesForTable rather than as rendered HTML.
        /// The lookup beforehand only decides between that data and null.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public JsonNetActionResult GetLargeChoiceListChoices(int surveyId, int choiceListId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var choiceList = context.ChoiceLists.GetById(choiceListId);
                if (choiceList != null)
                {
                    return new JsonNetActionResult(context.ChoiceLists.GetChoicesForTable(choiceListId, context.QuestionnaireVersion.SurveyOption.DefaultLanguage));
                }
            }
            return null;
        }

        /// <summary>
        /// Only the variable has to resolve. The question may be null and is passed to the model as
        /// given, while the question type comes from the variable's own question rather than from
        /// questionId.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public JsonNetActionResult GetLargeChoiceListEditor(int surveyId, int variableId, int questionId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var variable = context.Variables.GetById(variableId);
                var question = context.Questions.GetById(questionId);
                if (variable != null)
                {
                    return new JsonNetActionResult(A4Survey.Helpers.AjaxHelpers.RenderRazorViewToString(ControllerContext, "Controls/_LargeChoiceListEditor", new ChoiceListModel(context, variable, variable.Question.Type, context.QuestionnaireVersion.SurveyOption.DefaultLanguage, true, question)));
                }
            }
            return null;
        }

        /// <summary>
        /// Stores the settings string unchanged under this id, the current user and the survey, and
        /// returns no content.
        /// </summary>
        public ActionResult UpdateUserPageConfiguration(int surveyId, int id, string settings)
        {
            DataContext.Current.Configuration.UpdateUserPageConfiguration(id, Session.User.Id, surveyId, settings);
            return null;
        }

        /// <summary>
        /// Renders a preview of one question. The question is looked up in the client's
        /// questionnaire data for the My Library, Questionnaires and Blocks sections, and in the
        /// public content for the Public Library section.
        /// </summary>
        public JsonNetActionResult GetQuestionBrowserPreview(int surveyId, int questionId, string section)
        {
            IQuestionnairePublicContentContext context = null;
            QuestionBrowserSections questionSection;
            // The parse result is ignored. A section string that fails to parse leaves
            // questionSection at the enum's default value, and the switch acts on that value.
            System.Enum.TryParse<QuestionBrowserSections>(section, out questionSection);

            IQuestion question = null;
            using (var questionnaireContext = ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                switch (questionSection)
                {
                    case QuestionBrowserSections.MyLibrary:
                    case QuestionBrowserSections.Questionnaires:
                    case QuestionBrowserSections.Blocks:
                        question = questionnaireContext.Questions.GetById(questionId);
                        break;
                    case QuestionBrowserSections.PublicLibrary:
                        // The public content context is created only when this section is asked
                        // for.
                        context = context ?? ContextProvider.GetPublicContentContext();
                        question = context.GetQuestionById(questionId);
                        break;
                }
                // When no case matches, question is still null when it is passed to
                // RenderQuestion.
                return new JsonNetActionResult(QuestionnaireHelpers.RenderQuestion(question).ToHtmlString());
            }
        }

        /// <summary>
        /// Builds the HTML of one section's content panel in the browser. The Blocks section gets a
        /// blocks panel, and every other section gets a question list.
        /// </summary>
        public JsonNetActionResult GetLibraryBrowserContentPanel(int surveyId, string section, int id)
        {
            var panel = string.Empty;
            QuestionBrowserSections questionSection;
            System.Enum.TryParse<QuestionBrowserSections>(section, out questionSection);

            using (var context = ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                // For Blocks, id is passed to GetAllNonEmptyBlocks, and the blocks partial is
                // rendered instead of the questions partial.
                if (questionSection == QuestionBrowserSections.Blocks)
                {
                    panel = A4Survey.Helpers.AjaxHelpers.RenderRazorViewToString(ControllerContext, "LibraryBrowser/_BlocksPanel", context.Blocks.GetAllNonEmptyBlocks(id).ToArray());
                }
                else
                {
                    // Starts empty, so a section with no case below renders an empty questions
                    // panel.
                    IEnumerable<QuestionDTO> questions = Enumerable.Empty<QuestionDTO>();
                    switch (questionSection)
                    {
                        case QuestionBrowserSections.Questionnaires:
                            // Here id is a block id. Only items that are questions are kept,
                            // ordered by Position. ToArray runs the projection while the context
                            // is still open, which matters because the projection reads navigation
                            // properties such as the block's questionnaire name.
                            questions = context.Blocks.GetById(id)
                                .Items.OfType<IQuestion>().OrderBy(q => q.Position).Select(q =>
                                    new QuestionDTO { Id = q.Id, Questionnaire = q.Block.Questionnaire.Questionnaire.Name, Block = q.Block.Name, Name = q.Name, Type = q.Type.Name }).ToArray();
                            break;
                        case QuestionBrowserSections.PublicLibrary:
                            // Public library entries carry a category name instead of
                            // questionnaire and block names.
                            questions = ContextProvider.GetPublicContentContext().GetQuestionsByCategory(id).Select(q =>
                            new QuestionDTO { Id = q.Id, Category = q.QuestionCategory.Name, Name = q.Name, Type = q.Type.Name }).ToArray();
                            break;
                        case QuestionBrowserSections.MyLibrary:
                            questions = context.Questions.GetLibraryQuestionsByCategory(id).Select(q =>
                            new QuestionDTO { Id = q.Id, Category = q.QuestionCategory.Name, Name = q.Name, Type = q.Type.Name }).ToArray();
                            break;
                    }
                    // The parsed section is sent along with the questions to the shared
                    // _QuestionsPanel partial.
                    LibraryBrowserQuestionPanelDTO libraryBrowserQuestionPanelDTO = new LibraryBrowserQuestionPanelDTO()
                    { Questions = questions, Section = questionSection };
                    panel = A4Survey.Helpers.AjaxHelpers.RenderRazorViewToString(ControllerContext, "LibraryBrowser/_QuestionsPanel", libraryBrowserQuestionPanelDTO);
                }
                return new JsonNetActionResult(panel);
            }
        }

        /// <summary>
        /// Searches questions by text and renders the matches into the same questions partial that
        /// GetLibraryBrowserContentPanel uses.
        /// </summary>
        public JsonNetActionResult SearchBrowserItems(int surveyId, string text, string section, int id, string questionnaire="")
        {
            QuestionBrowserSections questionSection;
            IEnumerable<QuestionDTO> questions;
            // A section that does not parse leads to a search over the user's own questions
            // followed by the public library's questions. The panel then receives the enum's
            // default section.
            if (!Enum.TryParse(section, out questionSection))
            {
                questions = ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, surveyId, Context.Session.User.Id).Questions.SearchQuestions(text, Context.Current.Session.User.Id)
                    .Concat(ContextProvider.GetPublicContentContext().SearchQuestions(text));
            }
            else if (questionSection == QuestionBrowserSections.PublicLibrary)
            {
                questions = ContextProvider.GetPublicContentContext().SearchQuestions(text);
            }
            else if (questionSection == QuestionBrowserSections.Blocks)
            {
                // The Blocks search passes the questionnaire name, -1, the section, the user and
                // the block id. The other sections pass the section, the user, null and id.
                questions = ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, surveyId, Context.Session.User.Id)
                   .Questions.SearchQuestions(text, questionnaire, -1, questionSection, userId: Context.Current.Session.User.Id, id: id);
            }
            else
            {
                questions = ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, surveyId, Context.Session.User.Id).Questions.SearchQuestions(text, questionSection, Context.Current.Session.User.Id, null, id);
            }

            var libraryBrowserQuestionPanelDTO = new LibraryBrowserQuestionPanelDTO()
                   { Questions = questions, Section = questionSection };

            return new JsonNetActionResult(A4Survey.Helpers.AjaxHelpers.RenderRazorViewToString(ControllerContext, "LibraryBrowser/_QuestionsPanel", libraryBrowserQuestionPanelDTO));
        }

        /// <summary>
        /// Returns lookup table rows for the data table's paging parameters, the table id and the
        /// filter. The rows are read through DataContext.Current rather than through a
        /// questionnaire context.
        /// </summary>
        [SkipValidateJsonAntiForgeryToken]
        public JsonNetActionResult GetLookupTablePreview(DataTableParamsDTO tableParams, int tableId, string filter, string searchColumns)
        {
            return new JsonNetActionResult(DataContext.Current.LookupTables.GetLookupTableRows(tableParams, tableId, filter));
        }

        /// <summary>
        /// Builds the block skip-logic editor from the block and the skip-logic string sent by the
        /// client, carries the autoSave flag into the model, and returns the result as a partial
        /// view.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public ActionResult BlockSkipLogicEditor(int surveyId, int blockId, bool autoSave, string skipLogic)
        {
            var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            BlockSkipLogicModel model = new BlockSkipLogicModel(context, context.Blocks.GetById(blockId), skipLogic, autoSave);
            return PartialView("_BlockSkipLogicEditor", model);
        }


        /// <summary>
        /// Renames a block, applies each recognised key found in settings, and saves. Returns an
        /// object whose message holds the skip-logic banner HTML, or an empty string when no banner
        /// was rendered.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult UpdateBlock(int surveyId, int id, string name, IDictionary<string, object> settings, IList<IDictionary<string, object>> questionsRandomizations)
        {
            string result = string.Empty;
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    IBlock block = context.Blocks.GetById(id);
                    if (block != null)
                    {
                        // Uniqueness is checked only when the name changes, so saving a block
                        // under its current name passes. A clash throws, and the catch below turns
                        // it into an ApplicationException with the same message.
                        if (name != block.Name && context.Blocks.GetByName(surveyId, name) != null)
                        {
                            throw new Exception(Resources.ErrorMessages.NameAlreadyExists);
                        }

                        // The change log entry is added before any property is overwritten.
                        context.Blocks.AddSurveyChangeLogForUpdate(block);

                        block.Name = name;

                        // Keys missing from settings leave the block's values untouched. A null
                        // settings dictionary also skips the randomizations below, because that
                        // step sits inside this branch.
                        if (settings != null)
                        {


                            if (settings.ContainsKey("description"))
                            {
                                block.Description = Convert.ToString(settings["description"]);
                            }

                            if (settings.ContainsKey("autoPageBreak"))
                            {
                                block.AutoPageBreakAfterQuestion = Convert.ToBoolean(settings["autoPageBreak"]);
                            }

                            // autoAdvance is applied only when the survey's auto-advance mode is
                            // ByBlock. In any other mode the key is ignored.
                            if (settings.ContainsKey("autoAdvance") && (Evsano.API.Settings.SurveyAutoAdvanceModes)context.QuestionnaireVersion.SurveyOption.SurveyAutoAdvanceMode == Evsano.API.Settings.SurveyAutoAdvanceModes.ByBlock)
                            {
                                block.AutoAdvance = Convert.ToBoolean(settings["autoAdvance"]);
                            }

                            if (settings.ContainsKey("enableLooping"))
                            {
                                block.EnableLooping = Convert.ToBoolean(settings["enableLooping"]);
                            }

                            if (settings.ContainsKey("maxLoopSize"))
                            {
                                // Values below 1 are raised to 1: a sent 0 or -3 is stored as 1,
                                // while 5 stays 5.
                                block.MaxLoopSize = Convert.ToInt32(settings["maxLoopSize"]);
                                if (block.MaxLoopSize < 1)
                                {
                                    block.MaxLoopSize = 1;
                                }
                            }

                            if (settings.ContainsKey("displayShortcuts"))
                            {
                                block.DisplayShortcuts = Convert.ToBoolean(settings["displayShortcuts"]);
                            }

                            if (settings.ContainsKey("useDefaultLookAndFeel"))
                            {
                                block.UseDefaultTheme = Convert.ToBoolean(settings["useDefaultLookAndFeel"]);
                                // Turning the default look on clears any block theme. Turning it
                                // off keeps the theme the block already has.
                                if (block.UseDefaultTheme)
                                {
                                    if (block.Theme != null)
                                    {
                                        block.Theme = null;
                                    }
                                }
                            }

                            if (settings.ContainsKey("isSection"))
                            {
                                block.IsSection = Convert.ToBoolean(settings["isSection"]);
                            }

                            if (settings.ContainsKey("skipLogic"))
                            {
                                var jsonConverter = new JsonSkipLogicConverter(context);
                                // The incoming JSON is deserialized with a converter built on this
                                // context. EnsureBlockSkipLogicCreated runs before block.SkipLogic
                                // is handed to SetSkipLogic as the target.
                                var skipLogic = JsonConvert.DeserializeObject<ISkipLogic>(settings["skipLogic"].ToString(), jsonConverter);

                                EnsureBlockSkipLogicCreated(context, block);
                                context.SkipLogics.SetSkipLogic(block.SkipLogic, skipLogic, typeof(IBlockSkipLogic), block.Name);
                                // This save happens before the final SaveChanges, and
                                // block.SkipLogic is checked afterwards to decide whether to
                                // render the banner.
                                context.SaveChanges();

                                if (block.SkipLogic != null)
                                {
                                    result = A4Survey.Helpers.AjaxHelpers.RenderRazorViewToString(ControllerContext, "Logic/_QuestionSkipLogicBanner", new SkipLogicBannerModel(block));
                                }
                            }

                            if (questionsRandomizations != null)
                            {
                                // The raw dictionaries become IQuestionsRandomization objects
                                // through a converter bound to this context, registered on the
                                // serializer created above.
                                serializer.RegisterConverters(new List<JavaScriptConverter>(new JavaScriptConverter[] { new QuestionsRandomizationConverter(context) }));
                                var randomizations = serializer.ConvertToType<IEnumerable<IQuestionsRandomization>>(questionsRandomizations);
                                context.Blocks.SetQuestionsRandomizations(block, randomizations);
                            }
                        }

                        context.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new ApplicationException(e.Message);
            }

            return new JsonNetActionResult(new
            {
                message = result
            });
        }

        /// <summary>
        /// Turns URL-encoded skip-logic JSON into its readable condition text. JSON that
        /// deserializes to null yields an empty string.
        /// </summary>
        public JsonNetActionResult GetSkipLogicTextualCondition(int surveyId, string skiplogicJSON)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var jsonConverter = new JsonSkipLogicConverter(context);
                var skipLogic = JsonConvert.DeserializeObject<ISkipLogic>(HttpUtility.UrlDecode(skiplogicJSON), jsonConverter);

                string logic = (skipLogic != null) ? QuestionnaireHelpers.GetSkipLogicTextualCondition(skipLogic).ToString() : string.Empty;
                return new JsonNetActionResult(logic);
            }
        }

        /// <summary>
        /// Returns the questionnaire's questions in whatever shape GetAllQuestionsForAutoComplete
        /// produces, serialized as JSON.
        /// </summary>
        public JsonNetActionResult GetQuestionsForAutoComplete(int surveyId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                return new JsonNetActionResult(context.Questions.GetAllQuestionsForAutoComplete());
            }
        }

        /// <summary>
        /// Returns the block list built for drop-downs, serialized as JSON.
        /// </summary>
        public JsonNetActionResult GetBlocksForAutoComplete(int surveyId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                return new JsonNetActionResult(context.Blocks.GetBlockListForDropDown());
            }
        }

        /// <summary>
        /// Lists a question's selection actions as a map from each action's JSON definition to a
        /// display label.
        /// </summary>
        public JsonNetActionResult GetQuestionSelectionActions(int surveyId, int questionId)
        {
            Dictionary<String, string> selectionActions = new Dictionary<string, string>();
            try
            {

                using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    var actions = context.QuestionActions.GetSelectionActions(questionId);
                    foreach (var actionDTO in actions)
                    {
                        string actionName = string.Empty;
                        // The definition JSON is both parsed and used as the dictionary key. Two
                        // actions with identical JSON therefore make Add throw, and that surfaces
                        // as an ApplicationException.
                        string key = actionDTO.GetPropertyValue<SelectionProperties>(SelectionProperties.JSONDefinition);
                        Evsano.API.SurveyEngine.SelectionDefinition selDefinition = Newtonsoft.Json.JsonConvert.DeserializeObject<Evsano.API.SurveyEngine.SelectionDefinition>(key);
                        // Actions whose definition has no selections are left out of the map.
                        if (selDefinition.Selections.Count > 0)
                        {
                            // Example: an action at position 3 with 2 selections on variables Q1
                            // and Q2 gets the label "3 - 2 <Selections label> - Q1, Q2". With no
                            // variables, everything after the selection count is dropped.
                            actionName = string.Format("{0} - {1} {2}", actionDTO.Position, selDefinition.Selections.Count, Resources.Labels.Selections);
                            if (selDefinition.Variables.Count > 0)
                            {
                                actionName += string.Format(" - {0}", string.Join(", ", selDefinition.Variables.Select(o => o.VariableName)));
                            }

                            selectionActions.Add(key, actionName);
                        }

                    }



                }
            }
            catch (Exception ec)
            {
                // Rethrown without logging, keeping only the message.
                throw new ApplicationException(ec.Message);
            }

            return new JsonNetActionResult(selectionActions);
        }

        /// <summary>
        /// Returns the values of the named variable's choice list, sorted. Returns null when the
        /// variable, its choice list or its choices are missing.
        /// </summary>
        public JsonNetActionResult GetVariableChoiceValues(int surveyId, string variableName)
        {
            string[] choices = null;
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    var variable = context.Variables.GetByName(context.QuestionnaireId, variableName);

                    if (variable is not null && variable.ChoiceList is not null && variable.ChoiceList.Choices is not null)
                    {
                        choices = variable.ChoiceList.Choices.Select(c => c.Value).ToArray();

                        int testInt = 0;

                        // When every value is an integer, the values sort numerically, so "10",
                        // "2", "3" becomes 2, 3, 10. A single non-integer value switches the whole
                        // list to ordinary string order, where "10" comes before "2".
                        if (choices.Any(x => !int.TryParse(x, out testInt)))
                        {
                            //Sort alphabetically
                            choices = choices.OrderBy(x => x).ToArray();
                        }
                        else
                        {
                            //Sort by Int
                            choices = choices.OrderBy(x => int.Parse(x)).ToArray();
                        }

                    }

                }
            }
            catch (Exception ec)
            {
                throw new ApplicationException(ec.Message);
            }

            return new JsonNetActionResult(choices);
        }

        #region ActionLogic StateHolder

        /// <summary>
        /// Parses the selection definition JSON and returns the context's validation result
        /// unchanged. Any parse or validation failure becomes an ApplicationException carrying only
        /// the message.
        /// </summary>
        public JsonNetActionResult ValidateSelectionDefinition(int surveyId, string definitionJson)
        {
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    var selectionDefinition = Newtonsoft.Json.JsonConvert.DeserializeObject<Evsano.API.SurveyEngine.SelectionDefinition>(definitionJson);
                    return new JsonNetActionResult(context.QuestionActions.ValidateSelectionDefinition(selectionDefinition));
                }
            }
            catch (Exception ec)
            {
                throw new ApplicationException(ec.Message);
            }
        }

        /// <summary>
        /// Serializes an existing question action for the client. Returns null when actionId is 0
        /// or does not resolve.
        /// </summary>
        public JsonNetActionResult GetActionSerializedData(int surveyId, int questionId, int actionId)
        {
            JsonNetActionResult jsonData = null;

            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var question = context.Questions.GetById(questionId);

                // empty string or 0, null data is only for new actions coming from question logic (validation, skip, enable/disable)
                var action = actionId == 0 ? null : context.QuestionActions.GetById(actionId);

                if (action != null)
                {
                    // For send-email actions, the Body property is encoded before serialization.
                    if (action.Action == Evsano.API.Enums.QuestionActionType.SendEmail)
                    {
                        action.EncodeActionProperty("Body");
                    }
                    // The action is serialized to a JSON string with a converter bound to this
                    // context, and that string is then wrapped in the result.
                    jsonData = new JsonNetActionResult(JsonConvert.SerializeObject(action, new JsonActionConverter(context)));
                }
            }

            return jsonData;
        }

        #endregion

        #region Private

        /// <summary>
        /// Clears a question's stored references and rebuilds them from the question's current
        /// state. The indexer is disposed when the using block ends. Nothing is saved here, so the
        /// caller must call SaveChanges afterwards.
        /// </summary>
        private void UpdateQuestionReferences(IQuestionnaireContext context, IQuestion question)
        {
            context.Questions.DeleteReferences(question);
            using (var indexer = new QuestionReferencesIndexer(context))
            {
                indexer.CreateIndexedQuestionReferences(question);
            }
        }

        #endregion
    }
}
