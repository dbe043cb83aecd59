/*
 * Builds questionnaire structure from imported rows: blocks, questions, their variables and choice
 * lists, choices, settings, skip logic and question actions, all created through the data context.
 * The methods share cursor fields (currentBlock, currentQuestion, currentVariable,
 * currentChoiceList, currentChoice, currentGrid, currentPosition) and currentParent, which names
 * the kind of element a setting or logic row belongs to. ImportBlock sets the block that
 * ImportQuestion places questions in. ImportQuestion calls CreateVariable for the question's
 * default variable and list, which ImportVariable and ImportChoice then extend. ImportSetting and
 * CreateSkipLogic route rows to whatever element the cursors point at. Row cells are read by
 * index: 2 holds text, 3 a question type name, 4 a value.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Resources;
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireDataService
    {
        /// <summary>
        /// Binds the newest entry of questionnaireLogicItems to the element chosen by currentParent
        /// and the cursors, creating skip logic only where that target has none yet. If no branch
        /// applies, the item's SkipLogic is left as it was.
        /// </summary>
        private void CreateSkipLogic()
        {
            // While currentSkipLogic is set, further calls do nothing, so it must be reset to null
            // before another logic item can be bound.
            if (currentSkipLogic != null)
            {
                return;
            }

            currentSkipLogic = questionnaireLogicItems.LastOrDefault();
            // No logic object is created for execution conditions; the item itself is stored on
            // the current action, and CreateAction passes an action item's ExecutionCondition to
            // ApplyLogicItemToSkipLogic.
            if (currentParent == QuestionnaireServiceKey.EXECUTIONCONDITION && currentAction != null)
            {
                currentAction.ExecutionCondition = currentSkipLogic;
            }
            else if (currentParent == QuestionnaireServiceKey.SKIPLOGIC && currentQuestion == null && currentBlock.SkipLogic == null)
            {
                // SKIPLOGIC with no current question means the logic belongs to the block, and it
                // is created only if the block has none.
                currentSkipLogic.SkipLogic = context.Blocks.CreateBlockSkipLogic(currentBlock);
            }
            else if (currentParent == QuestionnaireServiceKey.ASKLOGIC && currentQuestion != null && currentQuestion.AskQuestionLogic == null)
            {
                // Ask logic is created only once per question; a question that already has one
                // keeps it and the item gets nothing new.
                currentSkipLogic.SkipLogic = context.Questions.CreateAskLogic(currentQuestion);
            }
            else if (currentParent == QuestionnaireServiceKey.DISPLAYLOGIC && currentQuestion != null)
            {
                // Both branches create the same choice display logic; they differ only in the grid
                // check, so a grid question with no columns yet gets no display logic.
                if (currentGrid != null && currentGrid.Columns.Count > 0 && currentChoice != null && currentChoice.DisplayLogic == null)
                {
                    currentSkipLogic.SkipLogic = context.ChoiceLists.CreateChoiceDisplayLogic(currentChoice);
                }
                else if (currentGrid == null && currentChoice != null && currentChoice.DisplayLogic == null)
                {
                    currentSkipLogic.SkipLogic = context.ChoiceLists.CreateChoiceDisplayLogic(currentChoice);
                }
            }
            else if (currentParent == QuestionnaireServiceKey.SKIPLOGIC && currentQuestion != null)
            {
                // Question-level skip logic goes to the first match in this order: a choice of a
                // grid with columns, the last grid column, the last grid row, a plain choice, a
                // CardSort or Carrousel variable, a CardSort or Carrousel choice, then the
                // question itself.
                if (currentGrid != null && currentGrid.Columns.Count > 0 && currentChoice != null && currentChoice.SkipLogic == null)
                {
                    currentSkipLogic.SkipLogic = context.ChoiceLists.CreateChoiceSkipLogic(currentChoice);
                }
                else
                {
                    // The chained assignment makes the column's HideIf and the logic item share
                    // one object. If the last column already has a HideIf, the check falls through
                    // to the last row.
                    if (currentGrid != null && currentGrid.Columns.Count > 0 && currentGrid.Columns.Last().HideIf == null)
                    {
                        currentSkipLogic.SkipLogic = currentGrid.Columns.Last().HideIf = context.Questions.CreateQuestionSettingSkipLogic(currentQuestion);
                    }
                    else if (currentGrid != null && currentGrid.Rows.Count > 0 && currentGrid.Rows.Last().HideIf == null)
                    {
                        currentSkipLogic.SkipLogic = currentGrid.Rows.Last().HideIf = context.Questions.CreateQuestionSettingSkipLogic(currentQuestion);
                    }
                    else if (currentGrid == null && currentChoice != null && currentChoice.SkipLogic == null && currentQuestion.Type.Name != "CardSort" && currentQuestion.Type.Name != "Carrousel")
                    {
                        // Plain choice skip logic for non-grid questions; CardSort and Carrousel
                        // are kept out here because the next two branches handle them.
                        currentSkipLogic.SkipLogic = context.ChoiceLists.CreateChoiceSkipLogic(currentChoice);
                    }
                    else if ((currentQuestion.Type.Name == "CardSort" || currentQuestion.Type.Name == "Carrousel")
                        && currentQuestion.Variables.Count() > 0 && currentQuestion.Variables.Last().SkipLogic == null)
                    {
                        // For CardSort and Carrousel, logic is created for currentVariable once
                        // the question has at least one variable and its last one has no skip
                        // logic.
                        currentSkipLogic.SkipLogic = context.Variables.CreateSkipLogic(currentVariable);
                    }
                    else if ((currentQuestion.Type.Name == "CardSort" || currentQuestion.Type.Name == "Carrousel") && currentChoice != null && currentChoice.SkipLogic == null)
                    {
                        currentSkipLogic.SkipLogic = context.ChoiceLists.CreateChoiceSkipLogic(currentChoice);
                    }
                    else if (currentQuestion.SkipQuestionLogic == null)
                    {
                        // Fallback: logic on the question itself, only if it has none; otherwise
                        // nothing is created.
                        currentSkipLogic.SkipLogic = context.Questions.CreateSkipLogic(currentQuestion);
                    }
                }
            }
            else if (currentParent == QuestionnaireServiceKey.OPENENDDISPLAYIF && currentQuestion != null)
            {
                // Requires currentGrid to be set with at least one row, since Last() throws on an
                // empty list. The logic targets the newest row.
                Row row = currentGrid.Rows.Last();
                if (row.OpenEnd != null)
                {
                    // One new ClientSkipLogic serves as the open end's DisplayIf and as the item's
                    // logic, and the item records the row it belongs to.
                    currentSkipLogic.SkipLogic = row.OpenEnd.DisplayIf = new ClientSkipLogic();
                    currentSkipLogic.Row = row;
                }
            }
            else if (currentParent == QuestionnaireServiceKey.VARIABLELOGIC && currentQuestion != null && currentGrid != null && currentGrid.Rows.Count > 0)
            {
                Row row = currentGrid.Rows.Last();
                if (row is VariableRow variableRow)
                {
                    // Matches lastVariableName case-insensitively against the row's names; names
                    // ["Q1a","Q1b"] with lastVariableName "q1B" give index 1. No match creates
                    // nothing.
                    int index = variableRow.VariableNames.ToList().FindIndex(x => x.Equals(lastVariableName, StringComparison.OrdinalIgnoreCase));
                    if (index != -1)
                    {
                        if (variableRow.VariableHideIfs == null)
                        {
                            // Allocated on first use with one slot per variable name, so each slot
                            // index lines up with VariableNames.
                            variableRow.VariableHideIfs = new ISkipLogic[variableRow.VariableNames.Length];
                        }
                        currentSkipLogic.SkipLogic = variableRow.VariableHideIfs[index] = new ClientSkipLogic();
                        currentSkipLogic.Row = row;
                        currentSkipLogic.RowVariable = lastVariableName;
                    }
                }
            }
            else if (currentParent == QuestionnaireServiceKey.LOOKUP_FILTER
                && currentQuestion != null
                && currentQuestion.Type.Name.Equals("LookupTable"))
            {
                // For lookup filters the logic is kept only on the item, together with its
                // question; nothing is set on the question here.
                currentSkipLogic.SkipLogic = new ClientSkipLogic();
                currentSkipLogic.Question = currentQuestion;
            }

            // Runs whether or not a branch created new logic, so logic already held by the item
            // also has its syntax cleared.
            if (currentSkipLogic.SkipLogic != null)
            {
                currentSkipLogic.SkipLogic.Syntax = string.Empty;
            }
        }

        /// <summary>
        /// Turns an ActionItem into a pre-load or post-answer action chosen by ItemType, adds it to
        /// the item's question, copies its properties and applies its execution condition item to
        /// the action's ExecutionCondition. The last creation argument tells the context whether a
        /// condition was given. Items with no question or another type create nothing.
        /// </summary>
        private void CreateAction(ActionItem actionItem, QuestionnaireResult result)
        {
            if (actionItem != null && actionItem.Question != null)
            {
                IQuestionAction questionAction = null;
                if (actionItem.ItemType == QuestionnaireServiceKey.PRELOADACTION)
                {
                    questionAction = context.QuestionActions.CreatePreLoadAction(actionItem.ActionType, actionItem.Question, actionItem.ExecutionCondition != null);
                    // The cast expects CreatePreLoadAction to return an IQuestionPreLoadAction;
                    // any other result throws InvalidCastException.
                    actionItem.Question.AddPreLoadAction((IQuestionPreLoadAction)questionAction);
                }
                else if (actionItem.ItemType == QuestionnaireServiceKey.POSTANSWERACTION)
                {
                    questionAction = context.QuestionActions.CreatePostAnswerAction(actionItem.ActionType, actionItem.Question, actionItem.ExecutionCondition != null);
                    actionItem.Question.AddPostAnswerAction((IQuestionPostAnswerAction)questionAction);
                }

                if (questionAction != null)
                {
                    // Properties are copied onto the action before its execution condition is
                    // applied.
                    CopyActionProperties(questionAction, actionItem);
                    ApplyLogicItemToSkipLogic(actionItem.ExecutionCondition, questionAction.ExecutionCondition, result);
                }
            }
        }

        /// <summary>
        /// Applies each ActionProperty to the action by name, in list order.
        /// </summary>
        private void CopyActionProperties(IQuestionAction questionAction, ActionItem actionItem)
        {
            foreach (ActionProperty property in actionItem.Properties)
            {
                questionAction.SetPropertyValue(property.Name, property.Value);
            }
        }

        /// <summary>
        /// Makes the first block in questionnaireBlocks' enumeration order current and places new
        /// items after its highest position: items at 0, 2 and 5 give currentPosition 6. With no
        /// known blocks it creates one named and described by the BLOCK key and starts at 0; that
        /// block is not added to questionnaireBlocks here.
        /// </summary>
        private IBlock GetDefaultBlock()
        {
            if (questionnaireBlocks != null && questionnaireBlocks.Count > 0)
            {
                currentBlock = questionnaireBlocks.Values.FirstOrDefault();
                currentPosition = currentBlock.Items.Count() > 0 ? currentBlock.Items.Max(o => o.Position) + 1 : 0;
            }
            else
            {
                currentBlock = context.Blocks.CreateBlock(QuestionnaireServiceKey.BLOCK.ToString());
                currentBlock.Description = QuestionnaireServiceKey.BLOCK.ToString();
                currentPosition = 0;
            }

            return currentBlock;
        }

        private void ImportBlock(DataRow row, string name, QuestionnaireResult result)
        {
            // Unless useExistingBlocks is set, the row's name is first passed through
            // GetUniqueBlockName before the lookup.
            name = useExistingBlocks ? name : GetUniqueBlockName(name);
            currentBlock = GetBlock(name);
            if (currentBlock != null)
            {
                // Reused questions restart at the block's lowest position, new ones at its
                // highest: positions 2, 4 and 7 give 2 or 7. An empty block gives 0 through
                // DefaultIfEmpty.
                currentPosition = useExistingQuestions
                  ? currentBlock.Items.Select(_item => _item.Position).DefaultIfEmpty(0).Min()
                  : currentBlock.Items.Select(_item => _item.Position).DefaultIfEmpty(0).Max();
                currentBlockPosition = currentBlock.Position;
            }
            else
            {
                // In Update mode a missing block is not created, so currentBlock stays null and
                // ImportQuestion's block check skips the following question rows.
                if (importMode != QuestionnaireImportMode.Update)
                {
                    // Cell 2 holds the block description; an empty cell falls back to the BLOCK
                    // key text.
                    string text = row.ItemArray.ElementAt(2).ToString();

                    if (importMode == QuestionnaireImportMode.Append && questionnaireBlocks.Any())
                    {
                        // In Append mode, a new block goes after all known blocks. For example,
                        // block positions 0 and 3 give position 4.
                        currentBlockPosition = questionnaireBlocks.Values.Max(x => x.Position) + 1;
                    }

                    // currentBlockPosition may be null here. Afterwards the next position is the
                    // given value plus one or, if none was given, the created block's position
                    // plus one: null and a block created at 5 give 6.
                    currentBlock = context.Blocks.CreateBlock(name, currentBlockPosition);

                    //Indicate that the next block should be +1
                    currentBlockPosition = currentBlockPosition.HasValue ? currentBlockPosition + 1 : currentBlock.Position + 1;

                    currentBlock.Description = string.IsNullOrEmpty(text) ? QuestionnaireServiceKey.BLOCK.ToString() : text;
                    currentPosition = 0;
                    // Registers the new block under its name and counts it in the import result.
                    AddBlock(currentBlock.Name, currentBlock);
                    result.IncrementBlocks();
                }
            }
        }

        /// <summary>
        /// Cell 3 names the question type and cell 2 holds the text. Returns false for a found
        /// existing question and for rows with no current block, an unknown type name or a type the
        /// license does not allow. currentVariablePosition restarts at 1 for each question row.
        /// </summary>
        private bool ImportQuestion(DataRow row, string name)
        {
            string text = row.ItemArray.ElementAt(3).ToString();
            currentQuestionType = GetQuestionType(text);
            currentVariablePosition = 1;

            if (currentBlock != null && currentQuestionType != null && CanCreateQuestionType(text))
            {
                IQuestion existingQuestion = null;

                if (useExistingQuestions && (existingQuestion = GetQuestion(name)) != null)
                {
                    // goToNextQuestion is set in every mode except Update. New questions go right
                    // after the found one: position 4 makes currentPosition 5.
                    goToNextQuestion = importMode != QuestionnaireImportMode.Update;
                    currentPosition = existingQuestion.Position + 1;

                    //delete skiplogic, questionactions and variables if we update
                    if (importMode == QuestionnaireImportMode.Update)
                    {
                        // Update mode strips the question's ask and skip logic, every pre-load and
                        // post-answer action and every variable, then gives it a fresh default
                        // variable through CreateVariable.
                        context.SkipLogics.Delete(existingQuestion.AskQuestionLogic);
                        context.SkipLogics.Delete(existingQuestion.SkipQuestionLogic);
                        // The actions and variables are copied into arrays first, so the delete
                        // loops do not enumerate collections that the deletes may change.
                        IQuestionAction[] actions = existingQuestion.PreLoadActions.Cast<IQuestionAction>().Concat(existingQuestion.PostAnswerActions).ToArray();
                        for (int i = 0; i < actions.Length; i++)
                        {
                            IQuestionAction action = actions[i];
                            context.QuestionActions.Delete(action, DeleteItemLevel.Question);
                        }
                        // Called with the question's variables while they still exist, before any
                        // of them is deleted.
                        context.VerifyQuestionnaireIntegrityBeforeDelete(questionnaireId, null, Enumerable.Empty<int>(), existingQuestion.Variables.ToArray());
                        IVariable[] variables = existingQuestion.Variables.ToArray();
                        for (int i = 0; i < variables.Length; i++)
                        {
                            IVariable variable = variables[i];
                            context.Variables.Delete(variable);
                        }

                        currentQuestion = existingQuestion;
                        // Drops the entry keyed by the question name before CreateVariable
                        // registers the new default variable.
                        RemoveVariable(name);
                        CreateVariable();
                    }
                }
                else if (importMode != QuestionnaireImportMode.Update)
                {
                    // The question takes the current position and currentPosition then advances,
                    // so new questions in a fresh block get positions 0, 1 and 2.
                    currentQuestion = context.Questions.CreateQuestion(GetUniqueQuestionName(name), currentQuestionType, currentBlock, currentPosition++, UserId);
                    AddQuestion(currentQuestion.Name, currentQuestion);

                    // Set max answer length based on normal (application code) value, because this cannot be set from Designer
                    switch (text)
                    {
                        case "DateTimeAnswer":
                            context.Questions.SetSetting(currentQuestion, "MaxAnswerLength", 20);
                            break;
                        case "EmailAddressAnswer":
                        case "RespondentEmail":
                            context.Questions.SetSetting(currentQuestion, "MaxAnswerLength", 320);
                            break;
                        case "RespondentPhone":
                            context.Questions.SetSetting(currentQuestion, "MaxAnswerLength", 30);
                            break;
                        case "RespondentTimeZone":
                            context.Questions.SetSetting(currentQuestion, "MaxAnswerLength", 255);
                            break;
                    }

                    CreateVariable();

                    // When GetUniqueQuestionName changed the name, block randomization entries are
                    // remapped from the row's name to the generated one.
                    if (currentBlockHasRandomizations && currentQuestion.Name != name)
                    {
                        MapBlockRandomization(currentBlock.Id, currentQuestion.Name, name);
                    }
                }

                if (currentQuestion != null)
                {
                    // Creator and last modifier are both set to the importing user, also for a
                    // reused question.
                    currentQuestion.CreatedBy = currentQuestion.LastModifiedBy = UserId;

                    // Grid handling below depends only on the type group being named "GridTypes".
                    currentQuestionIsGridQuestion = currentQuestionType.QuestionTypeGroup.Name == "GridTypes";

                    string value = row.ItemArray.ElementAt(2).ToString();
                    // Empty text is skipped except in Update mode, where it is still written to
                    // the question.
                    if (!string.IsNullOrEmpty(value) || importMode == QuestionnaireImportMode.Update)
                    {
                        value = FormatInputTextInValidHTML(value);
                        currentQuestion.SetText(language, value);
                    }

                    if (currentQuestionIsGridQuestion)
                    {
                        // Each grid question gets a new GridQuestion that later column, row and
                        // logic rows fill; all are kept in questionnaireGrids.
                        currentGrid = new GridQuestion(currentQuestion);
                        questionnaireGrids.Add(currentGrid);
                    }
                }
                return currentQuestion != null && existingQuestion == null;
            }

            return false;
        }

        /// <summary>
        /// LookupTable and FileUpload need a license feature; every other name passes, including
        /// names GetQuestionType does not know, which ImportQuestion rejects through its null
        /// check.
        /// </summary>
        private bool CanCreateQuestionType(string questionTypeName)
        {
            switch (questionTypeName)
            {
                case "LookupTable":
                    return DataContext.Current.License.HasFeature(FeatureType.LookupTables);
                case "FileUpload":
                    return DataContext.Current.License.HasFeature(FeatureType.FileUploadQuestion);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Adds another Normal variable to the current question, optionally on a new choice list. A
        /// name that is empty or starts with neither a letter nor an underscore, such as "1a", is
        /// replaced by the question name; the result then goes through GetUniqueVariableName.
        /// </summary>
        private void ImportVariable(DataRow row, string name, bool createNewList = false, bool continuous = false)
        {
            if (createNewList)
            {
                currentChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
            }

            string variableName = name.Length == 0 || (name[0] != '_' && !char.IsLetter(name[0])) ? currentQuestion.Name : name;
            string uniqueVariableName = GetUniqueVariableName(variableName);

            // Replace any skiplogic condition with this variable name with the new, unique (generated) variable name:
            foreach (var skipLogic in questionnaireLogicItems)
            {
                foreach (var logicCondition in skipLogic.Conditions)
                {
                    if (logicCondition.VariableName == variableName)
                    {
                        logicCondition.VariableName = uniqueVariableName;
                    }
                }
            }

            currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Normal, uniqueVariableName);
            currentVariable.ChoiceList = currentChoiceList;
            // For the multi-select types flagged in CreateVariable, MaxMention is the count of
            // non-exclusive choices at this moment, at least 1: four choices with one exclusive
            // give 3, an empty list gives 1. All other types get 1.
            currentVariable.MaxMention = currentQuestionMaxMentionIsChoiceCount ? Math.Max(currentChoiceList.Choices.Where(c => c.Exclusive == false).Count(), 1) : 1;
            currentVariable.HasOpenEnd = currentQuestionType.Name == "TextHighlighter";
            if (continuous)
            {
                currentVariable.VariableType = 1;
            }

            AddVariable(currentVariable.Name, currentVariable);
            // Cleared so choices added after this variable do not inherit a parent value set for
            // an earlier one.
            currentChoiceParent = null;

            // Cell 2, when not empty, becomes the variable's "Text" setting.
            string value = row.ItemArray.ElementAt(2).ToString();
            if (!string.IsNullOrEmpty(value))
            {
                ImportVariableSetting("Text", value);
            }
        }

        /// <summary>
        /// Gives the current question its default variable and choice list by type name. Choice
        /// types get both, CardSort, TextHighlighter, ImageAreaEvaluator and Carrousel only a list,
        /// the listed grid and display types neither, and any unlisted name a Continuous variable.
        /// </summary>
        private void CreateVariable()
        {
            switch (currentQuestionType.Name)
            {
                case "AutoComplete":
                case "DropDownList":
                case "CheckBox":
                case "DragDropRanking":
                case "ImageSelector":
                case "ImageAreaSelector":
                case "NumericRanking":
                case "RadioButton":
                    currentChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Normal, GetUniqueVariableName(currentQuestion.Name));
                    currentVariable.ChoiceList = currentChoiceList;
                    break;
                case "Slider":
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Continuous, GetUniqueVariableName(currentQuestion.Name), VariableDataType.Number);
                    break;
                case "CardSort":
                case "TextHighlighter":
                case "ImageAreaEvaluator":
                case "Carrousel":
                    currentChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
                    break;
                case "HeatMap":
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Normal, GetUniqueVariableName(currentQuestion.Name));
                    break;
                case "RespondentEmail":
                case "RespondentPhone":
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Data, GetUniqueVariableName(currentQuestion.Name));
                    currentVariable.Question = currentQuestion;
                    break;
                case "RespondentLanguage":
                case "RespondentTimeZone":
                    currentChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Data, GetUniqueVariableName(currentQuestion.Name));
                    currentVariable.ChoiceList = currentChoiceList;
                    break;
                case "NumericAnswer":
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Continuous, GetUniqueVariableName(currentQuestion.Name), VariableDataType.Number);
                    break;
                case "OpenEndAnswer":
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Normal, GetUniqueVariableName(currentQuestion.Name));
                    currentVariable.HasOpenEnd = true;
                    break;
                case "FileUpload":
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Continuous, GetUniqueVariableName(currentQuestion.Name), VariableDataType.File);
                    break;
                case "DateTimeAnswer":
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Continuous, GetUniqueVariableName(currentQuestion.Name), VariableDataType.Date);
                    break;
                case "Signature":
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Continuous, GetUniqueVariableName(currentQuestion.Name), VariableDataType.File);
                    break;
                case "RunningTotal":
                case "ImageChoiceGrid":
                case "CustomQuestion":
                case "StarRatingGrid":
                case "Description":
                case "LookupTable":
                case "NetPromoter":
                case "RespondentMetaData":
                case "DrillDown":
                case "ChoiceGrid":
                case "HybridGrid":
                case "Timer":
                    break;
                case "SecuredTemporaryVariable":
                default:
                    currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Continuous, GetUniqueVariableName(currentQuestion.Name));
                    break;
            }

            // A variable is registered only if its name is not known yet, so a second registration
            // of the same name is skipped.
            if (currentVariable != null && !VariableExists(currentVariable.Name))
            {
                AddVariable(currentVariable.Name, currentVariable);
            }

            // Read by ImportVariable to size MaxMention from the choice count.
            currentQuestionMaxMentionIsChoiceCount = currentQuestionType.Name == "CheckBox"
              || currentQuestionType.Name == "ImageSelector"
              || currentQuestionType.Name == "ImageAreaSelector"
              || currentQuestionType.Name == "DragDropRanking"
              || currentQuestionType.Name == "NumericRanking"
              || currentQuestionType.Name == "TextHighlighter"
              || currentQuestionType.Name == "HeatMap";
        }

        /// <summary>
        /// Cell 2 is the choice text and cell 4 its value; a row with both empty is ignored. The
        /// value keeps only letters, digits, underscore, dot and hyphen, so "A 1/b" becomes "A1b".
        /// </summary>
        private void ImportChoice(DataRow row)
        {
            string value = row.ItemArray.ElementAt(2).ToString();
            string value2 = row.ItemArray.ElementAt(4).ToString();
            if (!string.IsNullOrEmpty(value) || !string.IsNullOrEmpty(value2))
            {
                string invalidCharsStrippedValue = Regex.Replace(value2, @"[^a-zA-Z0-9_.-]", string.Empty);
                // Choices are numbered from the list's count plus this offset: non-grid questions
                // number 1, 2, 3 and grid questions 0, 1, 2.
                int offset = currentQuestionIsGridQuestion ? 0 : 1;
                bool exists = currentChoiceList.Choices.Any(choice => choice.Value == invalidCharsStrippedValue);
                // Carrousel questions skip a choice whose cleaned value already exists; other
                // types add it again.
                if (!(currentQuestion.Type.Name == "Carrousel" && exists))
                {
                    currentChoice = currentChoiceList.AddChoice(invalidCharsStrippedValue, currentChoiceList.Choices.Count() + offset);
                    currentChoice.ChoiceList = currentChoiceList;

                    if (!string.IsNullOrEmpty(value))
                    {
                        value = FormatInputTextInValidHTML(value);
                    }
                    currentChoice.SetText(language, value);

                    if (currentChoiceParent != null)
                    {
                        currentChoice.ParentValue = currentChoiceParent;
                    }

                    if (currentQuestion.Type.QuestionTypeGroup.Name == "TextTypes")
                    {
                        // Choices of text-type questions are kept neither available nor visible.
                        currentChoice.Available = false;
                        currentChoice.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Cell 4 holds the setting value and empty values are ignored. currentParent chooses the
        /// target; page break settings are dropped, and a row is also dropped when its target
        /// cursor is missing or the grid has no column or row yet. Questionnaire settings also
        /// receive cell 2.
        /// </summary>
        private void ImportSetting(DataRow row, string settingName)
        {
            string value = row.ItemArray.ElementAt(4).ToString();
            if (!string.IsNullOrEmpty(value))
            {
                switch (currentParent)
                {
                    case QuestionnaireServiceKey.PAGEBREAK:
                        break;
                    case QuestionnaireServiceKey.BLOCK:
                        if (currentBlock != null)
                        {
                            ImportBlockSetting(settingName, value);
                        }
                        break;
                    case QuestionnaireServiceKey.QUESTION:
                        if (currentQuestion != null)
                        {
                            ImportQuestionSetting(settingName, value);
                        }
                        break;
                    case QuestionnaireServiceKey.AREA:
                    case QuestionnaireServiceKey.CARD:
                    case QuestionnaireServiceKey.DROPDOWN:
                    case QuestionnaireServiceKey.LOOKUP_COLUMN:
                    case QuestionnaireServiceKey.TOKEN:
                        if (currentVariable != null)
                        {
                            ImportVariableSetting(settingName, value);
                        }
                        break;
                    case QuestionnaireServiceKey.COLUMN:
                        if (currentGrid != null && currentGrid.Columns.Count > 0)
                        {
                            ImportColumnSetting(settingName, value);
                        }
                        break;
                    case QuestionnaireServiceKey.ROW:
                        if (currentGrid != null && currentGrid.Rows.Count > 0)
                        {
                            ImportRowSetting(settingName, value);
                        }
                        break;
                    case QuestionnaireServiceKey.ANSWER:
                        if (currentChoice != null)
                        {
                            ImportChoiceSetting(settingName, value);
                            // After each answer setting, every choice in the list that has an open
                            // end and no EnforceOpenEnd value gets true; choices with an explicit
                            // value keep it.
                            var choices = currentChoice.ChoiceList.Choices.Where(c=> !c.OpenEndType.Equals(OpenEndType.None)).Where(c => !c.EnforceOpenEnd.HasValue);
                            foreach (var c in choices)
                            {
                                c.EnforceOpenEnd = true;
                            }
                        }
                        break;
                    case QuestionnaireServiceKey.QUESTIONNAIRE:
                        ImportQuestionnaireSetting(settingName, value, row.ItemArray.ElementAt(2).ToString());
                        break;
                }
            }
        }
    }
}
