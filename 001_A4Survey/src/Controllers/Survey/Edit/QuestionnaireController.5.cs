/*
 * Handles the questionnaire editor's ajax requests that insert items into a block and that open a
 * question's editors. CreateBlockItem and CopyBlockItems copy content by exporting it with
 * QuestionnaireDataService and importing the result into the target block at a computed position.
 * They then save, copy translations onto the new questions and return rendered _BlockItemPanel
 * HTML inside a JSON result. GetQuestionEditor and GetQuestionAdvanceEditor map a question's type
 * name to a view name and model, eager-loading its variables or choices first. They return either
 * a rendered string wrapped in JSON or a partial view. Each action opens its own questionnaire
 * context for the current client, survey and user in a using block.
 */
namespace A4Survey.Controllers.Survey.Edit
{
    using A4Survey.Areas.Survey.Models;
    using A4Survey.Helpers;
    using A4Survey.Results;
    using A4Survey.StateManagement;
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SAT;
    using Evsano.Model;
    using Evsano.Model.ClientDatabase;
    using Evsano.Model.SAT;
    using Evsano.Model.SAT.Converters;
    using Evsano.Model.SAT.Enums;
    using Torrira.SAT.BLL;
    using Torrira.SAT.BLL.DataServices;
    using Evsano.API.Enums.Security;
    using Evsano.API.Utilities;
    using A4Survey.Filters;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using Torrira.Diagnostic;

    public partial class QuestionnaireController
    {
        #region Private methods

        /// <summary>
        /// Appends the delete-with-conflicts note to the caller's list, but only for a conflicts
        /// check that already found at least one conflict. An empty list therefore stays empty, and
        /// the note never appears without a conflict above it.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        private void AddAdvanceSettingMessage(List<string> conflicts, IntegrityCheckType checkType)
        {
            // Any other check type leaves the list untouched, even when it holds entries.
            if (checkType == IntegrityCheckType.Conflicts)
            {
                if (conflicts.Count > 0)
                    conflicts.Add(Resources.InlineTexts.DeleteWithConflictsNote);
            }
        }

        #endregion

