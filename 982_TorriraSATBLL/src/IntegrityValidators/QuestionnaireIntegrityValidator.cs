/*
 * Finds references that would be left dangling when questions, variables or a whole block are
 * removed from a questionnaire, and reports each one through the questionnaire context's
 * referential error handler. VerifyBeforeDelete is the entry point: it first checks question
 * randomizations, and then, if any variables are affected, walks every other block and question in
 * position order. For each of those it inspects skip logic, pre-load and post-answer actions,
 * choice and grid logic conditions, and question settings, using private helpers that share the
 * same section label, check type and conflicts list. Settings and logic conditions are loaded once
 * per call and then filtered per question in memory. VerifyActionSelectionReferences is also
 * public, and in Reimport mode it edits selection actions instead of reporting them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Resources;
using Enums = Evsano.API.Enums;

namespace Torrira.SAT.BLL.IntegrityValidators
{
    /// <summary>
    /// Holds the questionnaire context and unit of work passed in through the constructor, and uses
    /// them for every lookup and for each conflict it reports.
    /// </summary>
    public class QuestionnaireIntegrityValidator
    {
        #region fields
        private IQuestionnaireContext context;
        private IUnitOfWork unitOfWork;
        /// <summary>
        /// Names of the question settings fetched in one batch by VerifyBeforeDelete. Each name is
        /// checked later by exactly one of the setting helpers, so a name added here needs a
        /// matching helper call as well.
        /// </summary>
        private static string[] questionnaireProperties = new string[] {
            "MinValue",
            "MaxValue",
            "RandomizationSynchronizedQuestionId",
            "EliminateChoicesIfVariablesAnswered",
            "EliminateChoicesIfVariablesNotAnswered",
            "RowEliminationIfVariablesAnswered",
            "RowEliminationIfVariablesNotAnswered",
            "ColumnEliminationIfVariablesAnswered",
            "ColumnEliminationIfVariablesNotAnswered",
            "RowRandomizationSyncQuestionId",
            "ColumnRandomizationSyncQuestionId"
        };
        #endregion

        #region constructors
        /// <summary>
        /// The context supplies setting lookups, name lookups and error handling, and the unit of
        /// work supplies the repositories that are queried. Both are used on every check.
        /// </summary>
        public QuestionnaireIntegrityValidator(IQuestionnaireContext context, IUnitOfWork unitOfWork)
        {
            this.context = context;
            this.unitOfWork = unitOfWork;
        }
        #endregion

        #region methods

        #region public
        /// <summary>
        /// questionIds and variables describe what is being deleted, and deleteBlock is set only
        /// when a whole block goes. Conflicts are never collected here; every message goes to
        /// context.HandleReferentialError together with checkType and the conflicts list.
        /// </summary>
        public void VerifyBeforeDelete(int questionnaireId, IBlock deleteBlock, IEnumerable<int> questionIds, IEnumerable<IVariable> variables, List<string> conflicts, IntegrityCheckType checkType = IntegrityCheckType.Normal)
        {
            // These are deferred LINQ projections, so every Contains or Count call on them
            // enumerates variables again.
            IEnumerable<int> variableIds = variables.Select(v => v.Id);
            IEnumerable<string> variableNames = variables.Select(v => v.Name);
            // The section label is chosen by priority. A deleted block gives Block, no question
            // ids gives Variable, and any other case gives Question. For example, deleting two
            // variables with no questions or block yields Variable.
            string section = Labels.Question;
            if (deleteBlock != null)
                section = Labels.Block;
            else if (questionIds.Count() == 0)
                section = Labels.Variable;

            #region randomizations verifications
            // Randomizations refer only to questions, so they are checked only when at least one
            // question id is given.
            if (questionIds.Count() > 0)
                VerifyQuestionnaireRandomizations(questionnaireId, section, deleteBlock, questionIds, conflicts, checkType);
            #endregion

            #region logic, actions, etc. verifications
            if (variableIds.Count() > 0)
            {
                // All setting values for the questionnaire are fetched once, limited to
                // questionnaireProperties, and each setting helper below filters them by question
                // id and name.
                IEnumerable<QuestionnaireQuestionSetting> questionnaireSettings = context.Questions.GetQuestionnaireSettings(context.QuestionnaireId, questionnaireProperties);
                byte normalSkipLogic = (byte)SkipLogicSyntaxType.Normal;
                // The join runs in the database and is limited to Normal-syntax conditions on the
                // deleted variables. The interface type tests run in memory after the first
                // ToArray. The result is reused for every question in the loops below.
                IEnumerable<ISkipLogicCondition> skipLogicConditionQuery = (from sl in unitOfWork.SkipLogics.GetQueryable()
                                              join slc in unitOfWork.SkipLogicConditions.GetQueryable()
                                                on sl.Id equals slc.ShortcutId
                                              where sl.QuestionnaireId == questionnaireId
                                                 && sl.SyntaxType == normalSkipLogic
                                                 && variableIds.Contains(slc.VariableToEvaluateId)
                                              select slc).ToArray()
                                              .Where(condition => condition.SkipLogic is IVariableSkipLogic
                                                               || condition.SkipLogic is IQuestionSettingSkipLogic
                                                               || condition.SkipLogic is IChoiceSkipLogic
                                                               || condition.SkipLogic is IChoiceDisplayLogic)
                                              .ToArray();

                int? deleteBlockId = deleteBlock?.Id;
                // Every block except the one being deleted is visited, ordered by Position so that
                // conflicts are reported in questionnaire order. When deleteBlockId is null, the
                // filter keeps all blocks.
                IBlock[] blocks = unitOfWork.Blocks.FindWhere(x => x.QuestionnaireId == questionnaireId
                                                                    && (!deleteBlockId.HasValue || x.Id != deleteBlockId))
                                                   .OrderBy(x => x.Position)
                                                   .ToArray();
                for (int i = 0; i < blocks.Length; i++)
                {
                    IBlock block = blocks[i];
                    VerifySkipLogicSection(block.SkipLogic, variableName => new BlockSkipLogicReferenceException(section, variableName, block.Name), variableIds, checkType, conflicts);
                    // Questions that are themselves being deleted are skipped, because their own
                    // logic and settings go away with them.
                    IQuestion[] questions = block.Items.OfType<IQuestion>().Where(x => !questionIds.Contains(x.Id)).OrderBy(x => x.Position).ToArray();
                    for (int j = 0; j < questions.Length; j++)
                    {
                        IQuestion question = questions[j];
                        // Ask logic and skip logic on the question are checked separately, so each
                        // reported conflict names the right logic step.
                        VerifySkipLogicSection(question.AskQuestionLogic, variableName => new QuestionSkipLogicReferenceException(section, variableName, block.Name, question.Name, Labels.AskLogic), variableIds, checkType, conflicts);
                        VerifySkipLogicSection(question.SkipQuestionLogic, variableName => new QuestionSkipLogicReferenceException(section, variableName, block.Name, question.Name, Labels.SkipLogic), variableIds, checkType, conflicts);
                        VerifyQuestionActionsReferences(section, block, question, deleteBlock, questionIds, variableIds, variableNames, true, checkType, conflicts);
                        VerifyQuestionActionsReferences(section, block, question, deleteBlock, questionIds, variableIds, variableNames, false, checkType, conflicts);
                        // Grid questions report choice skip logic and question-setting skip logic
                        // under the GridHideIf step, matched to this question through the choice
                        // list's variables or through the QuestionId.
                        if (question.Type.QuestionTypeGroup.Name == "GridTypes")
                        {
                            IList<ISkipLogicCondition> skipLogicConditions = skipLogicConditionQuery.Where(x => (x.SkipLogic is IChoiceSkipLogic && ((IChoiceSkipLogic)x.SkipLogic).Choice.ChoiceList.Variables.FirstOrDefault(c => c.QuestionId == question.Id) != null)
                                                                                                            || (x.SkipLogic is IQuestionSettingSkipLogic && ((IQuestionSettingSkipLogic)x.SkipLogic).QuestionId == question.Id))
                                                                                            .ToArray();

                            foreach (var skipLogicCondition in skipLogicConditions)
                                context.HandleReferentialError(skipLogicCondition, new QuestionSkipLogicReferenceException(section, skipLogicCondition.VariableToEvaluate.Name, block.Name, question.Name, Labels.GridHideIf), checkType, conflicts);
                        }
                        // Non-grid questions instead report choice skip logic and choice display
                        // logic. The step label at the next level depends on which of the two
                        // logic types the condition belongs to.
                        if (question.Type.QuestionTypeGroup.Name != "GridTypes")
                        {
                            IList<ISkipLogicCondition> skipLogicConditions = skipLogicConditionQuery.Where(x => (x.SkipLogic is IChoiceSkipLogic && ((IChoiceSkipLogic)x.SkipLogic).Choice.ChoiceList.Variables.FirstOrDefault(c => c.QuestionId == question.Id) != null)
                                                                                                            || (x.SkipLogic is IChoiceDisplayLogic && ((IChoiceDisplayLogic)x.SkipLogic).Choice.ChoiceList.Variables.FirstOrDefault(c => c.QuestionId == question.Id) != null))
                                                                                            .ToArray();
                            foreach (var skipLogicCondition in skipLogicConditions)
                            {
                                string s = skipLogicCondition.SkipLogic is IChoiceDisplayLogic ? Labels.ChoiceDisplayIf : Labels.ChoiceSkipIf;
                                context.HandleReferentialError(skipLogicCondition, new QuestionSkipLogicReferenceException(section, skipLogicCondition.VariableToEvaluate.Name, block.Name, question.Name, s), checkType, conflicts);
                            }
                        }

                        {
                            // Variable skip logic attached to any variable of this question is
                            // reported for every question type. Only the step label differs:
                            // VariableIf for grids and HideIf for other types.
                            IList<ISkipLogicCondition> skipLogicConditions = skipLogicConditionQuery.Where(x => x.SkipLogic is IVariableSkipLogic && ((IVariableSkipLogic)x.SkipLogic).Variable.QuestionId == question.Id)
                                                                                            .ToArray();

                            foreach (var skipLogicCondition in skipLogicConditions)
                            {
                                string conflictStep;
                                if (question.Type.QuestionTypeGroup.Name == "GridTypes")
                                {
                                    conflictStep = Labels.VariableIf;
                                }
                                else
                                {
                                    conflictStep = Labels.HideIf;
                                }

                                context.HandleReferentialError(skipLogicCondition, new QuestionSkipLogicReferenceException(section, skipLogicCondition.VariableToEvaluate.Name, block.Name, question.Name, conflictStep), checkType, conflicts);
                            }
                        }

                        // MinValue and MaxValue hold at most one variable reference each, while
                        // the elimination settings hold comma-separated lists of variable names,
                        // so they go through different helpers.
                        VerifySingleQuestionSettingReference(section, block, question, variableNames, questionnaireSettings, "MinValue", Labels.MinimumValue, checkType, conflicts);
                        VerifySingleQuestionSettingReference(section, block, question, variableNames, questionnaireSettings, "MaxValue", Labels.MaximumValue, checkType, conflicts);
                        VerifyQuestionSettingReferences(section, block, question, variableNames, questionnaireSettings, "EliminateChoicesIfVariablesAnswered", Labels.EliminateChoicesIfVariablesAnswered, checkType, conflicts);
                        VerifyQuestionSettingReferences(section, block, question, variableNames, questionnaireSettings, "EliminateChoicesIfVariablesNotAnswered", Labels.EliminateChoicesIfVariablesNotAnswered, checkType, conflicts);
                        VerifyQuestionSettingReferences(section, block, question, variableNames, questionnaireSettings, "RowEliminationIfVariablesAnswered", Labels.RowEliminationIfVariablesAnswered, checkType, conflicts);
                        VerifyQuestionSettingReferences(section, block, question, variableNames, questionnaireSettings, "RowEliminationIfVariablesNotAnswered", Labels.RowEliminationIfVariablesNotAnswered, checkType, conflicts);
                        VerifyQuestionSettingReferences(section, block, question, variableNames, questionnaireSettings, "ColumnEliminationIfVariablesAnswered", Labels.ColumnEliminationIfVariablesAnswered, checkType, conflicts);
                        VerifyQuestionSettingReferences(section, block, question, variableNames, questionnaireSettings, "ColumnEliminationIfVariablesNotAnswered", Labels.ColumnEliminationIfVariablesNotAnswered, checkType, conflicts);

                        // The synchronization settings hold question ids rather than variable
                        // names, so they are compared against questionIds.
                        VerifySyncSettingReference(section, block, question, questionIds, questionnaireSettings, "RandomizationSynchronizedQuestionId", "RandomizationSynchronizedQuestionId", checkType, conflicts);
                        VerifySyncSettingReference(section, block, question, questionIds, questionnaireSettings, "RowRandomizationSyncQuestionId", "RowRandomizationSyncQuestionId", checkType, conflicts);
                        VerifySyncSettingReference(section, block, question, questionIds, questionnaireSettings, "ColumnRandomizationSyncQuestionId", "ColumnRandomizationSyncQuestionId", checkType, conflicts);
                    }
                }
            }
            #endregion
        }
        #endregion

        #region private
        private void VerifyQuestionnaireRandomizations(int questionnaireId, string section, IBlock deleteBlock, IEnumerable<int> questionIds, List<string> conflicts, IntegrityCheckType checkType)
        {
            // When deleteBlock is null this uses 0, so the BlockId filter then drops only
            // randomizations whose BlockId is 0. Randomizations inside the deleted block are
            // skipped because they are removed together with that block.
            int deleteBlockValue = deleteBlock == null ? 0 : deleteBlock.Id;
            IQuestionsRandomization[] randomizations =
                unitOfWork.QuestionsRandomizations
                    .GetQueryable()
                    .Where(qr => qr.Block.QuestionnaireId == questionnaireId
                        && qr.BlockId != deleteBlockValue
                        && (questionIds.Contains(qr.StartQuestionId)
                        || questionIds.Contains(qr.EndQuestionId))
                    ).ToArray();
            string name = string.Empty;
            string step = string.Empty;
            // A randomization matches when either its start or its end question is deleted. When
            // both are deleted, only the start question is named in the message.
            foreach (IQuestionsRandomization randomization in randomizations.ToArray())
            {
                if (questionIds.Contains(randomization.StartQuestionId))
                {
                    name = randomization.StartQuestion.Name;
                    step = Labels.StartQuestion;
                }
                else
                {
                    name = randomization.EndQuestion.Name;
                    step = Labels.EndQuestion;
                }
                context.HandleReferentialError(randomization, new RandomizationReferenceException(section, name, randomization.Block.Name, step, false), checkType, conflicts);
            }
        }
        /// <summary>
        /// Only Normal-syntax logic is inspected. A null skipLogic makes the null-conditional
        /// comparison false, so nothing is reported. The skipException factory builds the message
        /// for each offending variable name, which lets block logic, question logic and action
        /// conditions share this code.
        /// </summary>
        private void VerifySkipLogicSection(ISkipLogic skipLogic, Func<string, Exception> skipException, IEnumerable<int> variableIds, IntegrityCheckType checkType, List<string> conflicts)
        {
            if (skipLogic?.SkipLogicSyntaxType == SkipLogicSyntaxType.Normal)
            {
                ISkipLogicCondition[] skipLogicConditions = skipLogic.SkipLogicConditions.Where(x => variableIds.Contains(x.VariableToEvaluateId)).ToArray();

                foreach (var skipLogicCondition in skipLogicConditions)
                    context.HandleReferentialError(skipLogicCondition, skipException(skipLogicCondition.VariableToEvaluate.Name), checkType, conflicts);
            }
        }
        private void VerifySingleQuestionSettingReference(string section, IBlock block, IQuestion question, IEnumerable<string> variableNames, IEnumerable<QuestionnaireQuestionSetting> questionnaireSettings, string settingName, string settingResource, IntegrityCheckType checkType, List<string> conflictMessages)
        {
            // Only the first setting with this name for the question is checked.
            QuestionnaireQuestionSetting minValueSetting = questionnaireSettings.FirstOrDefault(x => x.QuestionId == question.Id && x.Name == settingName);
            if (minValueSetting != null)
            {
                int minValueInt = 0;
                // A value is treated as a reference only if it is non-empty, is not an integer,
                // and has at least three characters, and then its first and last characters are
                // stripped. For example, "{A}" yields "A", while "15" and "{}" both yield null and
                // are ignored.
                string minValueString = string.IsNullOrEmpty(minValueSetting.Value) || int.TryParse(minValueSetting.Value, out minValueInt) || minValueSetting.Value.Length < 3
                    ? null
                    : minValueSetting.Value.Substring(1, minValueSetting.Value.Length - 2); // time concerning question, ex: {Variable} - remove brackets

                // The stripped name is compared case-sensitively against the deleted variable
                // names. The settingName is passed on to the error handler together with the
                // question.
                if (minValueString != null && variableNames.Contains(minValueString))
                    context.HandleReferentialError(question, new QuestionSettingReferenceException(section, minValueString, block.Name, question.Name, settingResource), checkType, conflictMessages, settingName);
            }
        }
        private void VerifySyncSettingReference(string section, IBlock block, IQuestion question, IEnumerable<int> questionIds, IEnumerable<QuestionnaireQuestionSetting> questionnaireSettings, string settingName, string settingResource, IntegrityCheckType checkType, List<string> conflicts)
        {
            QuestionnaireQuestionSetting setting = questionnaireSettings.FirstOrDefault(x => x.QuestionId == question.Id && x.Name == settingName);
            int settingValue = 0;
            // The setting counts only if its value parses as an integer that is one of the deleted
            // question ids.
            if (setting != null && setting != null && int.TryParse(setting.Value, out settingValue) && questionIds.Contains(settingValue))
            {
                // The synchronized question's name is looked up by id so that the message can name
                // it. This assumes the block item found is a question.
                string name = ((IQuestion)unitOfWork.BlockItems.FindById(settingValue)).Name;
                context.HandleReferentialError(question, new QuestionSynchronizedWithException(section, name, block.Name, question.Name), checkType, conflicts, settingResource);
            }
        }
        private void VerifyQuestionSettingReferences(string section, IBlock block, IQuestion question, IEnumerable<string> variableNames, IEnumerable<QuestionnaireQuestionSetting> questionnaireSettings, string settingName, string settingResource, IntegrityCheckType checkType, List<string> conflictMessages)
        {
            QuestionnaireQuestionSetting minValueSetting = questionnaireSettings.FirstOrDefault(x => x.QuestionId == question.Id && x.Name == settingName);
            if (minValueSetting != null && !string.IsNullOrEmpty(minValueSetting.Value))
            {
                // The value is split on commas and each part is trimmed. For example, "Age,
                // Income" becomes ["Age", "Income"]. Intersect matches these case-sensitively and
                // removes duplicates, so a name listed twice is reported once.
                string[] settingVariableNames = Array.ConvertAll(minValueSetting.Value.Split(','), p => p.Trim());
                string[] attributesInConflict = settingVariableNames.Intersect(variableNames).ToArray();

                foreach (string variableName in attributesInConflict)
                    context.HandleReferentialError(question, new QuestionSettingReferenceException(section, variableName, block.Name, question.Name, settingResource), checkType, conflictMessages, settingName);
            }
        }
        /// <summary>
        /// Handles either the pre-load actions or the post-answer actions of one question, chosen
        /// by usePreLoad. The caller runs it once for each list.
        /// </summary>
        private void VerifyQuestionActionsReferences(string section, IBlock block, IQuestion question, IBlock deleteBlock, IEnumerable<int> questionIds, IEnumerable<int> variableIds, IEnumerable<string> variableNames, bool usePreLoad, IntegrityCheckType checkType, List<string> conflictMessages)
        {
            IEnumerable<IQuestionAction> actions = usePreLoad ? question.PreLoadActions : question.PostAnswerActions;
            // A null or empty action list produces no checks.
            if (actions != null && actions.Count() > 0)
            {
                string setVariableName = null;
                int actionQuestionId = 0;
                int? variableQuestionId = null;
                bool deleted = false;
                string currentReferenceName = string.Empty;
                string subSection = usePreLoad ? Labels.PreLoadActions : Labels.PostAnswerActions;
                foreach (IQuestionAction questionAction in actions.ToArray())
                {
                    // The execution condition is checked for every action, whatever its type,
                    // before its type-specific references are examined.
                    VerifySkipLogicSection(questionAction.ExecutionCondition, variableName => new QuestionActionReferenceException(section, variableName, block.Name, question.Name, subSection, Types.ResourceManager.GetString(questionAction.Action.ToString())), variableIds, checkType, conflictMessages);

                    // deleted is reset for each action. currentReferenceName carries over between
                    // actions but is read only when deleted is true, and every branch that sets
                    // deleted to true also sets the name.
                    deleted = false;
                    switch (questionAction.Action)
                    {
                        case QuestionActionType.BranchTo:
                            {
                                var questionActionBranchingType = questionAction.GetPropertyValue(Enums.Actions.BranchToProperties.BranchToType);
                                var parseXName = int.TryParse(questionAction.GetPropertyValue(Enums.Actions.BranchToProperties.QuestionIdToBranchTo), out actionQuestionId);
                                // Only non-Conditional branches with a parsable target are
                                // checked. A branch whose target is the question being examined is
                                // not reported.
                                if (questionActionBranchingType != QuestionActionBranchingType.Conditional.ToString() &&  parseXName && questionIds.Contains(actionQuestionId))
                                {
                                    deleted = (actionQuestionId == question.Id  ? false : true);
                                    currentReferenceName = deleted ? context.Questions.GetName(actionQuestionId) : string.Empty;
                                }
                                break;
                            }
                        case QuestionActionType.SetVariableValue:
                            // VariableId is parsed into actionQuestionId even though it holds a
                            // variable id. GetName also returns the id of the variable's owning
                            // question through variableQuestionId.
                            if (int.TryParse(questionAction.GetPropertyValue(Enums.Actions.SetVariableValueProperties.VariableId), out actionQuestionId) && variableIds.Contains(actionQuestionId))
                            {
                                setVariableName = context.Variables.GetName(actionQuestionId, out variableQuestionId);
                                deleted = !string.IsNullOrEmpty(setVariableName) && variableQuestionId != null && (!questionIds.Contains(variableQuestionId.Value) || variableQuestionId.Value != question.Id);
                                currentReferenceName = deleted ? setVariableName : string.Empty;
                            }
                            break;
                        // Selection actions report or edit their own references, so deleted stays
                        // false for them.
                        case QuestionActionType.Selection:
                            VerifyActionSelectionReferences(questionAction, variableNames, section, block.Name, question.Name, subSection, checkType, conflictMessages);
                            break;
                        case QuestionActionType.SetLoopRow:
                            string loopRow = questionAction.GetPropertyValue(Enums.Actions.SetLoopRowProperties.Row);
                            string sourceType = questionAction.GetPropertyValue(Enums.Actions.SetLoopRowProperties.ValueType);
                            string sourceValue = questionAction.GetPropertyValue(Enums.Actions.SetLoopRowProperties.Value);
                            bool canSetLoopRowToCurrentBlock = false;
                            // The loop row is compared as text. For example, deleting block 42
                            // with a Row value of "42" reports a conflict that names the deleted
                            // block.
                            if (deleteBlock != null)
                            {
                                if (deleteBlock.Id.ToString() == loopRow)
                                {
                                    context.HandleReferentialError(questionAction, new QuestionActionReferenceException(section, deleteBlock.Name, block.Name, question.Name, subSection, Types.ResourceManager.GetString(questionAction.Action.ToString())), checkType, conflictMessages);
                                    canSetLoopRowToCurrentBlock = true;
                                }
                            }
                            // In Reimport mode, once the loop-row conflict has been reported, the
                            // variable source check is skipped for that action.
                            if (!(canSetLoopRowToCurrentBlock && checkType == IntegrityCheckType.Reimport))
                            {
                                if (!string.IsNullOrEmpty(sourceValue) && !string.IsNullOrEmpty(sourceType))
                                {
                                    if (sourceType.Equals(QuestionActionValueType.Variable.ToString(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Square brackets are stripped from the source value, so
                                        // "[Age]" becomes "Age". The name is then matched
                                        // case-insensitively, and a variable that belongs to the
                                        // current question itself is not reported.
                                        var sourceVariableName = sourceValue.Replace("[", "").Replace("]", "");
                                        deleted = variableNames.Contains(sourceVariableName, StringComparer.OrdinalIgnoreCase) && context.Variables.GetQuestionIdByName(context.QuestionnaireId, sourceVariableName) != question.Id;
                                        currentReferenceName = deleted ? sourceVariableName : string.Empty;
                                    }
                                }
                            }
                            break;
                    }
                    // A single message is produced per action, naming the reference recorded by
                    // its case.
                    if (deleted)
                        context.HandleReferentialError(questionAction, new QuestionActionReferenceException(section, currentReferenceName, block.Name, question.Name, subSection, Types.ResourceManager.GetString(questionAction.Action.ToString())), checkType, conflictMessages);
                }
            }
        }
        /// <summary>
        /// Deserializes the action's JSON selection definition and looks for variables whose names
        /// match a deleted variable, ignoring case. In Reimport mode matching variables are removed
        /// and the definition is written back. In every other mode each match is reported.
        /// </summary>
        public void VerifyActionSelectionReferences(IQuestionAction questionAction, IEnumerable<string> variableNames, string section, string blockName, string questionName, string subSection, IntegrityCheckType checkType, List<string> conflictMessages)
        {

            SelectionDefinition selection = TorriraSerializer.Deserialize<SelectionDefinition>(questionAction.GetPropertyValue(Enums.Actions.SelectionProperties.JSONDefinition));
            if (selection != null)
            {
                bool modified = false;
                // The loop runs over a copy made with ToArray, so removing entries from
                // selection.Variables inside the loop does not disturb the enumeration.
                foreach (SelectionDefinition.Variable selectionVariable in selection.Variables.ToArray())
                {
                    if (!string.IsNullOrEmpty(selectionVariable.VariableName) && variableNames.Contains(selectionVariable.VariableName, StringComparer.OrdinalIgnoreCase))
                    {
                        if (checkType != IntegrityCheckType.Reimport)
                            context.HandleReferentialError(questionAction, new QuestionActionReferenceException(section, selectionVariable.VariableName, blockName, questionName, subSection, Types.ResourceManager.GetString(questionAction.Action.ToString())), checkType, conflictMessages);
                        else
                        {
                            modified = true;
                            selection.Variables.Remove(selectionVariable);
                        }
                    }
                }
                // The property is re-serialized only when at least one variable was removed, so
                // reports alone leave the stored JSON untouched.
                if (modified)
                    questionAction.SetPropertyValue(Enums.Actions.SelectionProperties.JSONDefinition, TorriraSerializer.Serialize(selection));
            }
        }
        #endregion
        #endregion
    }
}
