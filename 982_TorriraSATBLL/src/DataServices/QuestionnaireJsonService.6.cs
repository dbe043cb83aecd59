/*
 * Imports the grid, variable, logic, randomization and action parts of a questionnaire definition
 * into survey entities. Grid import turns each row and column Axis into a row or column object,
 * takes its position from its order in the input, applies its settings and hide-if logic, and
 * saves the result through a grid wrapper in the survey's default language. Translated grid texts
 * are written afterwards, one culture at a time, matching rows and columns by index, so they
 * depend on the grid having been saved first. Logic and randomization import walk blocks and
 * questions and find entities by name, so they expect those entities to have been created
 * beforehand. A variable's hide-if logic is also copied into the slot of the grid row that lists
 * that variable.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.SurveyControls;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.Model.SAT;
using Evsano.Model.SAT.Enums;
using System.Linq;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Axis = Evsano.API.WebAPI.Definition.Questionnaire.Axis;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireJsonService
    {
        #region GridQuestion.

        /// <summary>
        /// Builds the full row and column lists and assigns them to the wrapper with a single Save.
        /// A null Rows or Columns collection yields an empty list rather than being skipped.
        /// </summary>
        private void ImportGridSettings(IQuestion questionEntity, Question question)
        {
            // The wrapper is bound to the default language, so only language-neutral settings are
            // written here; texts for each culture go through ImportGridTranslatableSettings.
            var gridWrapper = new WritableGridWrapper(context, questionEntity, version.SurveyOption.DefaultLanguage);
            var rows = new List<Row>();
            var columns = new List<Column>();

            // Positions follow input order: three rows get positions 0, 1 and 2, and later steps
            // find rows and columns again by these indexes.
            var rowIndex = 0;

            if (question.Rows != null)
            {
                foreach (var row in question.Rows)
                {
                    var r = CreateGridRow(questionEntity, row, rowIndex);
                    rows.Add(r);

                    rowIndex++;
                }
            }


            var columnIndex = 0;

            if (question.Columns != null)
            {
                foreach (var column in question.Columns)
                {
                    var c = CreateGridColumn(questionEntity, column, columnIndex);
                    columns.Add(c);

                    columnIndex++;
                }
            }

            gridWrapper.Rows = rows;
            gridWrapper.Columns = columns;
            gridWrapper.Save();
        }

        /// <summary>
        /// The row type is chosen from Axis.Type: "Title" and "Text" give a label row, and any
        /// other value gives a VariableRow. VariableIds are indexes into the question's Variables,
        /// so a name resolves only if that variable has already been added to the entity. An id
        /// past the end, or a variable with an empty name, is dropped. With two variables, ids [0,
        /// 5] give one name. VariableHideIfs gets one empty slot per id, to be filled by
        /// FinalizeVariableHideIfLogic.
        /// </summary>
        private Row CreateGridRow(IQuestion questionEntity, Axis row, int position)
        {
            // These open-end keys are read by CreateGridOpenEnd from the same dictionary, so they
            // must not also be stored as generic row settings.
            var ignoredSettings = new[] { "OpenEndAnswerCode", "OpenEndType", "OpenEndVariable", "OpenEndLines", "OpenEndSize",
                "MinOpenEndLength", "MaxOpenEndLength", "DisplayOpenEndOnlyWhenSelected", "EnforceOpenEnd","OpenEndHeight", "OpenEndWidth", "DisplayIfDisableInstead" };

            Row r = row.Type switch {
                "Title" => new TitleRow(),
                "Text" => new TextRow(),
                _ => new VariableRow {
                    VariableNames = row.VariableIds.Select(id => questionEntity.Variables.ElementAtOrDefault(id)?.Name).Where(name => !string.IsNullOrEmpty(name)).ToArray(),
                    AnswerRequired = true,
                    VariableHideIfs = new ISkipLogic[row.VariableIds.Count()]
                }
            };
            r.Position = position;

            if (row.Settings != null)
            {
                foreach (var setting in row.Settings)
                {
                    if (!ignoredSettings.Contains(setting.Key))
                    {
                        // "Fixed" becomes RandomizationDisabled and "Color" is stored under
                        // "WebColor". The continue statements skip the generic store below, which
                        // takes every other key unchanged.
                        switch (setting.Key)
                        {
                            case "Fixed": r.RandomizationDisabled = Convert.ToBoolean(setting.Value);
                                continue;
                            case "Color":
                                r.SetRowSettingValue("WebColor", setting.Value);
                                continue;
                        }

                        r.SetRowSettingValue(setting.Key, setting.Value);
                    }
                }
            }

            // A hide-if is created only for non-blank logic text, so rows without logic keep
            // HideIf unset.
            if (!String.IsNullOrWhiteSpace(row.SkipLogic))
            {
                r.HideIf = context.Questions.CreateQuestionSettingSkipLogic(questionEntity);
                ImportSkipLogic(r.HideIf, row.SkipLogic);
            }

            // This runs even when Settings is null. The result is null when the open-end type is
            // None.
            r.OpenEnd = CreateGridOpenEnd(row.Settings, row.OpenEndDisplayIf);

            return r;
        }

        /// <summary>
        /// The column type is parsed from Axis.Type by enum member name. Enum.Parse is
        /// case-sensitive and throws on an unknown name.
        /// </summary>
        private Column CreateGridColumn(IQuestion questionEntity, Axis column, int position)
        {
            var c = Column.FromType(
                (ColumnType)Enum.Parse(typeof(ColumnType), column.Type));

            c.Position = position;

            // Variable columns default to required. An "AnswerRequired" setting processed later in
            // the loop can override this.
            if (c is VariableColumn)
            {
                ((VariableColumn)c).AnswerRequired = true;
            }

            if (column.Settings != null)
            {
                foreach (var setting in column.Settings)
                {
                    switch (setting.Key)
                    {
                        // Like "AnswerRequired" below, this key casts the column to
                        // VariableColumn, so it is expected only on variable columns.
                        case "Fixed":
                            ((VariableColumn)c).RandomizationDisabled = Convert.ToBoolean(setting.Value);
                            continue;
                        case "Color":
                            c.WebColor = setting.Value?.ToString();
                            continue;
                        case "AnswerRequired":
                            ((VariableColumn)c).AnswerRequired = Convert.ToBoolean(setting.Value);
                            continue;
                        // Casing applies only to Text columns. The value is matched
                        // case-insensitively against the CasingConstraint names and stored as a
                        // byte. A non-text column or a value that doesn't match is dropped
                        // silently.
                        case "CaseMode":
                            if (c.ColumnType != ColumnType.Text)
                                continue;
                            if (!Enum.TryParse(setting.Value?.ToString(), true, out WebControlSettings.CasingConstraint casingConstraint))
                                continue;
                            c.TypeSettings.Add(setting.Key, (byte)casingConstraint);
                            continue;
                        // Any other key is copied into TypeSettings unchanged.
                        default:
                            c.TypeSettings.Add(setting.Key, setting.Value);
                            break;
                    }
                }
            }

            if (!String.IsNullOrWhiteSpace(column.SkipLogic))
            {
                c.HideIf = context.Questions.CreateQuestionSettingSkipLogic(questionEntity);
                this.ImportSkipLogic(c.HideIf, column.SkipLogic);
            }

            return c;
        }

        /// <summary>
        /// With no "OpenEndType" setting the open end defaults to SingleLine, so a row gets a
        /// single-line open end unless the type is explicitly None. In that case null is returned
        /// and the row has no open end. Lines defaults to 1. MinLength and MaxLength stay null when
        /// absent.
        /// </summary>
        private OpenEndSettings CreateGridOpenEnd(IDictionary<string, object> settings, string displayLogic)
        {
            var type = this.GetSettingValue<GridOpenEndType>(settings, "OpenEndType", GridOpenEndType.SingleLine);

            if (type == GridOpenEndType.None)
                return null;

            var oe = new OpenEndSettings
            {
                Type = (byte)type,
                AnswerCode = this.GetSettingValue<string>(settings, "OpenEndAnswerCode"),
                Lines = this.GetSettingValue<int>(settings, "OpenEndLines", 1),
                Size = this.GetSettingValue<string>(settings, "OpenEndSize"),
                MinLength = this.GetSettingValue<int?>(settings, "MinOpenEndLength"),
                MaxLength = this.GetSettingValue<int?>(settings, "MaxOpenEndLength"),
                EnforceOpenEnd = this.GetSettingValue<bool>(settings, "EnforceOpenEnd"),
                Height = this.GetSettingValue<string>(settings, "OpenEndHeight"),
                Width = this.GetSettingValue<string>(settings, "OpenEndWidth"),
                DisplayIfDisableInstead = this.GetSettingValue<bool>(settings, "DisplayIfDisableInstead"),
                VariableName = this.GetSettingValue<string>(settings, "OpenEndVariable")
            };

            // Unlike row and column hide-ifs, which are created through the context, the display
            // condition is a ClientSkipLogic built directly here.
            if (!String.IsNullOrWhiteSpace(displayLogic))
            {
                oe.DisplayIf = new ClientSkipLogic();
                ImportSkipLogic(oe.DisplayIf, displayLogic);
            }

            return oe;
        }

        /// <summary>
        /// Must run after ImportGridSettings, because it finds the saved row or column by its index
        /// i, which equals its input position. Each culture value opens a new wrapper for that
        /// culture, sets one setting and saves, so each translated key costs one save per culture.
        /// </summary>
        private void ImportGridTranslatableSettings(IQuestion questionEntity, Question question)
        {
            // set row settings
            if (question.Rows != null)
            {
                var rows = question.Rows.ToArray();
                for (var i = 0; i < rows.Length; i++)
                {
                    if (rows[i].TranslatedTexts != null)
                    {
                        // Keys starting with "Labels_" are left out here. The Title and Text
                        // branches below gather them into lists and store them under the single
                        // "Labels" setting.
                        foreach (var translation in rows[i].TranslatedTexts.Where(t => !t.Key.StartsWith("Labels_")))
                        {
                            foreach (var culture in translation.Value)
                            {
                                var gridWrapper = new WritableGridWrapper(context, questionEntity, culture.Key);
                                gridWrapper.Rows.ElementAtOrDefault(i).SetTranslatableSettingValue(translation.Key, culture.Value);
                                gridWrapper.Save();
                            }
                        }


                        //TitleRow labels setup
                        if (rows[i].Type == "Title")
                        {
                            // For a Title row, keys Labels_1, Labels_2, … are read in order until
                            // the first missing number. Each culture's values are appended in that
                            // order. For example, Labels_1 {en: A} and Labels_2 {en: B, fr: C}
                            // give en [A, B] and fr [C].
                            var allLabels = new Dictionary<string, IList<string>>();

                            var labelIndex = 1;

                            while (rows[i].TranslatedTexts.ContainsKey($"Labels_{labelIndex}"))
                            {
                                foreach (var culture in rows[i].TranslatedTexts[$"Labels_{labelIndex}"])
                                {
                                    if (!allLabels.ContainsKey(culture.Key))
                                        allLabels[culture.Key] = new List<string>();

                                    allLabels[culture.Key].Add(culture.Value);
                                }

                                labelIndex++;
                            }

                            foreach (var culture in allLabels)
                            {
                                var gridWrapper = new WritableGridWrapper(context, questionEntity, culture.Key);
                                gridWrapper.Rows.ElementAtOrDefault(i).SetTranslatableSettingValue("Labels", culture.Value);
                                gridWrapper.Save();
                            }
                        }

                        //TextRow labels setup
                        else if (rows[i].Type == "Text")
                        {
                            // For a Text row, keys have the form Labels_{outer}_{inner} and become
                            // one list of lists per culture. For example, Labels_1_1 = a,
                            // Labels_1_2 = b and Labels_2_1 = c for one culture give [[a, b],
                            // [c]].
                            var allLabels = new Dictionary<string, IList<IList<string>>>();

                            var outerlabelIndex = 1;

                            // The outer loop continues while any key starts with the current outer
                            // prefix. The inner loop stops at the first missing inner number.
                            while (rows[i].TranslatedTexts.Any(t => t.Key.StartsWith($"Labels_{outerlabelIndex}")))
                            {
                                var innerLabelIndex = 1;

                                while (rows[i].TranslatedTexts.ContainsKey($"Labels_{outerlabelIndex}_{innerLabelIndex}"))
                                {
                                    foreach (var culture in rows[i].TranslatedTexts[$"Labels_{outerlabelIndex}_{innerLabelIndex}"])
                                    {
                                        if (!allLabels.ContainsKey(culture.Key))
                                            allLabels[culture.Key] = new List<IList<string>>();

                                        // The list for the current outer group is created the
                                        // first time a culture has a value in it. The value is
                                        // then appended to that group's list.
                                        if (allLabels[culture.Key].ElementAtOrDefault(outerlabelIndex - 1) == null)
                                            allLabels[culture.Key].Add(new List<string>());

                                        allLabels[culture.Key].ElementAt(outerlabelIndex - 1).Add(culture.Value);
                                    }

                                    innerLabelIndex++;
                                }

                                outerlabelIndex++;
                            }

                            foreach (var culture in allLabels)
                            {
                                var gridWrapper = new WritableGridWrapper(context, questionEntity, culture.Key);
                                gridWrapper.Rows.ElementAtOrDefault(i).SetTranslatableSettingValue("Labels", culture.Value);
                                gridWrapper.Save();
                            }
                        }
                    }
                }
            }

            // set column settings
            if (question.Columns != null)
            {
                // Column translations have no label grouping: every translated key is written as a
                // column setting for each of its cultures.
                var columns = question.Columns.ToArray();

                for (var i = 0; i < columns.Length; i++)
                {
                    if (columns[i].TranslatedTexts != null)
                    {
                        foreach (var translation in columns[i].TranslatedTexts)
                        {
                            foreach (var culture in translation.Value)
                            {
                                var gridWrapper = new WritableGridWrapper(context, questionEntity, culture.Key);
                                gridWrapper.Columns.ElementAtOrDefault(i)
                                    .SetColumnTranslatableSettingValue(translation.Key, culture.Value);
                                gridWrapper.Save();
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Variables take positions 0, 1, … from input order. Each one is added to the question
        /// before its settings and texts are applied. A null collection imports nothing.
        /// </summary>
        private void ImportVariables(IQuestion questionEntity, IEnumerable<Variable> variables)
        {
            if (variables != null)
            {
                var position = 0;

                foreach (var variable in variables)
                {
                    var variableEntity = context.Variables.CreateVariable(questionEntity, variable.Type, variable.Name, variable.DataType, true);
                    variableEntity.MaxMention = variable.MaxMention;
                    variableEntity.Position = position;
                    questionEntity.AddVariable(variableEntity);

                    this.ImportVariableSettings(variableEntity, variable.Settings);
                    this.ImportVariableTexts(variableEntity, variable.TranslatedTexts);

                    position++;
                }
            }
        }

        private void ImportVariableSettings(IVariable variableEntity, IDictionary<string, object> settings)
        {
            // These randomization keys are skipped because ImportRandomizations writes them from
            // the variable's ChoiceListRandomization, including the synchronized question resolved
            // by name.
            var ignoredSettings = new[] { "RandomizationPattern", "RandomizationGroupCount", "RandomizationGroupPattern", "RandomizationSynchronizedQuestionId" };

            if (settings != null)
                foreach (var setting in settings)
                    if (!ignoredSettings.Contains(setting.Key))
                        context.Variables.SetSetting(variableEntity, setting.Key, setting.Value);
        }

        private void ImportVariableTexts(IVariable variableEntity, IDictionary<string, IDictionary<string, string>> translatedTexts)
        {
            if (translatedTexts == null) return;
            // The outer key of each entry is passed alongside every inner key/value pair, giving
            // one SetTranslatableSetting call per pair.
            foreach (var translatedText in translatedTexts)
                translatedText.Value.ToList().ForEach(t => context.Variables.SetTranslatableSetting(variableEntity, t.Key, translatedText.Key, t.Value));
        }

        #endregion

        #region Logic

        /// <summary>
        /// Finds blocks, questions and variables by name and attaches block skip logic, question
        /// actions, skip and display logic, lookup filters and per-variable hide logic. Changes are
        /// saved once, by the SaveChanges call after all blocks are processed.
        /// </summary>
        private void ImportLogic(IEnumerable<Block> blocks)
        {
            foreach (var block in blocks)
            {
                if ((!string.IsNullOrWhiteSpace(block.SkipLogic)))
                {
                    var blockEntity = GetBlockByName(block.Name);

                    blockEntity.SkipLogic = context.Blocks.CreateBlockSkipLogic(blockEntity);
                    this.ImportSkipLogic(blockEntity.SkipLogic, block.SkipLogic);
                }

                foreach (var question in block.Questions)
                {
                    var questionEntity = GetQuestionByName(question.Name);

                    this.ImportQuestionPreloadActions(questionEntity, question.PreLoadActions);
                    this.ImportQuestionPostAnswerActions(questionEntity, question.PostAnswerActions);

                    if (!string.IsNullOrWhiteSpace(question.SkipLogic))
                    {
                        questionEntity.SkipQuestionLogic = context.Questions.CreateSkipLogic(questionEntity);
                        this.ImportSkipLogic(questionEntity.SkipQuestionLogic, question.SkipLogic);
                    }

                    if (!string.IsNullOrWhiteSpace(question.DisplayLogic))
                    {
                        questionEntity.AskQuestionLogic = context.Questions.CreateAskLogic(questionEntity);
                        this.ImportSkipLogic(questionEntity.AskQuestionLogic, question.DisplayLogic);
                    }

                    if (question.Type == QuestionTypes.LookupTable && question.LookupFilter != null)
                    {
                        ImportLookupTableFilters(questionEntity, question.LookupFilter);
                    }

                    // Variables are filtered on null SkipLogic only. Variables that can't be found
                    // by name are skipped.
                    foreach (var variable in question.Variables.Where(v => v.SkipLogic != null))
                    {
                        var variableEntity = GetVariableByName(variable.Name);

                        if (variableEntity != null)
                        {
                            variableEntity.SkipLogic = context.Variables.CreateSkipLogic(variableEntity);

                            this.ImportSkipLogic(variableEntity.SkipLogic, variable.SkipLogic);

                            // The logic is copied into the grid only when the variable ended up
                            // with a skip logic object after import.
                            if (variableEntity.SkipLogic != null)
                            {
                                FinalizeVariableHideIfLogic(questionEntity, variableEntity);
                            }
                        }
                    }
                }
            }

            context.SaveChanges();
        }

        /// <summary>
        /// Finds the first VariableRow whose VariableNames contains the variable and puts a client
        /// copy of its skip logic into the slot at the same index. For example, names [V1, V2] and
        /// variable V2 fill slot 1. The wrapper is saved even when no row matches.
        /// </summary>
        private void FinalizeVariableHideIfLogic(IQuestion questionEntity, IVariable variableEntity)
        {
            var gridWrapper = new WritableGridWrapper(context, questionEntity, version.SurveyOption.DefaultLanguage);

            foreach (var row in gridWrapper.Rows.OfType<VariableRow>())
            {
                var variableInGrid = row.VariableNames.Select((value, index) => new { Value = value, Index = index })
                    .FirstOrDefault(v => v.Value == variableEntity.Name);

                if (variableInGrid != null)
                {
                    row.VariableHideIfs[variableInGrid.Index] = new ClientSkipLogic(variableEntity.SkipLogic);
                    break;
                }
            }

            gridWrapper.Save();
        }

        #endregion

        #region Randomizations

        /// <summary>
        /// Block randomizations link ranges of questions. Each question then gets four
        /// randomizations (variable, choice list, row, column), each stored under its own setting
        /// keys. Finally, each variable's choice-list randomization is written. Questions and
        /// variables that can't be found by name are skipped.
        /// </summary>
        private void ImportRandomizations(IEnumerable<Block> blocks)
        {
            foreach (var block in blocks)
            {
                if (block.Randomizations != null)
                {
                    var blockEntity = GetBlockByName(block.Name);
                    if (blockEntity != null)
                        this.ImportQuestionRandomizations(blockEntity, block.Randomizations);
                }

                foreach (var question in block.Questions)
                {
                    var questionEntity = GetQuestionByName(question.Name);

                    if (questionEntity != null)
                    {
                        this.UpdateQuestionRandomizationSettings(questionEntity, question.VariableRandomization,
                            "VariableRandomizationPattern", "VariableRandomizationGroupCount",
                            "VariableRandomizationGroupPattern", "VariableRandomizationSyncQuestionId");

                        this.UpdateQuestionRandomizationSettings(questionEntity, question.ChoiceListRandomization,
                            "RandomizationPattern", "RandomizationGroupCount",
                            "RandomizationGroupPattern", "RandomizationSynchronizedQuestionId");

                        this.UpdateQuestionRandomizationSettings(questionEntity, question.RowRandomization,
                            "RowRandomizationPattern", "RowRandomizationGroupCount",
                            "RowRandomizationGroupPattern", "RowRandomizationSyncQuestionId");

                        this.UpdateQuestionRandomizationSettings(questionEntity, question.ColumnRandomization,
                            "ColumnRandomizationPattern", "ColumnRandomizationGroupCount",
                            "ColumnRandomizationGroupPattern", "ColumnRandomizationSyncQuestionId");
                    }

                    foreach (var variable in question.Variables)
                    {
                        if (variable.ChoiceListRandomization != null)
                        {
                            var variableEntity = GetVariableByName(variable.Name);
                            if (variableEntity != null)
                            {
                                // A synchronized question that isn't found gives a null Id, which
                                // is stored as the setting value.
                                var synchronizedQuestion = GetQuestionByName(variable.ChoiceListRandomization.SynchronizedQuestion);

                                context.Variables.SetSetting(variableEntity, "RandomizationPattern", (byte)variable.ChoiceListRandomization.Pattern);
                                context.Variables.SetSetting(variableEntity, "RandomizationGroupCount", variable.ChoiceListRandomization.GroupCount);
                                context.Variables.SetSetting(variableEntity, "RandomizationGroupPattern", (byte)variable.ChoiceListRandomization.GroupPattern);
                                context.Variables.SetSetting(variableEntity, "RandomizationSynchronizedQuestionId", synchronizedQuestion?.Id);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs in two passes. The first creates a randomization entity for each range whose bounds
        /// are both named and found, keyed by the input Id. Ids must be unique because
        /// Dictionary.Add throws on a duplicate. The second pass links SynchronizeWith, so a
        /// randomization can refer to one that appears later in the list.
        /// </summary>
        private void ImportQuestionRandomizations(IBlock blockEntity, IEnumerable<Randomization> randomizations)
        {
            var newRandomizations = new Dictionary<int, IQuestionsRandomization>();

            foreach (var randomization in randomizations)
            {
                // GetBounds yields the names of the two questions that bound the range. A range
                // with either name empty, or either question not found, is skipped.
                var (firstQuestionName, secondQuestionName) = randomization.GetBounds();
                if (!(string.IsNullOrEmpty(firstQuestionName) || string.IsNullOrEmpty(secondQuestionName)))
                {
                    var firstQuestion = GetQuestionByName(firstQuestionName);
                    var secondQuestion = GetQuestionByName(secondQuestionName);

                    if (firstQuestion != null && secondQuestion != null)
                    {
                        var randomizationEntity = context.Blocks.AddQuestionsRandomization(blockEntity, firstQuestion, secondQuestion, randomization.Pattern);
                        randomizationEntity.GroupCount = randomization.GroupCount;

                        newRandomizations.Add(randomization.Id.Value, randomizationEntity);
                    }
                }
            }

            foreach (var randomization in randomizations)
            {
                if (randomization.SynchronizedWithId.HasValue)
                {
                    // Linking happens only when the target randomization was actually created in
                    // the first pass.
                    if (newRandomizations.ContainsKey(randomization.SynchronizedWithId.Value))
                    {
                        newRandomizations[randomization.Id.Value].SynchronizeWith = newRandomizations[randomization.SynchronizedWithId.Value];
                    }
                }
            }
        }

        /// <summary>
        /// A null randomization leaves all four settings untouched. The pattern is stored as a
        /// byte, and the synchronized question is resolved by name, giving a null Id when it isn't
        /// found.
        /// </summary>
        private void UpdateQuestionRandomizationSettings(IQuestion entity, Randomization randomization, string patternKey,
            string groupCountKey, string groupPatternKey, string synchronizedQuestionKey)
        {
            if (randomization != null)
            {
                var synchronizedQuestion = GetQuestionByName(randomization.SynchronizedQuestion);

                context.Questions.SetSetting(entity, patternKey, (byte)randomization.Pattern);
                context.Questions.SetSetting(entity, groupCountKey, randomization.GroupCount);

                // The group pattern is written only if the question's type defines that setting
                // key, so types without it are not given an unknown setting.
                if (entity.Type.GetSettingDefinition(groupPatternKey) != null)
                    context.Questions.SetSetting(entity, groupPatternKey, (byte)randomization.GroupPattern);

                context.Questions.SetSetting(entity, synchronizedQuestionKey, synchronizedQuestion?.Id);
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// Pre-load actions take positions 0, 1, … from input order. The factory receives whether
        /// the action's Condition text is non-empty.
        /// </summary>
        private void ImportQuestionPreloadActions(IQuestion questionEntity, IEnumerable<QuestionAction> actions)
        {
            if (actions != null)
            {
                var position = 0;

                foreach (var action in actions)
                {
                    var actionEntity = context.QuestionActions.CreatePreLoadAction(action.Type, questionEntity, !string.IsNullOrEmpty(action.Condition));

                    this.ImportAction(actionEntity, action, position);

                    questionEntity.AddPreLoadAction(actionEntity);

                    position++;
                }
            }
        }

        /// <summary>
        /// Uses the same position numbering and condition flag as the pre-load actions, but creates
        /// and adds post-answer actions.
        /// </summary>
        private void ImportQuestionPostAnswerActions(IQuestion questionEntity, IEnumerable<QuestionAction> actions)
        {
            if (actions != null)
            {
                var position = 0;

                foreach (var action in actions)
                {
                    var actionEntity = context.QuestionActions.CreatePostAnswerAction(action.Type, questionEntity, !string.IsNullOrEmpty(action.Condition));

                    this.ImportAction(actionEntity, action, position);

                    questionEntity.AddPostAnswerAction(actionEntity);

                    position++;
                }
            }
        }

        /// <summary>
        /// Despite its name, questionEntity here is the action entity. The condition is imported
        /// into its ExecutionCondition whether or not Condition is empty. Selections are imported
        /// only for Selection actions.
        /// </summary>
        private void ImportAction(IQuestionAction questionEntity, QuestionAction action, int position)
        {
            questionEntity.Position = position;

            this.ImportSkipLogic(questionEntity.ExecutionCondition, action.Condition);
            this.ImportActionProperties(questionEntity, action.Properties);

            if (action.Type == QuestionActionType.Selection)
            {
                ImportActionSelections(questionEntity, action.Selections, action.SelectionVariables);
            }
        }

        #endregion
    }
}