        #region CreateQuestion
        /// <summary>
        /// Copies one question into a block and returns its id, type name and rendered panel. The
        /// section argument says where sourceId is looked up. Position comes from atPosition when
        /// given; otherwise it is derived from previousItemId. nbQuestions is passed to both the
        /// limit check and the data service.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult CreateBlockItem(int surveyId, int blockId, int sourceId, string section, int? previousItemId, int? atPosition, int nbQuestions)
        {
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                IBlock block = context.Blocks.GetById(blockId);
                // A missing block stops the request before the question limit is checked or
                // anything is written.
                if (block == null) { throw new Exception(Resources.ErrorMessages.ItemNotFound); }

                // The limit is checked up front, so a request over the limit fails before any
                // import or save.
                ValidateMaxQuestionsLimit(context, nbQuestions);

                QuestionBrowserSections sectionEnum;
                // The parse result is ignored. An unparsable section leaves sectionEnum at the
                // enum's zero value, and the switch below then decides whether any source is found
                // for it.
                Enum.TryParse(section, out sectionEnum);

                IQuestion source = null;

                int position;
                // Without an explicit position, the previous item's id is passed to
                // CalculateBlockItemPosition, with 0 when there is none. CopyBlockItems passes -1
                // instead.
                if (!atPosition.HasValue)
                    position = CalculateBlockItemPosition(block, previousItemId.HasValue ? previousItemId.Value : 0);
                else
                    position = atPosition.Value;

                // Three sections read the question from this survey's own context. The public
                // library is read through a separate public content context. Any other value
                // leaves source null.
                switch (sectionEnum)
                {
                    case QuestionBrowserSections.MyLibrary:
                    case QuestionBrowserSections.Questionnaires:
                    case QuestionBrowserSections.Blocks:
                        source = context.Questions.GetById(sourceId);
                        break;

                    case QuestionBrowserSections.PublicLibrary:
                        source = ContextProvider.GetPublicContentContext().GetQuestionById(sourceId);
                        break;

                    default:;
                        break;
                }

                // Both an unmatched section and an id that is not found end here with the same
                // not-found message.
                if (source == null) { throw new Exception(Resources.ErrorMessages.ItemNotFound); }

                // Left null, so neither the export nor the translation copy below receives an
                // override language.
                string overrideQuestionnaireLanguage = null;

                // Both boolean flags are false here. CopyBlockItems turns on the second one when
                // the number of requested ids exceeds IMPORT_MEMORY_MODE_MIN_ITEMS.
                var import = new QuestionnaireDataService(context, Context.Current.Session.User.Id, false, false, nbQuestions);
                // The source is exported together with its own questionnaire when it belongs to a
                // block; a source without a block is exported with a null questionnaire.
                var table = import.ExportSingleQuestion(source.Block == null ? null : source.Block.Questionnaire, source, overrideQuestionnaireLanguage);
                // The single-question table is imported into the target block at the computed
                // position, and the first imported question is kept as the copy.
                var q = import.ImportQuestions(table, block, position).FirstOrDefault();

                // Changes are persisted before the translation copy, the change-log entry and the
                // response, all of which use the imported question.
                context.SaveChanges();

                var otherTranslationLanguages = context.QuestionnaireVersion.Languages.Where(x => !x.Language.Equals(overrideQuestionnaireLanguage, StringComparison.OrdinalIgnoreCase)).ToArray();

                // The source and target lists each hold one element, so the translations of the
                // source are applied to the new copy.
                CopyQuestionTranslations(context, new List<IQuestion>() { source }, new List<IQuestion>() { q as IQuestion }, overrideQuestionnaireLanguage);


                // A change-log entry recording both the new name and the source name is written
                // only for copies from the private or public library. Copies taken from
                // questionnaires or blocks get no entry here.
                if (sectionEnum == QuestionBrowserSections.MyLibrary || sectionEnum == QuestionBrowserSections.PublicLibrary)
                    context.AppendChangeLogWithDescription(ChangeLogEventType.Create, ChangeLogObjectType.Question, q.Id, q.Name, string.Format("##ChangeLog_QuestionCopyFromLibrary:{0};{1}##", q.Name, source.Name));

                // The client receives the new question's panel markup together with its id and
                // type name, so it can place the panel without reloading the block.
                string html = AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_BlockItemPanel", new QuestionnaireQuestionModel(q, null));
                return new JsonNetActionResult(new { QuestionId = q.Id, QuestionType = q.Type.Name, html = html });
            }
        }

