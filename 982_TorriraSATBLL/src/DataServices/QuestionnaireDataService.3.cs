/*
 * Supports the questionnaire import with lookups, name helpers and the passes that run once rows
 * have been read. Blocks, questions and variables are looked up by a trimmed uppercase key, either
 * in in-memory dictionaries when workInMemory is set and the dictionary exists, or through the
 * data context otherwise. The add and remove helpers keep those dictionaries and a cached question
 * count in step, and the unique-name helpers loop until the matching exists-check fails. The Apply
 * methods save the context, copy choice list ids onto grid columns, and resolve collected settings
 * that refer to other questions or variables by name. VerifyEndQuestionCreation is called with
 * each row's key to close any open action, skip logic or current question.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Evsano.API.Entities;
using Evsano.API.Utilities;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;
using Evsano.API.Exceptions;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireDataService
    {
        /// <summary>
        /// Clears the per-question import cursor so rows read next are not attached to the previous
        /// question, choice list, variable or grid; with overwriteAndClear false nothing is
        /// changed.
        /// </summary>
        private void ResetQuestionImportVars(bool overwriteAndClear = true)
        {
            if (overwriteAndClear)
            {
                currentQuestion = null;
                currentQuestionType = null;
                currentQuestionIsGridQuestion = false;
                currentChoiceList = null;
                currentChoice = null;
                currentVariable = null;
                currentGrid = null;
            }
        }

        /// <summary>
        /// Prefers the cached count, then the in-memory dictionary, then the context. AddQuestion
        /// increments the cache only when it already has a value, so a null cache stays null and
        /// the count is recomputed on every call.
        /// </summary>
        private int NbQuestions()
        {
            if (questionnaireNbQuestions.HasValue)
            {
                return questionnaireNbQuestions.Value;
            }
            else
            {
                if (workInMemory && questionnaireQuestions != null)
                {
                    return questionnaireQuestions.Values.Count;
                }
                else
                {
                    return context.Questions.GetNbQuestions();
                }
            }
        }

        private IBlock GetBlock(string name)
        {
            // Normalizing here lets " q1" and "Q1" reach the same key; the add helpers pass names
            // through FormatName as well.
            name = FormatName(name);

            if (workInMemory && questionnaireBlocks != null)
            {
                if (questionnaireBlocks.ContainsKey(name))
                {
                    return questionnaireBlocks[name];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Outside in-memory mode, or when the dictionary is null, blocks are looked up
                // through the context and scoped by questionnaireId.
                return context.Blocks.GetByName(questionnaireId, name);
            }
        }

        private IQuestion GetQuestion(string name)
        {
            name = FormatName(name);

            if (workInMemory && questionnaireQuestions != null)
            {
                if (questionnaireQuestions.ContainsKey(name))
                {
                    return questionnaireQuestions[name];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return context.Questions.GetByName(questionnaireId, null, name);
            }
        }

        private IVariable GetVariable(string name)
        {
            name = FormatName(name);

            if (workInMemory && questionnaireVariables != null)
            {
                if (questionnaireVariables.ContainsKey(name))
                {
                    return questionnaireVariables[name];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Variables are looked up by name alone, without the questionnaireId that the
                // block and question lookups pass.
                return context.Variables.GetByName(name);
            }
        }

        /// <summary>
        /// Unlike the other lookups, the name is not passed through FormatName, so the key has to
        /// match exactly, including case and spaces.
        /// </summary>
        private Evsano.API.Entities.IQuestionType GetQuestionType(string name)
        {
            if (workInMemory && questionTypes != null)
            {
                if (questionTypes.ContainsKey(name))
                {
                    return questionTypes[name];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return context.QuestionTypes.GetByName(name);
            }
        }

        private bool BlockExists(string name)
        {
            name = FormatName(name);

            if (workInMemory && questionnaireBlocks != null)
            {
                return questionnaireBlocks.ContainsKey(name);
            }
            else
            {
                return context.Blocks.GetByName(questionnaireId, name) != null;
            }
        }

        private bool QuestionExists(string name)
        {
            name = FormatName(name);

            if (workInMemory && questionnaireQuestions != null)
            {
                return questionnaireQuestions.ContainsKey(name);
            }
            else
            {
                // The fallback also checks the in-memory dictionary, so a question added there but
                // not returned by the context still counts as existing.
                return context.Questions.GetByName(questionnaireId, null, name) != null || questionnaireQuestions.ContainsKey(name);
            }
        }

        private bool VariableExists(string name)
        {
            name = FormatName(name);

            if (workInMemory && questionnaireVariables != null)
            {
                return questionnaireVariables.ContainsKey(name);
            }
            else
            {
                // As with questions, a variable counts as existing if either the context or the
                // dictionary knows its name.
                return context.Variables.GetByName(name) != null || questionnaireVariables.ContainsKey(name);
            }
        }

        private void AddBlock(string name, IBlock block)
        {
            name = FormatName(name);

            // Outside in-memory mode nothing is recorded, and later lookups go to the context.
            if (workInMemory && questionnaireBlocks != null)
            {
                questionnaireBlocks.Add(name, block);
            }
        }

        private void AddQuestion(string name, IQuestion question)
        {
            name = FormatName(name);

            // Added whether or not workInMemory is set; Dictionary.Add throws ArgumentException if
            // the formatted name is already present.
            questionnaireQuestions.Add(name, question);

            if (questionnaireNbQuestions.HasValue)
            {
                questionnaireNbQuestions++;
            }
        }

        private void AddVariable(string name, IVariable variable)
        {
            name = FormatName(name);
            // Positions follow the order in which variables are added. The counter is
            // post-incremented, so the first variable gets the counter's current value.
            // RemoveVariable does not renumber the remaining variables.
            variable.Position = currentVariablePosition++;
            questionnaireVariables.Add(name, variable);
        }
        private void RemoveVariable(string name)
        {
            name = FormatName(name);

            if (questionnaireVariables != null)
            {
                questionnaireVariables.Remove(name);
            }
        }

        private string GetUniqueVariableName(string variableName)
        {
            // The returned name is always trimmed and uppercase, even when the first try is
            // already free.
            string newName = FormatName(variableName);

            while (VariableExists(newName))
            {
                // Each pass derives a new name from the previous one until VariableExists reports
                // it free.
                newName = StringHelper.CreateNewName(newName, true);
            }

            return newName;
        }

        private string GetUniqueQuestionName(string questionName)
        {
            // The name first goes through the context's validation, and the loop below checks only
            // that validated form.
            string questionNameResult = context.Questions.ValidatedQuestionName(questionName);

            // The first CreateNewName call receives false and every later call receives true.
            bool firstIteration = false;
            while (QuestionExists(questionNameResult))
            {
                questionNameResult = StringHelper.CreateNewName(questionNameResult, firstIteration);
                firstIteration = true;
            }

            return questionNameResult;
        }

        private string GetUniqueBlockName(string blockName)
        {
            // The name is trimmed but keeps its case. BlockExists formats internally, so the check
            // ignores case while the returned name keeps the original casing.
            string newBlockName = blockName.Trim();
            while (BlockExists(newBlockName))
            {
                newBlockName = StringHelper.CreateNewName(newBlockName, true);
            }
            return newBlockName;
        }

        private static string FormatName(string name)
        {
            // Example: "  q1 " becomes "Q1". ToUpper uses the current culture, and a null name
            // throws on Trim.
            return name.Trim().ToUpper();
        }

        private void VerifyEndQuestionCreation(QuestionnaireServiceKey key)
        {
            // An open action stays open only for rows that belong to it (PROPERTY, CONDITION,
            // EXECUTIONCONDITION, SELECTION, SELECTIONVARIABLE, PANELDATA, EXECUTESQLVARIABLE).
            // Any other key closes it and resets the parent to QUESTION.
            if (currentAction != null && key != QuestionnaireServiceKey.PROPERTY && key != QuestionnaireServiceKey.CONDITION
                && key != QuestionnaireServiceKey.EXECUTIONCONDITION
                && key != QuestionnaireServiceKey.SELECTION && key != QuestionnaireServiceKey.SELECTIONVARIABLE && key != QuestionnaireServiceKey.PANELDATA
                && key != QuestionnaireServiceKey.EXECUTESQLVARIABLE)
            {
                currentAction = null;
                currentSkipLogic = null;
                currentActionPropertiesType = null;
                currentParent = QuestionnaireServiceKey.QUESTION;
            }
            else if (currentSkipLogic != null && key != QuestionnaireServiceKey.CONDITION)
            {
                // A ClientSkipLogic returns the parent to ROW, so the rows that follow attach to
                // the grid row again; any other kind returns it to QUESTION.
                currentParent = currentSkipLogic.SkipLogic is MelviVio.Web.Controls.Logic.ClientSkipLogic ? QuestionnaireServiceKey.ROW : QuestionnaireServiceKey.QUESTION;
                currentSkipLogic = null;
            }
            if (currentQuestion != null && currentQuestionType != null)
            {
                // Only a new question, a new block or the final EMPTY call ends a question. At
                // that point its variable is finalized before the cursor is cleared, so that order
                // must stay.
                if (key == QuestionnaireServiceKey.QUESTION || key == QuestionnaireServiceKey.BLOCK || key == QuestionnaireServiceKey.EMPTY)
                {
                    FinalizeQuestionVariable();
                    ResetQuestionImportVars();
                }
            }
        }

        private void ApplyQuestionnaireGrids()
        {
            // This first save happens before ChoiceList.Id is copied onto columns, so lists
            // created during the import are persisted when their Id is read. The second save
            // stores the column ids and whatever FinalizeGrid changed.
            context.SaveChanges(applySecurity);

            foreach (var grid in questionnaireGrids)
            {
                foreach (var columnsWithChoiceList in grid.ChoiceListColumns)
                {
                    columnsWithChoiceList.Column.ChoiceListId = columnsWithChoiceList.ChoiceList.Id;
                }
                FinalizeGrid(grid);
            }

            context.SaveChanges(applySecurity);
        }

        private void ApplyQuestionnaireGridsSurveyTemplate()
        {
            // Same sequence as ApplyQuestionnaireGrids, but both saves go through
            // SaveChangesForPublicContent with both flags set to true.
            context.SaveChangesForPublicContent(applySecurity, true, true);

            foreach (var grid in questionnaireGrids)
            {
                foreach (var columnsWithChoiceList in grid.ChoiceListColumns)
                {
                    columnsWithChoiceList.Column.ChoiceListId = columnsWithChoiceList.ChoiceList.Id;
                }
                FinalizeGrid(grid);
            }

            context.SaveChangesForPublicContent(applySecurity, true, true);
        }

        private void ApplyUseQuestionSettings()
        {
            // These locals shadow the currentQuestion field, so this pass leaves the import cursor
            // untouched.
            IQuestion currentQuestion = null;
            IQuestion useQuestion = null;
            foreach (var setting in questionnaireUseQuestionSettings)
            {
                currentQuestion = GetQuestion(setting.QuestionName);
                useQuestion = GetQuestion(setting.UseQuestionName);
                // A setting whose question cannot be found is skipped without notice.
                if (currentQuestion != null)
                {
                    // A String setting is applied even when the referenced question is missing.
                    // The other setting types need that question to be found.
                    if (useQuestion != null || setting.UseSettingType == UseQuestionSettings.SettingType.String)
                    {
                        if (setting.UseSettingType == UseQuestionSettings.SettingType.String)
                        {
                            context.Questions.SetSetting(currentQuestion, setting.SettingName, setting.SettingValue);
                        }
                        else if (setting.UseSettingType == UseQuestionSettings.SettingType.QuestionId)
                        {
                            // QuestionId settings store the Id of the referenced question, not its
                            // name.
                            context.Questions.SetSetting(currentQuestion, setting.SettingName, useQuestion.Id);
                        }
                        else
                        {
                            // Any other type copies the choice list id from the referenced
                            // question's first variable that has one onto the current question's
                            // first variable that has a ChoiceList.
                            var currentVariable = currentQuestion.Variables.FirstOrDefault(x => x.ChoiceList != null);
                            var useVariable = useQuestion.Variables.FirstOrDefault(x => x.ChoiceListId != null);
                            if (currentVariable != null && useVariable != null)
                            {
                                currentVariable.ChoiceListId = useVariable.ChoiceListId;
                            }
                        }
                    }
                }
            }
        }

        private void ApplyQuestionListSettings()
        {
            foreach (var variableSettting in questionnaireVariableListSettings)
            {
                var validatedValue = ValidateVariableListSetting(variableSettting.SettingValue);
                // If no listed variable exists, the validated value is empty and the setting is
                // not stored at all.
                if (!string.IsNullOrEmpty(validatedValue))
                {
                    context.Questions.SetSetting(variableSettting.Question, variableSettting.SettingName, validatedValue);
                }
            }
        }

        private void ApplyGridListSettings()
        {
            // Only grids whose question type is named "HybridGrid" are handled. In each column,
            // the two eliminate-choices settings are rewritten to keep only existing variable
            // names. Here an empty result is still stored, unlike in ApplyQuestionListSettings.
            foreach (var grid in questionnaireGrids.Where(grid => grid.Question.Type.Name == "HybridGrid"))
            {
                foreach (var gridColumn in grid.Columns)
                {
                    if (gridColumn.TypeSettings.ContainsKey(Evsano.API.Enums.ColumnTypeSetting.EliminateChoicesIfVariablesAnswered.ToString()))
                    {
                        gridColumn.TypeSettings[Evsano.API.Enums.ColumnTypeSetting.EliminateChoicesIfVariablesAnswered.ToString()] = ValidateVariableListSetting(gridColumn.TypeSettings[Evsano.API.Enums.ColumnTypeSetting.EliminateChoicesIfVariablesAnswered.ToString()].ToString());
                    }
                    if (gridColumn.TypeSettings.ContainsKey(Evsano.API.Enums.ColumnTypeSetting.EliminateChoicesIfVariablesNotAnswered.ToString()))
                    {
                        gridColumn.TypeSettings[Evsano.API.Enums.ColumnTypeSetting.EliminateChoicesIfVariablesNotAnswered.ToString()] = ValidateVariableListSetting(gridColumn.TypeSettings[Evsano.API.Enums.ColumnTypeSetting.EliminateChoicesIfVariablesNotAnswered.ToString()].ToString());
                    }
                }
            }
        }

        private void ValidateRespondentLanguageQuestions(bool isPublictemplate = false)
        {
            // Only RespondentLanguage questions that have at least one variable are handled. The
            // choice list comes from the first variable.
            var respondantQuestions = questionnaireQuestions.Values.Where(x => x.Type.Name == "RespondentLanguage" && x.Variables.Any());

            foreach (var rLQ in respondantQuestions)
            {
                var choiceList = rLQ.Variables.First().ChoiceList ?? context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
                // With no choices, one exclusive choice is added for each questionnaire language,
                // using the language code as its value.
                if (choiceList.Choices.Count() == 0)
                {
                    //There was not choices in the template, so we will create them for each language
                    foreach (var language in context.QuestionnaireVersion.Languages)
                    {
                        var languageText = "";
                        // The label is read from the Languages resources under "Name_" plus the
                        // code, for example "Name_fr".
                        languageText = Resources.Languages.ResourceManager.GetString(string.Format("Name_{0}", language.Language));
                        var choice = choiceList.AddChoice(language.Language);
                        choice.Exclusive = true;
                        // this.language is the service's field, not the foreach variable of the
                        // same name, so every label is written in the service's language.
                        choice.SetText(this.language, languageText);
                    }
                }
                else
                {
                    // Existing choices are saved before any are deleted. For public templates the
                    // save goes through SaveChangesForPublicContent.
                    if (isPublictemplate)
                    {
                        context.SaveChangesForPublicContent(applySecurity, true);
                    }
                    else
                    {
                        context.SaveChanges(applySecurity);
                    }

                    //remove the choices wich are no longer a valid language
                    foreach (var choice in choiceList.Choices.ToArray())
                    {
                        // The comparison ignores case, so a choice with value "EN" is kept when
                        // the version has "en".
                        if (!context.QuestionnaireVersion.Languages.Any(x => x.Language.Equals(choice.Value, StringComparison.OrdinalIgnoreCase)))
                        {
                            // The loop runs over the array copy taken above, so deleting a choice
                            // does not disturb it.
                            context.ChoiceLists.DeleteChoice(choice);
                        }
                    }
                }
            }
        }

        private string ValidateVariableListSetting(string value)
        {
            // Entries are not trimmed, but GetVariable formats each one, so " b" still finds
            // variable B and keeps its spacing in the result. Example: with A and C known and B
            // not, "A, B,C" becomes "A,C".
            var listToValidate = value.Split(',').ToList();
            foreach (var varName in listToValidate.ToArray())
            {
                if (GetVariable(varName) == null)
                {
                    // List.Remove drops only the first match, but every copy of a missing name
                    // gets its own iteration, so all copies are removed.
                    listToValidate.Remove(varName);
                }
            }
            return String.Join(",", listToValidate);
        }

        private void ApplyUseVariableSettings()
        {
            foreach (var setting in questionnaireUseVariableSettings)
            {
                // Only RandomizationSynchronizedQuestionId is handled, matched case-sensitively.
                // Its value is a question name, stored as that question's Id, and a name that
                // resolves to no question is skipped.
                if (setting.SettingName.Equals("RandomizationSynchronizedQuestionId"))
                {
                    var question = this.GetQuestion(setting.SettingValue);
                    if (question != null)
                    {
                        context.Variables.SetSetting(setting.Variable, setting.SettingName, question.Id);
                    }
                }
            }
        }
    }
}
