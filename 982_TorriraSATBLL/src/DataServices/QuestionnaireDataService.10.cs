/*
 * Validates panelist and SQL action items by turning their typed names into ids and storing
 * serialized definitions back in the action's properties. It also assigns parsed string settings
 * to entity properties through selector expressions, renumbers variable positions before building
 * question indexes, and exports a questionnaire version into a five-column DataTable (Item, Name,
 * Text, Type, Setting Value). Export walks blocks and their items in Position order, then writes
 * questionnaire-level sections. Every row goes through AddRowToDataTable into the shared dataTable
 * field, so Export must create that table before any row is added.
 */
using Evsano.API;
using Evsano.API.Enums.Actions;
using Evsano.API.Entities;
using Evsano.API.Panel;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.API.Indexers;
using Evsano.Data;
using Evsano.Data.Facades;
using Evsano.Data.Facades.Panel;
using Evsano.Utilities;
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using Torrira.Web;
using Evsano.API.Enums.MultiMode;
using Evsano.API.Exceptions;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.Parser;
using Evsano.Data.Helpers;
using System.Data;
using Evsano.API.Enums;
using System.Net.Http;
using Newtonsoft.Json;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireDataService
    {
        /// <summary>
        /// Looks up the panel named in the PanelId property. It keeps only the PanelData sub-items
        /// whose DataName is a public panelist property or an attribute of that panel. If any are
        /// kept, it replaces PanelId with the numeric id, stores the serialized definition in
        /// JSONDefinition and sets validAction. The method never sets validAction to false, so the
        /// caller's earlier value stays when nothing is kept. If there are no sub-items or the
        /// panel is not found, the action is left unchanged.
        /// </summary>
        private void ValidateSetPanelistData(ActionItem actionItem, ref bool validAction)
        {
            int? panelId = default(int?);
            if (actionItem.ActionSubItems != null)
            {
                var panel = panelFacade.Value.GetPanelByName(actionItem.GetPropertyValue<SetPanelistDataProperties>(SetPanelistDataProperties.PanelId));
                panelId = panel?.Id;
                if (panelId != null)
                {
                    PanelistDataDefinition panelistDataDefinition = new PanelistDataDefinition();
                    // Each PanelData sub-item overwrites these values; they are not carried
                    // between items as defaults.
                    QuestionActionValueType valueType = QuestionActionValueType.Absolute;
                    string value = string.Empty;

                    foreach (var item in actionItem.ActionSubItems)
                    {
                        if (item.ItemType == ActionItemType.PanelData)
                        {
                            panelistDataDefinition.PanelistDatas = panelistDataDefinition.PanelistDatas ?? new List<PanelistDataDefinition.PanelistData>();
                            value = item.GetPropertyValue("DataName");
                            // A missing or unparseable ValueType falls back to Absolute, so every
                            // kept item has a definite value type.
                            if (!Enum.TryParse(item.GetPropertyValue("ValueType"), out valueType))
                            {
                                valueType = QuestionActionValueType.Absolute;
                            }
                            // An exception from the attribute lookup skips only this sub-item, and
                            // the loop goes on with the next one.
                            try
                            {
                                // Spaces are removed only for the public-property match, which
                                // ignores case, so "First Name" is checked as "FirstName". The
                                // panel attribute lookup gets the name exactly as entered.
                                if (PanelistProperties.Public.Contains(value.Replace(" ", ""), StringComparer.OrdinalIgnoreCase)
                                            || panelFacade.Value.GetAttributeByName((int)panelId, value) != null)
                                {
                                    // AttributeName keeps the DataName as entered, spaces
                                    // included, not the stripped form used for matching.
                                    panelistDataDefinition.PanelistDatas.Add(new PanelistDataDefinition.PanelistData()
                                    {
                                        AttributeName = item.GetPropertyValue("DataName"),
                                        ValueType = valueType,
                                        Value = item.GetPropertyValue("Value")
                                    });
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    if (panelistDataDefinition.PanelistDatas.Count() > 0)
                    {
                        // The PanelId property held the panel name until now; afterwards it holds
                        // the id, for example "42".
                        actionItem.SetPropertyValue(SetPanelistDataProperties.PanelId, panelId.ToString());
                        actionItem.SetPropertyValue(SetPanelistDataProperties.JSONDefinition, TorriraSerializer.Serialize<PanelistDataDefinition>(panelistDataDefinition));
                        validAction = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the set-panelist validation first. Only when validAction is true afterwards,
        /// including when it was already true on entry, does it resolve PrimaryDataFieldAsQuestion
        /// to a variable. If no variable matches, that property keeps the name and validAction
        /// stays true.
        /// </summary>
        private void ValidateCreatePanelistData(ActionItem actionItem, ref bool validAction)
        {
            ValidateSetPanelistData(actionItem, ref validAction);
            if (validAction)
            {
                // The question name is upper-cased before the GetVariable lookup.
                string variableName = actionItem.GetPropertyValue<CreatePanelistProperties>(CreatePanelistProperties.PrimaryDataFieldAsQuestion)
                                                  .ToUpper();
                IVariable variable = GetVariable(variableName);

                if (variable != null)
                {
                    // The property is overwritten with the variable id, so later readers get an id
                    // rather than the question name.
                    actionItem.SetPropertyValue(CreatePanelistProperties.PrimaryDataFieldAsQuestion, variable.Id.ToString());
                    validAction = true;
                }
            }
        }

        /// <summary>
        /// Needs both a connection string and a data source type; without either, the action is
        /// left unchanged and validAction is untouched. When both are present, any sub-items become
        /// a result mapping, the execution time is forced to before question processing, and the
        /// action is marked valid.
        /// </summary>
        private void ValidateExecuteSQL(ActionItem actionItem, ref bool validAction)
        {
            string dbConnection = actionItem.GetPropertyValue<ExecuteSQLProperties>(ExecuteSQLProperties.ConnectionString);
            string dbConnectionType = actionItem.GetPropertyValue<ExecuteSQLProperties>(ExecuteSQLProperties.DataSourceType);
            string resultMapping = actionItem.GetPropertyValue<ExecuteSQLProperties>(ExecuteSQLProperties.ResultMapping);

            if (!string.IsNullOrEmpty(dbConnection) && !string.IsNullOrEmpty(dbConnectionType))
            {
                if (actionItem.ActionSubItems != null)
                {
                    // Distinct().Count() >= 1 holds for any non-empty list, so a mapping is
                    // written whenever at least one sub-item exists.
                    if (actionItem.ActionSubItems.Select(x => x.ItemType).Distinct().Count() >= 1)
                    {
                        ActionExecuteSQLResultMapping obj = new ActionExecuteSQLResultMapping();
                        int index = 1;
                        // Indexes are 1-based and follow the order of the sub-items; three
                        // sub-items get Index 1, 2 and 3.
                        foreach (var item in actionItem.ActionSubItems)
                        {
                            obj.Mapping.Add(new ActionExecuteSQLResultMapping.VariableResultMap()
                            {
                                Index = index++,
                                VariableName = item.GetPropertyValue($"VariableName"),
                                ResultName = item.GetPropertyValue($"DataFieldName")
                            });
                        }
                        // The mapping JSON replaces whatever ResultMapping held before. It uses
                        // Newtonsoft JsonConvert, while the panelist definition above uses
                        // TorriraSerializer.
                        actionItem.SetPropertyValue(ExecuteSQLProperties.ResultMapping, JsonConvert.SerializeObject(obj));
                    }
                }
                // The enum value is cast to byte and stored as its numeric string, not its name.
                actionItem.SetPropertyValue(ExecuteSQLProperties.CommandTimeOfExecution, ((byte)ExecuteSQLCommandExecutionTime.BeforeProcessingTheQuestion).ToString());
                validAction = true;
            }
        }

        /// <summary>
        /// This and the next three wrappers only fix the entity interface, so the selector lambda
        /// is typed against IBlock, IQuestion, IChoice or ISurveyOptions. All four delegate to
        /// SetEntitySetting.
        /// </summary>
        private void SetBlockSetting<TValue>(string value, IEntity entity, Expression<Func<IBlock, TValue>> selector)
        {
            SetEntitySetting<IBlock, TValue>(value, entity, selector);
        }

        private void SetQuestionSetting<TValue>(string value, IEntity entity, Expression<Func<IQuestion, TValue>> selector)
        {
            SetEntitySetting<IQuestion, TValue>(value, entity, selector);
        }

        private void SetChoiceSetting<TValue>(string value, IEntity entity, Expression<Func<IChoice, TValue>> selector)
        {
            SetEntitySetting<IChoice, TValue>(value, entity, selector);
        }

        private void SetQuestionnaireSetting<TValue>(string value, IEntity entity, Expression<Func<ISurveyOptions, TValue>> selector)
        {
            SetEntitySetting<ISurveyOptions, TValue>(value, entity, selector);
        }

        /// <summary>
        /// Converts the string to TValue with Helper.TryParse. Only when that succeeds does it
        /// resolve a PropertyInfo from the selector expression and assign the value to the entity
        /// by reflection. A failed parse or a selector that yields no property leaves the entity
        /// unchanged, and no error is raised.
        /// </summary>
        private void SetEntitySetting<T, TValue>(string value, IEntity entity, Expression<Func<T, TValue>> selector)
        {
            if (Helper.TryParse<TValue>(value, out TValue tvalue))
            {
                PropertyInfo property;

                if ((property = Helper.GetProperty(selector)) != null)
                {
                    // The property comes from the selector's interface type T, but it is set on
                    // the entity object passed in, so that object has to carry this property.
                    property.SetValue(entity, tvalue, null);
                }
            }
        }

        /// <summary>
        /// These five column types carry choice lists; ExportGrid exports choices only for them.
        /// </summary>
        private bool IsChoiceColumnType(ColumnType value)
        {
            return value == ColumnType.CheckBox ||
                value == ColumnType.DropDownList ||
                value == ColumnType.RadioButton ||
                value == ColumnType.ImageSelector ||
                value == ColumnType.Chart;
        }

        /// <summary>
        /// Returns true for exactly these five service keys and false for every other key.
        /// </summary>
        private bool IsVariableItem(QuestionnaireServiceKey item)
        {
            return item == QuestionnaireServiceKey.AREA ||
                   item == QuestionnaireServiceKey.CARD ||
                   item == QuestionnaireServiceKey.DROPDOWN ||
                   item == QuestionnaireServiceKey.LOOKUP_COLUMN ||
                   item == QuestionnaireServiceKey.TOKEN;
        }

        /// <summary>
        /// Drops rows whose first (Item) column is empty; a DBNull cell gives "" through ToString,
        /// so those rows are dropped as well. The filter is lazy and runs each time the result is
        /// enumerated.
        /// </summary>
        private EnumerableRowCollection<DataRow> GetCleanRowCollection(DataTable questionnaireTable)
        {
            return questionnaireTable.AsEnumerable().Where(item => !string.IsNullOrEmpty(item[0].ToString()));
        }

        /// <summary>
        /// Text is changed only when HTML validation is enabled, a tag regex exists and the text
        /// contains a match. ValidateHtmlFragment may rewrite the text through ref. If it throws,
        /// every match of regexHtmlTags is removed from the text instead.
        /// </summary>
        private string FormatInputTextInValidHTML(string text)
        {
            if (validateHTML && regexHtmlTags != null && regexHtmlTags.IsMatch(text))
            {
                try
                {
                    Validator.ValidateHtmlFragment(ref text, false);
                }
                catch
                {
                    text = regexHtmlTags.Replace(text, string.Empty);
                }
            }
            return text;
        }

        /// <summary>
        /// Does something only when no questionnaire variables are loaded yet. If any row's Item
        /// equals EXECUTIONCONDITION, it sets the flag and loads the variable data, so that
        /// execution conditions can refer to variables during the import.
        /// </summary>
        private void CheckDataVariablesRequired(DataTable questionnaireTable)
        {
            if (questionnaireVariables == null || questionnaireVariables.Count == 0)
            {
                if (questionnaireTable.AsEnumerable().Where(item => item[0].ToString() == QuestionnaireServiceKey.EXECUTIONCONDITION.ToString()).Select(item => 1).Any())
                {
                    importHasExecutionCondition = true;
                    EnsureVariablesDataInitializes();
                }
            }
        }

        /// <summary>
        /// Numbers variables from 1 in run order: computed variables of preload actions, then the
        /// question's non-computed variables, then computed variables of post-answer actions. One
        /// preload computed variable, two regular variables and one post-answer computed variable
        /// get 1, 2–3 and 4.
        /// </summary>
        private void UpdateVariablesPosition(IQuestion question)
        {
            int position = 1;

            SetVariableActionPositions(question, question.PreLoadActions, ref position);
            SetQuestionVariablePosition(question, ref position);
            SetVariableActionPositions(question, question.PostAnswerActions, ref position);
        }

        /// <summary>
        /// Only ComputeVariable actions are used, in Position order, matched to the question's
        /// variables by name with case ignored. position is passed by ref, so the numbering carries
        /// on across the three calls.
        /// </summary>
        private void SetVariableActionPositions(IQuestion question, IEnumerable<IQuestionAction> actions, ref int position)
        {
            foreach (IQuestionAction action in actions.Where(action => action.ActionType == (int)QuestionActionType.ComputeVariable).OrderBy(action => action.Position))
            {
                string computeVariableName = action.GetPropertyValue<ComputeVariableProperties>(ComputeVariableProperties.VariableName);
                IVariable variable = question.Variables.FirstOrDefault(item => item.Name.Equals(computeVariableName, StringComparison.InvariantCultureIgnoreCase));

                variable.Position = position++;
            }
        }

        private void SetQuestionVariablePosition(IQuestion question, ref int position)
        {
            // Non-computed variables are numbered in the order question.Variables enumerates them.
            foreach (IVariable variable in question.Variables.Where(variable => variable.VariableTypeEnum != Evsano.API.Enums.VariableType.Computed))
            {
                variable.Position = position++;
            }
        }

        /// <summary>
        /// In work-in-memory mode, only questions whose Id is above lastIndexedQuestionId are
        /// processed; otherwise every question is. Each question's positions are renumbered before
        /// its indexed properties are created.
        /// </summary>
        private void CreateQuestionnaireIndexes()
        {
            QuestionIndexer indexer = new QuestionIndexer(context);

            foreach (IQuestion question in questionnaireQuestions.Values.Where(x => !workInMemory || x.Id > lastIndexedQuestionId))
            {
                UpdateVariablesPosition(question);
                indexer.CreateIndexedQuestionProperties(question);
            }
        }

        /// <summary>
        /// Null and empty strings pass through unchanged; longer strings are cut to the first
        /// MAX_CELL_CONTENT characters.
        /// </summary>
        private string TruncateLargeString(string s)
        {
            if (!string.IsNullOrEmpty(s) && s.Length > MAX_CELL_CONTENT)
            {
                return s.Substring(0, Math.Min(s.Length, MAX_CELL_CONTENT));
            }
            return s;
        }

        /// <summary>
        /// Truncation happens only when forExcel is set. It applies to the text and to string
        /// setting values; the key, name and type columns are never shortened. The values are added
        /// in the same order as the five columns Export creates.
        /// </summary>
        private void AddRowToDataTable(object itemKey, object name, string text, object type, object settingValue)
        {
            if (forExcel)
            {
                text = TruncateLargeString(text);

                if (settingValue is string)
                {
                    settingValue = TruncateLargeString((string)settingValue);
                }
            }

            dataTable.Rows.Add(new object[] { itemKey, name, text, type, settingValue });
        }

        /// <summary>
        /// Builds a new table on every call. A null version still returns a table with the five
        /// header columns and no rows. SetQuestionnaireForExport at the start is paired with
        /// ResetContextSettings at the end, which runs in both cases.
        /// </summary>
        public DataTable Export(IQuestionnaireVersion version, bool outputClientLogic = false, bool isForCopy = false, bool usePublicContent = false)
        {
            SetQuestionnaireForExport(version, outputClientLogic, isForCopy);

            // Assigning a new table replaces the table from any earlier export, so rows from an
            // earlier call do not carry over.
            dataTable = new DataTable();
            dataTable.Columns.AddRange(new DataColumn[] { new DataColumn("Item"), new DataColumn("Name"), new DataColumn("Text"), new DataColumn("Type"), new DataColumn("Setting Value") });

            if (version != null)
            {
                questionnaireId = version.Questionnaire.Id;
                InitializeQuestionnaireValues(version, false, usePublicContent);

                // Blocks and their items are exported in Position order, so the sheet lists them
                // in the order they appear in the questionnaire.
                foreach (IBlock block in version.Blocks.OrderBy(x => x.Position).ToList())
                {
                    ExportBlock(block);
                    foreach (IBlockItem blockItem in block.Items.OrderBy(x => x.Position).ToList())
                    {
                        // A page break becomes a PAGEBREAK row with every other column empty.
                        // Every other block item is treated as a question.
                        if (blockItem is IPageBreak)
                        {
                            AddRowToDataTable(QuestionnaireServiceKey.PAGEBREAK, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        else
                        {
                            ExportQuestion((IQuestion)blockItem);
                        }
                    }
                }
                // The questionnaire-level sections follow all blocks, in this fixed order.
                ExportQuestionnaireSettings(version);
                ExportCAPIRespondentColumns();
                ExportSurveyProperties();
                ExporSliderStyleSettings();
            }
            ResetContextSettings();
            return dataTable;
        }

        /// <summary>
        /// Writes the BLOCK row, then each question randomization, then the block settings and skip
        /// logic. A randomization header names its range as "Start-End". For a synchronized
        /// pattern, the setting value is the Position of the randomization it synchronizes with;
        /// for example Q1 to Q5 synchronized with position 2 gives name "Q1-Q5", type
        /// "Synchronized", value "2".
        /// </summary>
        private void ExportBlock(IBlock block)
        {
            AddRowToDataTable(QuestionnaireServiceKey.BLOCK, block.Name, string.Empty, string.Empty, string.Empty);
            if (block.QuestionsRandomizations != null && block.QuestionsRandomizations.Count() != 0)
            {
                foreach (var i in block.QuestionsRandomizations)
                {
                    if (i.RandomizationPattern == RandomizationPattern.Synchronized)
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.RANDOMIZATION, i.StartQuestion.Name + "-" + i.EndQuestion.Name, string.Empty, i.RandomizationPattern.ToString(), i.SynchronizeWith.Position.ToString());
                    }
                    else
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.RANDOMIZATION, i.StartQuestion.Name + "-" + i.EndQuestion.Name, string.Empty, i.RandomizationPattern.ToString(), string.Empty);
                    }
                    AddRowToDataTable(QuestionnaireServiceKey.RANDOMIZATION, "RandomizationStart", string.Empty, string.Empty, i.StartQuestion.Name);
                    AddRowToDataTable(QuestionnaireServiceKey.RANDOMIZATION, "RandomizationEnd", string.Empty, string.Empty, i.EndQuestion.Name);
                    // A group count is written only when it has a value above zero.
                    if (i.GroupCount.HasValue)
                    {
                        if (i.GroupCount.Value > 0)
                        {
                            AddRowToDataTable(QuestionnaireServiceKey.RANDOMIZATION, "RandomizationGroupCount", string.Empty, string.Empty, i.GroupCount);
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(block.Description))
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, "Description", string.Empty, string.Empty, block.Description);
            }
            // These flags are always written as "True" or "False". Description is written only
            // when it is non-empty, and MaxLoopSize only when looping is enabled.
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, "AutoPageBreak", string.Empty, string.Empty, block.AutoPageBreakAfterQuestion.ToString());
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, "AutoAdvance", string.Empty, string.Empty, block.AutoAdvance.ToString());
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, "DisplayShortcuts", string.Empty, string.Empty, block.DisplayShortcuts.ToString());
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, "UseDefaultTheme", string.Empty, string.Empty, block.UseDefaultTheme.ToString());
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, "EnableLooping", string.Empty, string.Empty, block.EnableLooping.ToString());
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, "IsSection", string.Empty, string.Empty, block.IsSection.ToString());
            if (block.EnableLooping)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, "MaxLoopSize", string.Empty, string.Empty, block.MaxLoopSize.ToString());
            }
            if (block.SkipLogic != null)
            {
                ExportLogic(block.SkipLogic, QuestionnaireServiceKey.SKIPLOGIC);
            }
        }

        /// <summary>
        /// Writes the QUESTION row followed by its SETTING rows, logic and actions, then either the
        /// grid or the variables. Title and ShortText appear only when non-empty. AnswerRequired is
        /// always written, but Active only when it is false, so a missing Active row means the
        /// question is active.
        /// </summary>
        private void ExportQuestion(IQuestion question)
        {
            ExportRowContentForText(QuestionnaireServiceKey.QUESTION, question.Name, GetQuestionText(question), question.Type.Name, string.Empty);
            string title = GetQuestionTitle(question);
            if (!string.IsNullOrEmpty(title))
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, "Title", string.Empty, string.Empty, title);
            }
            string shortText = GetQuestionShortText(question);
            if (!string.IsNullOrEmpty(shortText))
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, "ShortText", string.Empty, string.Empty, shortText);
            }
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, "AnswerRequired", string.Empty, string.Empty, question.AnswerRequired.ToString());
            if (!question.Active)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, "Active", string.Empty, string.Empty, question.Active.ToString());
            }
            // Common Setting
            if (question.Settings.Any(item => item.QuestionSettingDefinition.Name == NpsFeedbackQuestionTypes.DefaultFeedbackQuestion.ToString()))
            {
                // DefaultFeedbackQuestion is exported only when such a setting exists and its
                // value is non-empty.
                if (!string.IsNullOrEmpty(question.Settings.FirstOrDefault(item => item.QuestionSettingDefinition.Name == NpsFeedbackQuestionTypes.DefaultFeedbackQuestion.ToString()).Value))
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, "DefaultFeedbackQuestion", string.Empty, string.Empty, question.Settings.FirstOrDefault(item => item.QuestionSettingDefinition.Name == NpsFeedbackQuestionTypes.DefaultFeedbackQuestion.ToString()).Value);
                }
            }
            ExportQuestionSettings(question);
            if (question.AskQuestionLogic != null)
            {
                ExportLogic(question.AskQuestionLogic, QuestionnaireServiceKey.ASKLOGIC);
            }
            if (question.SkipQuestionLogic != null)
            {
                ExportLogic(question.SkipQuestionLogic, QuestionnaireServiceKey.SKIPLOGIC);
            }
            if (question.PreLoadActions != null)
            {
                // Actions are written in Position order, preload actions before post-answer
                // actions.
                ExportAction(question.PreLoadActions.OrderBy(x => x.Position), QuestionnaireServiceKey.PRELOADACTION);
            }
            if (question.PostAnswerActions != null)
            {
                ExportAction(question.PostAnswerActions.OrderBy(x => x.Position), QuestionnaireServiceKey.POSTANSWERACTION);
            }
            // Questions whose type group is named "GridTypes" export their rows and columns. Other
            // questions export variables only if they have at least one and their type is not
            // CustomQuestion, compared with case ignored.
            if (question.Type.QuestionTypeGroup.Name == "GridTypes")
            {
                ExportGrid(question);
            }
            else if (question.Variables.Count() > 0 && !question.Type.Name.Equals("CustomQuestion", StringComparison.OrdinalIgnoreCase))
            {
                ExportVariables(question);
            }
        }

        /// <summary>
        /// Wraps the question in a GridWrapper for the current context and language. It writes
        /// every row, with its labels, merges, open-end setting and hide logic, and then every
        /// column, with its settings and choices.
        /// </summary>
        private void ExportGrid(IQuestion question)
        {
            GridWrapper gridWrapper = new GridWrapper(context, question, language);

            foreach (MelviVio.Web.Controls.Grids.Row row in gridWrapper.Rows)
            {
                this.AddRowToDataTable(QuestionnaireServiceKey.ROW, string.Empty, row.LeftLabel ?? string.Empty, row.RowType.ToString(), string.Empty);
                this.ExportSetting("RightLabel", row.RightLabel);
                this.ExportSetting("Color", row.WebColor);
                if (row.AxisSettings.ContainsKey("RandomizationDisabled"))
                {
                    this.ExportSetting("Fixed", row.AxisSettings["RandomizationDisabled"]);
                }

                if (row is TitleRow)
                {
                    TitleRow titleRow = (TitleRow)row;
                    // Null labels are treated as an empty array. Setting names are 1-based, so
                    // three labels give Labels_1 to Labels_3.
                    string[] labels = (titleRow.Labels ?? new string[0]);
                    for (int i = 0; i < labels.Length; i++)
                    {
                        this.ExportSetting(string.Format("{0}_{1}", "Labels", i + 1), labels[i]);
                    }
                    this.ExportSetting("MergeCells", titleRow.MergeCells);
                    this.ExportSetting("MergeLeftLabel", titleRow.MergeLeftLabel);
                    this.ExportSetting("MergeRightLabel", titleRow.MergeRightLabel);
                }
                else if (row is TextRow)
                {
                    TextRow textRow = (TextRow)row;
                    // Text row labels have two levels. The second label of the first cell is
                    // written as Labels_1_2, and a null inner list counts as empty.
                    IEnumerable<string>[] labels = textRow.Labels ?? new IEnumerable<string>[0];
                    for (int i = 0; i < labels.Length; i++)
                    {
                        for (int j = 0; j < (labels[i] ?? Enumerable.Empty<string>()).Count(); j++)
                        {
                            this.ExportSetting(string.Format("{0}_{1}_{2}", "Labels", i + 1, j + 1), labels[i].ElementAt(j));
                        }
                    }
                    this.ExportSetting("MergeCells", textRow.MergeCells);
                    this.ExportSetting("MergeLeftLabel", textRow.MergeLeftLabel);
                    this.ExportSetting("MergeRightLabel", textRow.MergeRightLabel);
                    this.ExportSetting("UseChoiceTexts", textRow.UseChoiceTexts);
                }
                else if (row is VariableRow)
                {
                    this.ExportSetting("AnswerRequired", ((VariableRow)row).AnswerRequired);
                    // All variable names of the row go into one VARIABLES row joined by commas,
                    // for example "Q1_1,Q1_2".
                    this.AddRowToDataTable(QuestionnaireServiceKey.VARIABLES, string.Join(",", ((VariableRow)row).VariableNames), string.Empty, string.Empty, string.Empty);
                }

                // Open-end settings follow the type-specific row settings and come before the
                // row's hide logic.
                this.ExportGridOpenEndSetting(row.OpenEnd, "OpenEndRowLabel", row.OpenEndRowLabel);
                if (row.HideIf != null)
                {
                    this.ExportLogic(row.HideIf, QuestionnaireServiceKey.SKIPLOGIC);
                }

                if (row is VariableRow && ((VariableRow)row).VariableHideIfs != null)
                {
                    VariableRow variableRow = row as VariableRow;
                    // Pairs VariableNames[i] with VariableHideIfs[i] up to the shorter array.
                    // Pairs with an empty name or null logic are skipped. Each remaining pair
                    // writes a VARIABLE row followed by its VARIABLELOGIC rows.
                    for (int i = 0; i < variableRow.VariableHideIfs.Length && i < variableRow.VariableNames.Length; i++)
                    {
                        string variableName = variableRow.VariableNames[i];
                        ISkipLogic variableHideIf = variableRow.VariableHideIfs[i];
                        if (!string.IsNullOrEmpty(variableName) && variableHideIf != null)
                        {
                            this.AddRowToDataTable(QuestionnaireServiceKey.VARIABLE, variableName, string.Empty, string.Empty, string.Empty);
                            this.ExportLogic(variableHideIf, QuestionnaireServiceKey.VARIABLELOGIC);
                        }
                    }
                }
            }

            foreach (Column column in gridWrapper.Columns)
            {
                // The column type is written through Convert.ToString, so it appears as the enum
                // name.
                this.AddRowToDataTable(QuestionnaireServiceKey.COLUMN, string.Empty, string.Empty, Convert.ToString(column.ColumnType), string.Empty);
                if (column is VariableColumn)
                {
                    this.ExportSetting("AnswerRequired", ((VariableColumn)column).AnswerRequired);
                }
                // Fixed comes from SequentiallyFixed for every column. AnswerRequired is written
                // only for variable columns.
                this.ExportSetting("Fixed", column.SequentiallyFixed);
                if (!string.IsNullOrWhiteSpace(column.WebColor))
                {
                    this.AddRowToDataTable(QuestionnaireServiceKey.SETTING, "Color", string.Empty, string.Empty, column.WebColor);
                }
                if (!string.IsNullOrEmpty(column.Width))
                {
                    this.AddRowToDataTable(QuestionnaireServiceKey.SETTING, "Width", string.Empty, string.Empty, column.Width);
                }
                if (column.TypeSettings != null)
                {
                    // Type settings with null values are skipped. Translatable settings below are
                    // all written, and a null value becomes an empty string through
                    // Convert.ToString.
                    foreach (KeyValuePair<string, object> type in column.TypeSettings.Where(ts => ts.Value != null))
                    {
                        this.AddRowToDataTable(QuestionnaireServiceKey.SETTING, type.Key, string.Empty, string.Empty, Convert.ToString(type.Value));
                    }
                }

                if (column.TranslatableSettings != null)
                {
                    foreach (KeyValuePair<string, object> type in column.TranslatableSettings)
                    {
                        this.AddRowToDataTable(QuestionnaireServiceKey.SETTING, type.Key, string.Empty, string.Empty, Convert.ToString(type.Value));
                    }
                }
                if (column.HideIf != null)
                {
                    this.ExportLogic(column.HideIf, QuestionnaireServiceKey.SKIPLOGIC);
                }
                // Choices come from the first variable bound to the column. They are exported only
                // for choice column types, and only when such a variable exists.
                IChoiceList choices = gridWrapper.GetColumnVariables(column).FirstOrDefault() != null ? gridWrapper.GetColumnVariables(column).First().ChoiceList : null;
                if (this.IsChoiceColumnType(column.ColumnType) && choices != null)
                {
                    this.ExportChoices(choices, true, true);
                }
            }
        }
    }
}
