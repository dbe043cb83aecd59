/*
 * Serves the questionnaire editor's partial views and JSON endpoints: slider styles, choice tables
 * and choice options, question and choice logic, logic actions, grid editors, block themes,
 * advanced search and choice lists. Almost every action first opens a questionnaire context for
 * the session's client, the survey and the current user, then looks up entities by id and builds a
 * view model. Read-style actions return a partial view. The POST counterparts read client state
 * (posted strings or JSON), rebuild the model, render a Razor view to a string with
 * RenderRazorViewToString and return that HTML wrapped in a JsonNetActionResult. The actions that
 * change data call SaveChanges on the same context before they return.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Entities;
using Evsano.API.Questionnaire_Model.DTO;
using A4Survey.Areas.Survey.Models;
using TelvoTia.Areas.Survey.Models;
using A4Survey.Controllers.Survey;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using A4Survey.StateManagement;
using Newtonsoft.Json;
using Torrira.Diagnostic;
using Torrira.Resources;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;
using Torrira.SAT.DAL.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Controllers.Survey.Edit
{
    public partial class QuestionnaireController : Controller
    {

        #region Slider Style Editor

        /// <summary>
        /// Returns the slider style editor partial. The model is built from the question and the
        /// style id only when all three ids are nonzero. For example, surveyId 5, questionId 0 and
        /// styleId 3 give the empty editor model.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public ActionResult AddSliderStyle(int surveyId, int questionId, int styleId)
        {
            SliderStyleEditorContentModel verbatimEditorModel;
            if (surveyId != 0 & questionId != 0 && styleId != 0)
            {
                var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
                verbatimEditorModel = new SliderStyleEditorContentModel(ctx.Questions.GetById(questionId), styleId);
            }
            else
            {
                verbatimEditorModel = new SliderStyleEditorContentModel();
            }
            return PartialView(verbatimEditorModel);
        }

        #endregion

        #region General Editor

        /// <summary>
        /// Renders the choice table for one choice list, with the choice texts in the
        /// questionnaire's default language. With load false the table gets an empty sequence, so
        /// it renders without rows. Any non-empty shared string marks the model as shared. A zero
        /// survey or list id gives a model with null choices that is not shared.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public ActionResult ChoiceListTable(int surveyId, int choiceListId, bool load = true, string shared = "")
        {
            ChoiceListTableModel model = null;
            if (surveyId != 0 && choiceListId != 0)
            {

                using (var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    var choicelist = ctx.ChoiceLists.GetById(choiceListId);
                    var defaultLanguage = ctx.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                    // Choices are read in the default language from the version's survey options,
                    // not in the editor's current language.
                    var choices = load ? ctx.ChoiceLists.GetChoicesForTable(choiceListId, defaultLanguage) : Enumerable.Empty<ChoiceDTO>();

                    model = new ChoiceListTableModel(choiceListId, choices, !string.IsNullOrEmpty(shared));
                }
            }
            else
            {
                model = new ChoiceListTableModel(choiceListId, null, false);
            }
            return PartialView(model);
        }

        /// <summary>
        /// Renders the skip and display logic editor for one choice. ValidateInput(false) lets
        /// logic expressions that contain markup-like characters get past ASP.NET request
        /// validation. The posted skipLogic and displayLogic strings go to the model unchanged in
        /// both branches.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        [ValidateInput(false)]
        public ActionResult ChoiceSkipLogic(int surveyId, int choiceListId, int choiceId, string skipLogic, string displayLogic)
        {
            ChoiceSkipLogicModel model;
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var choiceList = ctx.ChoiceLists.GetById(choiceListId);
            // The choice is looked up only when its list exists. A missing list, a missing choice
            // or surveyId 0 passes a null choice, so the model works from the ids and the posted
            // strings alone.
            var choice = choiceList != null ? ctx.ChoiceLists.GetChoiceById(choiceList, choiceId) : null;

            if (surveyId == 0 || choice == null)
            {
                model = new ChoiceSkipLogicModel(ctx, choiceListId, choiceId, skipLogic, displayLogic, null);
            }
            else
            {
                model = new ChoiceSkipLogicModel(ctx, choiceListId, choiceId, skipLogic, displayLogic, choice);
            }

            return PartialView("Logic/_ChoiceSkipLogicEdition", model);
        }

        /// <summary>
        /// POST endpoint where data is a ChoiceDTO serialized as JSON by the client. The
        /// _ChoiceOptions view is rendered to a string and returned inside JSON, so the caller
        /// receives ready-made HTML rather than a page.
        /// </summary>
        [HttpPost, ValidateInput(false), SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult ChoiceOptions(int surveyId, int questionId, int choiceId, string data)
        {
            ChoiceListTableChoiceModel model = null;
            ChoiceDTO choiceDTO = null;

            using (var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var language = ctx.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                var question = ctx.Questions.GetById(questionId);

                // The DTO is deserialized only when the question exists and data is non-empty.
                // Otherwise model stays null and the fallback below applies.
                if (question != null && !string.IsNullOrEmpty(data))
                {
                    choiceDTO = JsonConvert.DeserializeObject<ChoiceDTO>(data);
                    model = new ChoiceListTableChoiceModel(ctx, question, choiceDTO, language);
                }

                // Fallback model built only from the choice id and the default language, for
                // example when questionId matches no question.
                model = model ?? new ChoiceListTableChoiceModel(choiceId, language);
                return new JsonNetActionResult(ControllerContext.RenderRazorViewToString("_ChoiceOptions", model));
            }
        }

        /// <summary>
        /// Renders the options row for one choice in the table. The stored choice is loaded only
        /// when isPersisted is true, choiceId is positive and loadEntity is true. Otherwise the
        /// model gets a DTO carrying just the id. For example, isPersisted true, choiceId 12 and
        /// loadEntity false give a ChoiceDTO with Id 12, and the model's final argument is true.
        /// </summary>
        [ValidateInput(false), SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public ActionResult ChoiceListTableChoiceOptions(int surveyId, int questionId, int choiceListId, int choiceId, bool isPersisted, bool loadEntity)
        {
            ChoiceListTableChoiceModel model = null;
            ChoiceDTO choiceDTO = null;

            using (var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var question = ctx.Questions.GetById(questionId);
                var language = ctx.QuestionnaireVersion.SurveyOption.DefaultLanguage;

                if (question != null)
                {
                    if (isPersisted && choiceId > 0 && loadEntity)
                    {
                        IChoiceList choiceList = null;
                        IChoice choice = null;

                        // The assignments inside the conditions chain the lookups, so a choice is
                        // searched for only once its list has been found. A miss at either step
                        // leaves choiceDTO null.
                        if ((choiceList = ctx.ChoiceLists.GetById(choiceListId)) != null)
                        {
                            if ((choice = ctx.ChoiceLists.GetChoiceById(choiceList, choiceId)) != null)
                            {
                                choiceDTO = new ChoiceDTO(choice);
                            }
                        }
                    }

                    model = new ChoiceListTableChoiceModel(ctx, question, choiceDTO ?? new ChoiceDTO() { Id = choiceId }, language, !loadEntity);
                }

                // A missing question leaves model null and falls back to the id-and-language
                // model.
                return PartialView(model ?? new ChoiceListTableChoiceModel(choiceId, language));
            }
        }
        #endregion

        #region Skip Logic Editor
        /// <summary>
        /// Opens the question skip logic editor. Any zero id, a missing question or loadContent
        /// false gives an id-only model, which renders the editor shell without reading the
        /// question. Otherwise the model is built from the question with null ask and skip logic
        /// strings.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public ActionResult QuestionSkipLogicEditor(int surveyId, int questionId, bool autoSave, bool loadContent)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = ctx.Questions.GetById(questionId);
            // The operator | binds tighter than ||, so this reads as (zero survey | zero question
            // | no question) || !loadContent. Every part is checked, and any one of them being
            // true selects the id-only model.
            var model = (surveyId == 0 | questionId == 0 | question == null || loadContent == false)
                ? new QuestionSkipLogicModel(surveyId, questionId)
                : new QuestionSkipLogicModel(ctx, question, null, null, autoSave);
            return PartialView(model);
        }

        /// <summary>
        /// POST counterpart that rebuilds the skip logic model from the posted askLogic and
        /// skipLogic strings. It returns the edition partial as HTML inside JSON. There is no
        /// loadContent switch here: only zero ids or a missing question fall back to the id-only
        /// model.
        /// </summary>
        [HttpPost, SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire), ValidateInput(false)]
        public JsonNetActionResult QuestionSkipLogic(int surveyId, int questionId, bool autoSave, string askLogic, string skipLogic)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = ctx.Questions.GetById(questionId);
            var model = surveyId == 0 | questionId == 0 | question == null
                ? new QuestionSkipLogicModel(surveyId, questionId)
                : new QuestionSkipLogicModel(ctx, question, askLogic, skipLogic, autoSave);
            return new JsonNetActionResult(ControllerContext.RenderRazorViewToString("Logic/_QuestionSkipLogicEdition", model));
        }

        /// <summary>
        /// Toggles a question's Active flag and saves it. questionId 0 returns success false
        /// without opening a context. Calling the action twice restores the original state.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult ActivateDeactivateQuestion(int surveyId, int questionId)
        {
            if (questionId == 0)
            {
                return new JsonNetActionResult(new { success = false });
            }
            using (var ctx = ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var question = ctx.Questions.GetById(questionId);
                question.Active = !question.Active;

                ctx.SaveChanges();
            }
            return new JsonNetActionResult(new { success = true });
        }
        #endregion

        #region DV Advance Logic Editor
        /// <summary>
        /// Opens the advanced logic editor. Unlike the skip logic editor, the fallback model still
        /// receives the context and the question, and the question is null when the lookup fails.
        /// </summary>
        public ActionResult QuestionAdvanceLogic(int surveyId, int questionId, bool autoSave, bool loadContent)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = ctx.Questions.GetById(questionId);
            var model = (surveyId == 0 | questionId == 0 | question == null || loadContent == false)
                ? new QuestionAdvanceLogicModel(ctx, question)
                : new QuestionAdvanceLogicModel(ctx, question, null, null, autoSave);
            return PartialView(model);
        }

        /// <summary>
        /// POST counterpart that builds the model from the posted preLoad and postAnswer strings
        /// and returns the rendered edition partial as JSON.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public JsonNetActionResult QuestionAdvanceLogic(int surveyId, int questionId, bool autoSave, string preLoad, string postAnswer)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = ctx.Questions.GetById(questionId);
            var model = surveyId == 0 | questionId == 0 | question == null
                ? new QuestionAdvanceLogicModel(ctx, question)
                : new QuestionAdvanceLogicModel(ctx, question, preLoad, postAnswer, autoSave);
            return new JsonNetActionResult(ControllerContext.RenderRazorViewToString("Logic/_QuestionAdvanceLogicEdition", model));
        }
        #endregion

        #region Logic Action Editor
        /// <summary>
        /// Opens the branch or exit-survey rule editor. isNewAction is true only when
        /// useActionContent is set and actionId is 0. For example, useActionContent false with
        /// actionId 7 gives an unsaved action with Id 7 and isNewAction false. A stored action is
        /// loaded only when useActionContent is true and actionId is nonzero.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public ActionResult BranchToAndExitSurveyEditor(int surveyId, int questionId, int actionId, bool useActionContent, QuestionActionType actionType, bool autoSave, bool isPostAnswer = false)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = ctx.Questions.GetById(questionId);
            var isNewAction = useActionContent && actionId == 0;

            // An action built here is not added to the context. It starts with a single "Relative"
            // property set to ForwardAbsolute, and that property is its branching type.
            var action = !useActionContent || actionId == 0
                ? new QuestionPostAnswerAction
                {
                    Id = actionId,
                    Action = actionType,
                    Properties = new[]
                    {
                        new QuestionActionProperty
                        {
                            Name = "Relative",
                            Value = QuestionActionBranchingType.ForwardAbsolute.ToString()
                        }
                    }
                }
                : ctx.QuestionActions.GetById(actionId);

            // EagerLoadVariables is called for the question only when the editor shows stored
            // action content.
            if (useActionContent)
            {
                EagerLoadVariables(ctx, question);
            }

            return PartialView("Logic/BranchToAndExitSurveyEditor", new QuestionBranchRuleModel(ctx, action, question, autoSave, isNewAction, isPostAnswer));
        }

        /// <summary>
        /// POST counterpart. A JsonActionConverter built on the context lets Newtonsoft produce a
        /// concrete object for the IQuestionAction interface, which it cannot create by itself. The
        /// id is then overwritten with actionId, so any id inside editData is ignored.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public JsonNetActionResult BranchToAndExitSurveyEditor(int surveyId, int questionId, int actionId, string editData, bool isPostAnswer = false)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = ctx.Questions.GetById(questionId);
            var action = JsonConvert.DeserializeObject<IQuestionAction>(editData, new Evsano.Model.SAT.Converters.JsonActionConverter(ctx));
            action.Id = actionId;

            EagerLoadVariables(ctx, question);

            // The rebuilt model always passes false for autoSave and isNewAction.
            return new JsonNetActionResult(ControllerContext.RenderRazorViewToString("Logic/_BranchToAndExitSurveyEdition", new QuestionBranchRuleModel(ctx, action, question, false, false, isPostAnswer)));
        }

        /// <summary>
        /// Same flow as the branch editor, but a newly built action carries only its id and type,
        /// with no properties set.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public ActionResult LogicActionEditor(int surveyId, int questionId, int actionId, bool useActionContent, QuestionActionType actionType, bool autoSave, bool isPostAnswer = false)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = ctx.Questions.GetById(questionId);
            var isNewAction = useActionContent && actionId == 0;

            var action = !useActionContent || actionId == 0
                ? new QuestionPostAnswerAction
                {
                    Id = actionId,
                    Action = actionType
                }
                : ctx.QuestionActions.GetById(actionId);

            if (useActionContent)
            {
                EagerLoadVariables(ctx, question);
            }

            return PartialView("Logic/LogicActionEditor", new QuestionActionModel(ctx, action, question, autoSave, isNewAction, isPostAnswer));
        }

        [HttpPost, ValidateInput(false)]
        public JsonNetActionResult LogicActionEditor(int surveyId, int questionId, int actionId, string editData, bool isPostAnswer = false)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            var question = ctx.Questions.GetById(questionId);
            var action = JsonConvert.DeserializeObject<IQuestionAction>(editData, new Evsano.Model.SAT.Converters.JsonActionConverter(ctx));
            action.Id = actionId;

            // Only SendEmail actions have DecodeActionProperty applied to their Body property
            // before rendering. Other action types are rendered as posted.
            if (action.Action == QuestionActionType.SendEmail)
            {
                action.DecodeActionProperty("Body");
            }

            EagerLoadVariables(ctx, question);
            return new JsonNetActionResult(ControllerContext.RenderRazorViewToString("Logic/_LogicActionEdition", new QuestionActionModel(ctx, action, question, false, false, isPostAnswer)));
        }

        /// <summary>
        /// Returns the selection action editor with an empty SelectionDefinition and opens no
        /// questionnaire context.
        /// </summary>
        public ActionResult SelectionActionEditor()
        {
            return PartialView("Logic/SelectionActionEditor", new Evsano.API.SurveyEngine.SelectionDefinition());
        }

        [HttpPost, ValidateInput(false), SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult SelectionActionEditor(string jsonDefinition)
        {
            // A JSON literal null deserializes to null and is replaced by an empty definition, so
            // the view always receives a model.
            var action = JsonConvert.DeserializeObject<Evsano.API.SurveyEngine.SelectionDefinition>(jsonDefinition) ?? new Evsano.API.SurveyEngine.SelectionDefinition();
            return new JsonNetActionResult(ControllerContext.RenderRazorViewToString("Logic/_SelectionActionEdition", action));
        }

        #endregion

        #region Common Editor

        /// <summary>
        /// Builds the grid column editor model from the caller's column index and S2 flag without
        /// opening a context.
        /// </summary>
        public ActionResult GridColumnEditor(int surveyId, int columnIndex, bool useS2)
        {

            return PartialView(new GridColumnEditorModel() { ColumnIndex = columnIndex, UseS2 = useS2 });
        }

        public ActionResult GridColumnChoiceEditor(int surveyId, int choiceIndex)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            // Unlike the column editor, the S2 flag here comes from the questionnaire context
            // instead of a parameter.
            return PartialView(new GridColumnChoiceEditorModel() { ChoiceIndex = choiceIndex, UseS2 = ctx.UseS2 });
        }

        public ActionResult DropdownOptionsEditor(int variableId)
        {
            // The variable id itself is the view's model.
            return PartialView(variableId);
        }
        #endregion

        #region Theme

        /// <summary>
        /// Opens the theme editor for one block. A block that already has a theme uses it as is.
        /// Otherwise a theme named after the block is created for the current user, filled from the
        /// questionnaire's theme and attached to the block. S2 questionnaires are then redirected
        /// to the Theme controller's Edit action, and the others get a template editor with all
        /// blocks and questions.
        /// </summary>
        public ActionResult BlockThemeEditor(int surveyId, int blockId)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id);
            ITheme theme = null;
            var block = blockId == 0 ? null : ctx.Blocks.GetById(blockId);
            if (block.Theme != null)
            {
                theme = block.Theme;
            }
            else
            {
                var originalTheme = ctx.QuestionnaireVersion.Theme;
                // Creating the block theme logs two change log entries, one for the creation and
                // one for the copy from the questionnaire theme, each tagged with the block's id
                // and name.
                theme = ctx.Themes.CreateTheme(block.Name, Session.User.Id);
                ctx.AppendChangeLogWithDescription(Evsano.Model.ClientDatabase.ChangeLogEventType.Update,
                    Evsano.Model.ClientDatabase.ChangeLogObjectType.Block, block.Id, block.Name, string.Format("##ChangeLog_BlockThemeCreate:{0}##", block.Name));
                // Default theme items are deleted before the copy, so the copy from the
                // questionnaire theme fills a theme with those items removed. The copy covers the
                // version's languages and its default language.
                ctx.Themes.DeleteDefaultThemeItems(theme);
                theme.CopyFromTheme(originalTheme, ctx.QuestionnaireVersion.Languages, ctx.QuestionnaireVersion.SurveyOption.DefaultLanguage);
                ctx.AppendChangeLogWithDescription(Evsano.Model.ClientDatabase.ChangeLogEventType.Update,
                    Evsano.Model.ClientDatabase.ChangeLogObjectType.Block, block.Id, block.Name, string.Format("##ChangeLog_BlockThemeCopyFromQuestionnaire:{0}##", block.Name));
                block.Theme = theme;
                // UseDefaultTheme is cleared together with the assignment so the block is marked
                // as using its own theme.
                block.UseDefaultTheme = false;
                // Saving here happens before both the S2 redirect and the view below, so the new
                // theme and its link to the block are stored before theme.Id is passed on.
                ctx.SaveChanges();
            }
            if (ctx.UseS2)
            {
                return RedirectToAction("Edit", "Theme", new { themeId = theme.Id, surveyId = surveyId });
            }
            var defaultLanguage = ctx.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            var blocks = ctx.Blocks.GetAllBlocks();
            var questions = ctx.Questions.GetAllQuestions();
            var model = new Models.TemplateEditorModel(theme, defaultLanguage, surveyId, blocks, questions);
            return View(model);
        }

        #endregion

        /// <summary>
        /// Searches indexed question properties for the criteria text. Each entry in options is
        /// cast to a byte and passed as a search flag. An empty options array skips the search, and
        /// res stays null, so null is serialized. With indexCheck true, the questionnaire is
        /// reindexed first whenever the context reports that reindexing is required.
        /// </summary>
        public JsonNetActionResult ExecuteAdvancedSearch(int surveyId, string criteria, int[] options, bool indexCheck)
        {
            SearchResult[] res = null;
            if (options.Count() > 0)
            {
                using (var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    if (indexCheck && ctx.Questions.IsReindexingRequired())
                    {
                        var indexer = new QuestionnaireIndexerDataService();
                        indexer.Execute(ctx);
                    }

                    var flagParam = options.Select(t => (byte)t).ToArray();
                    // Each hit becomes a SearchResult with the question id, the question name, the
                    // name of its IndexedObjectType enum value and the matched value.
                    res = ctx.Questions.SearchIndexedProperties(criteria, new List<byte>(flagParam)).Select(it => new SearchResult(it.QuestionId, it.QuestionName, ((Evsano.Model.SAT.Enums.IndexedObjectType)it.IndexedObjectType).ToString(), it.Value)).ToArray();
                }
            }
            return new JsonNetActionResult(res);
        }

        #region Slider Style Editor

        /// <summary>
        /// Creates or updates a slider style from a settings dictionary, saves it and returns the
        /// style's id. The Id and Name entries are read and removed first, so the loops below treat
        /// every remaining entry as a style property. Any exception is logged and rethrown as an
        /// ApplicationException carrying only the message.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public int UpdateSliderStyle(int surveyId, IDictionary<string, object> settings)
        {
            try
            {
                using (var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    IQuestionTypeStyle sliderStyle = null;
                    var questiontype = ctx.QuestionTypes.GetByName("Slider");

                    // A missing Id or Name key makes the dictionary indexer throw. A null Id
                    // converts to 0 and therefore takes the create path.
                    var sliderStyleId = Convert.ToInt32(settings["Id"]);
                    settings.Remove("Id");
                    var sliderStyleName = Convert.ToString(settings["Name"]);
                    settings.Remove("Name");
                    if (sliderStyleId > 0)
                    {
                        //Update current
                        var style = ctx.QuestionTypeStyles.GetByName(sliderStyleName);
                        // Renaming to a name held by a different style is rejected. Keeping the
                        // style's own name passes, because the found style has the same id.
                        if (style != null && style.Id != sliderStyleId)
                            throw new Exception(ErrorMessages.DuplicateItem);

                        // The style is searched among the slider question type's styles, not among
                        // all styles.
                        sliderStyle = questiontype.QuestionTypeStyles.FirstOrDefault(s => s.Id == sliderStyleId);
                        foreach (var key in settings.Keys)
                        {
                            // Each remaining setting overwrites an existing property. Null values
                            // are stored as an empty string.
                            sliderStyle.UpdateProperty(key, Convert.ToString(settings[key]) ?? string.Empty);

                        }
                        sliderStyle.Name = sliderStyleName;

                        sliderStyle.LastModificationDate = DateTime.UtcNow;
                        sliderStyle.LastModifiedBy = Context.Current.Session.User.Id;
                    }
                    else
                    {
                        //Create
                        if (string.IsNullOrWhiteSpace(sliderStyleName)) throw new Exception(ErrorMessages.NameRequired);

                        if (ctx.QuestionTypeStyles.GetByName(sliderStyleName) != null)
                            throw new Exception(ErrorMessages.DuplicateItem);

                        // The new style is created under the slider question type. Its properties
                        // are then added instead of updated, because the style starts without
                        // them.
                        sliderStyle = ctx.QuestionTypeStyles.CreateQuestionTypeStyle(questiontype, sliderStyleName);

                        foreach (var key in settings.Keys)
                        {
                            sliderStyle.AddProperty(key, Convert.ToString(settings[key]) ?? string.Empty);

                        }
                        sliderStyle.ContextId = Context.Current.Session.ClientId;
                        // The chained assignments give the creation and last-modification fields
                        // the same instant and the same user.
                        sliderStyle.CreationDate = sliderStyle.LastModificationDate = DateTime.UtcNow;
                        sliderStyle.CreatedBy = sliderStyle.LastModifiedBy = Context.Current.Session.User.Id;
                    }
                    ctx.SaveChanges();
                    return sliderStyle.Id;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The caller sees the original message, but the original exception is not attached
                // as an inner exception.
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Deletes a slider style by id, saves the change and echoes the id back to the caller.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public int DeleteSliderStyle(int surveyId, int sliderStyleId)
        {
            using (var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                ctx.QuestionTypeStyles.Delete(sliderStyleId);
                ctx.SaveChanges();
                return sliderStyleId;
            }
        }
        
        #endregion

        #region Choices List

        /// <summary>
        /// Creates a choice list on the current questionnaire version and saves it before
        /// returning, so the returned id belongs to the stored list.
        /// </summary>
        public int CreateChoiceList(int surveyId)
        {
            using (var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var cl = ctx.ChoiceLists.CreateChoiceList(ctx.QuestionnaireVersion);
                ctx.SaveChanges();
                return cl.Id;
            }
        }

        #endregion
    }
}
