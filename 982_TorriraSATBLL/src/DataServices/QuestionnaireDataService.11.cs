/*
 * Flattens one questionnaire's questions, variables, choices, logic and actions into rows of a
 * table, written through AddRowToDataTable with a QuestionnaireServiceKey and four columns: name,
 * text (or compiled expression), type or operator, and value. ExportQuestionSettings and
 * ExportVariables handle a question; ExportVariables calls ExportVariableSettings, ExportLogic and
 * ExportChoices, which in turn calls ExportGridOpenEndSetting, ExportChoiceDisableColumns and
 * ExportLogic. ExportAction walks question actions and hands JSON-valued properties to
 * ExportActionSelection, ExportPanelistDataDefinition or ExportExecuteSQLResultMapping. Setting,
 * condition and property rows carry no owner name, so the order of calls is what ties them to the
 * answer, variable, logic or action row written just before them. Shared state includes the export
 * language, the data context, id-keyed lookups of questions, blocks and variables, the optional
 * logic parser and the sliderStyles list.
 */
namespace Torrira.SAT.BLL.DataServices
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.Enums.Actions;
    using Evsano.API.Exceptions;
    using Evsano.API.Panel;
    using Evsano.API.SAT;
    using Evsano.API.Security;
    using Evsano.API.SurveyEngine;

    using Evsano.Data;
    using Evsano.Data.Facades.Panel;
    using Evsano.Model.Panel;
    using Evsano.Model.SAT;
    using Evsano.Model.SAT.Converters;
    using MelviVio.Web.Controls.Grids;
    using MelviVio.Web.Controls.Logic;
    using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
    using Newtonsoft.Json;
    using MelviVio.Web.Controls;
    using Evsano.Framework.Extensions;
    using Torrira.SurveyEngine.Parser;
    using Newtonsoft.Json.Linq;

    public partial class QuestionnaireDataService
    {
        /// <summary>
        /// Writes the open-end settings of a grid choice, but only when settings exist and their
        /// type is not the enum's default value; otherwise nothing is written. Each property goes
        /// through ExportSetting, so null or empty properties produce no row and only filled ones
        /// appear after the choice's answer row.
        /// </summary>
        private void ExportGridOpenEndSetting(OpenEndSettings oeSettings, string openEndLabelClass, string openEndTitle)
        {
            if (oeSettings != null && oeSettings.TypeEnum != default(GridOpenEndType))
            {
                // Enum.GetName gives the member's name, so the row holds a readable type rather
                // than its number.
                var type = Enum.GetName(typeof(GridOpenEndType), oeSettings.TypeEnum);
                ExportSetting("OpenEndType", type);
                ExportSetting("OpenEndVariable", oeSettings.VariableName);
                ExportSetting("OpenEndAnswerCode", oeSettings.AnswerCode);
                ExportSetting("EnforceOpenEnd", oeSettings.EnforceOpenEnd);
                ExportSetting("OpenEndHeight", oeSettings.Height);
                ExportSetting("OpenEndWidth", oeSettings.Width);
                ExportSetting("OpenEndSize", oeSettings.Size);
                ExportSetting("OpenEndLines", oeSettings.Lines);
                ExportSetting("MaxOpenEndLength", oeSettings.MaxLength);
                ExportSetting("MinOpenEndLength", oeSettings.MinLength);
                // The column title is written only for ColumnType open ends and only when it is
                // non-empty, under the setting name passed by the caller (ExportChoices passes
                // "OpenEndColumnLabel").
                if (oeSettings.TypeEnum == GridOpenEndType.ColumnType && !string.IsNullOrEmpty(openEndTitle))
                {
                    ExportSetting(openEndLabelClass, openEndTitle);
                }

                // DisplayIfDisableInstead is written only when display logic exists, directly
                // before that logic's rows under the OPENENDDISPLAYIF key.
                if (oeSettings.DisplayIf != null)
                {
                    ExportSetting("DisplayIfDisableInstead", oeSettings.DisplayIfDisableInstead);
                    ExportLogic(oeSettings.DisplayIf, QuestionnaireServiceKey.OPENENDDISPLAYIF);
                }
            }

        }

        /// <summary>
        /// Common gate for one setting row: the value is turned into text with ToString and written
        /// in the value column, and the method returns true only if a row was added. Null values
        /// and values whose text is empty are skipped; a false boolean still becomes the row
        /// "False", and a null nullable number produces nothing.
        /// </summary>
        private bool ExportSetting(string name, object value)
        {
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, name, string.Empty, string.Empty, value.ToString());
                return true;
            }
            return false;
        }

        private void ExportQuestionSettings(Evsano.API.Entities.IQuestion question)
        {
            // Slider questions get a Type row named after the first variable's VariableType, so a
            // slider is expected to have at least one variable.
            bool sliderQuestion = question.Type.Name == "Slider";
            if (sliderQuestion)
            {
                string questionType = Enum.GetName(typeof(VariableType), question.Variables.ElementAt(0).VariableType);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, "Type", string.Empty, string.Empty, questionType);
            }
            // when a question has 2 different lists add the property UseSameChoicesAs 
            if (question.Type.IsSingleVariable)
            {
                // For a single-variable question, the first variable with a choice list is
                // checked; if variables from more than one question share that list,
                // UseSameChoicesAs names the question of the first other variable in it. Example:
                // list used by Q1 and Q5 while exporting Q1 gives UseSameChoicesAs = Q5's name.
                Evsano.API.Entities.IVariable questionVariable = question.Variables.FirstOrDefault(x => x.ChoiceList != null);
                if (questionVariable != null && questionVariable.ChoiceList.Variables.Select(x => x.QuestionId).Distinct().Count() > 1)
                {
                    var matchingChoiceListQuestion = questionVariable.ChoiceList.Variables.FirstOrDefault(x => ((IEntity)x).Id != ((IEntity)questionVariable).Id);
                    if (matchingChoiceListQuestion != null)
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.SETTING, "UseSameChoicesAs", string.Empty, string.Empty, matchingChoiceListQuestion.Question.Name);
                    }
                }
            }
            bool isCustomQuestion = question.Type.Name.Equals("CustomQuestion");
            foreach (var setting in question.GetQuestionTypeSettings())
            {
                // Empty values and settings judged internal by IsInternalSetting are left out of
                // the export.
                if (string.IsNullOrEmpty(setting.Value) || IsInternalSetting(setting.QuestionSettingDefinition))
                {
                    continue;
                }
                string attributeName = setting.QuestionSettingDefinition.Name;
                string attributeValue = setting.Value;

                // Randomization pattern settings are stored as enum values; Enum.Parse accepts a
                // number or a name and ToString turns either into the member name, so the value
                // must match a RandomizationPattern member.
                if (randomizationPatternQuestionSettings.Contains(attributeName, StringComparer.OrdinalIgnoreCase))
                {
                    attributeValue = Enum.Parse(typeof(RandomizationPattern), setting.Value).ToString();
                }
                else if (attributeName.Equals("RandomizationSynchronizedQuestionId", StringComparison.OrdinalIgnoreCase)
                    || attributeName.Equals("VariableRandomizationSyncQuestionId", StringComparison.OrdinalIgnoreCase)
                    || attributeName.Equals("ColumnRandomizationSyncQuestionId", StringComparison.OrdinalIgnoreCase)
                    || attributeName.Equals("RowRandomizationSyncQuestionId", StringComparison.OrdinalIgnoreCase))
                {
                    // Synchronisation settings hold a question id; when it parses and is in the
                    // export's question lookup it is replaced by that question's name, otherwise
                    // the raw text is kept and exported as it is.
                    int questionId;
                    if (int.TryParse(attributeValue, out questionId) && questionnaireExportQuestions.Value.ContainsKey(questionId))
                    {
                        attributeValue = questionnaireExportQuestions.Value[questionId].Name;
                    }
                }

                ExportSetting(attributeName, attributeValue);

                // After the StyleId of a slider is exported, its numeric id is added once to the
                // shared sliderStyles list, which gathers every slider style met across all
                // questions of the export.
                if (sliderQuestion
                    && attributeName.Equals("StyleId", StringComparison.OrdinalIgnoreCase)
                    && int.TryParse(attributeValue, out var styleId)
                    && !sliderStyles.Any(x => x == styleId))
                {
                    sliderStyles.Add(styleId);
                }
            }

            // Translatable type settings are exported only in the export language; other languages
            // are skipped.
            foreach (var setting in question.GetQuestionTypeTranslatableSettings().Where(x => x.Language == this.language))
            {
                if (string.IsNullOrEmpty(setting.Text) || IsInternalSetting(setting.QuestionSettingDefinition))
                {
                    continue;
                }
                // The Content setting of a CustomQuestion goes through ExportRowContentForValue
                // instead of ExportSetting, while every other translatable setting becomes a plain
                // setting row.
                if (isCustomQuestion && setting.QuestionSettingDefinition.Name.Equals("Content"))
                {
                    ExportRowContentForValue(QuestionnaireServiceKey.SETTING, setting.QuestionSettingDefinition.Name, string.Empty, string.Empty, setting.Text);
                }
                else
                {
                    ExportSetting(setting.QuestionSettingDefinition.Name, setting.Text);
                }
            }

            // Special handling for LookupTable question.
            if (question.Type.Name.Equals("LookupTable"))
            {
                // For a LookupTable question the Filter setting is read from question.Settings as
                // JSON skip logic, deserialized with a converter given no questionnaire context.
                var filterSetting = question.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name == "Filter");
                if (filterSetting != null)
                {
                    var filter = JsonConvert.DeserializeObject<ISkipLogic>(filterSetting.Value, new JsonSkipLogicConverter((Evsano.API.SAT.IQuestionnaireContext)null));

                    // The filter is written as logic rows under LOOKUP_FILTER first, then compiled
                    // into SQL from the question's variables and its Name setting.
                    this.ExportLogic(filter, QuestionnaireServiceKey.LOOKUP_FILTER);

                    var sql = new LookupTableSqlFilter(question.Variables, question.GetSetting<string>("Name"), filter)
                              .GenerateSql();

                    // The compiled SQL row is added only when generation yields non-blank text, so
                    // a filter with no SQL equivalent leaves only its logic rows.
                    if (!string.IsNullOrWhiteSpace(sql))
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.COMPILED_LOGIC_SQL, string.Empty, string.Empty, string.Empty, sql);
                    }
                }
            }
        }

        /// <summary>
        /// Writes every variable of a question with its settings, skip logic and choices. Distinct
        /// choice lists decide where choices go: variables sharing one list (for example a grid
        /// with three rows on list A) get it once before any variable row; variables on lists A and
        /// B each get their own list after their settings. If no variable has a list, the one
        /// distinct entry is null and ExportChoices writes nothing.
        /// </summary>
        private void ExportVariables(Evsano.API.Entities.IQuestion question)
        {
            IEnumerable<Evsano.API.Entities.IChoiceList> questionChoiceLists = question.Variables.Select(x => x.ChoiceList).Distinct();
            // DrillDown questions always take the per-variable path, even with a single shared
            // list.
            if (questionChoiceLists.Count() == 1 && question.Type.Name != "DrillDown")
            {
                // export choices once if each varaible has the same list
                ExportChoices(questionChoiceLists.First(), question.Type.IsSingleVariable, false);
            }

            var variableCount = question.Variables.Count();
            // UniqueIdentifier variables are never exported, and the rest are ordered by entity id
            // so the row order does not depend on how the collection was loaded.
            foreach (Evsano.API.Entities.IVariable questionVariable in question.Variables.Where(x => x.VariableTypeEnum != VariableType.UniqueIdentifier).OrderBy(x => ((IEntity)x).Id))
            {
                // Only multi-variable questions get a row per variable, keyed by question type and
                // carrying the variable's Text setting; a single-variable question gets no such
                // row, so the settings that follow stand under the question's own rows.
                if (!question.Type.IsSingleVariable)
                {
                    QuestionnaireServiceKey key = GetVariableKeyByQuestionType(question);
                    string text = questionVariable.GetSetting<string>("Text");

                    AddRowToDataTable(key, questionVariable.Name, text, string.Empty, string.Empty);
                }

                ExportVariableSettings(questionVariable);

                // The variable's skip logic rows come after its settings and before its
                // per-variable choices.
                if (questionVariable.SkipLogic != null)
                {
                    ExportLogic(questionVariable.SkipLogic, QuestionnaireServiceKey.SKIPLOGIC);
                }
                // The same Count test as above decides the per-variable path, so a list is never
                // exported both once and per variable; false is passed for the grid flag, so
                // choice-level OpenEnd settings are skipped here.
                if (questionChoiceLists.Count() > 1 || question.Type.Name == "DrillDown")
                {
                    ExportChoices(questionVariable.ChoiceList, question.Type.IsSingleVariable, false);
                }

            }
        }

        /// <summary>
        /// Writes a variable's plain and translatable settings as setting rows. Plain Text is left
        /// out because a multi-variable question already carries it in the variable row.
        /// </summary>
        private void ExportVariableSettings(Evsano.API.Entities.IVariable variable)
        {
            foreach (var setting in variable.Settings.Where(x => !x.VariableSettingDefinition.Name.Equals("Text")))
            {
                string value = setting.Value;
                // Both randomization pattern settings are stored as enum values and exported as
                // RandomizationPattern member names.
                if (setting.VariableSettingDefinition.Name.Equals("RandomizationPattern") || setting.VariableSettingDefinition.Name.Equals("VariableRandomizationPattern"))
                {
                    value = Enum.Parse(typeof(RandomizationPattern), setting.Value).ToString();
                }
                else if (setting.VariableSettingDefinition.Name.Equals("RandomizationSynchronizedQuestionId"))
                {
                    value = string.Empty;
                    int synchronizedQuestionId = 0;
                    if (int.TryParse(setting.Value, out synchronizedQuestionId) && questionnaireExportQuestions.Value.ContainsKey(synchronizedQuestionId))
                    {
                        value = questionnaireExportQuestions.Value[synchronizedQuestionId].Name;
                    }
                }

                if (!string.IsNullOrEmpty(value))
                {
                    ExportSetting(setting.VariableSettingDefinition.Name, value);
                }
            }

            // Translatable settings other than Text are written for every language they have; Text
            // is written only for the export language. Entries with empty text are skipped.
            foreach (var translatableSetting in variable.TranslatableVariableSettings)
            {
                if (string.IsNullOrEmpty(translatableSetting.Text))
                {
                    continue;
                }

                if (!translatableSetting.VariableSettingDefinition.Name.Equals("Text") || translatableSetting.Language.Equals(this.language))
                {

                    ExportSetting(translatableSetting.VariableSettingDefinition.Name, translatableSetting.Text);

                }
            }
        }

        /// <summary>
        /// Writes the answers of a choice list in Position order, each answer row followed by its
        /// open-end, flag and custom setting rows and then its skip and display logic. A null list
        /// writes nothing.
        /// </summary>
        private void ExportChoices(Evsano.API.Entities.IChoiceList choiceList, bool isSingleVariableQuestion, bool isGridQuestion)
        {
            if (choiceList != null)
            {
                // eager loading so that we don't hit the database for every choice reference
                context.EagerLoadChoices(((IEntity)choiceList).Id);

                // For multi-variable questions a parent row is written whenever ParentValue
                // differs from the previous choice's. Example: parents A, A, B give PARENT A,
                // ANSWER, ANSWER, PARENT B, ANSWER; starting from empty means a leading choice
                // with no parent gets no parent row, and a parent that reappears later gets
                // another row.
                string previousParentValue = string.Empty;
                foreach (var choice in choiceList.Choices.OrderBy(x => x.Position))
                {
                    if (!isSingleVariableQuestion && previousParentValue != choice.ParentValue)
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.ANSWER_PARENT, string.Empty, string.Empty, string.Empty, choice.ParentValue);
                    }

                    previousParentValue = choice.ParentValue;
                    // The answer row holds the choice text in the export language and the choice
                    // value in the value column.
                    AddRowToDataTable(QuestionnaireServiceKey.ANSWER, string.Empty, choice.GetText(this.language), string.Empty, choice.Value);
                    // Choice-level open-end settings follow the answer row only when the choice
                    // has an open end; ExportSetting drops any property that is null or empty.
                    if (choice.OpenEnd != OpenEndType.None)
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.SETTING, "OpenEndType", string.Empty, string.Empty, choice.OpenEnd.ToString());
                        ExportSetting("MaxOpenEndLength", choice.OpenEndMaxLength);
                        ExportSetting("MinOpenEndLength", choice.OpenEndMinLength);
                        ExportSetting("OpenEndHeight", choice.OpenEndHeight);
                        ExportSetting("OpenEndWidth", choice.OpenEndWidth);
                        ExportSetting("DisplayOpenEndOnlyWhenSelected", choice.OpenEndDisplayWhenSelected);
                        ExportSetting("EnforceOpenEnd", choice.EnforceOpenEnd);
                        ExportSetting("OpenEndSize", choice.OpenEndSize);
                        ExportSetting("OpenEndLines", choice.OpenEndLines);
                    }
                    // Default is written only when true, while Visible, Fixed and Exclusive are
                    // written for every choice whatever their value.
                    if (choice.Default)
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.SETTING, "Default", string.Empty, string.Empty, choice.Default);
                    }
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, "Visible", string.Empty, string.Empty, choice.Visible);
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, "Fixed", string.Empty, string.Empty, choice.Fixed);
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, "Exclusive", string.Empty, string.Empty, choice.Exclusive);

                    foreach (var choiceSetting in choice.ChoiceSettings)
                    {
                        // DisableColumns holds a list of column indexes and is turned into one
                        // comma-separated row by ExportChoiceDisableColumns.
                        if (choiceSetting.Name == "DisableColumns")
                        {
                            ExportChoiceDisableColumns(choice, choiceSetting);
                        }
                        else if (choiceSetting.Name.Equals("OpenEnd", StringComparison.OrdinalIgnoreCase))
                        {
                            // OpenEnd choice settings are exported only when the caller marks the
                            // question as a grid; otherwise they produce no rows.
                            if (isGridQuestion)
                            {
                                //If grids with grid type is question then export open end types
                                //if grids with grid type is answer then skip open end types
                                var oeSetings = choice.GetSetting<OpenEndSettings>(choiceSetting.Name);
                                // The column label is taken from the first OpenEndColumnLabel
                                // translatable setting found, with no language filter, and an
                                // empty string when there is none.
                                var openEndLabelClass = choice.TranslatableChoiceSettings.FirstOrDefault(x => x.Name.Equals("OpenEndColumnLabel", StringComparison.OrdinalIgnoreCase));
                                ExportGridOpenEndSetting(oeSetings, "OpenEndColumnLabel", openEndLabelClass != null ? openEndLabelClass.Text : string.Empty);
                            }
                        }
                        else
                        {
                            // Any other choice setting is read as a string and written only when
                            // non-empty, the same rule ExportSetting applies.
                            var value = choice.GetSetting<string>(choiceSetting.Name);
                            if (value != null && !string.IsNullOrEmpty(value.ToString()))
                            {
                                AddRowToDataTable(QuestionnaireServiceKey.SETTING, choiceSetting.Name, string.Empty, string.Empty, value.ToString());
                            }
                        }
                    }

                    // Translatable choice settings are matched to the export language ignoring
                    // case, and each value is read again through GetTranslatableSetting for that
                    // language.
                    foreach (var choiceSetting in choice.TranslatableChoiceSettings.Where(t => t.Language.Equals(this.language, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        var value = choice.GetTranslatableSetting(choiceSetting.Name, this.language);
                        if (value != null && !string.IsNullOrEmpty(value.ToString()))
                        {
                            AddRowToDataTable(QuestionnaireServiceKey.SETTING, choiceSetting.Name, string.Empty, string.Empty, value.ToString());
                        }
                    }

                    // Skip logic rows come before display logic rows, both after all of the
                    // choice's settings.
                    if (choice.SkipLogic != null)
                    {
                        ExportLogic(choice.SkipLogic, QuestionnaireServiceKey.SKIPLOGIC);
                    }
                    if (choice.DisplayLogic != null)
                    {
                        ExportLogic(choice.DisplayLogic, QuestionnaireServiceKey.DISPLAYLOGIC);
                    }
                }
            }
        }

        /// <summary>
        /// Joins a DisableColumns setting into one value. Example: indexes 2 and 5 build "2, 5, "
        /// and trimming the last two characters leaves "2, 5". A null or empty list writes no row.
        /// </summary>
        private void ExportChoiceDisableColumns(Evsano.API.Entities.IChoice choice, Evsano.API.Entities.IChoiceSetting choiceSetting)
        {
            var disableColumns = choice.GetSetting<IEnumerable<int>>(choiceSetting.Name);
            if (disableColumns != null && disableColumns.Count() > 0)
            {
                var value = string.Empty;
                foreach (var columnIndex in disableColumns)
                {
                    value += columnIndex + ", ";
                }

                //Remove the last comma and space.
                value = value.Substring(0, value.Length - 2);

                AddRowToDataTable(QuestionnaireServiceKey.SETTING, choiceSetting.Name, string.Empty, string.Empty, value);
            }
        }

        /// <summary>
        /// Writes a logic header row, one CONDITION row per condition for non-advanced logic, and,
        /// when a parser is set, a COMPILED_LOGIC row. The header's type column holds "Advanced" or
        /// the condition operator, and its value column holds the logic's syntax text.
        /// </summary>
        private void ExportLogic(ISkipLogic logic, QuestionnaireServiceKey exportKey)
        {
            bool addLogic = true;
            var logicType = logic.SkipLogicSyntaxType == SkipLogicSyntaxType.Advanced ? SkipLogicSyntaxType.Advanced.ToString() : logic.ConditionOperator.ToString();
            AddRowToDataTable(exportKey, string.Empty, string.Empty, logicType, logic.Syntax);

            //Advanced Skip Logics do not have conditions.
            if (logic.SkipLogicSyntaxType != SkipLogicSyntaxType.Advanced)
            {
                Evsano.API.Entities.IVariable variable = null;
                string variableName = string.Empty;
                foreach (var condition in logic.SkipLogicConditions)
                {
                    // The condition's variable is taken from the condition itself, else looked up
                    // in the context by id; without a variable the name comes from a
                    // ClientSkipLogicCondition, else it stays empty.
                    variable = condition.VariableToEvaluate ?? context.Variables.GetById(condition.VariableToEvaluateId);
                    variableName = variable != null ? variable.Name : condition is ClientSkipLogicCondition ? ((ClientSkipLogicCondition)condition).VariableName : string.Empty;

                    // When compiling, conditions without a variable entity get one attached, by
                    // the found variable or by a name lookup through GetVariable, so the
                    // JavaScript generator can read it. These condition objects are changed in
                    // place.
                    if (exportLogicLegacyParser != null && condition.VariableToEvaluate == null)
                    {
                        if (variable != null)
                        {
                            condition.VariableToEvaluate = variable;
                        }
                        else
                        {
                            variable = GetVariable(variableName);
                            if (variable == null)
                            {
                                // An unresolved variable suppresses only the compiled row; the
                                // header and condition rows are still written.
                                addLogic = false;
                            }
                            else
                            {
                                condition.VariableToEvaluateId = ((IEntity)variable).Id;
                                condition.VariableToEvaluate = variable;
                            }
                        }
                    }

                    // Each condition row holds the variable name (possibly empty), the operator
                    // name and the compared value.
                    AddRowToDataTable(QuestionnaireServiceKey.CONDITION, variableName, string.Empty, condition.Operator.ToString(), condition.Value);
                }
            }
            if (exportLogicLegacyParser != null && addLogic)
            {
                // Advanced logic is compiled from its syntax by the parser's GetExpressionStack;
                // condition-based logic is turned into JavaScript by ClientSideSkipLogic.
                var javascriptLogic = (logic.SkipLogicSyntaxType == SkipLogicSyntaxType.Advanced) ? exportLogicLegacyParser.Value.GetExpressionStack(logic.Syntax) : new ClientSideSkipLogic(logic).ToJavascript();
                AddRowToDataTable(QuestionnaireServiceKey.COMPILED_LOGIC, string.Empty, string.Empty, string.Empty, javascriptLogic);
            }
        }

        /// <summary>
        /// Writes each action as a header row with the action type in the type column, followed by
        /// one row per property in id order and then its execution condition. Id-valued properties
        /// are renamed and replaced by entity names, enum values by member names, and JSON
        /// properties are expanded into their own rows.
        /// </summary>
        private void ExportAction(IEnumerable<IQuestionAction> questionActions, QuestionnaireServiceKey exportKey)
        {
            var actionValueType = QuestionActionValueType.Absolute;
            var disposition = DispositionCode.ScreenedOut;
            int id = 0;
            string propertyName = string.Empty;
            string propertyValue = string.Empty;

            foreach (var qAction in questionActions)
            {
                AddRowToDataTable(exportKey, string.Empty, string.Empty, qAction.Action.ToString(), string.Empty);
                foreach (var property in qAction.Properties.OrderBy(p => ((IEntity)p).Id))
                {
                    bool isPropertyProcessed = false;
                    string generatedSQL = null;

                    propertyName = property.Name;
                    propertyValue = property.Value;

                    switch (propertyName)
                    {
                        // BlockId becomes Block. With the block lookup present, a found id becomes
                        // the block name in upper case (12 named "Intro" gives "INTRO") and a
                        // missing id keeps the raw number; only without the lookup is the context
                        // queried, and that name keeps its case.
                        case "BlockId":
                            propertyName = "Block";
                            Evsano.API.Entities.IBlock blockActionParam = null;
                            if (int.TryParse(propertyValue, out id))
                            {
                                if (questionnaireExportBlocks != null && questionnaireExportBlocks.Value.ContainsKey(id))
                                {
                                    propertyValue = questionnaireExportBlocks.Value[id].Name.ToUpper();
                                }
                                else if (questionnaireExportBlocks == null)
                                {
                                    blockActionParam = context.Blocks.GetById(id);
                                    if (blockActionParam != null)
                                    {
                                        propertyValue = blockActionParam.Name;
                                    }
                                }
                            }
                            break;

                        case "VariableId":
                        case "ActionResultVariableId":
                        case "RequestStatusCodeVariableId":
                        case "RequestResponseVariableId":
                        case "RequestDurationVariableId":
                        case "InputVariableId":
                        case "TargetVariableId":
                            // Each variable id property loses its "Id" suffix, for example
                            // TargetVariableId becomes TargetVariable, and the id is resolved the
                            // same way as blocks but through the variable lookup.
                            switch (propertyName)
                            {
                                case "VariableId":
                                    propertyName = "Variable";
                                    break;
                                case "ActionResultVariableId":
                                    propertyName = "ActionResultVariable";
                                    break;
                                case "RequestStatusCodeVariableId":
                                    propertyName = "RequestStatusCodeVariable";
                                    break;
                                case "RequestResponseVariableId":
                                    propertyName = "RequestResponseVariable";
                                    break;
                                case "RequestDurationVariableId":
                                    propertyName = "RequestDurationVariable";
                                    break;
                                case "InputVariableId":
                                    propertyName = "InputVariable";
                                    break;
                                case "TargetVariableId":
                                    propertyName = "TargetVariable";
                                    break;
                            }
                            Evsano.API.Entities.IVariable variableActionParam = null;
                            if (int.TryParse(propertyValue, out id))
                            {
                                if (questionnaireExportVariables != null && questionnaireExportVariables.Value.ContainsKey(id))
                                {
                                    propertyValue = questionnaireExportVariables.Value[id].Name.ToUpper();
                                }
                                else if (questionnaireExportVariables == null)
                                {
                                    variableActionParam = context.Variables.GetById(id);
                                    if (variableActionParam != null)
                                    {
                                        propertyValue = variableActionParam.Name;
                                    }
                                }
                            }
                            break;

                        // PanelId becomes Panel, and the id is resolved through the panel facade;
                        // a name that is not found leaves the raw id.
                        case "PanelId":
                            propertyName = "Panel";
                            Evsano.API.Panel.PanelNameDTO panelActionParam = null;
                            if (int.TryParse(propertyValue, out id))
                            {
                                panelActionParam = panelFacade.Value.GetPanelName(id);
                                if (panelActionParam != null)
                                {
                                    propertyValue = panelActionParam.Name;
                                }
                            }
                            break;

                        // Question values are resolved like blocks only when BranchToType parses
                        // and is not PreviousAnswerCode; otherwise the value is written unchanged.
                        case "Question":
                            Evsano.API.Entities.IQuestion questionActionParam = null;
                            Evsano.API.Enums.QuestionActionBranchingType branchingType;
                            var branchingTypeSet = Enum.TryParse(qAction.GetPropertyValue(BranchToProperties.BranchToType), out branchingType);
                            if (branchingTypeSet && branchingType != QuestionActionBranchingType.PreviousAnswerCode && int.TryParse(propertyValue, out id))
                            {
                                if (questionnaireExportQuestions != null && questionnaireExportQuestions.Value.ContainsKey(id))
                                {
                                    propertyValue = questionnaireExportQuestions.Value[id].Name.ToUpper();
                                }
                                else if (questionnaireExportQuestions == null)
                                {
                                    questionActionParam = context.Questions.GetById(id);
                                    if (questionActionParam != null)
                                    {
                                        propertyValue = questionActionParam.Name;
                                    }
                                }
                            }
                            break;
                        // For LookUpVariableValue every square bracket is removed, so "[Q1]"
                        // becomes "Q1". Otherwise a Formula ValueType, given as its name or its
                        // numeric byte text, marks the value as a formula so its compiled
                        // expression goes into the text column.
                        case "Value":
                            // Remove the Open End brackets from Value properties
                            if (qAction.Action == QuestionActionType.LookUpVariableValue && !string.IsNullOrEmpty(propertyValue))
                            {
                                propertyValue = propertyValue.Replace("[", string.Empty).Replace("]", string.Empty);
                            }
                            else if (!string.IsNullOrEmpty(propertyValue) && qAction.Properties.Any(x => x.Name == "ValueType") &&
                                (qAction.GetPropertyValue("ValueType").Equals(QuestionActionValueType.Formula.ToString(), StringComparison.OrdinalIgnoreCase) ||
                                qAction.GetPropertyValue("ValueType").Equals(((byte)QuestionActionValueType.Formula).ToString(), StringComparison.OrdinalIgnoreCase)))
                            {
                                generatedSQL = propertyValue;
                            }

                            break;
                        // A ValueType that fails to parse becomes the enum's zero value, since
                        // Enum.TryParse resets the out value; the Value case reads ValueType
                        // straight from the action, so the two property orders give the same
                        // result.
                        case "ValueType":
                            Enum.TryParse(propertyValue, out actionValueType);
                            propertyValue = actionValueType.ToString();
                            break;
                        // Status is written as a DispositionCode member name, with the same
                        // zero-value result for unparsable text.
                        case "Status":
                            Enum.TryParse(propertyValue, out disposition);
                            propertyValue = disposition.ToString();
                            break;
                        // JSONDefinition is expanded into selection rows for Selection actions and
                        // panelist data rows for all others, and no raw JSON property row is
                        // written.
                        case "JSONDefinition":
                            if (qAction.Action == QuestionActionType.Selection)
                            {
                                ExportActionSelection(propertyValue);
                            }
                            else
                            {
                                ExportPanelistDataDefinition(propertyValue);
                            }
                            isPropertyProcessed = true;
                            break;
                        // ResultMapping is expanded only for ExecuteSQL actions; for other actions
                        // it falls through to a plain property row.
                        case "ResultMapping":
                            if (qAction.Action == QuestionActionType.ExecuteSQL)
                            {
                                ExportExecuteSQLResultMapping(propertyValue);
                                isPropertyProcessed = true;
                            }
                            break;
                    }

                    if (!isPropertyProcessed)
                    {
                        // The compiled expression fills the text column only for formula values
                        // when a parser is set; every other property has an empty text column.
                        string generatedSQLValue = generatedSQL != null && exportLogicLegacyParser != null ? exportLogicLegacyParser.Value.GetExpressionStack(propertyValue) : string.Empty;
                        AddRowToDataTable(QuestionnaireServiceKey.PROPERTY, string.Empty, generatedSQLValue, propertyName, propertyValue);
                    }
                }

                // Execution Condition
                if (qAction.ExecutionCondition != null)
                {
                    // The execution condition's logic rows follow all of the action's property
                    // rows.
                    ExportLogic(qAction.ExecutionCondition, QuestionnaireServiceKey.EXECUTIONCONDITION);
                }
            }
        }

        /// <summary>
        /// Expands a Selection action's JSON definition: each selection becomes a SELECTION row
        /// with optional InclusionFormula, Priority and ScoreFormula property rows, and each
        /// variable a SELECTIONVARIABLE row with its Mention. A null deserialization writes
        /// nothing.
        /// </summary>
        private void ExportActionSelection(string selectionDefinition)
        {
            SelectionDefinition selectionDefinitionProperty = TorriraSerializer.Deserialize<SelectionDefinition>(selectionDefinition);
            if (selectionDefinitionProperty != null)
            {
                foreach (SelectionDefinition.Selection selection in selectionDefinitionProperty.Selections)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SELECTION, string.Empty, string.Empty, string.Empty, selection.Value);
                    if (!string.IsNullOrEmpty(selection.InclusionFormula))
                    {
                        // Inclusion and score formulas carry their compiled expression in the text
                        // column when a parser is set, and an empty text otherwise.
                        var generatedSQLInclusion = exportLogicLegacyParser != null ? exportLogicLegacyParser.Value.GetExpressionStack(selection.InclusionFormula) : string.Empty ;
                        AddRowToDataTable(QuestionnaireServiceKey.PROPERTY, string.Empty, generatedSQLInclusion, "InclusionFormula", selection.InclusionFormula);
                    }
                    if (!string.IsNullOrEmpty(selection.Priority))
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.PROPERTY, string.Empty, string.Empty, "Priority", selection.Priority);
                    }
                    if (!string.IsNullOrEmpty(selection.ScoreFormula))
                    {
                        var generatedSQLScoreFormula = exportLogicLegacyParser != null ? exportLogicLegacyParser.Value.GetExpressionStack(selection.ScoreFormula) : string.Empty;
                        AddRowToDataTable(QuestionnaireServiceKey.PROPERTY, string.Empty, generatedSQLScoreFormula, "ScoreFormula", selection.ScoreFormula);
                    }
                }
                foreach (SelectionDefinition.Variable variable in selectionDefinitionProperty.Variables)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SELECTIONVARIABLE, string.Empty, string.Empty, string.Empty, variable.VariableName);
                    AddRowToDataTable(QuestionnaireServiceKey.PROPERTY, string.Empty, string.Empty, "Mention", variable.Mention.ToString());
                }
            }
        }

        /// <summary>
        /// Expands an ExecuteSQL result mapping: each entry becomes an EXECUTESQLVARIABLE row
        /// naming the variable, followed by a DataFieldName property row naming the result column
        /// it receives.
        /// </summary>
        private void ExportExecuteSQLResultMapping(string resultMapping)
        {
            ActionExecuteSQLResultMapping executeSQLResultMappingObj = JsonConvert.DeserializeObject<ActionExecuteSQLResultMapping>(resultMapping);
            foreach (ActionExecuteSQLResultMapping.VariableResultMap variableResultMapping in executeSQLResultMappingObj.Mapping)
            {
                AddRowToDataTable(QuestionnaireServiceKey.EXECUTESQLVARIABLE, string.Empty, string.Empty, string.Empty, variableResultMapping.VariableName);
                AddRowToDataTable(QuestionnaireServiceKey.PROPERTY, string.Empty, string.Empty, "DataFieldName", variableResultMapping.ResultName);
            }
        }

        /// <summary>
        /// Expands panelist data: each item gives a PANELDATA row with the attribute name, a
        /// ValueType row of "Formula" or the literal "Value", and a Value row that carries the
        /// compiled expression only for formulas when a parser is set.
        /// </summary>
        private void ExportPanelistDataDefinition(string dataDefinition)
        {
            PanelistDataDefinition panelistDataDefinition = TorriraSerializer.Deserialize<PanelistDataDefinition>(dataDefinition);
            foreach (PanelistDataDefinition.PanelistData panelistData in panelistDataDefinition.PanelistDatas)
            {
                AddRowToDataTable(QuestionnaireServiceKey.PANELDATA, string.Empty, string.Empty, "DataName", panelistData.AttributeName);
                var isValueExpression = panelistData.ValueType == QuestionActionValueType.Formula;
                var valueType = isValueExpression ? QuestionActionValueType.Formula.ToString() : "Value";
                AddRowToDataTable(QuestionnaireServiceKey.PROPERTY, string.Empty, string.Empty, "ValueType", valueType);
                var generatedSQLValue = isValueExpression && exportLogicLegacyParser != null ? exportLogicLegacyParser.Value.GetExpressionStack(panelistData.Value) : string.Empty;
                AddRowToDataTable(QuestionnaireServiceKey.PROPERTY, string.Empty, generatedSQLValue, "Value", panelistData.Value);
            }
        }
    }
}
