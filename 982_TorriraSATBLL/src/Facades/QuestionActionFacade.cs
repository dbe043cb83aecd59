/*
 * Manages the actions attached to survey questions, which run either before a question loads or
 * after it is answered: creating them, validating and saving edits, deleting them with their
 * computed variables, and building display summaries. SetQuestionActions is the main save path. It
 * checks the license, then feeds each incoming list through UpdateActions, which either loads or
 * creates each target action, validates its properties and expressions, and copies its values. It
 * then deletes persisted actions that were not resubmitted. Last, it calls stored procedures to
 * move actions between the pre-load and post-answer kinds. Every change is recorded through the
 * questionnaire context's change log, and entities are added or removed through the shared unit of
 * work.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Enums.Client;
using Evsano.API.Exceptions;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Panel;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Model.ClientDatabase;
using Newtonsoft.Json;
using Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Torrira.SAT.DAL.Entities;
using Torrira.SurveyEngine.Parser;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SAT.BLL.Facades
{
	/// <summary>
	/// Facade over question actions that uses both the unit of work (repositories) and the
	/// questionnaire context (skip logic, variables, questions, change log).
	/// </summary>
	public class QuestionActionFacade : EntityFacade<IQuestionAction>, IQuestionActionFacade
	{
		/// <summary>
		/// Supplies fresh pre-load action entities; CreatePreLoadAction fills them in.
		/// </summary>
		private IEntityBuilder<IQuestionPreLoadAction> _preLoadActionBuilder;
		/// <summary>
		/// Supplies fresh post-answer action entities; CreatePostAnswerAction fills them in.
		/// </summary>
		private IEntityBuilder<IQuestionPostAnswerAction> _postAnswerActionBuilder;

		public QuestionActionFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context, IEntityBuilder<IQuestionPreLoadAction> _preLoadActionBuilder, IEntityBuilder<IQuestionPostAnswerAction> _postAnswerActionBuilder)
			: base(_unitOfWork, _context)
		{
			this._preLoadActionBuilder = _preLoadActionBuilder;
			this._postAnswerActionBuilder = _postAnswerActionBuilder;
		}

		/// <summary>
		/// An execution condition is created only for a non-empty condition string, and its Syntax
		/// is then set to that string. A null or empty condition leaves ExecutionCondition as null.
		/// </summary>
		public IQuestionPreLoadAction CreatePreLoadAction(QuestionActionType actionType, IQuestion question, string condition)
		{
			var preLoadAction = CreatePreLoadAction(actionType, question, !string.IsNullOrEmpty(condition));

			if (preLoadAction.ExecutionCondition != null)
			{
				preLoadAction.ExecutionCondition.Syntax = condition;
			}

			return preLoadAction;
		}

		/// <summary>
		/// Position is the question's current pre-load action count, so a question with 3 such
		/// actions gives the new one position 3, placing it after them. Condition starts empty, and
		/// the change-log text has the form "##key:questionName;localizedActionType##". The action
		/// is not added to the question here; callers such as SetQuestionActions do that.
		/// </summary>
		public IQuestionPreLoadAction CreatePreLoadAction(QuestionActionType actionType, IQuestion question, bool createExecutionCondition)
		{
			var preLoadAction = _preLoadActionBuilder.Build();

			preLoadAction.Action = actionType;
			preLoadAction.Question = question;
			preLoadAction.Position = question.PreLoadActions.Count();
			preLoadAction.Condition = String.Empty;

			if (createExecutionCondition)
			{
				preLoadAction.ExecutionCondition = context.SkipLogics.CreateQuestionActionExecutionCondition(question, preLoadAction);
			}

			context.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Question, question.Id, question.Name, string.Concat("##ChangeLog_QuestionPreLoadActionCreate:", question.Name, ";", Types.ResourceManager.GetString(actionType.ToString()), "##"));

			return preLoadAction;
		}

		/// <summary>
		/// Mirrors the string overload of CreatePreLoadAction: an execution condition with this
		/// syntax exists only when the condition is non-empty.
		/// </summary>
		public IQuestionPostAnswerAction CreatePostAnswerAction(QuestionActionType actionType, IQuestion question, string condition)
		{
			var postAnswerAction = CreatePostAnswerAction(actionType, question, !string.IsNullOrEmpty(condition));

			if (postAnswerAction.ExecutionCondition != null)
			{
				postAnswerAction.ExecutionCondition.Syntax = condition;
			}

			return postAnswerAction;
		}

		/// <summary>
		/// Same steps as the pre-load builder, but the position counts the question's post-answer
		/// actions and the change-log key is the post-answer create entry.
		/// </summary>
		public IQuestionPostAnswerAction CreatePostAnswerAction(QuestionActionType actionType, IQuestion question, bool createExecutionCondition)
		{
			var postAnswerAction = _postAnswerActionBuilder.Build();

			postAnswerAction.Action = actionType;
			postAnswerAction.Question = question;
			postAnswerAction.Position = question.PostAnswerActions.Count();
			postAnswerAction.Condition = string.Empty;

			if (createExecutionCondition)
			{
				postAnswerAction.ExecutionCondition = context.SkipLogics.CreateQuestionActionExecutionCondition(question, postAnswerAction);
			}

			context.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Question, question.Id, question.Name, string.Concat("##ChangeLog_QuestionPostAnswerActionCreate:" , question.Name , ";" , global::Resources.Types.ResourceManager.GetString(actionType.ToString()), "##"));

			return postAnswerAction;
		}

		#region IQuestionActionFacade Members

		/// <summary>
		/// Unlike FindById, a missing id raises ItemNotFoundException, so callers such as
		/// UpdateActions and GetActionSummary never receive null from here.
		/// </summary>
		public override IQuestionAction GetById(int id)
		{
			var questionAction = unitOfWork.QuestionActions.FindById(id);

			if (questionAction == null)
			{
				throw new ItemNotFoundException(id);
			}

			return questionAction;
		}

		/// <summary>
		/// Returns null when no action has this id.
		/// </summary>
		public IQuestionAction FindById(int id)
		{
			return unitOfWork.QuestionActions.FindById(id);
		}

		/// <summary>
		/// Throws ComputeVariableDeleteConflict if any question in scope still refers to the
		/// variable. The level sets the scope: One searches only questions outside the block of the
		/// variable's question, Path searches every question except the variable's own question,
		/// and any other level searches all questions. Checks run in a fixed order: ask logic, skip
		/// logic, pre-load actions, then post-answer actions. The first hit decides which label the
		/// error reports.
		/// </summary>
		private void VerifyActionVariableIntegrityBeforeDelete(IVariable variable, IQuestionAction action, DeleteItemLevel level)
		{
			var query = null as IEnumerable<IQuestion>;

			switch (level)
			{
				case DeleteItemLevel.One:
					query = context.Questions.GetAllQuestions().Where(x => x.BlockId != variable.Question.BlockId);
					break;
				case DeleteItemLevel.Path:
					query = context.Questions.GetAllQuestions().Where(x => x.Id != variable.QuestionId);
					break;
				default:
					query = context.Questions.GetAllQuestions();
					break;
			}

			// verify AskQuestionLogic
			var question = query.Where(q => q.AskQuestionLogic != null && q.AskQuestionLogic.SkipLogicConditions.FirstOrDefault(x => x.VariableToEvaluateId == variable.Id) != null).FirstOrDefault();

			if (question != null)
			{
				throw new ComputeVariableDeleteConflict(variable.Name, question.Name, Labels.AskLogic);
			}

			// verify SkipQuestionLogic
			question = query.Where(q => q.SkipQuestionLogic != null && q.SkipQuestionLogic.SkipLogicConditions.FirstOrDefault(x => x.VariableToEvaluateId == variable.Id) != null).FirstOrDefault();

			if (question != null)
			{
				throw new ComputeVariableDeleteConflict(variable.Name, question.Name, Labels.SkipLogic);
			}

			// Pre-load actions other than the one being deleted count as references if the
			// variable appears in their normal-syntax execution condition, is the target of
			// SetVariableValue (compared as id text), is listed in a Selection definition, or is
			// the value of a SetLoopRow whose value type is SetText (case-insensitive).
			question = query.Where(q => q.PreLoadActions != null &&
				q.PreLoadActions.FirstOrDefault(x => (
						x.Id != action.Id &&
						(VariableReferredInExecutionCondition(x, variable) ||
						(x.Action == QuestionActionType.SetVariableValue && x.GetPropertyValue(SetVariableValueProperties.VariableId) == variable.Id.ToString()) ||
						(x.Action == QuestionActionType.Selection && VariableReferredInActionSelection(x, variable)) ||
						(x.Action == QuestionActionType.SetLoopRow && string.IsNullOrEmpty(x.GetPropertyValue(SetLoopRowProperties.ValueType)) == false
						&& (x.GetPropertyValue(SetLoopRowProperties.ValueType)).Equals((QuestionActionValueType.SetText.ToString()), StringComparison.OrdinalIgnoreCase)
					&& x.GetPropertyValue(SetLoopRowProperties.Value) == variable.Id.ToString()))

				)) != null
			).FirstOrDefault();

			if (question != null)
			{
				throw new ComputeVariableDeleteConflict(variable.Name, question.Name, Labels.PreLoadActions);
			}

			// Same reference tests as the pre-load check, applied to post-answer actions.
			question = query.Where(q => q.PostAnswerActions != null &&
				q.PostAnswerActions.FirstOrDefault(x => (
						x.Id != action.Id &&
						(VariableReferredInExecutionCondition(x, variable) ||
						(x.Action == QuestionActionType.SetVariableValue && x.GetPropertyValue(SetVariableValueProperties.VariableId) == variable.Id.ToString()) ||
						(x.Action == QuestionActionType.Selection && VariableReferredInActionSelection(x, variable)) ||
						(x.Action == QuestionActionType.SetLoopRow && string.IsNullOrEmpty(x.GetPropertyValue(SetLoopRowProperties.ValueType)) == false
						&& (x.GetPropertyValue(SetLoopRowProperties.ValueType)).Equals((QuestionActionValueType.SetText.ToString()), StringComparison.OrdinalIgnoreCase)
						&& x.GetPropertyValue(SetLoopRowProperties.Value) == variable.Id.ToString()))
				)) != null
			).FirstOrDefault();

			if (question != null)
			{
				throw new ComputeVariableDeleteConflict(variable.Name, question.Name, Labels.PostAnswerActions);
			}
		}

		/// <summary>
		/// The action's JSON definition is deserialized into a SelectionDefinition. If that gives
		/// null, the variable list is empty and the result is false. Names are compared
		/// case-insensitively, so "Score" matches a variable named "score".
		/// </summary>
		public bool VariableReferredInActionSelection(IQuestionAction questionAction, IVariable variable)
		{
			var selectionDefinition = TorriraSerializer.Deserialize<SelectionDefinition>(questionAction.GetPropertyValue(SelectionProperties.JSONDefinition));
			var variables = selectionDefinition?.Variables.Select(x => x.VariableName) ?? Enumerable.Empty<string>();

			return variables.Contains(variable.Name, StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Only conditions in Normal syntax are inspected; a missing condition or any other syntax
		/// type counts as no reference. Each condition's variable is matched by id.
		/// </summary>
		public bool VariableReferredInExecutionCondition(IQuestionAction questionAction, IVariable variable)
		{
			if (questionAction.ExecutionCondition == null || questionAction.ExecutionCondition.SkipLogicSyntaxType != SkipLogicSyntaxType.Normal)
			{
				return false;
			}

            return questionAction.ExecutionCondition.SkipLogicConditions
                .Where(x => x.VariableToEvaluate.Id == variable.Id).Count() > 0;
        }

		/// <summary>
		/// Deletion with no level uses Project scope, the widest integrity check.
		/// </summary>
		public override void Delete(IQuestionAction entity)
		{
			Delete(entity, DeleteItemLevel.Project);
		}

		/// <summary>
		/// Removes the action and everything it owns: its computed variable (when applicable), its
		/// properties, its link to the question and its execution condition. A raised conflict
		/// stops the deletion before anything is removed.
		/// </summary>
		public void Delete(IQuestionAction entity, DeleteItemLevel level)
		{
			if (entity.Action == QuestionActionType.ComputeVariable)
			{
				var variableName = entity.GetPropertyValue(ComputeVariableProperties.VariableName);
				// The action must be one of the two concrete kinds; its question's block supplies
				// the questionnaire used to look up the variable by name.
				var questionnaireId = (entity is IQuestionPreLoadAction) ? (entity as IQuestionPreLoadAction).Question.Block.QuestionnaireId : (entity as IQuestionPostAnswerAction).Question.Block.QuestionnaireId;
				var variable = context.Variables.GetByName(questionnaireId, variableName);

				if (variable != null)
				{
					// At Project level the variable is kept when another ComputeVariable action on
					// the same question still defines that name. Any other level always removes it
					// once the integrity check passes.
					if (level != DeleteItemLevel.Project || !ComputeVariableRecreated(variable, entity.Id))
					{
						VerifyActionVariableIntegrityBeforeDelete(variable, entity, level);

						unitOfWork.Variables.Remove(variable);
					}
				}
			}

			// ToArray takes a snapshot first, because removing properties could otherwise change
			// the collection while it is being enumerated.
			foreach (var property in entity.Properties.ToArray())
			{
				unitOfWork.QuestionActionProperties.Remove(property);
			}

			if (entity is IQuestionPreLoadAction)
			{
				// The question is read before the link is cleared, because its id and name are
				// still needed for the change-log entry.
				var question = (entity as IQuestionPreLoadAction).Question;
				(entity as IQuestionPreLoadAction).Question = null;
				context.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Question, question.Id, question.Name, string.Concat("##ChangeLog_QuestionPreLoadActionDelete:", question.Name, ";", global::Resources.Types.ResourceManager.GetString(entity.Action.ToString()), "##"));
			}
			else if (entity is IQuestionPostAnswerAction)
			{
				var question = (entity as IQuestionPostAnswerAction).Question;
				(entity as IQuestionPostAnswerAction).Question = null;
				context.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Question, question.Id, question.Name, string.Concat("##ChangeLog_QuestionPostAnswerActionDelete:", question.Name, ";", global::Resources.Types.ResourceManager.GetString(entity.Action.ToString()), "##"));
			}

			// The execution condition is deleted through the skip-logic service rather than
			// removed directly.
			if (entity.ExecutionCondition != null)
			{
				context.SkipLogics.Delete(entity.ExecutionCondition);
			}

			unitOfWork.QuestionActions.Remove(entity);
		}

		/// <summary>
		/// True when another ComputeVariable action on the variable's question, pre-load or
		/// post-answer, names the same variable. Names are compared case-insensitively and the
		/// action with the given id is excluded.
		/// </summary>
		private bool ComputeVariableRecreated(IVariable variable, int actionId)
		{
			var question = variable.Question;

			return question.PreLoadActions.Cast<IQuestionAction>().Concat(question.PostAnswerActions).Where(x =>
				x.Action == QuestionActionType.ComputeVariable &&
				x.Id != actionId &&
				x.GetPropertyValue(ComputeVariableProperties.VariableName).Equals(variable.Name, StringComparison.OrdinalIgnoreCase)
			).Count() > 0;
		}

		/// <summary>
		/// Returns the question's actions of the requested interface type, ordered by Position. Any
		/// type other than the two action interfaces gives an empty list.
		/// </summary>
		public IEnumerable GetQuestionsActionsByType(int questionId, Type type)
		{
			var actions = new List<IQuestionAction>();

			if (type == typeof(IQuestionPreLoadAction))
			{
				actions = unitOfWork.QuestionActions.OfType<QuestionPreLoadAction>().Where(qa => qa.QuestionId == questionId).OrderBy(qa => qa.Position).ToList<IQuestionAction>();
			}
			else if (type == typeof(IQuestionPostAnswerAction))
			{
				actions = unitOfWork.QuestionActions.OfType<QuestionPostAnswerAction>().Where(qa => qa.QuestionId == questionId).OrderBy(qa => qa.Position).ToList<IQuestionAction>();
			}

			return actions;
		}

		/// <summary>
		/// Collects Selection actions of both kinds for the question and orders them together by
		/// Position. Union also drops duplicate entries.
		/// </summary>
		public List<IQuestionAction> GetSelectionActions(int questionId)
		{
			var preloadSelectionAction = new List<IQuestionAction>();
			var postanswerSelectionAction = new List<IQuestionAction>();

			preloadSelectionAction = unitOfWork.QuestionActions.OfType<QuestionPreLoadAction>().Where(qa => qa.QuestionId == questionId && qa.ActionType == (int)QuestionActionType.Selection).ToList<IQuestionAction>();
			postanswerSelectionAction = unitOfWork.QuestionActions.OfType<QuestionPostAnswerAction>().Where(qa => qa.QuestionId == questionId && qa.ActionType == (int)QuestionActionType.Selection).ToList<IQuestionAction>();

			return preloadSelectionAction.Union(postanswerSelectionAction).OrderBy(a => a.Position).ToList();
		}

		/// <summary>
		/// Saves the full set of actions for a question from two submitted lists. Incoming actions
		/// with a non-zero id are edited in place, and the rest are created. With cleanup on,
		/// persisted actions missing from both lists are deleted. Actions submitted under the other
		/// kind are converted at the end.
		/// </summary>
		public void SetQuestionActions(IQuestion targetQuestion, IEnumerable<IQuestionAction> preLoadActions, IEnumerable<IQuestionAction> postAnswerActions, bool cleanup = true)
		{
			var existingIds = new List<int>();
			// The client setting, defaulting to true, picks the legacy expression parser; one
			// parser instance validates every expression in this save.
			var useLegacyParser = DataContext.Current.Configuration.GetClientSetting("UseLegacyExpressionParser", true);
			var parser = new ExpressionParser(new Torrira.SAT.BLL.DataServices.QuestionnaireImportDataProvider(context, null), useLegacyParser);
			var questionnaireId = targetQuestion.Block.QuestionnaireId;

			// Any action other than BranchTo or ExitSurvey needs the AdvancedLogic license
			// feature. The check happens before anything is changed.
			if (preLoadActions.Concat(postAnswerActions).Any(x => x.Action != QuestionActionType.BranchTo && x.Action != QuestionActionType.ExitSurvey) && !DataContext.Current.License.HasFeature(FeatureType.AdvancedLogic))
			{
				throw new ApplicationException(Resources.ErrorMessages.LicenseViolation);
			}

			// update pre-load types
			var actionsToConvertToPreLoad = UpdateActions(targetQuestion, preLoadActions, questionnaireId, existingIds, true, parser, (question, actionType, condition) =>
			{
				var action = CreatePreLoadAction(actionType, question, condition);
				question.AddPreLoadAction(action as QuestionPreLoadAction);
				return action;
			});

			// update post-answer types
			var actionsToConvertToPostAnswer = UpdateActions(targetQuestion, postAnswerActions, questionnaireId, existingIds, false, parser, (question, actionType, condition) =>
			{
				var action = CreatePostAnswerAction(actionType, question, condition);
				question.AddPostAnswerAction(action as QuestionPostAnswerAction);
				return action;
			});

			// delete actions that are not referenced any more 
			if (cleanup)
			{
				var actions = targetQuestion.PreLoadActions.Cast<IQuestionAction>().Concat<IQuestionAction>(targetQuestion.PostAnswerActions);

				// Orders deletions so that ComputeVariable actions (99) go last and
				// SetVariableValue actions (98) just before them, after every other type (0).
				// Actions that can refer to a computed variable are thus already deleted when the
				// variable's own integrity check runs.
				Func<QuestionActionType, int> getActionDeletionRank = (type) =>
				{
					switch (type)
					{
						case QuestionActionType.ComputeVariable:
							return 99;
						case QuestionActionType.SetVariableValue:
							return 98;
						default:
							return 0;
					}
				};

				// Unsaved actions (id 0) are never deleted here. ToArray fixes the list before
				// Delete changes the question's collections.
				foreach (var action in actions.Where(action => action.Id != 0 && !existingIds.Contains(action.Id)).OrderBy(action => getActionDeletionRank(action.Action)).ToArray())
				{
					Delete(action, DeleteItemLevel.Project);
				}
			}

			// Runs after all edits and deletions are queued. The ids found in the post-answer list
			// go to the conversion to post-answer, and those from the pre-load list go to the
			// conversion to pre-load.
			ConvertQuestionActions(actionsToConvertToPostAnswer, actionsToConvertToPreLoad);
		}

		/// <summary>
		/// Each id is converted by a stored procedure on the client database chosen by the unit of
		/// work's ClientId. The id is passed as a parameter, and FirstOrDefault reads the single
		/// result.
		/// </summary>
		private void ConvertQuestionActions(IEnumerable<int> preLoadToPostAnswer, IEnumerable<int> postAnswerToPreLoad)
		{
			var clientModel = EFDataManager.Current.GetClientModel(unitOfWork.ClientId);

			foreach (var id in preLoadToPostAnswer)
			{
				clientModel.ExecuteStoreQuery<object>("EXEC [A4S_SP_ConvertPreLoadToPostAnswerAction] @id=@p0", new object[] { id }).FirstOrDefault();
			}

			foreach (var id in postAnswerToPreLoad)
			{
				clientModel.ExecuteStoreQuery<object>("EXEC [A4S_SP_ConvertPostAnswerToPreloadAction] @id=@p0", new object[] { id }).FirstOrDefault();
			}
		}

		/*
		 * Check to see if any of the action properties are different than the current action properties 
		 */
		private bool AreActionsEqual(IQuestionAction action1, IQuestionAction action2)
		{
			// When either action has no properties, the two count as equal, so no update entry is
			// logged. Otherwise they differ if the action type, the execution condition or the
			// number of properties differs, or if any property of the first has a different value
			// by name in the second.
			if (action1.Properties == null || action1.Properties.Count() == 0 || action2.Properties == null || action2.Properties.Count() == 0)
			{
				return true;
			}

			if ((action1.Action != action2.Action) || !context.SkipLogics.AreSkipLogicEquals(action1.ExecutionCondition, action2.ExecutionCondition) || action1.Properties.Count() != action2.Properties.Count())
			{
				return false;
			}

			foreach (var property in action1.Properties)
			{
				if (action2.GetPropertyValue(property.Name) != property.Value)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Applies one submitted list to the question and returns the ids of actions whose stored
		/// type differs from the submitted one. Positions are renumbered from 1 in list order. When
		/// the list holds exactly one action with a non-zero position, that position is kept. For
		/// example, a single action at position 4 is stored as 4, while three actions become 1, 2
		/// and 3.
		/// </summary>
		private IEnumerable<int> UpdateActions(IQuestion targetQuestion, IEnumerable<IQuestionAction> actions, int questionnaireId, IList<int> existingIds, bool isPreLoad, ExpressionParser parser, Func<IQuestion, QuestionActionType, string, IQuestionAction> createAction)
		{
			IList<int> actionsToConvert = new List<int>();

			IQuestionAction targetAction = null;
			int position = 1;

			foreach (var action in actions)
			{
				if(actions.Count() == 1 && action.Position != 0)
				{
					position = action.Position;
				}
				// An unknown non-zero id throws from GetById; a zero id creates a new action
				// through the supplied callback.
				targetAction = (action.Id != 0) ? GetById(action.Id) : createAction(targetQuestion, action.Action, action.Condition);
				if (targetAction != null)
				{
					// ExecuteSQL property values are left out of the log line; every other type
					// logs each property name and value.
					Torrira.Diagnostic.Logger.Info($"Update action {targetAction.Id}, Action type {targetAction.Action.ToString()}, properties {(action.ActionType == (int)QuestionActionType.ExecuteSQL ? string.Empty : string.Join(", ", action.Properties.Select(x => " Property: " + x.Name + " " + x.Value)))}", targetAction.Id, "Update action");

					// check if the concrete class must be changed
					ValidateActionPropertiesCount(action, targetQuestion.Name, questionnaireId);

					// When the runtime type of the submitted action differs from the base type of
					// the stored one, the action is queued for conversion between the pre-load and
					// post-answer kinds.
					if (targetAction.GetType().BaseType != action.GetType())
					{
						actionsToConvert.Add(targetAction.Id);
					}

					// check if any changes made
					if (!AreActionsEqual(targetAction, action))
					{
						string type = (targetAction is IQuestionPreLoadAction) ? "PreLoad" : "PostAnswer";
						context.AppendChangeLogWithDescription(ChangeLogEventType.Update, ChangeLogObjectType.Question, targetQuestion.Id, targetQuestion.Name, string.Concat("##ChangeLog_Question" + type + "ActionUpdate:", targetQuestion.Name, ";", global::Resources.Types.ResourceManager.GetString(targetAction.Action.ToString()), "##"));
					}

					// validate action execution condition type, if case is a skip logic syntax
					ValidateActionExpression(parser, action.Condition, position, isPreLoad, ((s, p, e) => new InvalidSyntaxException(s, p, e)));

					// update action specific properties
					if (action.Properties != null)
					{
						// Type, condition and properties are copied only when properties were
						// submitted. ClientSideScript is the exception: it is copied even with an
						// empty property list.
						if (action.Properties.Count() > 0 || action.Action == QuestionActionType.ClientSideScript)
						{
							targetAction.Action = action.Action;

							targetAction.Condition = action.Condition;

							if (targetAction.Action == QuestionActionType.ExitSurvey)
							{
								// Some types decode a stored text property in place on the
								// submitted action before it is copied: ExitUrl for ExitSurvey,
								// Body for SendEmail, Value for ComputeVariable and
								// SetVariableValue.
								IQuestionAction_Extensions.DecodeActionProperty(action, "ExitUrl");
							}
							else if (targetAction.Action == QuestionActionType.SendEmail)
							{
								IQuestionAction_Extensions.DecodeActionProperty(action, "Body");
							}
							else if (targetAction.Action == QuestionActionType.ComputeVariable)
							{
								// The formula is validated before Value is decoded;
								// SetVariableValue below does these two steps in the opposite
								// order.
								ValidateActionFormula(parser, action, position, isPreLoad, Evsano.API.Enums.Actions.ComputeVariableProperties.ValueType.ToString(), Evsano.API.Enums.Actions.ComputeVariableProperties.Value.ToString());

								// The stored name (before the update) is compared with the
								// submitted one; when a non-empty new name differs, the existing
								// variable is renamed or checked by UpdateComputedVariable.
								var onLoadVariableName = targetAction.GetPropertyValue(ComputeVariableProperties.VariableName);
								var postAnswerVariableName = action.GetPropertyValue(ComputeVariableProperties.VariableName);

								IQuestionAction_Extensions.DecodeActionProperty(action, "Value");

								if (!string.IsNullOrEmpty(postAnswerVariableName) && onLoadVariableName != postAnswerVariableName) // means name changed
								{
									UpdateComputedVariable(targetQuestion, onLoadVariableName, postAnswerVariableName, questionnaireId);
								}
							}
							else if (targetAction.Action == QuestionActionType.SetVariableValue)
							{
								IQuestionAction_Extensions.DecodeActionProperty(action, "Value");

								ValidateActionFormula(parser, action, position, isPreLoad, SetVariableValueProperties.ValueType.ToString(), SetVariableValueProperties.Value.ToString());
							}
							else if (targetAction.Action == QuestionActionType.SetPanelistData || targetAction.Action == QuestionActionType.CreatePanelist)
							{
								// For panelist actions, the JSON definition is parsed and only
								// entries whose value type is Formula are checked with the parser.
								// A missing or empty definition skips validation.
								var jsonData = action.GetPropertyValue(Evsano.API.Enums.Actions.SetPanelistDataProperties.JSONDefinition);

								if (!string.IsNullOrEmpty(jsonData))
								{
									var panelistDataDefinition = JsonConvert.DeserializeObject<PanelistDataDefinition>(jsonData);

									foreach (var panelistData in panelistDataDefinition.PanelistDatas.Where(x => x.ValueType == QuestionActionValueType.Formula))
									{
										ValidateActionExpression(parser, panelistData.Value, position, isPreLoad, ((s, p, e) => new InvalidActionPropertyFormulaException(s, p, e)));
									}
								}
							}

							// Writes the submitted properties onto the target and removes stored
							// properties that were not resubmitted.
							SetQuestionActionProperties(targetAction, action.Properties);
						}
					}

					// update/create action execution condition
					if (action.ExecutionCondition != null)
					{
						// The condition is created or updated only when one is submitted; an
						// absent condition leaves the target's current one in place.
						targetAction.ExecutionCondition = context.SkipLogics.CreateOrUpdateQuestionActionExecutionCondition(targetQuestion, action, targetAction);
					}

					targetAction.Position = position++;

					// Newly created actions may still have id 0, so they are not recorded; this
					// keeps them out of the cleanup comparison.
					if (targetAction.Id != 0)
					{
						existingIds.Add(targetAction.Id);
					}
				}
			}
			return actionsToConvert;
		}

		/// <summary>
		/// Runs for new actions and for actions submitted with properties. The required names are
		/// the public static members of a type named after the action inside the Actions namespace
		/// under QuestionActionType's namespace. For SendEmail this is
		/// "...Actions.SendEmailRequiredProperties". If no such type exists, nothing is required.
		/// Any required name missing from the action's properties is logged and raises
		/// MissingActionProperty.
		/// </summary>
		private void ValidateActionPropertiesCount(IQuestionAction questionAction, string questionName, int questionnaireId)
		{
			if (questionAction.Id == 0 || questionAction.Properties.Count() > 0)
			{
				string requiredPropTypeName = questionAction.Action.ToString() + "RequiredProperties";
				var assembly = Assembly.GetAssembly(typeof(QuestionActionType));
				string assemblyName = typeof(QuestionActionType).Namespace + ".Actions.";
				var requiredPropertiesType = assembly.GetType(assemblyName + requiredPropTypeName);

				var requiredPropNames = requiredPropertiesType != null ? requiredPropertiesType.GetMembers(BindingFlags.Static | BindingFlags.Public).Select(x => x.Name) : Enumerable.Empty<string>();
				var actionPropNames = questionAction.Properties.Select(x => x.Name).Distinct();
				var missedProps = requiredPropNames.Except(actionPropNames);
				if (missedProps.Any())
				{
					var ex = new ApplicationException(Resources.ErrorMessages.MissingActionProperty);
					Torrira.Diagnostic.Logger.Error(ex, $"Unable to save action. Id {questionAction.Id}, Question {questionName}");
					throw ex;
				}
			}
		}

		/// <summary>
		/// The exception factory receives the list label (pre-load or post-answer), the position as
		/// text, and the error token followed by the localized text for "LegacyParserErrorCode"
		/// plus the parser's error code.
		/// </summary>
		private void ValidateActionExpression(ExpressionParser parser, string condition, int position, bool isPreLoadType, Func<string, string, string, ApplicationException> exception)
		{
			var executionCondition = parser.CreateExpression(condition);
			if (executionCondition.IsValid == false)
			{
				string actionname = (isPreLoadType) ? Labels.PreLoadActions : Labels.PostAnswerActions;
				var error = executionCondition.GetErrorToken() + ErrorMessages.ResourceManager.GetString("LegacyParserErrorCode" + executionCondition.GetErrorCode().ToString());
				throw exception(actionname, position.ToString(), error);
			}
		}

		/// <summary>
		/// The value-type property must parse as a QuestionActionValueType name, otherwise
		/// InvalidActionPropertyException is raised. Only the Formula type has its value property
		/// parsed as an expression.
		/// </summary>
		private void ValidateActionFormula(ExpressionParser parser, IQuestionAction questionAction, int position, bool isPreLoadType, string valueTypeProperty, string valueProperty)
		{
			if (Enum.TryParse(questionAction.GetPropertyValue(valueTypeProperty), out QuestionActionValueType valueType) == false)
			{
				throw new InvalidActionPropertyException(valueTypeProperty, questionAction.GetPropertyValue(valueTypeProperty));
			}

			if (valueType == QuestionActionValueType.Formula)
			{
				var formula = questionAction.GetPropertyValue(valueProperty);
				ValidateActionExpression(parser, formula, position, isPreLoadType, ((s, p, e) => new InvalidActionPropertyFormulaException(s, p, e)));
			}
		}

		/// <summary>
		/// If no variable has the new name, the variable with the original name, if any, is renamed
		/// after the new name is validated. If the new name already exists, it must be a computed
		/// variable of this question, otherwise ComputeVariableReferenceException is raised. An
		/// existing variable that qualifies is returned unchanged, and the result is null when
		/// neither name exists.
		/// </summary>
		public IVariable UpdateComputedVariable(IQuestion question, string originalName, string newName, int questionnaireId)
		{
			var newVariable = context.Variables.GetByName(questionnaireId, newName);
			IVariable updatedVariable = newVariable;
			if (newVariable == null)
			{
				updatedVariable = context.Variables.GetByName(questionnaireId, originalName);
				if (updatedVariable != null)
				{
					context.Variables.ValidateVariableName(newName);
					updatedVariable.Name = newName;
				}

			}
			else if (newVariable.VariableTypeEnum != VariableType.Computed || newVariable.QuestionId != question.Id)
			{
				throw new ComputeVariableReferenceException(newName);
			}

			return updatedVariable;
		}

		/// <summary>
		/// Source properties are written by name, and then stored properties (non-zero id) whose
		/// names were not supplied are removed. ToList snapshots the list before removal. Unsaved
		/// properties that were not supplied are kept.
		/// </summary>
		public void SetQuestionActionProperties(IQuestionAction _targetAction, IEnumerable<IQuestionActionProperty> _sourceProperties)
		{
			IList<string> _existingProperties = new List<string>();

			foreach (var property in _sourceProperties)
			{
				_targetAction.SetPropertyValue(property.Name, property.Value);
				_existingProperties.Add(property.Name);
			}

			foreach (var property in _targetAction.Properties.Where(_x => _x.Id != 0 && !_existingProperties.Contains(_x.Name)).ToList())
			{
				DeleteActionProperty(property);
			}
		}

		private void DeleteActionProperty(IQuestionActionProperty _property)
		{
			if (_property != null)
			{
				unitOfWork.QuestionActionProperties.Remove(_property);
			}
		}

		/// <summary>
		/// Either returns true or throws. Each selection's inclusion and score formulas are parsed
		/// only when non-empty, and the first invalid one raises
		/// InvalidSelectionActionFormulaException that names which formula failed.
		/// </summary>
		public bool ValidateSelectionDefinition(SelectionDefinition selectionDefinition)
		{
			var provider = new Torrira.SAT.BLL.DataServices.QuestionnaireImportDataProvider(context, null);
			var useLegacyParser = DataContext.Current.Configuration.GetClientSetting("UseLegacyExpressionParser", true);
			var parser = new ExpressionParser(provider, useLegacyParser);

			foreach (var selection in selectionDefinition.Selections)
			{
				ParserExpression condition;

				if (string.IsNullOrEmpty(selection.InclusionFormula) == false)
				{
					condition = parser.CreateExpression(selection.InclusionFormula);
					if (condition.IsValid == false)
					{
						throw new InvalidSelectionActionFormulaException(InvalidSelectionActionFormulaException.FormulaType.InclusionFormula, selection.InclusionFormula, GetFormattedParserError(condition));
					}
				}

				if (string.IsNullOrEmpty(selection.ScoreFormula) == false)
				{
					condition = parser.CreateExpression(selection.ScoreFormula);
					if (condition.IsValid == false)
					{
						throw new InvalidSelectionActionFormulaException(InvalidSelectionActionFormulaException.FormulaType.ScoreFormula, selection.ScoreFormula, GetFormattedParserError(condition));
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Checks compute variable existence for contextual question
		/// </summary>
		/// <param name="questionId">Id of contextual question</param>
		/// <param name="variableName">Name of the variable to check</param>
		/// <returns>True if variable exists</returns>
		public bool ComputeVariableExistForQuestion(int questionId, string variableName)
		{
			string varNameProp = Evsano.API.Enums.Actions.ComputeVariableProperties.VariableName.ToString();

			// The enum value is stored in a byte so that it compares with the entity's ActionType
			// column.
			byte actonType = (int)QuestionActionType.ComputeVariable;

			// Matches the question's pre-load ComputeVariable actions that have a variable-name
			// property equal to the given name, ignoring case.
			var preLoadPropResults = from pla in unitOfWork.QuestionActions.OfType<QuestionPreLoadAction>()
									 from p in pla.Properties
									 where pla.QuestionId == questionId
									 && pla.ActionType == actonType
									 && p.Name == varNameProp
									 && p.Value.Equals(variableName, StringComparison.OrdinalIgnoreCase)
									 select (int?)pla.Id;


			var postAnswerPropResults = from pla in unitOfWork.QuestionActions.OfType<QuestionPostAnswerAction>()
										from p in pla.Properties
										where pla.QuestionId == questionId
										&& pla.ActionType == actonType
										&& p.Name == varNameProp
										&& p.Value.Equals(variableName, StringComparison.OrdinalIgnoreCase)
										select (int?)pla.Id;

			// Ids are selected as nullable ints, so FirstOrDefault returns null when neither query
			// matches, and HasValue then gives false.
			var result = preLoadPropResults.Concat(postAnswerPropResults).FirstOrDefault();

			return result.HasValue;
		}

		/// <summary>
		/// Collects both kinds of action for questions that belong to a block in the questionnaire,
		/// optionally narrowed to one block or one question. Joining on Properties drops actions
		/// that have no properties and yields one row per property. Distinct then leaves each
		/// action once.
		/// </summary>
		public IEnumerable<IQuestionAction> GetQuestionnaireActions(int questionnaireId, int? blockId = null, int? questionId = null)
		{
			var actions = (from pla in unitOfWork.QuestionActions.OfType<QuestionPreLoadAction>()
						  from p in pla.Properties
						  where pla.Question.BlockId.HasValue == true
						  && pla.Question.Block.QuestionnaireId == questionnaireId
						  && (questionId == null || pla.QuestionId == questionId)
						  && (blockId == null || pla.Question.BlockId.Value == blockId)
						  select pla).Cast<QuestionAction>();

			actions = actions.Concat(from paa in unitOfWork.QuestionActions.OfType<QuestionPostAnswerAction>()
					from p in paa.Properties
					where paa.Question.BlockId.HasValue == true
					&& paa.Question.Block.QuestionnaireId == questionnaireId
					&& (questionId == null || paa.QuestionId == questionId)
					&& (blockId == null || paa.Question.BlockId.Value == blockId)
					select paa);

			return actions.Distinct().ToArray();
		}

		/// <summary>
		/// Builds a one-line, human-readable description of the action: usually the execution
		/// condition text, then an arrow or verb, then the main target. Types without a case here
		/// give an empty string. The optional name replaces the variable name shown for
		/// ComputeVariable.
		/// </summary>
		public string GetActionSummary(IQuestionAction action, string useComputeVariableName = null /*this is used for data viewer*/)
		{
			string summary = string.Empty;
			var resManager = Types.ResourceManager;
			string actionType = resManager.GetString(action.Action.ToString());
			string executionCondition = string.Empty;

			// An action passed in without properties (other than ClientSideScript) is reloaded by
			// id, so its properties are available for the summary.
			if (action.Properties.Count() == 0 && action.Action != QuestionActionType.ClientSideScript)
			{
				action = GetById(action.Id);
			}

			if (action.ExecutionCondition != null)
			{
				// Normal-syntax conditions are rendered through NormalSkipLogic; any other syntax
				// type is shown as its raw syntax text.
				if (action.ExecutionCondition.SkipLogicSyntaxType == SkipLogicSyntaxType.Normal)
				{
					executionCondition = new Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.NormalSkipLogic(action.ExecutionCondition).ToString();
				}
				else
				{
					executionCondition = action.ExecutionCondition.Syntax;
				}
			}

			switch (action.Action)
			{
				case QuestionActionType.BranchTo:
					string branchToType = action.GetPropertyValue(BranchToProperties.BranchToType);
					string branchToValue = action.GetPropertyValue(BranchToProperties.BranchTo);

					// When the branch type contains "absolute" (ignoring case), the value is
					// treated as a question id and shown as that question's name. Otherwise it is
					// shown as is. An id "42" whose question exists shows that question's name; an
					// unknown id gives an empty string.
					string branchToValueString = (branchToType.IndexOf("absolute", StringComparison.OrdinalIgnoreCase) != -1) ? GetQuestionName(branchToValue) : branchToValue;

					summary = string.Format("{0} {1} {2}", executionCondition, actionType, branchToValueString);
					break;

				case QuestionActionType.ComputeVariable:
					string computeVarName = useComputeVariableName != null ? useComputeVariableName : action.GetPropertyValue(ComputeVariableProperties.VariableName);

					summary = string.Format("{0} = {1} ", computeVarName, action.GetPropertyValue(ComputeVariableProperties.Value));
					break;

				case QuestionActionType.ExitSurvey:
					string exitType = Types.ResourceManager.GetString("ActionExitType" + action.GetPropertyValue(ExitSurveyProperties.Status).ToString());
					string exitName = action.GetPropertyValue(ExitSurveyProperties.Name);

					// Without an exit name the text is "condition -> status"; with one it is
					// "condition -> name (status)". The status label is looked up as
					// "ActionExitType" plus the stored status.
					summary = (string.IsNullOrWhiteSpace(exitName)) ? string.Format("{0} -> {1}", executionCondition, exitType) : string.Format("{0} -> {2} ({1})", executionCondition, exitType, exitName);
					break;

				case QuestionActionType.PanelistReward:
					summary = string.Format("{0} -> {1}", executionCondition, string.Format(InlineTexts.ActionPointsReward, action.GetPropertyValue(PanelistRewardProperties.Points)));
					break;

				case QuestionActionType.SendEmail:
					summary = string.Format("{0} -> {1} {2}", executionCondition, Labels.EmailTo, action.GetPropertyValue(SendEmailProperties.To));
					break;

				case QuestionActionType.SetLoopRow:
					summary = string.Format("{0} {1} {2}", executionCondition, Labels.LoopTo, action.GetPropertyValue(SetLoopRowProperties.Value));
					break;

				case QuestionActionType.SetVariableValue:
					summary = string.Format("{0} -> {1} = {2} ", executionCondition, GetVariableName(action.GetPropertyValue(SetVariableValueProperties.VariableId)), action.GetPropertyValue(SetVariableValueProperties.Value));
					break;

				case QuestionActionType.Selection:
					summary = string.Format("{0} -> {1}{2}", executionCondition, action.GetPropertyValue(SelectionProperties.SelectionLabel), Labels.SelectionHasBeenDefined);
					break;

				case QuestionActionType.SetPanelistData:
				case QuestionActionType.CreatePanelist:
					// The summary stays empty when the panel id is not numeric or no panel with
					// that id is found.
					var panelNameId = action.GetPropertyValue(SetPanelistDataProperties.PanelId);
					var panelNameIdAsInt = 0;
					PanelNameDTO panelName = null;
					if (int.TryParse(panelNameId, out panelNameIdAsInt))
					{
						if ((panelName = DataContext.Current.Panel.GetPanelName(panelNameIdAsInt)) != null)
						{
							var label = string.Format((action.Action == QuestionActionType.SetPanelistData) ? Labels.SetPanelistDataDefinition : Labels.CreatePanelistDefinition, panelName.Name);
							summary = string.Format("{0} -> {1}  ", executionCondition, label);
						}
					}
					break;

				case QuestionActionType.ExecuteSQL:

					// An empty mapping property gives a default mapping; otherwise the JSON is
					// deserialized, and the summary lists the mapped variable names separated by
					// commas.
					var mapping = (string.IsNullOrEmpty(action.GetPropertyValue(ExecuteSQLProperties.Mapping)) == true) ?
								  new ActionExecuteSQLResultMapping() :
								  JsonConvert.DeserializeObject<ActionExecuteSQLResultMapping>(action.GetPropertyValue(ExecuteSQLProperties.Mapping)) as ActionExecuteSQLResultMapping;
					summary = string.Format("{0} -> {1}  ", executionCondition, string.Join(", ", mapping.Mapping.Select(m => m.VariableName)));
					break;

				case QuestionActionType.ClientSideScript:
					summary = string.Format("{0}", executionCondition);
					break;

				case QuestionActionType.MobileAudioRecording:
					summary = string.Format("{0} -> {1}", executionCondition, Labels.ResourceManager.GetString(action.GetPropertyValue(MobileAudioRecordingProperties.Mode).ToString()));
					break;

				case QuestionActionType.ExecUrl:
					// Unlike the other cases, this summary leaves out the execution condition.
					summary = $"{Labels.SendRequestTo} {action.GetPropertyValue(ExecUrlProperties.TargetUrl)}";
					break;

				case QuestionActionType.ParseTextVariable:

					var inputVariableId = action.GetPropertyValue(ParseTextVariableProperties.InputVariableId); 
					var outputVariableId = action.GetPropertyValue(ParseTextVariableProperties.TargetVariableId);

					// Both variable ids must parse as integers, otherwise the summary stays empty.
					if (int.TryParse(inputVariableId, out var inputVariableIdInt) && int.TryParse(outputVariableId, out var outputVariableIdInt))
					{
						var inputVariableName = context.Variables.GetById(inputVariableIdInt).Name;
						var outputVariableName = context.Variables.GetById(outputVariableIdInt).Name;
						summary = string.Format(Labels.ParseTextVariableInto, inputVariableName, outputVariableName);
					}
					break;
			}

			return summary;
		}

		/// <summary>
		/// Gives the id of the item the action points at: the target question id for an absolute
		/// BranchTo, the value for SetLoopRow, or, for SetVariableValue, the id of the question
		/// that owns the variable. Other types, and any failed lookup, give an empty string.
		/// </summary>
		public string GetActionReferencialValue(IQuestionAction action)
		{
			string referenceValue = String.Empty;

			switch (action.Action)
			{
				case QuestionActionType.BranchTo:

					string branchToType = action.GetPropertyValue(BranchToProperties.BranchToType);
					string branchToValue = action.GetPropertyValue(BranchToProperties.BranchTo);

					if (branchToType.IndexOf("absolute", StringComparison.OrdinalIgnoreCase) != -1)
					{
						referenceValue = branchToValue;
					}

					break;

				case QuestionActionType.SetLoopRow:
					referenceValue = action.GetPropertyValue(SetLoopRowProperties.Value);
					break;

				case QuestionActionType.SetVariableValue:
					// Exceptions during the variable lookup are swallowed, so the result falls
					// back to an empty string.
					try
					{
						IVariable variable = null;
						int variableId = 0;
						if (Int32.TryParse(action.GetPropertyValue(SetVariableValueProperties.VariableId), out variableId))
						{
							if ((variable = context.Variables.GetById(variableId)) != null)
							{
								referenceValue = variable.QuestionId.ToString();
							}
						};
					}
					catch
					{
					}
					break;
			}

			return referenceValue;
		}

		/// <summary>
		/// Turns a question id held as text into the question's name. Empty or non-numeric input, a
		/// missing question or an exception during lookup all give an empty string.
		/// </summary>
		public string GetQuestionName(string value)
		{
			IQuestion question = null;
			int questionId = 0;

			try
			{
				if (!String.IsNullOrEmpty(value) && Int32.TryParse(value, out questionId))
				{
					question = context.Questions.GetById(questionId);
				}
			}
			catch
			{
			}

			if (question == null)
				return String.Empty;

			return question.Name;
		}

		/// <summary>
		/// Same pattern as GetQuestionName for variables: anything that is not a resolvable numeric
		/// id gives an empty string.
		/// </summary>
		public string GetVariableName(string value)
		{
			IVariable variable = null;
			int variableId = 0;

			try
			{
				if (!String.IsNullOrEmpty(value) && Int32.TryParse(value, out variableId))
				{
					variable = context.Variables.GetById(variableId);
				}
			}
			catch
			{
			}

			if (variable == null)
				return String.Empty;

			return variable.Name;
		}

		/// <summary>
		/// Error text is the parser's error token followed by the localized message for
		/// "LegacyParserErrorCode" plus the numeric error code.
		/// </summary>
		private string GetFormattedParserError(ParserExpression expression)
		{
			return expression.GetErrorToken() + ErrorMessages.ResourceManager.GetString("LegacyParserErrorCode" + expression.GetErrorCode().ToString());
		}

		#endregion IQuestionActionFacade Members
	}
}
