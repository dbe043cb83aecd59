/*
 * Implements the JSON endpoints of the questionnaire editor for questions and block items. They
 * rename a question and its variable, move block items between blocks and reorder them, replace a
 * question action or its ask and skip logic, render question HTML, delete items and logic, and
 * switch questions on or off. Each action opens a questionnaire context for the session's client,
 * the survey and the current user. It changes entities through that context's repositories and
 * ends with one SaveChanges call. Several actions rebuild the question index (DeleteIndex, then
 * CreateIndexedQuestionProperties) and call UpdateQuestionReferences before saving. Moves reparent
 * items in one context and set positions in a second one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Indexers;
using Evsano.API.SAT;
using Evsano.Model.ClientDatabase;
using Evsano.Model.SAT.Converters;
using A4Survey.Areas.Survey.Models;
using TelvoTia.Areas.Survey.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Newtonsoft.Json;
using Torrira.Business.DataProcessing;
using Torrira.Diagnostic;
using Torrira.SAT.BLL;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Manager;

namespace A4Survey.Controllers.Survey.Edit
{
    public partial class QuestionnaireController : Controller
    {
        /// <summary>
        /// Renames a question once the name has passed ValidatedQuestionName. For a single-variable
        /// question, or a NetPromoter question under S2 with exactly one variable, it also renames
        /// that variable. The response holds the validated name, so the client can show the form
        /// that was actually stored. A null result means the id matched no question.
        /// </summary>
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult UpdateQuestionName(int surveyId, int id, string name)
        {
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(this.Context.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    var question = context.Questions.GetById(id);
                    if (question != null)
                    {
                        var originalName = question.Name;

                        // The validated value replaces the caller's input, so the comparison, the
                        // duplicate check, the change log and the response all use the normalized
                        // name.
                        name = context.Questions.ValidatedQuestionName(name);

                        // An unchanged name skips the index rebuild, the change log and the save,
                        // but the action still reports success.
                        if (originalName != name)
                        {
                            // The duplicate check runs before the name is assigned, so a clash
                            // leaves the question as it was.
                            if (context.Questions.CheckQuestionNameExists(question, name))
                                throw (new ItemAlreadyExistsException(typeof(IQuestion), name));

                            question.Name = name;

                            // The NetPromoter branch only applies when the context uses S2 and the
                            // question has exactly one variable; any other multi-variable question
                            // keeps its variable names.
                            if (question.Type.IsSingleVariable || (question.Type.Name == "NetPromoter" && context.UseS2 && question.Variables.Count() == 1))
                            {
                                var entity = question.Variables.FirstOrDefault();
                                if (entity != null)
                                {
                                    // Ensure this variable's name is not going to conflict with another
                                    var variable = context.Variables.GetByName(question.Block.QuestionnaireId, name);
                                    // A variable with this name is allowed if it already belongs
                                    // to this question, so only a variable owned by another
                                    // question blocks the rename.
                                    if (variable != null && variable.QuestionId != question.Id)
                                    {
                                        throw (new ItemAlreadyExistsException(typeof(IVariable), name));
                                    }

                                    // Rename variable
                                    entity.Name = name.ToUpper();

                                    // update labels
                                    if (question.Type.Name == "NetPromoter" && context.UseS2 && question.Variables.Count() == 1)
                                    {
                                        // For NetPromoter the grid's first variable row is given
                                        // the new name, not the upper-cased one, and rows and
                                        // columns are saved back through GridQuestionManager so
                                        // the labels follow the rename.
                                        var grid = new GridWrapper(context, question, base.Context.Session.Language);
                                        var row = grid.Rows.OfType<VariableRow>().FirstOrDefault();
                                        row.VariableNames = new string[] { name };
                                        var gridQuestionManager = new GridQuestionManager();
                                        gridQuestionManager.SaveRowsAndColumns(context, question, base.Context.Session.Language, grid.Rows, grid.Columns);
                                    }
                                }
                            }

                            // The old index entry is removed before the new one is built, so the
                            // indexed properties reflect the new name.
                            context.Questions.DeleteIndex(question);
                            using (var indexer = new QuestionIndexer(context))
                                indexer.CreateIndexedQuestionProperties(question);

                            // The change log keeps the original name both as its own value and
                            // inside the rename token, next to the new name.
                            context.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Question, question.Id, originalName, $"##ChangeLog_QuestionRename:{originalName};{name}##");
                            context.SaveChanges();
                        }
                        return new JsonNetActionResult(new { success = true, name }, true);
                    }
                }
                // Reached only when GetById returns null; no change is made.
                return null;
            }
            catch (Exception ex)
            {
                // Expected validation errors, such as a duplicate name, are rethrown without being
                // logged; all other exceptions are logged first.
                if (IsQuestionValidationException(ex) == false)
                {
                    Logger.Error(ex, $"Exception while updating question name {id} '{name}', error: {ex.Message}");
                }
                throw (ex);
            }
        }

        /// <summary>
        /// Hands the renaming of the question's underlying variables to the variables repository in
        /// the session language. It reports success whether or not the question was found.
        /// </summary>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult RenameQuestionUnderlyingVariables(int surveyId, int id, string name)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(this.Context.Session.ClientId, surveyId, this.Context.Session.User.Id))
            {
                var question = context.Questions.GetById(id);
                if (question != null)
                    context.Variables.RenameQuestionUnderlyingVariables(question, name, this.Context.Session.Language);
            }
            return new JsonNetActionResult(new { success = true }, true);
        }
        /// <summary>
        /// Lists the exception types that count as expected, user-facing validation failures.
        /// UpdateQuestionName uses it to decide whether to log an error before rethrowing.
        /// </summary>
        private bool IsQuestionValidationException(Exception ex)
        {
            return ex is ApplicationException
                || ex is ItemAlreadyExistsException
                || ex is TorriraTranslatableException
                || ex is Evsano.API.Exceptions.InvalidSyntaxException
                || ex is Evsano.API.Exceptions.SkipLogicSyntaxException
                || ex is RandomizationReferenceException
                || ex is QuestionSkipLogicReferenceException
                || ex is QuestionActionReferenceException
                || ex is QuestionSettingReferenceException
                || ex is Evsano.API.Exceptions.BlockSkipLogicReferenceException
                || ex is Evsano.API.Exceptions.QuestionSynchronizedWithException
                || ex is InvalidActionPropertyException
                || ex is InvalidActionPropertyFormulaException;
        }

        /// <summary>
        /// Move the block item to the block specified.
        /// The blockItemId can correspond to a Block, a Question, or a HeaderInformation
        /// </summary>
        /// <exception cref="ApplicationException">Throws an exception blanketing all exceptions.</exception>
        /// <param name="blockItemId">Identifies the entity to be moved</param>
        /// <param name="currentBlockId">The BlockId the entity is currently associated to</param>
        /// <param name="destinationBlockId">The BlockId the entity should be moved to</param>
        /// <param name="previousBlockItemId">The BlockItemId that the entity should be positioned after</param>
        /// <param name="nextBlockItemId">The BlockItemId that the entity should be positioned before</param>
        /// <param name="moveUp">Should it be positioned before or after the block item</param>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult MoveBlockItem(int surveyId, int blockItemId, int currentBlockId, int destinationBlockId, int? previousBlockItemId, int? nextBlockItemId, bool moveUp)
        {
            // When the blocks differ, the item is reparented in a context that is disposed first.
            // A second context then loads the item again and sets its position.
            try
            {
                // If source and destination blocks are the same, the reparenting step is skipped
                // and only the position changes.
                if (currentBlockId != destinationBlockId)
                {
                    using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                    {
                        var blockItem = context.Blocks.GetBlockItemById(blockItemId);
                        var destinationBlock = context.Blocks.GetById(destinationBlockId);

                        // A missing destination block raises a generic exception, which the catch
                        // below turns into an ApplicationException carrying the same message.
                        if (destinationBlock == null)
                        {
                            throw new Exception($"Move question to different block exception. ClientId {StateManagement.Context.Current.Session.ClientId}, QuestionnaireId {surveyId}, BlockId {destinationBlockId}, QuestionId {blockItemId}");
                        }

                        // Only questions go through the integrity check on their current block
                        // before leaving it; blocks and header items are moved without it.
                        if (blockItem is IQuestion)
                        {
                            context.Blocks.VerifyBlockIntegrityBeforeMovingQuestion(blockItem.Block, (IQuestion)blockItem);
                        }
                        context.Questions.MoveBlockItemToBlock(blockItem.Id, destinationBlock.Id);
                    }
                }

                // move up
                using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    var blockItem = context.Blocks.GetBlockItemById(blockItemId);

                    // If the previous item sits at 3, the moved item is given 4, and
                    // MoveDownAllUnder is called on the previous item to make room after it. The
                    // position is read before that call.
                    if (previousBlockItemId != null)
                    {
                        var previousBlockItem = context.Blocks.GetBlockItemById(previousBlockItemId.Value);
                        var position = previousBlockItem.Position + 1;
                        EntitySortingHelper.MoveDownAllUnder(previousBlockItem, 1);
                        blockItem.Position = position;
                    }
                    // move down
                    else if (nextBlockItemId != null)
                    {
                        // If the next item sits at 5, MoveDownAllUnder runs on it, it moves to 6,
                        // and the moved item takes 5, directly in front of it.
                        var nextBlockItem = context.Blocks.GetBlockItemById(nextBlockItemId.Value);
                        EntitySortingHelper.MoveDownAllUnder(nextBlockItem, 1);
                        nextBlockItem.Position += 1;
                        blockItem.Position = nextBlockItem.Position - 1;
                    }

                    context.SaveChanges();

                    // The client receives the final position of the moved item.
                    return new JsonNetActionResult(new
                    {
                        position = blockItem.Position,
                    }, true);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // The exception is logged in full, but only its message goes back to the caller.
                throw new System.ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Moves several block items into one block and orders them. The first context reparents
        /// every item whose BlockId differs from the target block. The second context places the
        /// items at the anchor item, above it or below it according to moveLocation, or numbers
        /// them from zero if there is no anchor.
        /// </summary>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult MoveSelectedItems(int surveyId, int[] blockItemIds, int moveToBlockId, string moveLocation, int? moveToBlockItemId)
        {
            int position;
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    var moveToBlock = context.Blocks.GetById(moveToBlockId);
                    if (moveToBlock == null)
                    {
                        throw new Exception($"Move selected question to different block exception. ClientId {StateManagement.Context.Current.Session.ClientId}, QuestionnaireId {surveyId}, BlockId {moveToBlockId}");
                    }
                    // Items already in the target block are not reparented, but they are still
                    // repositioned in the second phase.
                    foreach (var selectedItemId in blockItemIds)
                    {
                        var blockItem = context.Blocks.GetBlockItemById(selectedItemId);
                        if (blockItem.BlockId != moveToBlockId)
                        {
                            if (blockItem is IQuestion)
                            {
                                context.Blocks.VerifyBlockIntegrityBeforeMovingQuestion(blockItem.Block, (IQuestion)blockItem);
                            }
                            context.Questions.MoveBlockItemToBlock(blockItem.Id, moveToBlock.Id);
                        }
                    }
                }

                // SAT - Data: .1285
                using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    var moveToBlock = context.Blocks.GetById(moveToBlockId);

                    // With no anchor id, the selected items are renumbered from zero in array
                    // order.
                    IBlockItem moveToBlockItem = moveToBlockItemId != null ? context.Blocks.GetBlockItemById(moveToBlockItemId.Value) : null;



                    // moveLocation is matched against the MoveTo names; Below is the only value
                    // that changes the placement.
                    var moveSelection = EntitySortingHelper.MoveTo.Over;
                    Enum.TryParse<EntitySortingHelper.MoveTo>(moveLocation, out moveSelection);

                    position = 0;
                    foreach (var selectedItemId in blockItemIds)
                    {
                        var blockItem = context.Blocks.GetBlockItemById(selectedItemId);
                        if (blockItem == null)
                        {
                            // Ids that no longer resolve are skipped and do not take up a number
                            // in the zero-based sequence.
                            continue;
                        }

                        if (moveToBlockItem == null)
                        {
                            // With no anchor, items passed as 7, 3 and 9 get positions 0, 1 and 2
                            // in that order.
                            blockItem.Position = position++;
                            continue;
                        }
                        // The item takes the anchor's slot, and the anchor and everything under it
                        // shift down by one. With Over the same anchor stays, so an anchor at 4
                        // puts the first item at 4 and the second at 5, keeping the selection
                        // order.
                        blockItem.Position = moveToBlockItem.Position;

                        EntitySortingHelper.MoveDownAllUnder(moveToBlockItem, 1);
                        moveToBlockItem.Position++;

                        // For Below, Swap is applied to the moved item and the anchor. The moved
                        // item then becomes the anchor, so the next selected item is placed after
                        // it and the selection order is kept.
                        if (moveSelection == EntitySortingHelper.MoveTo.Below)
                        {
                            EntitySortingHelper.Swap(blockItem, moveToBlockItem);
                            moveToBlockItem = blockItem;
                        }
                    }

                    context.SaveChanges();
                }
                // SAT - Data: .1285 - End
                return new JsonNetActionResult(true, true);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // The error is logged, and only its message is rethrown as a plain Exception.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Replaces one question action with the one described by the JSON. The action keeps its
        /// stored position. After the index and references are refreshed, the updated logic banner
        /// is rendered as HTML for the client.
        /// </summary>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult UpdateAction(int surveyId, int questionId, string actionObject)
        {
            try
            {
                var partialView = string.Empty;
                using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    var converter = new JsonActionConverter(context);

                    // JsonActionConverter is built from the context, so it turns the JSON into an
                    // IQuestionAction tied to this questionnaire.
                    var questionAction = JsonConvert.DeserializeObject<IQuestionAction>(actionObject, converter);
                    var question = context.Questions.GetById(questionId);
                    var currentAction = context.QuestionActions.GetById(questionAction.Id);

                    //Maintain the position of the action
                    questionAction.Position = currentAction.Position;

                    //based on whether its prioAction or PostAction(test/take): testing test action will cause validation problem of availability of var from taken 
                    if (question != null && currentAction != null)
                    {
                        // Whether the stored action is a pre-load action decides which list gets
                        // the replacement: the pre-load list if so, the post-answer list if not.
                        // The other list is passed empty.
                        var isNoVarAction = currentAction is IQuestionPreLoadAction;
                        context.QuestionActions.SetQuestionActions(question
                            , isNoVarAction ? new[] { questionAction } : Enumerable.Empty<IQuestionAction>()
                            , !isNoVarAction ? new[] { questionAction } : Enumerable.Empty<IQuestionAction>()
                        );
                    }

                    // The index is rebuilt and references are updated before saving, so
                    // action-driven properties and references match the new action.
                    context.Questions.DeleteIndex(question);
                    using (var indexer = new QuestionIndexer(context))
                        indexer.CreateIndexedQuestionProperties(question);

                    this.UpdateQuestionReferences(context, question);

                    context.SaveChanges();
                    if (questionAction != null)
                    {
                        // BranchTo and ExitSurvey actions are shown under the branch-rules title;
                        // every other action type is shown under advanced logic.
                        var title = questionAction.Action == QuestionActionType.BranchTo || questionAction.Action == QuestionActionType.ExitSurvey
                            ? Resources.Labels.BranchRules
                            : Resources.Labels.AdvancedLogic;
                        var actions = new List<LogicDisplay>
                        {
                            new LogicDisplay(questionAction.Id, questionAction.Action.ToString(),
                                Resources.Types.ResourceManager.GetString(questionAction.Action.ToString()),
                                context.QuestionActions.GetActionSummary(questionAction),
                                currentAction is IQuestionPreLoadAction,
                                context.QuestionActions.GetActionReferencialValue(questionAction))
                        };

                        // The prefix is hidden when the question has anything other than exactly
                        // one action of the same kind, pre-load or post-answer, as the edited one.
                        actions.First().HidePrefix = currentAction is IQuestionPreLoadAction
                            ? question.PreLoadActions.Count() != 1
                            : question.PostAnswerActions.Count() != 1;
                        // The rendered banner is returned as the view string; it stays empty if no
                        // action was deserialized.
                        partialView = AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "Logic/_LogicBanner",
                            new LogicBannerModel(surveyId, actions, title));
                    }
                }

                return new JsonNetActionResult(new
                {
                    view = partialView
                }, true);
            }
            catch (Exception e)
            {
                // Errors are not logged here; only the message is rethrown as an
                // ApplicationException.
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Replaces a question's ask logic and then its skip logic from two JSON payloads. For
        /// each, EnsureLogicCreated runs before SetSkipLogic, so the question's logic property is
        /// read after any missing logic structure has been created.
        /// </summary>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult UpdateSkipLogic(int surveyId, int questionId, string askLogicData, string skipLogicData)
        {
            try
            {
                var partialView = string.Empty;
                using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    // One converter, bound to the context, serves both payloads.
                    var converter = new JsonSkipLogicConverter(context);

                    var question = context.Questions.GetById(questionId);
                    if (question != null)
                    {
                        var askLogic = JsonConvert.DeserializeObject<ISkipLogic>(askLogicData, converter);
                        this.EnsureLogicCreated(context, question, askLogic, question.AskQuestionLogic
                             , (q) =>
                             {
                                 context.Questions.CreateAskLogic(q);
                             }
                             , (q, a) =>
                             {
                                 context.SkipLogics.AddQuestionAskLogicChangeLog(q, a);
                             });
                        // The interface type and the question name are passed along with the
                        // target logic to tell SetSkipLogic which kind of logic it is writing.
                        context.SkipLogics.SetSkipLogic(question.AskQuestionLogic, askLogic, typeof(IQuestionAskLogic), question.Name);

                        var skipLogic = JsonConvert.DeserializeObject<ISkipLogic>(skipLogicData, converter);
                        this.EnsureLogicCreated(context, question, skipLogic, question.SkipQuestionLogic
                            , (q) =>
                            {
                                context.Questions.CreateSkipLogic(q);

                            }
                            , (q, s) =>
                            {
                                context.SkipLogics.AddQuestionSkipLogicChangeLog(q, s);
                            });
                        context.SkipLogics.SetSkipLogic(question.SkipQuestionLogic, skipLogic, typeof(ISkipQuestionLogic), question.Name);
                        this.UpdateQuestionReferences(context, question);
                        context.SaveChanges();

                        // The banner is rendered only if at least one logic structure exists
                        // afterwards; otherwise the view string stays empty.
                        if (question.AskQuestionLogic != null || question.SkipQuestionLogic != null)
                        {
                            partialView = AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "Logic/_QuestionSkipLogicBanner",
                                new SkipLogicBannerModel(question));
                        }
                    }
                }

                return new JsonNetActionResult(new
                {
                    view = partialView
                }, true);
            }
            catch (Exception e)
            {
                // As with UpdateAction, the error is not logged and only its message is rethrown.
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Creates the question's logic structure only when the incoming logic is visual or has at
        /// least one condition and none exists yet. It saves right away, so the new structure is
        /// stored before the caller writes into it.
        /// </summary>
        private void EnsureLogicCreated(IQuestionnaireContext context, IQuestion question, ISkipLogic source, ISkipLogic destination, Action<IQuestion> createLogic, Action<IQuestion, ISkipLogic> addChangeLog)
        {
            // Skip logic is a special condition since if the user selects 'Always Skip', it will just be blank
            // The '!logic.Count() > 0' check ensures that we create it in the case that the user selects 'Always Skip' 
            // Assigned Saturn D-41099: SAT - Data: If logic value is empty, then don't create logic structure. Ends
            if (source != null && (source.SkipLogicSyntaxType == SkipLogicSyntaxType.Visual || source.SkipLogicConditions.Count() > 0))
            {
                // destination is the value the caller read before this call, so it is null exactly
                // when the question had no logic of this kind yet.
                if (destination == null)
                {
                    createLogic(question);
                    context.SaveChanges();
                }
            }

            // A change-log entry is added for every non-null payload, whether or not a structure
            // was created.
            if (source != null) { addChangeLog(question, source); }
        }

        /// <summary>
        /// Returns rendered HTML for each requested question in the survey's default language. Ids
        /// that match no question are left out, and the remaining entries keep the request order
        /// with the id echoed as given.
        /// </summary>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ViewQuestionnaire)]
        public JsonNetActionResult GetQuestionsContent(int surveyId, IList<string> questionIds)
        {
            try
            {
                var result = new List<object>();
                using (var context = ContextProvider.GetQuestionnaireContext(this.Context.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    var defaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                    foreach (var questionId in questionIds)
                    {
                        // A non-numeric id makes int.Parse throw, which ends the whole request in
                        // the catch below.
                        var question = context.Questions.GetById(int.Parse(questionId));
                        if (question != null)
                        {
                            var htmlString = QuestionnaireHelpers.RenderQuestion(question, defaultLanguage);
                            result.Add(new
                            {
                                id = questionId,
                                content = htmlString.ToHtmlString()
                            });
                        }
                    }

                    return new JsonNetActionResult(result, true);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at info level and reported to the client as HTTP status 506
                // with the message.
                Logger.Info(ex.Message);
                throw new HttpException(506, ex.Message);
            }
        }

        /// <summary>
        /// Delete the element. Could be a question, block, or header information
        /// </summary>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult DeleteBlockItems(int surveyId, int[] blockItemIds, IntegrityCheckType checkType)
        {
            // Deletes each selected block item through the blocks repository with the given
            // integrity check type. The message list is replaced on each deleted item, so the
            // response carries the messages from the last item found.
            var messageSuccess = new List<string>();
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(A4Survey.StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {

                    foreach (var selectedItemId in blockItemIds)
                    {
                        var blockItem = context.Blocks.GetBlockItemById(selectedItemId);
                        if (blockItem != null)
                        {
                            messageSuccess = context.Blocks.DeleteBlockItem(blockItem, checkType);
                            // AddAdvanceSettingMessage receives the current message list together
                            // with the check type.
                            AddAdvanceSettingMessage(messageSuccess, checkType);
                        }
                    }

                    // With the Conflicts check type, the changes tracked in this context are not
                    // saved.
                    if (checkType != IntegrityCheckType.Conflicts)
                    {
                        context.SaveChanges();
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
                MessageSuccess = messageSuccess
            }, true);
        }

        /// <summary>
        /// Sets the Active flag on every listed question and saves once for the whole batch.
        /// </summary>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult ActivateDeactivateQuestions(int surveyId, int[] questionIds, bool activate)
        {
            try
            {
                // A null or empty id list returns success false without opening a context.
                if (questionIds == null || !questionIds.Any())
                {
                    return new JsonNetActionResult(new { success = false }, true);
                }

                using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    foreach (var id in questionIds)
                    {
                        var question = context.Questions.GetById(id);
                        question.Active = activate;
                    }
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new Exception(ex.Message);
            }

            return new JsonNetActionResult(new { success = true }, true);
        }

        /// <summary>
        /// Removes both the ask logic and the skip logic of a question and refreshes its
        /// references. blockItemId is looked up as a question id; if nothing matches, nothing is
        /// changed and the same null payload is returned.
        /// </summary>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult DeleteSkipLogic(int surveyId, int blockItemId)
        {
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    var question = context.Questions.GetById(blockItemId);
                    if (question != null)
                    {
                        context.SkipLogics.Delete(question.AskQuestionLogic);
                        context.SkipLogics.Delete(question.SkipQuestionLogic);
                        this.UpdateQuestionReferences(context, question);
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new Exception(ex.Message);
            }

            return new JsonNetActionResult(null, true);
        }


        /// <summary>
        /// Removes a block's skip logic; an unknown block id changes nothing and still returns a
        /// null payload.
        /// </summary>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult DeleteBlockSkipLogic(int surveyId, int blockId)
        {
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    var block = context.Blocks.GetById(blockId);
                    if (block != null)
                    {
                        context.SkipLogics.Delete(block.SkipLogic);
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new Exception(ex.Message);
            }

            return new JsonNetActionResult(null, true);
        }

        /// <summary>
        /// Deletes one question action. For a ComputeVariable action it also checks the integrity
        /// of the variable it computes and rebuilds the question index. The response carries that
        /// variable's id, or null for other action types.
        /// </summary>
        [SurveyAuthorizationFilter(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult DeleteActionLogic(int surveyId, int actionId)
        {
            IVariable variable = null;
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, surveyId, this.Context.Session.User.Id))
                {
                    var questionAction = context.QuestionActions.GetById(actionId);
                    // The owning question is looked up by action id separately, because the action
                    // alone does not give it here.
                    var question = context.Questions.GetQuestionByActionId(surveyId, actionId);
                    if (questionAction != null)
                    {
                        var isComputeAction = questionAction.Action == Evsano.API.Enums.QuestionActionType.ComputeVariable;
                        if (isComputeAction)
                        {
                            // The variable is found by the name stored in the action's
                            // VariableName property. The integrity check on it runs before the
                            // action is deleted.
                            variable = context.Variables.GetByName(surveyId, questionAction.GetPropertyValue(ComputeVariableProperties.VariableName));
                            context.VerifyQuestionnaireIntegrityBeforeDelete(surveyId, null, Enumerable.Empty<int>(), new[] { variable });
                        }
                        context.QuestionActions.Delete(questionAction);

                        // Only compute actions trigger a reindex, because they are the ones tied
                        // to a variable.
                        if (isComputeAction)
                        {
                            context.Questions.DeleteIndex(question);
                            using (var indexer = new QuestionIndexer(context))
                                indexer.CreateIndexedQuestionProperties(question);
                        }
                        // References are refreshed only when an owning question was found for the
                        // action.
                        if (question != null)
                        {
                            this.UpdateQuestionReferences(context, question);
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

            return new JsonNetActionResult(variable?.Id, true);
        }
    }
}