        /// <summary>
        /// Inserts a page break into a block at an explicit position, or at one derived from
        /// previousItemId. Saves the change and returns the break's id and rendered panel.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult CreatePageBreak(int surveyId, int blockId, int? previousItemId, int? atPosition)
        {
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                IBlock block = context.Blocks.GetById(blockId);

                int position;
                if (!atPosition.HasValue)
                    position = CalculateBlockItemPosition(block, previousItemId.HasValue ? previousItemId.Value : 0);
                else
                    position = atPosition.Value;

                // The second argument is true only when the break is inserted at position 0.
                IPageBreak break1 = block.AddPageBreak(position, position == 0);

                // The break's id sent back to the client is read after this save.
                context.SaveChanges();

                string html = AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_BlockItemPanel", new QuestionnaireQuestionModel(break1, null));
                return new JsonNetActionResult(new { PageBreakId = break1.Id, html = html });
            }
        }

        /// <summary>
        /// Copies the given block items nbTimes over into a block and returns the rendered panels
        /// plus per-question data. Example: ids [5, 7] with nbTimes 2 build the item list [5, 7, 5,
        /// 7], and nbItems becomes 4. Copies land after the block's last computed position, or next
        /// to moveToBlockItemId when that item is found.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult CopyBlockItems(int surveyId, int blockId, int[] blockItemIds, string moveLocation, int? moveToBlockItemId, int nbQuestions,int nbTimes)
        {
            try
            {
                using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, surveyId, Context.Session.User.Id))
                {
                    IBlock block = context.Blocks.GetById(blockId);
                    IEnumerable<IQuestion> importedQuestions = null;

                    int position = 0;
                    int nbItems = 0;

                    // The count of new items (ids multiplied by nbTimes) goes into the limit
                    // check, so one id repeated ten times counts as ten.
                    ValidateMaxQuestionsLimit(context, nbQuestions,blockItemIds.Length*nbTimes);
                    // With no ids, nothing is imported; nbItems and position stay 0, so the render
                    // loop below outputs nothing.
                    if (blockItemIds.Length > 0)
                    {
                        IList<IBlockItem> items = new List<IBlockItem>();
                        for (int i = 0; i < nbTimes; i++)
                        {
                            foreach (int id in blockItemIds)
                            {
                                // Each repetition fetches the same ids again, so the list holds
                                // each item once per pass, in request order.
                                items.Add(context.Blocks.GetBlockItemById(id));
                            }
                        }
                      
                        nbItems = blockItemIds.Length * nbTimes;

                        // A missing or unknown target item makes the copies go where
                        // CalculateBlockItemPosition puts them for -1.
                        var moveToBlockItem = moveToBlockItemId.HasValue ? context.Blocks.GetBlockItemById(moveToBlockItemId.Value) : null;
                        if (moveToBlockItem == null)
                        {
                            position = CalculateBlockItemPosition(block, -1);
                        }
                        else
                        {
                            position = moveToBlockItem.Position;
                            // Over is the fallback when moveLocation does not parse,
                            // because TryParse is given this starting value.
                            EntitySortingHelper.MoveTo moveTo = EntitySortingHelper.MoveTo.Over;

                            Enum.TryParse(moveLocation, out moveTo);

                            // MoveDownAllUnder receives the target and the number of copies before
                            // anything is inserted. For Below, the copies start right after the
                            // target. Otherwise they take the target's slot, and the target itself
                            // moves down by nbItems. Example: target at 3 with 2 copies gives
                            // copies at 4 and 5 for Below; for Over, the copies take 3 and 4 and
                            // the target moves to 5.
                            EntitySortingHelper.MoveDownAllUnder(moveToBlockItem, nbItems);
                            if (moveTo == EntitySortingHelper.MoveTo.Below)
                                position = position + 1;
                            else
                                moveToBlockItem.Position = moveToBlockItem.Position + nbItems;
                        }

                        // The second flag depends on the number of requested ids, not on that
                        // number times nbTimes.
                        var export = new QuestionnaireDataService(context, Context.Current.Session.User.Id, false, (blockItemIds.Length > IMPORT_MEMORY_MODE_MIN_ITEMS), nbQuestions);
                        // The whole repeated list is exported in one table, so one import call
                        // creates every copy in order from position onward.
                        var table = export.ExportBlockItems(context.QuestionnaireVersion, items);
                        importedQuestions = export.ImportQuestions(table, block, position);

                        // The save comes before the translation copy and before the block is read
                        // again for rendering.
                        context.SaveChanges();

                        // OfType drops page breaks from the source list, so source questions and
                        // imported questions pair up in question order only. Translations are
                        // copied with the survey's default language.
                        CopyQuestionTranslations(context, items.OfType<IQuestion>().ToList(), importedQuestions.ToList(), context.QuestionnaireVersion.SurveyOption.DefaultLanguage);
                    }

                    string html = string.Empty;
                    List<QuestionnaireValueItem> list = new List<QuestionnaireValueItem>();

                    // This is the first requested source id when nbQuestions is positive, and 0
                    // otherwise.
                    int firstCopiedQuestionId = nbQuestions > 0 ? blockItemIds[0] : 0;
                    // The block is fetched again so its Items reflect the saved import and the
                    // shifted positions.
                    block = context.Blocks.GetById(blockId);

                    // The copies are found by position: the first nbItems items at or after the
                    // insert position. Example: position 4 and nbItems 2 render the items at
                    // positions 4 and 5.
                    foreach (var b in block.Items.OrderBy(x => x.Position).Where(x => x.Position >= position).Take(nbItems))
                    {
                        // Page breaks add only their panel markup. Questions also add their values
                        // and actions to the list returned as DataForQuestions.
                        if (b is IPageBreak)
                        {
                            html += AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_BlockItemPanel", new QuestionnaireQuestionModel(b, null));
                        }
                        else
                        {
                            var q = (IQuestion)b; 
                            html += AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_BlockItemPanel", new QuestionnaireQuestionModel(q, null));
                            GetValuesForQuestion(context, list, q);
                            GetQuestionnaireActions(context, list, null, q.Id);
                        }
                    }

                    // DataForQuestions is serialized separately, so the client receives it as a
                    // JSON string nested inside the JSON result.
                    return new JsonNetActionResult(new { BlockId = block.Id, html = html, DataForQuestions = Newtonsoft.Json.JsonConvert.SerializeObject(list), FirstCopiedQuestionId = firstCopiedQuestionId });
                }
            }
            catch (Exception ex)
            {
                // The full exception is logged here. The caller gets a new plain Exception that
                // carries only the original message.
                Logger.Error(ex);

                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region QuestionEditor

        /// <summary>
        /// Builds the main editor for a question by picking a view and model from its type name.
        /// Returns null when the question is missing or its type has no case here. getStructureView
        /// chooses between a rendered string from Editors/ wrapped in JSON and a partial view from
        /// EditorsStructure/.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public ActionResult GetQuestionEditor(int surveyId, int questionId, bool getStructureView = false)
        {
            string view = string.Empty;
            object model = null;

            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                IQuestion q = context.Questions.GetById(questionId);

                if (q != null)
                {
                    string defaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;

                    // The type names are matched as exact strings, so a name that differs in any
                    // way from these case labels falls through with no model.
                    switch (q.Type.Name)
                    {
                        case "AutoComplete":
                        case "DropDownList":
                        case "CheckBox":
                        case "ImageSelector":
                        case "RadioButton":
                            {
                                view = "_ChoiceEditor";
                                // The choice model receives the question's first variable with a
                                // choice list, whose choices get loaded eagerly. If there is none,
                                // it receives the first variable that is not open-ended.
                                model = new ChoiceQuestionModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;

                        case "CustomQuestion":
                            {
                                view = "_CustomEditor";
                                // This calls the context's own EagerLoadVariables with the
                                // question id, not the private helper of the same name further
                                // down.
                                context.EagerLoadVariables(q.Id);
                                model = new CustomQuestionModel(context, q, defaultLanguage);
                            }
                            break;

                        case "NumericRanking":
                        case "DragDropRanking":
                            {
                                view = "_RankingEditor";
                                model = new RankingQuestionModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;

                        case "Slider":
                            {
                                view = "_SliderEditor";
                                model = new SliderQuestionModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;

                        case "OpenEndAnswer":
                            {
                                view = "_OpenEndEditor";
                                model = new OpenEndQuestionModel(context, q, defaultLanguage);
                            }
                            break;

                        case "EmailAddressAnswer":
                        case "RespondentEmail":
                        case "RespondentPhone":
                        case "TextAnswer":
                            {
                                view = "_TextEditor";
                                model = new TextQuestionModel(context, q, defaultLanguage);
                            }
                            break;

                        case "DateTimeAnswer":
                            {
                                view = "_DateEditor";
                                model = new DateQuestionModel(context, q, defaultLanguage);
                            }
                            break;

                        case "NumericAnswer":
                            {
                                view = "_NumericEditor";
                                model = new NumericQuestionModel(context, q, defaultLanguage);
                            }
                            break;

                        case "CardSort":
                            {
                                view = "_CardSortEditor";
                                context.EagerLoadVariables(q.Id);
                                model = new CardSortQuestionModel(context, q, new JsonSkipLogicConverter(context), defaultLanguage);
                            }
                            break;

                        case "ImageAreaSelector":
                            {
                                view = "_ImageAreaEditor";
                                model = new ImageAreaQuestionModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;

                        case "ImageAreaEvaluator":
                            {
                                view = "_ImageAreaEvaluatorEditor";
                                context.EagerLoadVariables(q.Id);
                                model = new ImageAreaEvaluatorQuestionModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;

                        case "DrillDown":
                            {
                                view = "_DrillDownEditor";
                                context.EagerLoadDrilldown(q.Id);
                                model = new DrillDownQuestionModel(context, q, defaultLanguage);
                            }
                            break;

                        case "LookupTable":
                            {
                                view = "_LookupTableEditor";
                                context.EagerLoadVariables(q.Id);
                                model = new LookupTableQuestionModel(context, q, defaultLanguage);
                            }
                            break;

                        case "FileUpload":
                            {
                                view = "_FileUploadEditor";
                                model = new FileUploadQuestionModel(context, q, defaultLanguage);
                            }
                            break;

                        case "RunningTotal":
                        case "NetPromoter":
                        case "StarRatingGrid":
                        case "ImageChoiceGrid":
                        case "ChoiceGrid":
                        case "HybridGrid":
                            {
                                view = "_GridEditor";
                                model = new GridQuestionModel(context, q, defaultLanguage);

                                // For NetPromoter, each of the four result variables missing on
                                // the model gets a proposed name. Each name starts from a base and
                                // is passed to StringHelper.CreateNewName while the context
                                // already has a variable with that name. The names are only set on
                                // the model here; nothing is added to the context in this method.
                                if (q.Type.Name == QuestionTypes.NetPromoter.ToString() && (model as GridQuestionModel).DefaultFeedbackVariable == null)
                                {
                                    var varName = "NPS_OPEN_END";
                                    while (context.Variables.GetByName(varName) != null)
                                        varName = StringHelper.CreateNewName(varName, true);
                                    (model as GridQuestionModel).DefaultFeedbackVariable = varName;
                                }

                                // Same name search as above, starting from the promoters base
                                // name.
                                if (q.Type.Name == QuestionTypes.NetPromoter.ToString() && (model as GridQuestionModel).PromotersVariable == null)
                                {
                                    var varName = "NPS_PROMOTERS";
                                    while (context.Variables.GetByName(varName) != null)
                                        varName = StringHelper.CreateNewName(varName, true);
                                    (model as GridQuestionModel).PromotersVariable = varName;
                                }

                                // Same name search, starting from the passives base name.
                                if (q.Type.Name == QuestionTypes.NetPromoter.ToString() && (model as GridQuestionModel).PassivesVariable == null)
                                {
                                    var varName = "NPS_PASSIVES";
                                    while (context.Variables.GetByName(varName) != null)
                                        varName = StringHelper.CreateNewName(varName, true);
                                    (model as GridQuestionModel).PassivesVariable = varName;
                                }

                                // Same name search, starting from the detractors base name.
                                if (q.Type.Name == QuestionTypes.NetPromoter.ToString() && (model as GridQuestionModel).DetractorsVariable == null)
                                {
                                    var varName = "NPS_DETRACTORS";
                                    while (context.Variables.GetByName(varName) != null)
                                        varName = StringHelper.CreateNewName(varName, true);
                                    (model as GridQuestionModel).DetractorsVariable = varName;
                                }

                            }
                            break;

                        case "Description":
                            {
                                view = "_DescriptionEditor";
                                model = new DescriptionQuestionModel(context, q, defaultLanguage);
                            }
                            break;

                        case "RespondentMetaData":
                            {
                                view = "_RespondentMetaDataEditor";
                                model = new RespondentMetaDataModel(context, q, defaultLanguage);
                            }
                            break;

                        case "RespondentLanguage":
                        case "RespondentTimeZone":
                            {
                                view = "_SystemChoiceEditor";
                                model = new SystemChoiceQuestionModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;

                        case "Timer":
                            {
                                view = "_TimerEditor";
                                model = new TimerModel(context, q, defaultLanguage);
                            }
                            break;
                        case "Signature":
                            {
                                view = "_SignatureEditor";
                                model = new SignatureQuestionModel(context, q, defaultLanguage);
                            }
                            break;
                        case "TextHighlighter":
                            {
                                view = "_TextHighlighterEditor";
                                context.EagerLoadVariables(q.Id);
                                model = new TextHighlighterQuestionModel(context, q, new JsonSkipLogicConverter(context), defaultLanguage);
                            }
                            break;

                        case "HeatMap":
                            {
                                view = "_HeatMapEditor";
                                context.EagerLoadVariables(q.Id);
                                model = new HeatMapModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;
                        case "SecuredTemporaryVariable":
                            {
                                view = "_SecuredTemporaryVariableEditor";
                                model = new SecuredTemporaryVariableQuestionModel(context, q, defaultLanguage);
                            }
                            break;
                        case "Carrousel":
                            {
                                view = "_CarrouselEditor";
                                context.EagerLoadVariables(q.Id);
                                model = new CarrouselQuestionModel(context, q, new JsonSkipLogicConverter(context), defaultLanguage);
                            }
                            break;

                    }
                }

                // Both branches return null when no model was built, so a missing question or an
                // unknown type yields a null result.
                if (!getStructureView)
                    return model != null ? new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "Editors/" + view, model)) : null;
                else
                    return model != null ? PartialView("EditorsStructure/" + view, model) : null;
            }
        }

        /// <summary>
        /// Builds the advanced settings editor in the same way as GetQuestionEditor, with its own
        /// type-to-view map and the AdvanceEditors/ and AdvanceEditorsStructure/ folders. Types
        /// without a case here, such as RespondentMetaData or SecuredTemporaryVariable, get a null
        /// result.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ViewQuestionnaire)]
        public ActionResult GetQuestionAdvanceEditor(int surveyId, int questionId, bool getStructureView = false)
        {
            string view = string.Empty;
            object model = null;

            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                IQuestion q = context.Questions.GetById(questionId);

                if (q != null)
                {
                    string defaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;

                    switch (q.Type.Name)
                    {
                        case "AutoComplete":
                            {
                                view = "_AutoCompleteAdvanceEditor";
                                model = new AutoCompleteQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;
                        case "DropDownList":
                        case "CheckBox":
                        case "ImageSelector":
                        case "RadioButton":
                        // Respondent language and time zone questions share the choice advance
                        // editor, whereas in the main editor they have a system-choice view of
                        // their own.
                        case "RespondentLanguage":
                        case "RespondentTimeZone":
                            {
                                view = "_ChoiceAdvanceEditor";
                                model = new ChoiceQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;
                        case "ImageAreaEvaluator":
                        case "ImageAreaSelector":
                            {
                                view = "_ImageAreaSelectorAdvanceEditor";
                                model = new ImageAreaSelectorQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;
                        case "HeatMap":
                            {
                                view = "_HeatMapAdvanceEditor";
                                model = new HeatMapQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;

                        case "Slider":
                            {
                                view = "_SliderAdvanceEditor";
                                model = new SliderQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;

                        case "OpenEndAnswer":
                        case "EmailAddressAnswer":
                        case "RespondentEmail":
                        case "RespondentPhone":
                        case "TextAnswer":
                            {
                                view = "_TextAdvanceEditor";
                                // Text-like types get their first variable with a choice list, or
                                // else their first variable that is not open-ended. When the
                                // question has neither, null is passed.
                                model = new TextQuestionAdvanceModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;

                        case "DateTimeAnswer":
                            {
                                view = "_DateAdvanceEditor";
                                model = new DateQuestionAdvanceModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;

                        case "NumericAnswer":
                            {
                                view = "_NumericAdvanceEditor";
                                model = new NumericQuestionAdvanceModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;

                        case "CardSort":
                            {
                                view = "_CardSortAdvanceEditor";
                                model = new CardSortQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;

                        case "DrillDown":
                            {
                                view = "_DrillDownAdvanceEditor";
                                model = new DrillDownQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;

                        case "CustomQuestion":
                            {
                                view = "_CustomAdvanceEditor";
                                // This model and the Description and Signature models below are
                                // built from the question alone, without the context.
                                model = new CustomQuestionAdvanceModel(q, defaultLanguage);
                            }
                            break;
                        case "DragDropRanking":
                        case "NumericRanking":
                            {
                                view = "_RankingAdvanceEditor";
                                model = new RankingAdvanceEditor(context, q, defaultLanguage);
                            }
                            break;

                        case "LookupTable":
                            {
                                view = "_LookupTableAdvanceEditor";
                                model = new LookupTableQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;

                        case "FileUpload":
                            {
                                view = "_FileUploadAdvanceEditor";
                                model = new FileUploadQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;

                        case "RunningTotal":
                        case "NetPromoter":
                        case "ImageChoiceGrid":
                        case "ChoiceGrid":
                        case "HybridGrid":
                            {
                                view = "_GridAdvanceEditor";
                                model = new GridQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;

                        case "StarRatingGrid":
                            {
                                view = "_StarRatingAdvanceEditor";
                                model = new StarRatingQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;

                        case "Description":
                            {
                                view = "_DescriptionAdvanceEditor";
                                model = new DescriptionAdvanceModel(q);
                            }
                            break;

                        case "Timer":
                            {
                                view = "_TimerAdvanceEditor";
                                model = new TimerQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;

                        case "Signature":
                            {
                                view = "_SignatureAdvanceEditor";
                                model = new SignatureAdvanceModel(q, defaultLanguage);
                            }
                            break;

                        case "TextHighlighter":
                            {
                                view = "_TextHighlighterAdvanceEditor";
                                model = new TextHighlighterAdvanceModel(context, q, EagerLoadFirstVariable(context, q), defaultLanguage);
                            }
                            break;

                        case "Carrousel":
                            {
                                view = "_CarrouselAdvanceEditor";
                                model = new CarrouselQuestionAdvanceModel(context, q, defaultLanguage);
                            }
                            break;
                    }
                }

                // Null is returned when no model was built; otherwise the result depends on
                // getStructureView, as in the main editor.
                if (!getStructureView)
                    return model != null ? new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "AdvanceEditors/" + view, model)) : null;
                else
                    return model != null ? PartialView("AdvanceEditorsStructure/" + view, model) : null;


            }
        }

        /// <summary>
        /// Prefers the first variable that has a choice list and loads that list's choices through
        /// ChoiceListId. Otherwise it falls back to the first variable that is not open-ended, with
        /// no loading. Returns null when the question has no variables or only open-ended ones
        /// without a choice list.
        /// </summary>
        private IVariable EagerLoadFirstVariable(IQuestionnaireContext context, IQuestion question)
        {
            IVariable variable = question.Variables.FirstOrDefault(x => x.ChoiceList != null);
            if (variable != null)
                context.EagerLoadChoices(variable.ChoiceListId.Value);
            else
                variable = question.Variables.FirstOrDefault(x => x.VariableTypeEnum != VariableType.OpenEnd);

            return variable;
        }

        /// <summary>
        /// Loads the choices of every choice list used by the question's variables. Each list is
        /// loaded once even when several variables share it, because Distinct compares the list
        /// objects. A null question does nothing.
        /// </summary>
        private void EagerLoadVariables(IQuestionnaireContext context, IQuestion question)
        {
            if (question != null)
            {
                var ids = question.Variables.Where(x => x.ChoiceList != null).Select(x => x.ChoiceList).Distinct();
                foreach (IChoiceList cl in ids)
                {
                    context.EagerLoadChoices(cl.Id);
                }
            }

        }

        #endregion

        /// <summary>
        /// Renders the question's revision section as a string inside JSON. Returns null when the
        /// question is not found.
        /// </summary>
        public JsonNetActionResult GetQuestionRevision(int surveyId, int questionId)
        {
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Context.Session.User.Id))
            {
                IQuestion q = context.Questions.GetById(questionId);

                if (q != null)
                {
                    return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "Controls/_RevisionSection", new QuestionRevisionModel(q)));
                }
            }

            return null;


        }
    }

}
