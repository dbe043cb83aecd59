/*
 * Applies imported questionnaire logic to the data context. Action items are validated and turned
 * into actions, and logic items become skip-logic conditions. Randomization records become block
 * and question randomizations, grid questions get one variable per cell plus row logic, and
 * question variables get their mention limits. Large imports are saved in batches, using
 * public-content saving when the import targets a public template. The methods share instance
 * state (context, pending item lists, current block, question, variable and choice list, renamed
 * grid variables), so within a grid the variable-creation pass must run before the logic passes
 * that read its renames.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Transactions;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Reporting;
using Evsano.API.SAT;
using Evsano.API.Security;
using Evsano.API.Utilities;
using Evsano.Data;
using Evsano.Data.Security;
using Evsano.Framework;
using Evsano.Model.SAT.Converters;
using Evsano.Resources;
using Newtonsoft.Json;
using Twilio;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireDataService
    {
        /*
        * This applies question actions during the SatWeb questionnaire import into Acuity
        * 
        */
        private void ApplyQuestionActions(QuestionnaireResult result, bool isPublicTemplate = false)
        {
            // With no action items nothing happens. All compute-variable items are validated
            // before any action is created.
            if (questionnaireActionItems.Count > 0)
            {
                // ValidateComputeVariable sets this flag through ref. When it is set, the context
                // is saved once before the action loop starts.
                Boolean isDuplicationRequired = false;
                foreach (ActionItem item in questionnaireActionItems.Where(x => x.ActionType == QuestionActionType.ComputeVariable))
                    ValidateComputeVariable(item, ref isDuplicationRequired, true);

                if (isDuplicationRequired)
                {
                    if (isPublicTemplate)
                        context.SaveChangesForPublicContent(applySecurity, true, false);
                    else
                        context.SaveChanges(applySecurity);
                }

                // EnsureVariablesDataInitializes is called only when the import carries execution
                // conditions.
                if (importHasExecutionCondition)
                    EnsureVariablesDataInitializes();

                // The client setting defaults to true when it is absent.
                bool useLegacyExpressionParser = DataContext.Current.Configuration.GetClientSetting("UseLegacyExpressionParser", true);

                // Lazy builds the parser and its data provider at most once, and only if
                // IsQuestionActionValid reads its Value.
                Lazy<ExpressionParser> expressionParser = new Lazy<ExpressionParser>(() =>
                    new ExpressionParser(new QuestionnaireImportDataProvider(context, questionnaireVariables), useLegacyExpressionParser));

                // The field is shared with ApplyQuestionnaireLogic, so it is reset at the start of
                // each pass.
                nbItemsWhenLastSaved = 0;
                foreach (ActionItem item in questionnaireActionItems)
                {
                    if (IsQuestionActionValid(item, expressionParser))
                    {
                        CreateAction(item, result);
                        result.IncrementActions();

                        // A save runs once more than MAX_PENDING_LOGIC_ITEMS actions have been
                        // imported since the last save. If the limit were 100, saves would follow
                        // the 101st and the 202nd action. Actions after the last batch are left
                        // pending in the context.
                        if (result.ImportedActions - nbItemsWhenLastSaved > MAX_PENDING_LOGIC_ITEMS)
                        {
                            nbItemsWhenLastSaved = result.ImportedActions;
                            if (isPublicTemplate)
                                context.SaveChangesForPublicContent(applySecurity, true, false);
                            else
                                context.SaveChanges(applySecurity);
                        }
                    }
                }
            }
        }

        private void ApplyQuestionnaireLogic(QuestionnaireResult result, bool isPublicTemplate = false)
        {
            nbItemsWhenLastSaved = 0;
            // ToArray snapshots the items that have skip logic before the loop runs. Only items
            // that keep their skip logic raise ImportedLogics, so dropped items do not count
            // toward a batch.
            foreach (LogicItem item in questionnaireLogicItems.Where(x => x.SkipLogic != null).ToArray())
            {
                ApplyLogicItemToSkipLogic(item, item.SkipLogic, result);

                // Saving logic item as we go
                if (result.ImportedLogics - nbItemsWhenLastSaved > MAX_PENDING_LOGIC_ITEMS)
                {
                    nbItemsWhenLastSaved = result.ImportedLogics;
                    if (isPublicTemplate)
                        context.SaveChangesForPublicContent(applySecurity, true, false);
                    else
                        context.SaveChanges(applySecurity);
                }
            }
        }

        private void ApplyLogicItemToSkipLogic(LogicItem item, ISkipLogic skipLogic, QuestionnaireResult result)
        {
            // A missing item or skip logic is ignored rather than treated as an error.
            if (item == null || skipLogic == null)
                return;

            int conditionCount = 0;
            // A condition whose variable name GetVariable cannot resolve is skipped without
            // notice. conditionCount counts only the conditions actually added.
            foreach (LogicCondition condition in item.Conditions)
            {
                IVariable logicConditionVariable = GetVariable(condition.VariableName);

                if (logicConditionVariable != null)
                {
                    skipLogic.AddCondition(logicConditionVariable, condition.OperatorType, condition.Value);
                    conditionCount++;
                }
            }
            // A normal-syntax item left with no usable condition is removed instead of stored.
            // Question-setting skip logic is detached from its settings. Any other skip logic is
            // deleted, and an action's execution condition is nulled first so the action stops
            // referencing it. Other syntax types are kept even with zero conditions.
            if (item.LogicSyntaxType == SkipLogicSyntaxType.Normal && conditionCount == 0)
            {
                if (item.SkipLogic is IQuestionSettingSkipLogic)
                    ClearInvalidQuestionSettingSkipLogic(item);
                else
                {
                    if (skipLogic is IQuestionActionExecutionCondition)
                        ((IQuestionActionExecutionCondition)skipLogic).QuestionAction.ExecutionCondition = null;
                    context.SkipLogics.Delete(skipLogic);
                }
            }
            else
            {
                // The kept skip logic takes the item's syntax type, condition type and syntax
                // text, and is counted as imported.
                skipLogic.SkipLogicSyntaxType = item.LogicSyntaxType;
                skipLogic.ConditionType = item.ConditionType;
                skipLogic.Syntax = item.Syntax;

                result.IncrementLogics();
            }

            // For question-linked items, the skip logic is serialized with JsonSkipLogicConverter
            // and stored as the question's "Filter" setting, whichever branch ran above.
            if (item.Question != null)
            {
                JsonSkipLogicConverter jsonConverter = new JsonSkipLogicConverter(context);
                string json = JsonConvert.SerializeObject(skipLogic, jsonConverter);
                context.Questions.SetSetting<string>(item.Question, "Filter", json);
            }
        }

        /// <summary>
        /// Renames the endpoints of randomization ranges in one block after a question name
        /// changes, matching case-insensitively. This lets FinalizeBlockRandomization find the
        /// questions under their new names. Start and end are checked separately, so a range that
        /// starts and ends at the same name has both updated.
        /// </summary>
        private void MapBlockRandomization(int blockId, string newName, string previousName)
        {
            foreach (RandomizationData randomization in blockRandomizations.Where(x => x.ParentId == blockId && x.StartName != null && x.StartName.Equals(previousName, StringComparison.OrdinalIgnoreCase)))
                randomization.StartName = newName;

            foreach (RandomizationData randomization in blockRandomizations.Where(x => x.ParentId == blockId && x.EndName != null && x.EndName.Equals(previousName, StringComparison.OrdinalIgnoreCase)))
                randomization.EndName = newName;
        }

        private void ClearInvalidQuestionSettingSkipLogic(LogicItem item)
        {
            // The owning question is found by id among the imported questions.
            var question = questionnaireQuestions.Values.FirstOrDefault(x => x.Id == ((IQuestionSettingSkipLogic)item.SkipLogic).QuestionId);
            var setting = question != null ? question.Settings.Where(x => x.SkipLogic != null && x.SkipLogic.Id == item.SkipLogic.Id) : null;
            var translatableSetting = question != null ? question.TranslatableQuestionSettings.Where(x => x.SkipLogic != null && x.SkipLogic.Id == item.SkipLogic.Id) : null;
            // Both sequences are null only when no question was found. In that case nothing is
            // detached and the skip logic is not deleted.
            if (setting != null && translatableSetting != null)
            {
                foreach (var item1 in setting)
                {
                    item1.SkipLogic = null;
                }

                foreach (var item2 in translatableSetting)
                {
                    item2.SkipLogic = null;
                }

                // Settings are unlinked before the delete so none still reference the removed skip
                // logic.
                context.SkipLogics.Delete(item.SkipLogic);
            }
        }

        private void ApplyQuestionnaireRandomization()
        {
            if (questionnaireRandomizations != null)
            {
                // Positions number only the randomizations created here, starting at 1.
                int position = 1;
                foreach (RandomizationData randomization in questionnaireRandomizations)
                {
                    // Incomplete ranges and ranges whose blocks cannot be found are skipped
                    // without using up a position.
                    if (string.IsNullOrEmpty(randomization.StartName) || string.IsNullOrEmpty(randomization.EndName))
                        continue;

                    IBlock startBlock = GetBlock(randomization.StartName);
                    IBlock endBlock = GetBlock(randomization.EndName);
                    if (startBlock == null || endBlock == null)
                        continue;

                    // Value 0 means unsynchronized. Otherwise Value must lie between 1 and the
                    // entry count and differ from the position this entry would receive. Only the
                    // three listed patterns qualify. With 3 entries, the first accepted entry
                    // (position 1) is rejected with Value 1 but accepted with Value 2.
                    if ((randomization.Pattern == RandomizationPattern.RandomEachTime ||
                        randomization.Pattern == RandomizationPattern.Permutation ||
                        randomization.Pattern == RandomizationPattern.Rotation) &&
                        (randomization.Value == 0 ||
                        (randomization.Value != position &&
                        0 < randomization.Value && randomization.Value <= questionnaireRandomizations.Count())))
                    {
                        // An existing randomization with the same start and end block is kept as
                        // is. No duplicate is added and no position is used.
                        if (context.BlockRandomizations.GetByStartBlockAndEndBlock(startBlock.Id, endBlock.Id) == null)
                        {
                            IBlocksRandomization raw = context.BlockRandomizations.AddCondition(startBlock, endBlock, randomization.Pattern);

                            IBlocksRandomization refRandomization = null;

                            // The post-increment gives raw the current position and advances the
                            // counter for the next entry.
                            raw.Position = position++;
                            raw.SeedAjustment = randomization.SeedAjustment;

                            // After the increment, position - 1 is raw's position, so Skip counts
                            // back Value steps from there. For raw at position 3 with Value 1,
                            // Skip(2) takes the third entry of the survey option's list, and Value
                            // 2 takes the second. A Value larger than raw's position makes the
                            // count negative, which Skip treats as zero, so the first entry is
                            // taken.
                            if (randomization.Value != 0 &&
                                (refRandomization = context.QuestionnaireVersion.SurveyOption.BlocksRandomizations.Skip(position - 1 - randomization.Value).FirstOrDefault()) != null)
                            {

                                // This need to be first to avoid a issue causing error with FK
                                EnsureEntityPersisted(refRandomization);

                                raw.SynchronizeWith = refRandomization;
                            }
                        }
                    }
                }
            }
        }

        private void FinalizeBlockRandomization()
        {
            // Runs only with a current block and pending block randomizations. The list is cleared
            // at the end, so each block's data is applied once.
            if (currentBlock != null && blockRandomizations != null)
            {
                List<KeyValuePair<IQuestionsRandomization, int>> deferred = new List<KeyValuePair<IQuestionsRandomization, int>>();

                int position = 1;
                foreach (RandomizationData randomization in blockRandomizations)
                {
                    if (string.IsNullOrEmpty(randomization.StartName) || string.IsNullOrEmpty(randomization.EndName))
                        continue;

                    IQuestion startQuestion = GetQuestion(randomization.StartName);
                    IQuestion endQuestion = GetQuestion(randomization.EndName);

                    if (startQuestion == null || endQuestion == null)
                        continue;

                    // When ParentId is set, both questions must belong to that block, or the range
                    // is skipped.
                    if (randomization.ParentId != null &&
                        (startQuestion.BlockId != randomization.ParentId ||
                        endQuestion.BlockId != randomization.ParentId))
                        continue;

                    // Same Value rule as block randomization, but any pattern is accepted here.
                    if (randomization.Value == 0 ||
                        (randomization.Value != position &&
                        0 < randomization.Value && randomization.Value <= blockRandomizations.Count()))
                    {
                        IQuestionsRandomization itemRandomization = context.Blocks.AddQuestionsRandomization(currentBlock, startQuestion, endQuestion, randomization.Pattern);
                        itemRandomization.Position = position++;
                        if (randomization.Value != 0)
                        {
                            // A Value pointing past the randomizations the block has so far is
                            // deferred and resolved after the loop. For example, position 1 with
                            // Value 2 waits until the second randomization exists. If the target
                            // still does not exist, the entry stays unsynchronized.
                            if (randomization.Value > currentBlock.QuestionsRandomizations.Count())
                                deferred.Add(new KeyValuePair<IQuestionsRandomization, int>(itemRandomization, randomization.Value));
                            else
                                itemRandomization.SynchronizeWith = currentBlock.QuestionsRandomizations.ElementAt(randomization.Value - 1);
                        }

                        // GroupCount is copied only when the import supplies one.
                        if (randomization.GroupCount != null)
                            itemRandomization.GroupCount = randomization.GroupCount ?? 1;
                    }
                }

                foreach (KeyValuePair<IQuestionsRandomization, int> entry in deferred)
                {
                    if (entry.Value <= currentBlock.QuestionsRandomizations.Count())
                        entry.Key.SynchronizeWith = currentBlock.QuestionsRandomizations.ElementAt(entry.Value - 1);
                }
                // Cleared so this block's randomization data is not applied again.
                blockRandomizations = null;
            }
        }

        public void FinalizeGrid(GridQuestion grid)
        {
            // A fresh rename list per grid. FinalizeGridSettings fills it, and the two logic
            // passes below read it, so this order must hold.
            currentGridMappedVariables = new List<MappedQuestionVariable>();
            FinalizeGridSettings(grid);

            WritableGridWrapper gridWrapper = new WritableGridWrapper(context, grid.Question, language);

            // add a text row with choice texts if one doesn't exist
            if (!grid.Rows.Any(r => r.RowType == RowType.Text || r.RowType == RowType.Title))
            {
                if (grid.Columns.Any(c => !string.IsNullOrEmpty(c.Label)) || grid.Question.Type.Name == "ChoiceGrid" || grid.Question.Type.Name == "ImageChoiceGrid")
                {
                    // Grids with list, drop-down or image-selector columns get a text row that
                    // shows the choice texts.
                    if (grid.Columns.Any(c => c.ColumnType == ColumnType.List ||
                                              c.ColumnType == ColumnType.DropDownList ||
                                              c.ColumnType == ColumnType.ImageSelector))
                    {
                        foreach (Row row in grid.Rows)
                            row.Position++;

                        grid.Rows.Insert(0,
                            new TextRow
                            {
                                Position = 0,
                                RandomizationDisabled = true,
                                UseChoiceTexts = true
                            });
                    }

                    // HybridGrid and RunningTotal grids get a title row of column labels. If both
                    // conditions hold, the title row is inserted last, so it ends up above the
                    // text row.
                    if (grid.Question.Type.Name == "HybridGrid" ||
                        grid.Question.Type.Name == "RunningTotal")
                    {
                        foreach (Row row in grid.Rows)
                            row.Position++;

                        grid.Rows.Insert(0,
                            new TitleRow
                            {
                                Position = 0,
                                RandomizationDisabled = true,
                                Labels = grid.Columns.Select(c => c.Label).ToArray()
                            });
                    }
                }
            }

            FinalizeVariableHideIfLogic(grid);
            FinalizeOpenEndDisplayIfLogic(grid);

            // Columns and rows are written to the wrapper last, so it receives the created
            // variable names and the skip logic set above.
            gridWrapper.Columns = grid.Columns;
            gridWrapper.Rows = grid.Rows;
        }

        private void FinalizeGridSettings(GridQuestion grid)
        {
            // rowIndex counts only variable rows and is incremented before use. For the first
            // variable row and first column, GenerateVariableName therefore receives column 1 and
            // row 2.
            int rowIndex = 0;
            foreach (VariableRow varRow in grid.Rows.OfType<VariableRow>())
            {
                string[] createdVariableNames = new string[grid.Columns.Count];
                ++rowIndex;
                for (int colIndex = 0; colIndex < grid.Columns.Count; colIndex++)
                {
                    string name = string.Empty;
                    if (varRow.VariableNames != null)
                        name = varRow.VariableNames.ElementAtOrDefault(colIndex);

                    // Blank names, and columns beyond the end of VariableNames (where
                    // ElementAtOrDefault returns null), get generated names.
                    if (string.IsNullOrWhiteSpace(name))
                        name = GetUniqueVariableName(GridSettings.GenerateVariableName(grid.Question.Name, colIndex + 1, rowIndex + 1));

                    string originalName = name;
                    // GetUniqueVariableName runs again here even for generated names. originalName
                    // keeps the name before this call so that a rename can be recorded.
                    var newGridVariable = context.Variables.CreateVariable(grid.Question, VariableType.Discrete, GetUniqueVariableName(name), VariableDataType.ChoiceList, false);
                    newGridVariable.MaxMention = 1;
                    newGridVariable.Question = grid.Question;
                    createdVariableNames[colIndex] = newGridVariable.Name;

                    // Renames are recorded so the hide-if and display-if passes can translate
                    // imported names into the created ones.
                    if (!originalName.Equals(newGridVariable.Name, StringComparison.OrdinalIgnoreCase))
                        currentGridMappedVariables.Add(new MappedQuestionVariable(originalName, newGridVariable.Name));

                    IChoiceList variableChoices = grid.Columns.ElementAt(colIndex).ChoiceListId.HasValue ? context.ChoiceLists.GetById(grid.Columns.ElementAt(colIndex).ChoiceListId.Value) : null;
                    // A column with a non-empty choice list makes a Choice variable. List and
                    // ImageSelector columns also allow one mention per choice and set the flag
                    // that FinalizeQuestionVariable reads and resets. Date, time and numeric
                    // columns become numeric. Other columns stay discrete choice-list variables
                    // with one mention.
                    if (variableChoices != null && variableChoices.Choices != null && variableChoices.Choices.Count() > 0)
                    {
                        newGridVariable.VariableTypeEnum = VariableType.Choice;
                        newGridVariable.ChoiceList = variableChoices;

                        if (grid.Columns[colIndex].ColumnType == ColumnType.List || grid.Columns[colIndex].ColumnType == ColumnType.ImageSelector)
                        {
                            newGridVariable.MaxMention = variableChoices.Choices.Count();
                            currentQuestionMaxMentionIsChoiceCount = true;
                        }
                    }
                    else if (
                        grid.Columns[colIndex].ColumnType == ColumnType.Date ||
                        grid.Columns[colIndex].ColumnType == ColumnType.Time ||
                        grid.Columns[colIndex].ColumnType == ColumnType.NumericAnswer)
                    {
                        newGridVariable.DataTypeEnum = VariableDataType.Numeric;
                    }

                    AddVariable(newGridVariable.Name, newGridVariable);
                }

                // The row's names are replaced by the created names, which
                // FinalizeVariableHideIfLogic indexes by column.
                varRow.VariableNames = createdVariableNames;
            }
        }

        private void FinalizeVariableHideIfLogic(GridQuestion grid)
        {
            foreach (VariableRow row in grid.Rows.OfType<VariableRow>())
            {
                if (row.VariableHideIfs != null)
                {
                    // The loop stops at the shorter of the hide-if and name arrays.
                    for (int i = 0; i < row.VariableHideIfs.Length && i < row.VariableNames.Length; ++i)
                    {
                        if (row.VariableHideIfs[i] != null)
                        {
                            string variableName = row.VariableNames[i];
                            // The created name is mapped back to its imported name, because logic
                            // items were recorded under the imported name.
                            MappedQuestionVariable mappedGridVariable = currentGridMappedVariables.FirstOrDefault(v => v.NewName.Equals(variableName, StringComparison.OrdinalIgnoreCase));
                            string originalVariableName = mappedGridVariable == null ? variableName : mappedGridVariable.OriginalName;

                            LogicItem logicItem = questionnaireLogicItems.FirstOrDefault(item => item.Row == row &&
                                item.RowVariable != null &&
                                item.RowVariable.Equals(originalVariableName, StringComparison.OrdinalIgnoreCase));

                            if (logicItem != null)
                            {
                                // Don't need to map done in FinalizeGridSettings
                                IVariable variable = GetVariable(variableName);
                                if (variable != null)
                                {
                                    IVariableSkipLogic skipLogic = context.Variables.CreateSkipLogic(variable);
                                    FinalizeGridLogicItem(grid, skipLogic, logicItem);

                                    // The slot's hide-if is replaced by a wrapper around the new
                                    // variable skip logic. Slots without a matching logic item or
                                    // variable keep their value.
                                    row.VariableHideIfs[i] = new ClientSkipLogic(skipLogic);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void FinalizeOpenEndDisplayIfLogic(GridQuestion grid)
        {
            foreach (var row in grid.Rows)
            {
                // Logic items tied to a row but with no row variable target that row's open-end
                // display condition. Only the first match per row is used.
                LogicItem logicItem = questionnaireLogicItems.FirstOrDefault(item =>
                    item.Row == row &&
                    string.IsNullOrEmpty(item.RowVariable));

                if (logicItem != null)
                    FinalizeGridLogicItem(grid, row.OpenEnd.DisplayIf, logicItem);
            }
        }

        private void FinalizeGridLogicItem(GridQuestion grid, ISkipLogic logic, LogicItem logicItem)
        {
            // Syntax settings are copied first, then each condition is added. Names that cannot be
            // resolved are skipped.
            logic.SkipLogicSyntaxType = logicItem.LogicSyntaxType;
            logic.ConditionType = logicItem.ConditionType;
            logic.Syntax = logicItem.Syntax;
            foreach (LogicCondition condition in logicItem.Conditions)
            {
                string conditionVariableName = condition.VariableName;

                // A condition naming a renamed grid variable is redirected to the created name,
                // and that grid variable is persisted before use.
                MappedQuestionVariable mappedGridVariable = currentGridMappedVariables.FirstOrDefault(v => v.OriginalName.Equals(conditionVariableName, StringComparison.OrdinalIgnoreCase));
                if (mappedGridVariable != null)
                {
                    conditionVariableName = mappedGridVariable.NewName;
                    IVariable variableTemp = grid.Question.Variables.FirstOrDefault(v => v.Name.Equals(conditionVariableName, StringComparison.OrdinalIgnoreCase));
                    EnsureEntityPersisted(variableTemp);
                }
                IVariable variable = GetVariable(conditionVariableName);
                EnsureEntityPersisted(variable);

                if (variable != null)
                {
                    logic.AddCondition(variable, condition.OperatorType, condition.Value);
                }
            }
        }

        private void FinalizeQuestionVariable()
        {
            if (currentVariable != null)
            {
                // A type-specific setting takes priority. Otherwise, when the choice-count flag is
                // set and a choice list exists, MaxMention is the number of non-exclusive choices
                // but at least 1. In every other case it is 1. For example, 5 choices with 1
                // exclusive give 4, and all-exclusive choices give 1.
                if (!FinalizeMaxMentionByType())
                    currentVariable.MaxMention = ((currentQuestionMaxMentionIsChoiceCount) && currentChoiceList != null
                        ? Math.Max(currentChoiceList.Choices.Where(c => c.Exclusive == false).Count(), 1)
                        : 1);
                // HasOpenEnd is only OR-ed to true here and never cleared. It requires a visible
                // choice with an open end and a variable that can have one.
                if (currentChoiceList != null)
                    currentVariable.HasOpenEnd |= currentChoiceList.Choices.Any(c => c.Visible && c.OpenEnd != OpenEndType.None) && context.Variables.CanHaveOpenEnd(currentVariable);
            }

            // The flag is reset even when there is no current variable, so it never carries over
            // to the next question.
            currentQuestionMaxMentionIsChoiceCount = false;
        }

        private bool FinalizeMaxMentionByType()
        {
            bool success = false;

            if (currentQuestion != null)
            {
                int mentions = 0;
                string settingValue = string.Empty;
                // OpenEndAnswer reads MaxCodedAnswers and LookupTable reads MaxAllowedAnswers.
                // Other types leave the value empty, so the method returns false.
                if (currentQuestion.Type.Name == "OpenEndAnswer")
                {
                    settingValue = currentQuestion.GetSetting<string>("MaxCodedAnswers");
                }
                else if (currentQuestion.Type.Name == "LookupTable")
                {
                    settingValue = currentQuestion.GetSetting<string>("MaxAllowedAnswers");
                }

                // An empty or non-integer setting returns false, and the caller falls back to the
                // choice-based rule.
                if (!string.IsNullOrEmpty(settingValue) && int.TryParse(settingValue, out mentions))
                {
                    // For lookup tables the limit applies to every variable of the question. For
                    // open ends it applies only to the current variable.
                    if (currentQuestion.Type.Name == "LookupTable")
                    {
                        foreach (var variable in currentQuestion.Variables)
                        {
                            variable.MaxMention = mentions;
                        }
                    }
                    else
                    {
                        currentVariable.MaxMention = mentions;
                    }
                    success = true;
                }
            }

            return success;
        }
    }
}
