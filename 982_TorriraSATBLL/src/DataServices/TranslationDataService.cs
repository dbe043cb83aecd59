/*
 * Converts a questionnaire version's translatable texts to and from a flat table with the columns
 * Item, Property, Id and one column per language, and writes edited tables back into the model.
 * Export builds rows in a fixed order from question texts, titles, short texts, flattened
 * question, variable, choice and grid settings, then messages, theme texts and shortcuts, and
 * splits long texts into follow-up MORE rows. Import reads the rows in table order and keeps the
 * question, variable, choice list and choice named by earlier rows in shared fields, so later rows
 * depend on what came before them. Each non-empty language cell is passed to a setter, and the
 * context is saved every 100 rows. Both directions call Initialize first, which loads themes,
 * message definitions, resource sets and the state that direction needs.
 */
#region using directives
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Settings;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Model;
using Evsano.Resources;
using Evsano.Utilities;
using Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Resources;
using System.Web;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
#endregion

namespace Torrira.SAT.BLL.DataServices
{
    /// <summary>
    /// One instance holds cursor and buffer state across calls, so a single Import or Export run
    /// should not overlap another run on the same instance.
    /// </summary>
    public class TranslationDataService
    {
        private IQuestionnaireContext context;
        private IQuestionnaireVersion version;
        private ProjectSettings projectSettings;
        private bool forExcel;
        /// <summary>
        /// Per-language translation counters, created in ValidateData once the language columns of
        /// the imported table are known, and returned by Import.
        /// </summary>
        private TranslationResult result;
        /// <summary>
        /// Both regexes are built only by the import branch of Initialize, so the text-cleaning
        /// methods that use them are only valid during Import.
        /// </summary>
        private Regex regexHtmlTags;
        private Regex regexArrayChars;
        /// <summary>
        /// The current* fields form the import cursor: a row that names only a property, such as a
        /// choice setting row, relies on the question, variable or choice that an earlier row
        /// resolved.
        /// </summary>
        private IQuestion currentQuestion;
        private IVariable currentVariable;
        private IChoiceList currentChoiceList;
        private IChoice currentChoice;
        private GridWrapper currentGridWrapper;
        /// <summary>
        /// Keyed "Default" for the version theme and "Block_{name}" for each block with its own
        /// theme; on import the Id column of a look-and-feel row must match one of these keys.
        /// </summary>
        private IDictionary<string, ITheme> questionnaireThemes;
        /// <summary>
        /// On export this is the list passed in; on import ValidateData replaces it with the
        /// lower-cased language column names in the order they appear in the table.
        /// </summary>
        private IEnumerable<string> languages;
        /// <summary>
        /// On export this is rebuilt per question as a flat list of name/value entries; on import
        /// it collects column-setting values per question, position and language until
        /// UpdateQuestionsColumnTranslatableSettings writes them.
        /// </summary>
        private IList<QuestionTranslatableSetting> questionTranslatableSettings;
        private string defaultLanguage;
        /// <summary>
        /// Export row buffer reused for every row: AddRowValues fills the language cells, then
        /// AddRow fills the first three cells and adds the buffer as a new DataRow.
        /// </summary>
        private object[] values;
        /// <summary>
        /// An entry may be null when no resource set exists for that culture, which is why every
        /// reader checks for null before calling GetString.
        /// </summary>
        private IDictionary<string, ResourceSet> resourceSets;
        private IEnumerable<IMessageCode> errorDefinitions;
        private IEnumerable<IDefaultMessageText> defaultMessages;
        private IEnumerable<IThemeDefaultText> themeDefaultTexts;
        private IEnumerable<IShortcut> shortcuts;
        /// <summary>
        /// Loaded only by the export branch of Initialize, and read only by GetErrorMessageText.
        /// </summary>
        private IEnumerable<IQuestionnaireMessageText> questionnaireErrorMessages;

        /// <summary>
        /// Fixed column layout: Item, Property and Id come first, and language i sits at column
        /// INDEX_ID + 1 + i.
        /// </summary>
        public const int INDEX_ITEM = 0;
        public const int INDEX_PROPERTY = 1;
        public const int INDEX_ID = 2;
        /// <summary>
        /// Cell length limit in characters: export splits question Text and custom Content values
        /// into chunks of this size and truncates theme texts to it, and import treats a text of
        /// exactly this length as a chunk.
        /// </summary>
        public const int MAX_CELL_CONTENT = 32000;
        /// <summary>
        /// Item values that mark message and theme/shortcut rows; any other Item value is read as a
        /// question name.
        /// </summary>
        public const string KEY_ERROR_MESSAGE = "MESSAGES_&_ERRORS";
        public const string KEY_LOOK_AND_FEEL = "LOOK_&_FEEL";
        public const string KEY_AREA = "AREA";
        public const string KEY_CARD = "CARD";
        public const string KEY_CHOICE = "CHOICE";
        public const string KEY_COLUMN = "COLUMN";
        public const string KEY_CONTENT = "CONTENT";
        public const string KEY_DROPDOWN = "DROPDOWN";
        public const string KEY_MORE = "MORE";
        public const string KEY_ROW = "ROW";
        public const string KEY_SHORT_TEXT = "SHORT_TEXT";
        public const string KEY_TEXT = "TEXT";
        public const string KEY_TITLE = "TITLE";
        public const string KEY_SHORTCUT = "SHORTCUT";
        public const string KEY_VARIABLE = "VARIABLE";
        /// <summary>
        /// Prefix of a grid column property that targets a choice setting; the rest of the name is
        /// the choice setting name.
        /// </summary>
        public const string KEY_CHOICE_EXP_PROP = "CHOICE_";
        /// <summary>
        /// Id prefix for a choice whose value is empty, followed by the choice position, e.g.
        /// "$CH_3" for the choice at position 3.
        /// </summary>
        public const string KEY_EMPTY_CHOICE = "$CH_";

        /// <summary>
        /// Uppercased Property of the last row that was not a MORE row, so a continuation row knows
        /// which text it extends.
        /// </summary>
        private string previousProperty = string.Empty;

        /// <summary>
        /// projectSettings is optional; when it is given, imported termination, quota and reaccess
        /// messages are mirrored into it and saved at the end of Import. forExcel turns on
        /// truncation of the first language cell in AddRow.
        /// </summary>
        public TranslationDataService(IQuestionnaireContext context, ProjectSettings projectSettings = null, bool forExcel = false)
        {
            this.context = context;
            this.projectSettings = projectSettings;
            this.forExcel = forExcel;
        }

        /// <summary>
        /// Must run after version is assigned. The languages parameter is used here for default
        /// messages and resource sets, but only the export branch stores it in this.languages;
        /// import sets that field later in ValidateData.
        /// </summary>
        private void Initialize(IEnumerable<string> languages, bool export = false)
        {
            questionnaireThemes = new Dictionary<string, ITheme>();
            // The version theme is always registered under "Default" before the block themes, so a
            // blank Id on an imported look-and-feel row falls back to it.
            questionnaireThemes.Add("Default", version.Theme);
            // Only blocks of the same version that have their own theme of that version are added;
            // ExportLookAndFeel uses the same filter, so exported theme keys match the keys import
            // accepts.
            foreach (IBlock block in version.Blocks.Where(b => b.Version == version.Version && !b.UseDefaultTheme && b.Theme != null && b.Theme.Version == version.Version))
            {
                questionnaireThemes.Add(string.Format("Block_{0}", block.Name), block.Theme);
            }
            defaultLanguage = version.SurveyOption.DefaultLanguage;
            errorDefinitions = context.Messages.GetAllMessages();
            defaultMessages = context.Messages.GetDefaultMessages(languages.ToArray());
            themeDefaultTexts = context.ThemeDefaultTexts.GetAll();
            shortcuts = version.SurveyOption.Shortcuts;
            // ResourceManager.GetResourceSet is called with createIfNotExists true and tryParents
            // true only for the default language, so another language with no resources of its own
            // can yield a null set.
            resourceSets = languages.ToDictionary(lang => lang, lang => global::Resources.Types.ResourceManager.GetResourceSet(new CultureInfo(lang, false), true, lang == defaultLanguage));

            if (export)
            {
                // Questionnaire-specific message texts are limited to the exported languages;
                // GetErrorMessageText looks here before it falls back to default messages and
                // resources.
                questionnaireErrorMessages = version.MessageTexts.Where(lt => languages.Contains(lt.Language)).ToArray();
                this.languages = languages;
                // One slot each for Item, Property and Id plus one per language; for example, two
                // languages give an array of 5.
                values = new object[INDEX_ID + 1 + languages.Count()];
            }
            else
            {
                // Matches any tag, including tags that span lines, using a lazy match; used to
                // strip markup from plain-text fields.
                regexHtmlTags = new Regex("<(.|\\n)*?>");
                // Separators, brackets and whitespace, stripped from the string form of a row
                // setting value to test whether anything is left.
                regexArrayChars = new Regex("[;,\\t\\r\\n\\[\\]\\s]");
            }
        }
        /// <summary>
        /// Rows must come in exported order: a question's TEXT row before its MORE rows, and a
        /// CHOICE row before that choice's setting rows. usePublicContent selects the
        /// public-content save path for both the periodic and the final saves.
        /// </summary>
        public TranslationResult Import(DataTable data, IEnumerable<string> languages, bool usePublicContent = false)
        {
            if (data == null)
            {
                // A null table fails before any state is initialized or anything is saved.
                throw new TranslatableDataMissingException();
            }

            // Import always works on the context's current version, unlike Export, which can keep
            // a version passed earlier.
            version = context.QuestionnaireVersion;
            Initialize(languages);
            // Must follow Initialize: it can remove non-language columns from the table and sets
            // this.languages and result, which UpdateTexts needs.
            ValidateData(data, languages);                        

            string item = string.Empty;
            string column = string.Empty;
            int counter = 0;

            foreach (DataRow row in GetCleanRowCollection(data))
            {
                // Item and Property are upper-cased here for the switch and previousProperty;
                // ImportQuestionTranslation re-reads the raw Property cell so setting names keep
                // their case.
                item = row.ItemArray.ElementAt(INDEX_ITEM).ToString().ToUpper();
                column = row.ItemArray.ElementAt(INDEX_PROPERTY).ToString().ToUpper();

                switch (item)
                {
                    case KEY_ERROR_MESSAGE:
                        // Clearing the question forces SetCurrentQuestion to reload it when
                        // question rows resume after a message or theme row.
                        currentQuestion = null;
                        ImportErrorMessageTexts(row, column);
                        break;
                    case KEY_LOOK_AND_FEEL:
                        currentQuestion = null;
                        ImportLookAndFeelTexts(row, column);
                        break;
                    default:
                        {
                            ImportQuestionTranslation(row, item, column);

                            break;
                        }
                }

                // if column starts with MORE it means its the continuation of previous column for exceeding max cell content value, so no need to change previous property value in that case
                if (column != KEY_MORE)
                {
                    // A MORE row keeps the previous value, so several MORE rows in a row all
                    // extend the same TEXT or CONTENT property.
                    previousProperty = column;
                }
                
                // The post-increment tests the old value, so the first save happens after row 1
                // and the next ones after rows 101, 201 and so on.
                if (counter++ % 100 == 0)  // every 100 rows: commit database
                {
                    if (usePublicContent)
                    {
                        context.SaveChangesForPublicContent(false, true, false);
                    }
                    else
                    {
                        context.SaveChanges();
                    }
                }
            }

            // Column settings collected over all rows are serialized into their stored settings
            // only now, because a setting's values can come from many rows.
            UpdateQuestionsColumnTranslatableSettings();

            if (usePublicContent)
            {
                // The final public-content save passes true as its last argument, unlike the
                // periodic saves, which pass false.
                context.SaveChangesForPublicContent(false, true, true);
            }
            else
            {
                context.SaveChanges();
            }
            if (projectSettings != null)
            {
                // Saved after the context so the message changes mirrored by UpdateProjectSettings
                // are persisted.
                projectSettings.Save(context.UserId, usePublicContent);
            }

            return result;
        }

        /// <summary>
        /// Writes the values collected by ImportQuestionSetting: for each question, position and
        /// language, the property-to-text dictionary is serialized as JSON into the matching stored
        /// setting.
        /// </summary>
        private void UpdateQuestionsColumnTranslatableSettings()
        {
            if (questionTranslatableSettings != null && questionTranslatableSettings.Count() > 0)
            {
                // Only collections whose definition is a single-table setting are written; other
                // collected entries are ignored.
                var tableSettings = questionTranslatableSettings.Where(x => x.QuestionSettingDefinition != null && x.QuestionSettingDefinition.Type == QuestionTypeSettingType.SingleTable);
                foreach (QuestionTranslatableSetting cts in tableSettings)
                {
                    var translatableSettings = cts.Question.TranslatableQuestionSettings.Where(x => x.QuestionSettingDefinitionId == cts.QuestionSettingDefinition.Id && x.Language == cts.Language).
                        OrderBy(x => x.Id);

                    // Position is one-based into the existing settings of that definition and
                    // language ordered by Id; for example, position 2 writes the second setting,
                    // and a position beyond the count writes nothing.
                    if (cts.Position <= translatableSettings.Count())
                    {
                        // The whole stored value is replaced with the collected dictionary, so
                        // properties of that setting that were not in the file are not kept.
                        translatableSettings.ElementAt(cts.Position - 1).Text =
                            Serialization.SerializeJson<Dictionary<string, string>>(cts.Values);
                    }
                }
            }
        }

        /// <summary>
        /// Routes one question row by its parsed property name. The question is looked up only when
        /// the Item changes, so consecutive rows of one question share the loaded question,
        /// variable and choice list.
        /// </summary>
        private void ImportQuestionTranslation(DataRow row, string item, string property)
        {
            if (currentQuestion == null || currentQuestion.Name != item)
            {
                SetCurrentQuestion(item);
            }

            if (currentQuestion != null)
            {
                // ExtractProperty can also move the variable and choice-list cursor as a side
                // effect, for example to the variable named in "VARIABLE_Q1_Label" or to a grid
                // column's choice list.
                IndexedProperty columnPropertyValues = ExtractProperty(row.ItemArray.ElementAt(INDEX_PROPERTY).ToString());
                switch (columnPropertyValues.Name.ToUpper())
                {
                    case KEY_TITLE:
                        ImportQuestionTitles(row);
                        break;
                    case KEY_TEXT:
                        ImportQuestionTexts(row);
                        break;
                    case KEY_SHORT_TEXT:
                        ImportQuestionShortTexts(row);
                        break;
                    case KEY_AREA:
                    case KEY_VARIABLE:
                    case KEY_DROPDOWN:
                        ImportVariableTranslation(row, columnPropertyValues);
                        break;
                    case KEY_CHOICE:
                        // A CHOICE row is ignored when no choice list could be resolved for the
                        // question or column.
                        if (currentChoiceList != null)
                        {
                            ImportChoiceTranslation(row, columnPropertyValues, false);
                        }
                        break;
                    case KEY_CONTENT:
                        ImportQuestionSetting(row, columnPropertyValues, false);
                        break;
                    case KEY_MORE:
                        ImportContinuationOfPreviousRow(row, columnPropertyValues);
                        break;
                    // Anything else, such as "ROW_2_Text" or a plain setting name, is treated as a
                    // question setting; an indexed property that failed to parse is skipped.
                    default:
                        if (columnPropertyValues == null || columnPropertyValues.Valid)
                        {
                            ImportQuestionSetting(row, columnPropertyValues, true);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Resets the variable, choice-list and grid cursors before loading, so nothing from the
        /// previous question is left over when the name is not found.
        /// </summary>
        private void SetCurrentQuestion(string questionName)
        {
            currentVariable = null;
            currentChoiceList = null;
            currentGridWrapper = null;

            currentQuestion = context.Questions.GetQuestionByQuestionnaireAndName(context.QuestionnaireId, questionName);
            if (currentQuestion != null)
            {
                // Grid questions get a wrapper built in the default language, whose columns
                // ExtractProperty uses to find a column's choice list.
                if (currentQuestion.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    currentGridWrapper = new GridWrapper(new DefaultControlDataProvider(currentQuestion, defaultLanguage));
                }
                else
                {
                    // For other questions the first variable that has a choice list provides the
                    // choice list that plain CHOICE rows use.
                    currentVariable = currentQuestion.Variables.FirstOrDefault(x => x.ChoiceList != null);
                    currentChoiceList = (currentVariable != null) ? currentVariable.ChoiceList : null;
                }
            }
        }

        /// <summary>
        /// Parses a property such as "COLUMN_2_CHOICE" or "VARIABLE_Q1_Label" into type, position
        /// and name. The returned object is always new and starts as valid, so a non-indexed name
        /// like "TITLE" comes back unchanged with no position.
        /// </summary>
        private IndexedProperty ExtractProperty(string property)
        {
            IndexedProperty extractedProperty = new IndexedProperty();
            extractedProperty.Name = property;

            if (IsIndexedProperty(property))
            {
                if (IsVariableIndexedProperty(property))
                {
                    // The variable cursor moves to the named variable, or to null when the name
                    // has fewer than three parts or the variable is not found.
                    currentVariable = extractedProperty.ExtractVariable(currentQuestion, currentVariable, property);
                    currentChoiceList = (currentVariable != null) ? currentVariable.ChoiceList : null;
                }
                else
                {
                    extractedProperty.Extract(property);
                }

                // An invalid indexed property clears the choice list, so a following CHOICE row
                // cannot write into an unrelated list.
                if (!extractedProperty.Valid)
                {
                    currentChoiceList = null;
                }
                else if (property.StartsWith(KEY_COLUMN, StringComparison.OrdinalIgnoreCase) && currentGridWrapper != null)
                {
                    // Position is one-based; the count check keeps ElementAt inside the grid's
                    // columns, e.g. "COLUMN_4_…" on a three-column grid leaves the choice list
                    // unchanged.
                    if (currentGridWrapper.Columns.Count() >= extractedProperty.Position && currentGridWrapper.Columns.ElementAt(extractedProperty.Position.Value - 1) != null)
                    {
                        var columnVariable = currentGridWrapper.GetColumnVariables(currentGridWrapper.Columns.ElementAt(extractedProperty.Position.Value - 1)).FirstOrDefault(x => x.ChoiceList != null);
                        currentChoiceList = (columnVariable != null) ? columnVariable.ChoiceList : null;
                    }
                }
            }

            return extractedProperty;
        }

        #region TextImports
        /// <summary>
        /// Titles and short texts are cleaned with scripts removed; question text keeps scripts,
        /// and a text of exactly MAX_CELL_CONTENT characters is then kept unformatted.
        /// </summary>
        private void ImportQuestionTitles(DataRow row)
        {
            UpdateTexts(row, true, (lang, text) => currentQuestion.SetTitle(lang, text), true);
        }

        private void ImportQuestionTexts(DataRow row)
        {
            UpdateTexts(row, true, (lang, text) => currentQuestion.SetText(lang, text), false);
        }

        private void ImportQuestionShortTexts(DataRow row)
        {
            UpdateTexts(row, true, (lang, text) => currentQuestion.SetShortText(lang, text), true);
        }

        /// <summary>
        /// Handles two kinds of row. A choice text row finds the choice by its Id and makes it
        /// current. A choice setting row, such as "CHOICE_Image", writes to the choice made current
        /// by the row before it.
        /// </summary>
        private void ImportChoiceTranslation(DataRow row, IndexedProperty columnPropertyValues, bool removeScripts = true)
        {
            // Text rows are rows with no property type, a CHOICE row inside a grid, or a DROPDOWN
            // variable row whose type is CHOICE; for example, "COLUMN_2_CHOICE" has type COLUMN
            // but still counts because the question is a grid.
            if (columnPropertyValues == null ||
                string.IsNullOrEmpty(columnPropertyValues.PropertyType) ||
                ((currentGridWrapper != null && columnPropertyValues != null && columnPropertyValues.Name.Equals(KEY_CHOICE)) ||
                (columnPropertyValues != null && columnPropertyValues.Name.Equals(KEY_DROPDOWN) && columnPropertyValues.PropertyType.Equals(KEY_CHOICE))))
            {
                string code = row.ItemArray.ElementAt(INDEX_ID).ToString();
                // Choices with an empty value are exported with "$CH_" plus their position, e.g.
                // "$CH_3", so they are matched by position among choices with an empty value.
                if (code.Contains(KEY_EMPTY_CHOICE))
                {
                    // in case of dropdown where choice text ($CH_1) values was empty in translations file
                    int position;
                    if (int.TryParse(code.Substring(KEY_EMPTY_CHOICE.Length), out position))
                    {
                        currentChoice = currentChoiceList.Choices.FirstOrDefault(choice => choice.Position == position && string.IsNullOrEmpty(choice.Value));
                    }
                }
                else
                {
                    // Otherwise the Id cell must equal the choice value exactly, including case;
                    // no match leaves currentChoice null, so the setting rows after it are
                    // ignored.
                    currentChoice = currentChoiceList.Choices.FirstOrDefault(x => x.Value == code);
                }
                if (currentChoice != null)
                {
                    UpdateTexts(row, true, (lang, text) => currentChoice.SetText(lang, text), removeScripts);
                }
            }
            else if (currentChoice != null && columnPropertyValues != null)
            {
                // The setting name is the property type, e.g. "Image" from "CHOICE_Image", and
                // scripts are always removed.
                UpdateTexts(row, true, (lang, text) => currentChoice.SetTranslatableSetting(lang, columnPropertyValues.PropertyType, text), true);               
            }
        }

        /// <summary>
        /// Appends a MORE row to the question text or to a custom question's Content setting,
        /// following how export splits long values into chunks of MAX_CELL_CONTENT characters.
        /// </summary>
        private void ImportContinuationOfPreviousRow(DataRow row, IndexedProperty columProperty)
        {
            if (previousProperty == KEY_TEXT && currentQuestion != null)
            {
                // The chunk is appended to the text already stored in that language, so the TEXT
                // row and its MORE rows must be imported in order within one run.
                UpdateTexts(row, true, (lang, text) => currentQuestion.SetText(lang, currentQuestion.GetText(lang) + text), false);
            }
            else if (currentQuestion.Type.Name.Equals("CustomQuestion") && previousProperty.Equals("Content", StringComparison.OrdinalIgnoreCase))
            {
                // Only languages that already have a stored Content setting are extended; a MORE
                // row cannot create that setting.
                UpdateTexts(row, true, (lang, text) =>
                {
                    var qsd = currentQuestion.Type.GetSettingDefinition("Content");
                    var cts = qsd != null ? currentQuestion.TranslatableQuestionSettings.FirstOrDefault(x => x.QuestionSettingDefinitionId == qsd.Id && x.Language == lang) : null;

                    if (cts != null && !string.IsNullOrEmpty(text))
                    {
                        context.Questions.SetTranslatableSetting(currentQuestion, lang, qsd.Name, currentQuestion.GetTranslatableSetting<string>(lang, qsd.Name) + text);
                    }
                }, false);
            }
        }

        /// <summary>
        /// Handles the grid-specific properties and returns true when one of them matched; false
        /// lets ImportQuestionSetting fall back to setting definitions. Each update builds a
        /// WritableGridWrapper in the cell's language and saves it, so every language's grid data
        /// is changed separately.
        /// </summary>
        private bool ImportGridQuestionSetting(DataRow row, IndexedProperty indexedProperty)
        {
            if (currentGridWrapper != null)
            {
                if (string.Equals(indexedProperty.Name, "RowLeftLabels", StringComparison.InvariantCultureIgnoreCase) && indexedProperty.Position.HasValue)
                {
                    UpdateTexts(row, true, (lang, text) =>
                    {
                        // Position is one-based; a row position past the grid's rows writes
                        // nothing for that language.
                        WritableGridWrapper gw = new WritableGridWrapper(context, currentQuestion, lang);
                        var row2 = gw.Rows.ElementAtOrDefault(indexedProperty.Position.Value - 1);
                        if (row2 != null)
                        {
                            row2.LeftLabel = text;
                            gw.Save();
                        }
                    }, true);
                    return true;
                }
                if (string.Equals(indexedProperty.Name, "RowRightLabels", StringComparison.InvariantCultureIgnoreCase) && indexedProperty.Position.HasValue)
                {
                    UpdateTexts(row, true, (lang, text) =>
                    {
                        WritableGridWrapper gw = new WritableGridWrapper(context, currentQuestion, lang);
                        var row2 = gw.Rows.ElementAtOrDefault(indexedProperty.Position.Value - 1);
                        if (row2 != null)
                        {
                            row2.RightLabel = text;
                            gw.Save();
                        }
                    }, true);
                    return true;
                }
                if (string.Equals(indexedProperty.Name, "ColumnNames", StringComparison.InvariantCultureIgnoreCase) && indexedProperty.Position.HasValue)
                {
                    UpdateTexts(row, true, (lang, text) =>
                    {
                        WritableGridWrapper gw = new WritableGridWrapper(context, currentQuestion, lang);
                        // Column names live in the first title row whose cells are not merged; a
                        // grid without such a row ignores ColumnNames.
                        var titleRow = gw.Rows.OfType<TitleRow>().FirstOrDefault(r => !r.MergeCells);
                        if (titleRow != null)
                        {
                            // Besides being positive, the position is checked against the label
                            // array length before the one-based index is used.
                            if ((indexedProperty.Position.Value > 0) && (indexedProperty.Position.Value < titleRow.Labels.Length))
                            {
                                titleRow.Labels[indexedProperty.Position.Value - 1] = text;
                                gw.Save();
                            }
                        }
                    }, true);
                    return true;
                }
                if (string.Equals(indexedProperty.Name, "RowLeftLabelsHeader", StringComparison.InvariantCultureIgnoreCase))
                {
                    UpdateTexts(row, true, (lang, text) =>
                    {
                        WritableGridWrapper gw = new WritableGridWrapper(context, currentQuestion, lang);
                        // The header is taken from the first title row that does not merge cells
                        // or does not merge its left label.
                        var titleRow = gw.Rows.OfType<TitleRow>().FirstOrDefault(r => !r.MergeCells || !r.MergeLeftLabel);
                        if (titleRow != null)
                        {
                            titleRow.LeftLabel = text;
                            gw.Save();
                        }
                    }, true);
                    return true;
                }
                if (string.Equals(indexedProperty.Name, "ChoiceRowLeftLabelsHeader", StringComparison.InvariantCultureIgnoreCase))
                {
                    UpdateTexts(row, true, (lang, text) =>
                    {
                        WritableGridWrapper gw = new WritableGridWrapper(context, currentQuestion, lang);
                        // The header belongs to the first text row that shows choice texts.
                        TextRow textRow = gw.Rows.OfType<TextRow>().FirstOrDefault(r => r.UseChoiceTexts);
                        if (textRow != null)
                        {
                            textRow.LeftLabel = text;
                            gw.Save();
                        }
                    }, true);
                    return true;
                }
                // Applies to properties parsed from "COLUMN_n_…", where n is the one-based column
                // position.
                if (indexedProperty.PropertyType == KEY_COLUMN && indexedProperty.Position.HasValue)
                {
                    UpdateTexts(row, true, (lang, text) =>
                    {
                        WritableGridWrapper gw = new WritableGridWrapper(context, currentQuestion, lang);

                        var column = gw.Columns.ElementAtOrDefault(indexedProperty.Position.Value - 1);
                        if (column != null)
                        {
                            // A name starting with "CHOICE_" on a choice column targets a setting
                            // of the choice whose value equals the Id, e.g. "CHOICE_Image" sets
                            // "Image"; this goes to the choice entity and not through the grid
                            // wrapper.
                            if (column is ChoiceVariableColumn && indexedProperty.Name.StartsWith(KEY_CHOICE_EXP_PROP))
                            {
                                string propName = indexedProperty.Name.Replace(KEY_CHOICE_EXP_PROP, string.Empty);
                                ChoiceVariableColumn thisColumn = (ChoiceVariableColumn) column;

                                string code = row.ItemArray.ElementAt(INDEX_ID).ToString();
                                if (thisColumn.ChoiceListId.HasValue)
                                    {
                                    IChoice choice = context.ChoiceLists.GetById(thisColumn.ChoiceListId.Value).Choices.FirstOrDefault(x => x.Value == code);
                                        if (choice != null)
                                        {
                                        choice.SetTranslatableSetting(lang, propName, text);
                                        }
                                    }
                                }
                            else
                            {
                                // Any other column property is stored under its parsed name in the
                                // column's translatable settings, and the grid is saved for this
                                // language.
                                column.TranslatableSettings[indexedProperty.Name] = text;
                                gw.Save();
                            }
                        }
                    }, true);
                    return true;
                }
                // Row properties come from "ROW_n_…"; a name with underscores, such as
                // "Images_1_Caption", addresses a nested collection setting of row n.
                if (indexedProperty.PropertyType == KEY_ROW && indexedProperty.Position.HasValue)
                {
                    bool error = false;
                    UpdateTexts(row, true, (lang, text) =>
                    {
                        WritableGridWrapper gw = new WritableGridWrapper(context, currentQuestion, lang);
                        var row2 = gw.Rows.ElementAtOrDefault(indexedProperty.Position.Value - 1);
                        Func<IList<object>, IEnumerable<string>, string, IList<object>> UpdateCollection = null;
                        // Works through nested collections: while more than one name is left,
                        // every element is read as a dictionary and the first name is used as its
                        // key to descend; with one name left, every element is replaced with the
                        // text. A missing key makes the call return null.
                        UpdateCollection = (collection, properties, translatedText) =>
                        {
                            var prop = properties.FirstOrDefault();
                            if (!string.IsNullOrEmpty(prop) && collection != null)
                            {
                                for (int i = 0; i < collection.Count; i++)
                                {
                                    if (properties.Count() > 1)
                                    {
                                        IDictionary<string, object> idict = (IDictionary<string, object>)collection[i];
                                        if (idict.ContainsKey(prop))
                                        {
                                            idict[prop] = UpdateCollection((IList<object>)idict[prop], properties.Skip(1), translatedText);
                                        }
                                        else
                                        {
                                            return null;
                                        }
                                    }
                                    else
                                    {
                                        collection[i] = translatedText;
                                    }
                                }
                            }
                            return collection;
                        };
                        if (row2 != null)
                        {
                            // The first part names the row setting and the remaining parts are the
                            // path handed to UpdateCollection.
                            string[] parts = indexedProperty.Name.Split(new char[] { '_' });
                            if (parts.Length > 1)
                            {
                                if (!row2.TranslatableSettings.ContainsKey(parts[0]))
                                {
                                    // A missing setting is created as an empty array before it is
                                    // read.
                                    row2.TranslatableSettings[parts[0]] = new object[0];
                                }

                                var propertyValue = (IEnumerable<object>)row2.TranslatableSettings[parts[0]];
                                var propertyString = propertyValue != null ? regexArrayChars.Replace(propertyValue.ToString(), string.Empty) : string.Empty;
                                // A value that is empty, or whose string form is blank once
                                // separators are stripped, is passed as null, so UpdateCollection
                                // returns null and null is stored.
                                IList<object> propertyCollection = propertyValue != null && propertyValue.IsAny() && !string.IsNullOrWhiteSpace(propertyString) ? propertyValue.ToList() : null;
                                row2.TranslatableSettings[parts[0]] = UpdateCollection(propertyCollection, parts.Skip(1), text);
                            }
                            else
                            {
                                // A name without underscores is a plain row setting and takes the
                                // text directly.
                                row2.TranslatableSettings[indexedProperty.Name] = text;
                            }
                            if (!error)
                            {
                                gw.Save();
                            }
                        }
                    }, true);
                    return !error;
                }
            }

            return false;
        }

        // the name of the setting to import could be either the definition name of the question setting (e.g. LikertGridContent)
        // if the setting cannot be found by its name, the name of a collection setting such as columns, rows or choices
        private void ImportQuestionSetting(DataRow row, IndexedProperty indexedProperty, bool removeScripts)
        {
            // Grid handlers get the first try; only properties they do not match are looked up as
            // setting definitions. With a position, the definition is looked up by the parsed
            // name; without one, by the raw Property cell.
            if (!ImportGridQuestionSetting(row, indexedProperty))
            {
                var itemValue = row.ItemArray.ElementAt(INDEX_PROPERTY).ToString();

                var qsd = indexedProperty.Position.HasValue ? currentQuestion.Type.GetSettingDefinition(indexedProperty.Name) : currentQuestion.Type.GetSettingDefinition(itemValue);
                if (qsd != null)
                {
                    if (indexedProperty.Position.HasValue)
                    {
                        // All stored settings of this definition in every language, ordered by Id,
                        // so the one-based position selects the n-th entry within each language.
                        var lts = currentQuestion.TranslatableQuestionSettings.Where(x => x.QuestionSettingDefinitionId == qsd.Id).
                            OrderBy(x => x.Id);
                        UpdateTexts(row, true, (lang, text) =>
                        {
                            // Example: position 2 with two or more entries in this language
                            // overwrites the second entry.
                            if (lts.Where(x => x.Language == lang).Count() >= indexedProperty.Position.Value)
                            {
                                lts.Where(x => x.Language == lang).ElementAt(indexedProperty.Position.Value - 1).Text = text;
                            }
                            else if (lts.Count(x => x.Language == defaultLanguage) >= indexedProperty.Position.Value)
                            {
                                // When this language has fewer entries but the default language
                                // has enough, it is padded with empty entries. For example, 0
                                // entries and position 3 add two empty entries, then the text as
                                // the third. If the default language has too few as well, nothing
                                // is written.
                                int currentPosition = lts.Where(x => x.Language == lang).Count();

                                while (indexedProperty.Position.Value - 1 > currentPosition)
                                {
                                    currentQuestion.AddTranslatableSetting(qsd, lang, string.Empty);
                                    currentPosition++;
                                }
                                currentQuestion.AddTranslatableSetting(qsd, lang, text);
                            }
                        }, removeScripts);
                    }
                    else if (qsd.Exclusive)
                    {
                        // Exclusive settings have one value per language: the existing one is
                        // overwritten or a new one is added.
                        UpdateTexts(row, true, (lang, text) =>
                        {
                            ILocalizableText translatableSetting = currentQuestion.TranslatableQuestionSettings.FirstOrDefault(x => x.QuestionSettingDefinitionId == qsd.Id && x.Language == lang);
                            if (translatableSetting != null)
                            {
                                translatableSetting.Text = text;
                            }
                            else
                            {
                                translatableSetting = currentQuestion.AddTranslatableSetting(qsd, lang, text);
                            }
                        }, removeScripts);
                    }
                }
                else
                {
                    // in case the setting is an array setting such as columns...
                    qsd = currentQuestion.Type.GetSettingDefinition("ColumnTranslatableSettings");
                    // When no definition matches the name, a positioned value is collected for the
                    // question's column settings; definitions that are neither positioned nor
                    // exclusive are not written at all.
                    if (indexedProperty.Position.HasValue && qsd != null)
                    {
                        // The collection is created on first use and kept across rows, so it holds
                        // entries for every question imported in this run.
                        questionTranslatableSettings = questionTranslatableSettings ?? new List<QuestionTranslatableSetting>();
                        UpdateTexts(row, true, (lang, text) =>
                        {
                            var settingValue = questionTranslatableSettings.FirstOrDefault(x =>
                                                    ((x.Question == currentQuestion) && (x.Position == indexedProperty.Position.Value)) &&
                                                    (x.Language == lang));

                            if (settingValue == null)
                            {
                                // The first value for a question, position and language creates an
                                // entry; later properties are added to its dictionary, and a
                                // property already present makes Dictionary.Add throw.
                                questionTranslatableSettings.Add(new QuestionTranslatableSetting(indexedProperty.Position.Value, lang, currentQuestion, qsd, indexedProperty.Name, text, qsd.Exclusive));
                            }
                            else
                            {
                                settingValue.AddValue(indexedProperty.Name, text);
                            }
                        }, true);
                    }
                }
            }
        }

        /// <summary>
        /// Variable rows come from properties such as "VARIABLE_Q1_Label", where ExtractProperty
        /// has already moved currentVariable to Q1; a row is skipped when no variable was resolved.
        /// </summary>
        private void ImportVariableTranslation(DataRow row, IndexedProperty indexedProperty)
        {
            if (currentVariable != null)
            {
                // "…_CHOICE" on a variable row is a choice text for that variable's list, e.g.
                // "DROPDOWN_V1_CHOICE".
                if (indexedProperty.PropertyType.Equals(KEY_CHOICE, StringComparison.OrdinalIgnoreCase))
                {
                    ImportChoiceTranslation(row, indexedProperty);
                    return;
                }

                IVariableSettingDefinition variableSettingDefinition = context.Variables.GetSettingDefinition(indexedProperty.PropertyType);

                // The property type names a variable setting definition; only definitions marked
                // translatable are written.
                if (variableSettingDefinition != null && variableSettingDefinition.Translatable)
                {
                    UpdateTexts(row, true, (lang, text) => context.Variables.SetTranslatableSetting(currentVariable, lang, indexedProperty.PropertyType, text), true);
                }
            }
        }

        /// <summary>
        /// Message rows are matched to message definitions by name, ignoring case; an unknown name
        /// is skipped.
        /// </summary>
        private void ImportErrorMessageTexts(DataRow row, string property)
        {
            var errorMessage = errorDefinitions.FirstOrDefault(x => x.Name.Equals(property, StringComparison.OrdinalIgnoreCase));
            bool allowHtml = false;
            if (errorMessage != null)
            {
                MessageCodeType messageType;
                // HTML is kept only when the name also parses as a MessageCodeType and the
                // validator allows HTML for that type; otherwise tags are stripped.
                if (Enum.TryParse(property.ToLower(), true, out messageType))
                {
                    allowHtml = Validator.CheckAllowOrDenyHtmlForMessage(messageType);
                }
                UpdateTexts(row, allowHtml, (lang, text) =>
                {
                    context.QuestionnaireVersion.SetErrorMessageText(errorMessage.Id, lang, text);
                    // The same text is also mirrored into project settings for the few messages
                    // they store.
                    UpdateProjectSettings(errorMessage.Id, lang, text);
                }, true);
            }
        }

        /// <summary>
        /// Mirrors three message ids into project settings. For each one the action is switched to
        /// its display-message value just for the setter call and then restored, so the stored
        /// action does not change.
        /// </summary>
        private void UpdateProjectSettings(int messageId, string language, string text)
        {
            if (projectSettings != null)
            {
                if (messageId == 5100) // termination message
                {
                    var termAction = projectSettings.TerminationAction;
                    projectSettings.TerminationAction = TerminationActions.DisplayMessage;
                    projectSettings.SetTerminationMessage(language, text);
                    projectSettings.TerminationAction = termAction;
                }
                else if (messageId == 5101) // quota met or closed message
                {
                    var quotaClosedAction = projectSettings.QuotaMetOrCloseAction; ;
                    projectSettings.QuotaMetOrCloseAction = QuotaMetOrCloseActions.DisplayMessageAndExit;
                    projectSettings.SetQuotaMetOrCloseMessage(language, text);
                    projectSettings.QuotaMetOrCloseAction = quotaClosedAction;
                }
                else if (messageId == 5205) // survey reaccess message
                {
                    var reaccessAction = projectSettings.SurveyReaccessAction;
                    projectSettings.SurveyReaccessAction = SurveyReaccessActions.DisplayMessage;
                    projectSettings.SetSurveyReaccessMessage(language, text);
                    projectSettings.SurveyReaccessAction = reaccessAction;
                }
            }
        }

        /// <summary>
        /// Look-and-feel rows are either shortcut button texts, found by the position in the Id
        /// cell, or theme default texts, found by name and theme key in the Id cell.
        /// </summary>
        private void ImportLookAndFeelTexts(DataRow row, string property)
        {
            var id = row.ItemArray.ElementAt(INDEX_ID).ToString();
            if (property.Equals(KEY_SHORTCUT, StringComparison.OrdinalIgnoreCase))
            {
                var currentShortcut = shortcuts.FirstOrDefault(s => s.Position == id);
                if (currentShortcut != null)
                {
                    // Shortcut texts are always imported as plain text, so any tags are stripped.
                    UpdateTexts(row, false, (lang, text) => currentShortcut.SetText(lang, text), true);
                }
            }
            else
            {
                var currentTDT = themeDefaultTexts.FirstOrDefault(x => x.Name.Equals(property, StringComparison.OrdinalIgnoreCase));
                // A blank Id means the version theme, matching how export labels it "Default".
                if (string.IsNullOrWhiteSpace(id))
                {
                    id = "Default";
                }
                if (currentTDT != null && questionnaireThemes.ContainsKey(id))
                {
                    // Rich text is allowed only for theme texts whose type is RichText; a theme
                    // key not in questionnaireThemes is skipped.
                    UpdateTexts(row, (currentTDT.TypeEnum == ThemeDefaultTextType.RichText), (lang, text) => questionnaireThemes[id].SetThemeText(currentTDT.Id, lang, text), true);
                }
            }
        }

        /// <summary>
        /// Reads language i from column INDEX_ID + 1 + i, which depends on ValidateData having
        /// removed all other columns. Empty cells are skipped, so an empty cell never clears an
        /// existing translation.
        /// </summary>
        private void UpdateTexts(DataRow row, bool allowRichText, Action<string, string> update, bool removeScripts = true)
        {
            string text = string.Empty;

            // run the loop max lanuage count times on the based on row's columns
            for (int i = 0; i != languages.Count(); i++)
            {
                // ItemArray holds DBNull for missing cells, whose string form is empty, so those
                // cells count as empty too.
                text = row.ItemArray.ElementAt(i + INDEX_ID + 1).ToString();
                if (!string.IsNullOrEmpty(text))
                {
                    // The only text left unformatted is one kept with scripts that is exactly
                    // MAX_CELL_CONTENT long, the size of an exported chunk, so its markup is kept
                    // as it is.
                    if (removeScripts || text.Length != MAX_CELL_CONTENT)
                    {
                        text = FormatInputTextInValidHTML(allowRichText, text, removeScripts);
                    }

                    // The language is counted before the update runs, so an update that skips its
                    // target still counts.
                    result.IncrementTranslation(i);
                    update(languages.ElementAt(i), text);
                }
            }
        }

        /// <summary>
        /// Text that is not allowed HTML has all tags removed. Allowed text with tags is validated
        /// and, when scripts are removed, sanitized. Allowed text with no tags is returned
        /// unchanged.
        /// </summary>
        private string FormatInputTextInValidHTML(bool allowHtml, string text, bool removeScripts)
        {
            if (!allowHtml)
            {
                text = regexHtmlTags.Replace(text, string.Empty); // remove tags from text
            }
            else if (regexHtmlTags.IsMatch(text))
            {
                // The validator takes the text by reference and may rewrite it before it is
                // sanitized.
                try
                {
                    Validator.ValidateHtmlFragment(ref text, removeScripts);
                    if (removeScripts)
                    {
                        text = Html.SanitizeHtmlFromTags(text);
                    }
                }
                catch
                {
                    // Any failure during validation or sanitizing strips all tags instead, so the
                    // import goes on with plain text.
                    text = regexHtmlTags.Replace(text, string.Empty); // remove tags from text
                }
            }

            return text;
        }

        #endregion TextImports

        #region Verifications

        /// <summary>
        /// A property counts as indexed when it starts with ROW, COLUMN, VARIABLE, AREA, DROPDOWN
        /// or CARD, ignoring case, or when it is CHOICE followed by an underscore part.
        /// </summary>
        private bool IsIndexedProperty(string property)
        {
            return property.StartsWith(KEY_ROW, StringComparison.OrdinalIgnoreCase) ||
                property.StartsWith(KEY_COLUMN, StringComparison.OrdinalIgnoreCase) ||
                IsVariableIndexedProperty(property) ||
                IsChoiceIndexedProperty(property) ||
                property.StartsWith(KEY_CARD, StringComparison.OrdinalIgnoreCase);
        }

        private bool IsChoiceIndexedProperty(string property)
        {
            // "CHOICE" alone is not indexed, but "CHOICE_Image" is, which is how choice setting
            // rows get a property type.
            return property.StartsWith(KEY_CHOICE, StringComparison.OrdinalIgnoreCase) && property.IndexOf("_") > 0;
        }

        private bool IsVariableIndexedProperty(string property)
        {
            return property.StartsWith(KEY_VARIABLE, StringComparison.OrdinalIgnoreCase) || property.StartsWith(KEY_AREA, StringComparison.OrdinalIgnoreCase) || property.StartsWith(KEY_DROPDOWN, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Keeps only columns after Id whose header matches a requested language, ignoring case,
        /// and removes all others from the caller's table. Throws when Item, Property or Id is
        /// missing, when no languages were requested, or when no column matches.
        /// </summary>
        private void ValidateData(DataTable data, IEnumerable<string> languages)
        {
            // validate data and prepare list of all selected languages
            List<string> availableLanguages = new List<string>();
            // At least Item, Property and Id must exist; a table with three columns and no
            // languages still fails later with the language exception.
            if (data.Columns == null || data.Columns.Count < INDEX_ID + 1 || languages.Count() == 0)
            {
                throw new TranslatableDataMissingException();
            }

            for (int i = INDEX_ID + 1; i != data.Columns.Count; i++)
            {
                string col = data.Columns[i].ToString();
                if (languages.Contains(col, StringComparer.OrdinalIgnoreCase)) // ignore case sensitivity
                {
                    // Names are lower-cased, so languages are then read and written in lower case
                    // whatever case the header used.
                    availableLanguages.Add(col.ToLower());
                }
                else
                {
                    data.Columns.RemoveAt(i);
                    // After RemoveAt the next column moves into index i, so i is decremented to
                    // test it. For Item, Property, Id, EN, Notes, DE with en and de requested,
                    // Notes is removed and the languages are en then de.
                    i--;
                }
            }
            if (availableLanguages.Count() == 0)
            {
                throw new TranslatableLanguageRequiredException();
            }
            this.languages = availableLanguages;
            // The counters follow the file's language order, which is the order UpdateTexts passes
            // to IncrementTranslation.
            result = new TranslationResult(availableLanguages);
        }

        private IEnumerable<DataRow> GetCleanRowCollection(DataTable table)
        {
            // Rows with an empty Item cell are skipped, including blank lines between sections.
            return table.AsEnumerable().Where(item => !string.IsNullOrEmpty(item[INDEX_ITEM].ToString()));
        }

        #endregion Verifications

        #region Export

        /// <summary>
        /// Exports every language of the given version. The version is stored first, so the
        /// overload below keeps it instead of using the context's version.
        /// </summary>
        public DataTable Export(IQuestionnaireVersion version)
        {
            this.version = version;
            return Export(version.Languages.Select(x => x.Language).ToList());
        }

        public DataTable Export(IEnumerable<string> languages)
        {
            // The null-coalescing fallback means a version set by an earlier call on this instance
            // is still used.
            version = version ?? context.QuestionnaireVersion;
            Initialize(languages, true);

            DataTable result = new DataTable();
            // Column order must match INDEX_ITEM, INDEX_PROPERTY and INDEX_ID, followed by the
            // languages in the order passed, which is the order AddRowValues fills.
            result.Columns.AddRange(new DataColumn[] { new DataColumn("Item"), new DataColumn("Property"), new DataColumn("Id") });
            foreach (var language in languages)
            {
                result.Columns.Add(new DataColumn(language));
            }

            // Sections appear in this order: questions, messages, look and feel, shortcuts; import
            // does not depend on this order across sections.
            ExportQuestions(result);
            ExportMessages(result);
            ExportLookAndFeel(result);
            ExportShortcuts(result);

            return result;
        }

        /// <summary>
        /// Exports only the given questions, renaming each one to the name at the same index in
        /// newQuestions before it is exported. This changes the question objects passed in. If the
        /// counts differ, the table has columns but no rows.
        /// </summary>
        public DataTable ExportQuestions(IEnumerable<IQuestion> questions, IList<IQuestion> newQuestions, IEnumerable<string> languages)
        {
            version = version ?? context.QuestionnaireVersion;
            Initialize(languages, true);

            DataTable result = new DataTable();
            result.Columns.AddRange(new DataColumn[] { new DataColumn("Item"), new DataColumn("Property"), new DataColumn("Id") });
            foreach (var language in languages)
            {
                result.Columns.Add(new DataColumn(language));
            }

            if (newQuestions != null && newQuestions.Count == questions.Count())
            {
                int count = 0;
                foreach (IQuestion question in questions)
                {
                    question.Name = newQuestions[count++].Name;
                    ExportSingleQuestionData(result, question);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes Item, Property and Id into the shared buffer and adds it as a row; the language
        /// cells must already have been filled by AddRowValues.
        /// </summary>
        private void AddRow(DataTable result, string item, string property, string id, object[] values)
        {
            values[INDEX_ITEM] = item;
            values[INDEX_PROPERTY] = property;
            values[INDEX_ID] = id;
            string textVal = (string)values[INDEX_ID + 1];
            // Only the first language column is truncated, and only when forExcel is set; for
            // example, a 40000-character value keeps its first 32000 characters.
            if (forExcel && textVal != null && textVal.Length > MAX_CELL_CONTENT)
            {
                values[INDEX_ID + 1] = textVal.Substring(0, Math.Min(textVal.Length, MAX_CELL_CONTENT));
            }
            result.Rows.Add(values);
        }

        /// <summary>
        /// Asks the callback for each language in column order. Only an exact empty string falls
        /// back to the default language's text, so a null result is stored as null.
        /// </summary>
        private void AddRowValues(Func<string, string> getTextFunc)
        {
            int i = INDEX_ID + 1;
            foreach (var lang in languages)
            {
                string translationText = getTextFunc(lang);
                if (translationText == string.Empty)
                {
                    // fall back to the default language
                    translationText = getTextFunc(defaultLanguage);
                }
                values[i++] = translationText;
            }
        }

        private void ExportQuestions(DataTable result)
        {
            // Questions are exported block by block in block position order, and by item position
            // inside each block.
            foreach (IQuestion question in version.Blocks.OrderBy(b => b.Position).SelectMany(b => b.Items.OfType<IQuestion>(), (b, q) => new { BlockPosition = b.Position, Question = q }).OrderBy(x => x.BlockPosition).ThenBy(x => x.Question.Position).Select(x => x.Question))
            {
                ExportSingleQuestionData(result, question);
            }
        }

        /// <summary>
        /// The flattening step must run before the grid or general export, because those exports
        /// read questionTranslatableSettings, which each flattening call rebuilds for one question.
        /// </summary>
        private void ExportSingleQuestionData(DataTable result, IQuestion question)
        {
            ExportRowsForQuestionText(result, question);

            if (question.Titles.Any())
            {
                AddRowValues((lang) => question.Titles.FirstOrDefault(x => x.Language == lang)?.Text ?? string.Empty);
                AddRow(result, question.Name, KEY_TITLE, string.Empty, values);
            }
            if (question.ShortTexts.Any())
            {
                AddRowValues((lang) => question.ShortTexts.FirstOrDefault(x => x.Language == lang)?.Text ?? string.Empty);
                AddRow(result, question.Name, KEY_SHORT_TEXT, string.Empty, values);
            }

            if (question.Type.QuestionTypeGroup.Name == "GridTypes")
            {
                CreateFlatQuestionTranslatableSettingsForGrid(question);
                ExportGrid(result, question);
            }
            else
            {
                CreateFlatListTranslatableSettings(question);
                ExportGeneralQuestion(result, question);
            }
        }

        private void ExportRowsForQuestionText(DataTable result, IQuestion question)
        {
            // The longest text over all languages decides how many rows are written; a question
            // with no texts writes a single TEXT row with empty cells.
            int maxLength = question.Texts.Count() > 0 ? question.Texts.Max(x => x.Text.Length) : 1; // get maximum length of string out of all avaiable languages for current question
            bool mustSplit = maxLength >= MAX_CELL_CONTENT;
            // Loops in steps of MAX_CELL_CONTENT. For a longest text of 70000 characters, i is 0,
            // 32000 and 64000, so one TEXT row and two MORE rows are written; a shorter language
            // gets empty cells once i passes its length.
            for (int i = 0; i <= maxLength;)
            {
                AddRowValues((lang) =>
                {
                    var text = question.Texts.FirstOrDefault(x => x.Language == lang);
                    if (text == null || i >= text.Text.Length)
                    {
                        return string.Empty;
                    }
                    if (mustSplit)
                    {
                        return text.Text.Substring(i, Math.Min(MAX_CELL_CONTENT, text.Text.Length - i));
                    }
                    return text.Text;
                });

                // Only the first chunk is labeled TEXT; the following chunks are labeled MORE,
                // which import appends to the same question text.
                AddRow(result, question.Name, i == 0 ? KEY_TEXT : KEY_MORE, string.Empty, values);
                i += MAX_CELL_CONTENT;
            }
        }
        /// <summary>
        /// Flattens a list into entries keyed parent_index, with a one-based index. For example, a
        /// "ROW_1_Images" list of two strings gives "ROW_1_Images_1" and "ROW_1_Images_2".
        /// Dictionaries and non-empty lists are flattened further.
        /// </summary>
        private void AddFlatQuestionTranslatableSettings(string parentSetting, string language, IEnumerable<object> values)
        {
            int index = 1;
            foreach (var val in values)
            {
                string key = string.Format("{0}_{1}", parentSetting, index++);
                if (val is IDictionary<string, object>)
                {
                    AddFlatQuestionTranslatableSettings(key, language, (IDictionary<string, object>)val);
                }
                else if (val is IEnumerable<object> && ((IEnumerable<object>)val).Count() > 0)
                {
                    // Only non-empty lists are flattened further; an empty list falls through and
                    // is stored through its ToString result.
                    AddFlatQuestionTranslatableSettings(key, language, (IEnumerable<object>)val);
                }
                else
                {
                    string value = null;
                    if (val != null)
                    {
                        if (val is string)
                        {
                            value = (string)val;
                        }
                        else if (val is IEnumerable<object>)
                        {
                            value = ((IEnumerable<object>)val).ToString();
                        }
                        else
                        {
                            // Scalars other than strings are stored as JSON; a null element still
                            // adds an entry, with a null value.
                            value = Serialization.SerializeJson<object>(val);
                        }
                    }
                    questionTranslatableSettings.Add(new QuestionTranslatableSetting { Language = language, Name = key, Value = value, Exclusive = true });
                }
            }
        }

        /// <summary>
        /// Flattens a dictionary into entries keyed parent_key, leaving out the "Position" key.
        /// Null values are skipped, and empty lists add nothing.
        /// </summary>
        private void AddFlatQuestionTranslatableSettings(string parentSetting, string language, IDictionary<string, object> values)
        {
            foreach (var val in values.Where(kv => kv.Key != "Position"))
            {
                string key = string.Format("{0}_{1}", parentSetting, val.Key);
                if (val.Value is IDictionary<string, object>)
                {
                    AddFlatQuestionTranslatableSettings(key, language, (IDictionary<string, object>)val.Value);
                }
                else if (val.Value is IEnumerable<object>)
                {
                    AddFlatQuestionTranslatableSettings(key, language, (IEnumerable<object>)val.Value);
                }
                else if (val.Value != null)
                {
                    questionTranslatableSettings.Add(new QuestionTranslatableSetting { Language = language, Name = key, Value = val.Value is string ? (string)val.Value : Serialization.SerializeJson<object>(val.Value), Exclusive = true });
                }
            }
        }

        private void CreateFlatQuestionTranslatableSettingsForGrid(IQuestion question)
        {
            // Rebuilt for each grid question, so the export methods that follow only see this
            // question's entries.
            questionTranslatableSettings = new List<QuestionTranslatableSetting>();
            foreach (var language in languages)
            {
                // Each language gets its own grid wrapper, so rows and columns are read with that
                // language's texts.
                GridWrapper gridWrapper = new GridWrapper(new DefaultControlDataProvider(question, language));

                foreach (Row row in gridWrapper.Rows)
                {
                    // Row and column keys use Position + 1, e.g. "ROW_1" for position 0;
                    // ExportGrid builds its filter prefixes the same way.
                    string parentProp = string.Format("{0}_{1}", KEY_ROW, row.Position + 1);
                    AddFlatQuestionTranslatableSettings(parentProp, language, (IDictionary<string, object>)row.GetSerializableObjectForTranslatableDatabaseSettings());
                }
                foreach (Column column in gridWrapper.Columns)
                {
                    string parentProp = string.Format("{0}_{1}", KEY_COLUMN, column.Position + 1);
                    AddFlatQuestionTranslatableSettings(parentProp, language, (IDictionary<string, object>)column.GetSerializableObjectForTranslatableDatabaseSettings());
                }

                int position = 0;
                // The position counter restarts for each language, so the same setting gets the
                // same position in every language as long as the same settings exist.
                foreach (var tb in question.TranslatableQuestionSettings.Where(x => x.Language == language && x.QuestionSettingDefinition.Exclusive &&
                    x.QuestionSettingDefinition.Type != QuestionTypeSettingType.SingleTable)) // need to skip SingleTable as its already added in above function call gridWrapper.Columns
                {
                    questionTranslatableSettings.Add(new QuestionTranslatableSetting
                    {
                        Question = question,
                        Position = position++,
                        Language = tb.Language,
                        Name = tb.QuestionSettingDefinition.Name,
                        Value = tb.Text,
                        Exclusive = true
                    });
                }
            }
        }

        /// <summary>
        /// Builds this question's flat list from card settings, then attaches its variable settings
        /// to a single holder entry that ExportGeneralQuestion reads.
        /// </summary>
        private void CreateFlatListTranslatableSettings(IQuestion question)
        {
            questionTranslatableSettings = new List<QuestionTranslatableSetting>();
            string language = string.Empty;
            IQuestionSettingDefinition questionSettingDefinition = null;
            int position = 0;
            // The sort groups entries by language and definition, with Id order inside a group, so
            // the position below is the entry's index within its group.
            foreach (var tb in question.TranslatableQuestionSettings.OrderBy(x => x.Language).ThenBy(x => x.QuestionSettingDefinitionId).ThenBy(x => x.Id))
            {
                // The position restarts at each new definition or language.
                if (questionSettingDefinition == null || questionSettingDefinition.Id != tb.QuestionSettingDefinitionId || language != tb.Language)
                {
                    questionSettingDefinition = tb.QuestionSettingDefinition;
                    language = tb.Language;
                    position = 0;
                }
                // only card settings with a text are flattened here
                if (tb.QuestionSettingDefinition.Type == QuestionTypeSettingType.Card && !string.IsNullOrEmpty(tb.Text))
                {
                    // An exclusive card setting keeps its definition name; others get a one-based
                    // index, e.g. "CARD_2_Caption". Import parses that name back into a position.
                    string name = tb.QuestionSettingDefinition.Exclusive ? tb.QuestionSettingDefinition.Name : string.Format("{0}_{1}_{2}", KEY_CARD, position + 1, tb.QuestionSettingDefinition.Name);
                    questionTranslatableSettings.Add(new QuestionTranslatableSetting
                    {
                        Question = question,
                        Position = position + 1,
                        Language = tb.Language,
                        Name = name,
                        Value = tb.Text,
                        Exclusive = tb.QuestionSettingDefinition.Exclusive
                    });
                }
                // The position advances for skipped entries too, so an entry's index counts every
                // entry before it. For example, with three Caption entries where the second is
                // empty, the names are CARD_1_Caption and CARD_3_Caption.
                position++;
            }

            // Variable settings are attached to the first card entry of this question, or to a new
            // holder with no name, which the settings export leaves out because it skips unnamed
            // entries.
            QuestionTranslatableSetting tableSetting = questionTranslatableSettings.FirstOrDefault(x => x.Question != null && x.Question.Id == question.Id);
            if (tableSetting == null)
            {
                tableSetting = new QuestionTranslatableSetting()
                {
                    Position = 0,
                    Question = question
                };
                questionTranslatableSettings.Add(tableSetting);
            }

            foreach (var variable in question.Variables)
            {
                string variableKey = GetVariableKeyByQuestionType(question);

                foreach (var tb in variable.TranslatableVariableSettings.OrderBy(x => x.Language).ThenBy(x => x.VariableSettingDefinitionId).ThenBy(x => x.Id))
                {
                    // Keys look like "VARIABLE_Q1_Label"; image-area and drill-down questions use
                    // AREA or DROPDOWN as the prefix, which ExtractVariable splits back into the
                    // variable and setting names.
                    string key = string.Format("{0}_{1}_{2}", variableKey, variable.Name, tb.VariableSettingDefinition.Name);
                    tableSetting.VariableSettings.Add(new VariableTranslatableSetting { Name = key, VariableSettingDefinition = tb.VariableSettingDefinition, Language = tb.Language, Value = tb.Text });
                }
            }
        }
        /// <summary>
        /// Writes the exclusive settings first, then the choices, then each variable's settings and
        /// choices, then the non-exclusive card settings; import does not depend on this order
        /// except that choice setting rows follow their choice.
        /// </summary>
        private void ExportGeneralQuestion(DataTable result, IQuestion question)
        {
            ExportQuestionTranslatableSettings(result, question, questionTranslatableSettings.Where(x => x.Exclusive));

            var choiceLists = question.Variables.Where(v => v.ChoiceList != null).Select(v => v.ChoiceList).Distinct();
            // A single distinct choice list is exported once under plain CHOICE, which import
            // reads through the question's first variable that has a choice list.
            if (choiceLists.Count() == 1)
            {
                ExportChoices(result, choiceLists.First(), KEY_CHOICE, question.Name);
            }

            int variableCount = question.Variables.Count();
            string variableKey = GetVariableKeyByQuestionType(question);

            var questionTranslatable = questionTranslatableSettings.FirstOrDefault(x => x.Question.Id == question.Id);

            // Variables of type Other are not exported; the rest are exported in Id order.
            foreach (var variable in question.Variables.Where(x => x.VariableTypeEnum != VariableType.Other).OrderBy(x => x.Id))
            {
                string variableKeyName = string.Format("{0}_{1}", variableKey, variable.Name);

                if (questionTranslatable != null)
                {
                    // The trailing underscore keeps variable Q1 from also matching settings of
                    // Q10.
                    ExportVariableTranslatableSettings(result, question, questionTranslatable.VariableSettings.Where(x => x.Name.StartsWith(variableKeyName + "_")));
                }

                if (variable.ChoiceList != null && choiceLists.Count() > 1)
                {
                    // only export variable level choices if variables have different choice lists
                    ExportChoices(result, variable.ChoiceList, variableKeyName + "_" + KEY_CHOICE, question.Name);
                }
            }

            ExportQuestionTranslatableSettings(result, question, questionTranslatableSettings.Where(x => !x.Exclusive));
        }

        /// <summary>
        /// The settings passed in decide which names get rows and in what order. Values are looked
        /// up by name and language in the whole flat list, so only the first entry with that name
        /// counts for each language.
        /// </summary>
        private void ExportQuestionTranslatableSettings(DataTable result, IQuestion question, IEnumerable<QuestionTranslatableSetting> settings)
        {
            var exportingCustomQuestion = question.Type.Name.Equals("CustomQuestion");

            // Groups sort with non-exclusive settings first, then by name; each group becomes one
            // row, or several for split content.
            foreach (var group in settings.Where(cts => !string.IsNullOrEmpty(cts.Name)).GroupBy(cts => new { cts.Position, cts.Name, cts.Exclusive }).OrderBy(g => g.Key.Exclusive).ThenBy(g => g.Key.Name).Select(g => new { g.Key.Name }))
            {
                // Only a custom question's Content setting is measured for splitting; every other
                // setting gets maxLength 1 and so exactly one row.
                int maxLength = exportingCustomQuestion && group.Name.Equals("Content") ? questionTranslatableSettings.Where(x => x.Name == group.Name).Max(x => x.Value.Length) : 1; // get maximum length of string out of all avaiable languages for current question
                bool mustSplit = maxLength >= MAX_CELL_CONTENT;
                // Same chunking as question text: a 70000-character Content gives one Content row
                // and two MORE rows, which import appends through ImportContinuationOfPreviousRow.
                for (int i = 0; i <= maxLength;)
                {
                    AddRowValues((lang) =>
                    {
                        var customSetting = questionTranslatableSettings.FirstOrDefault(x => x.Name == group.Name && x.Language == lang);

                        if (customSetting == null)
                        {
                            return string.Empty;
                        }
                        if (mustSplit)
                        {
                            return customSetting.Value.Substring(i, Math.Min(MAX_CELL_CONTENT, customSetting.Value.Length - i));
                        }
                        return customSetting.Value;
                    });

                    AddRow(result, question.Name, i == 0 ? group.Name : KEY_MORE, string.Empty, values);
                    i += MAX_CELL_CONTENT;
                }
            }
        }

        /// <summary>
        /// Writes one row per distinct setting name, with each language taken from the entry of
        /// that name and language.
        /// </summary>
        private void ExportVariableTranslatableSettings(DataTable result, IQuestion question, IEnumerable<VariableTranslatableSetting> settings)
        {
            foreach (var settingName in settings.GroupBy(vts => vts.Name).Select(g => g.Key))
            {
                AddRowValues((lang) =>
                {
                    var setting = settings.FirstOrDefault(x => x.Name == settingName && x.Language == lang);

                    if (setting == null)
                    {
                        return string.Empty;
                    }
                    return setting.Value;
                });

                AddRow(result, question.Name, settingName, string.Empty, values);
            }
        }

        private void ExportGrid(DataTable result, IQuestion question)
        {
            // The default-language wrapper only lists rows and columns; the values come from the
            // per-language entries built before.
            GridWrapper gridWrapper = new GridWrapper(new DefaultControlDataProvider(question, defaultLanguage));

            // Question-level settings are written first, leaving out entries whose names start
            // with ROW or COLUMN.
            ExportQuestionTranslatableSettings(result, question, questionTranslatableSettings.Where(x => !(x.Name.StartsWith(KEY_ROW) || x.Name.StartsWith(KEY_COLUMN))));

            foreach (Row row in gridWrapper.Rows)
            {
                // The trailing underscore keeps "ROW_1_" from also matching "ROW_10_".
                ExportQuestionTranslatableSettings(result, question, questionTranslatableSettings.Where(s => s.Name.StartsWith(string.Format("{0}_{1}_", KEY_ROW, row.Position + 1))));
            }
            foreach (Column column in gridWrapper.Columns)
            {
                ExportQuestionTranslatableSettings(result, question, questionTranslatableSettings.Where(s => s.Name.StartsWith(string.Format("{0}_{1}_", KEY_COLUMN, column.Position + 1))));

                if (column is ChoiceVariableColumn)
                {
                    if (column.ChoiceListId.HasValue)
                    {
                        // A column's choice list is looked up among the version's lists first,
                        // then among the lists of the question's variables.
                        IChoiceList choiceList = version.ChoiceLists.FirstOrDefault(x => x.Id == column.ChoiceListId.Value);
                        if (choiceList == null)
                        {
                            choiceList = question.Variables.FirstOrDefault(x => x.ChoiceList?.Id == column.ChoiceListId)?.ChoiceList;
                        }

                        if (choiceList != null)
                        {
                            // Exported under "COLUMN_n_CHOICE"; on import that row sets the choice
                            // list through ExtractProperty and is then handled as a grid choice
                            // row.
                            ExportChoices(result, choiceList, string.Format("{0}_{1}_{2}", KEY_COLUMN, column.Position + 1, KEY_CHOICE), question.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one row per choice, then one row per distinct setting of that choice keyed
        /// "{key}_{name}"; import attaches those setting rows to the choice written just before
        /// them.
        /// </summary>
        private void ExportChoices(DataTable result, IChoiceList choiceList, string key, string questionName)
        {
            foreach (IChoice choice in choiceList.Choices)
            {
                AddRowValues((lang) =>
                {
                    var text = choice.Texts.FirstOrDefault(x => x.Language == lang);
                    if (text == null)
                    {
                        return string.Empty;
                    }
                    return text.Text;
                });

                if (string.IsNullOrEmpty(choice.Value)) // in case of drop down
                {
                    // A choice with an empty value cannot be found by value on import, so its Id
                    // is "$CH_" plus its position.
                    AddRow(result, questionName, key, string.Format("{0}{1}", KEY_EMPTY_CHOICE, choice.Position), values);
                }
                else
                {
                    AddRow(result, questionName, key, choice.Value, values);
                }

                foreach (string name in choice.TranslatableChoiceSettings.Select(x => x.Name).Distinct())
                {
                    AddRowValues((lang) =>
                    {
                        var text = choice.TranslatableChoiceSettings.FirstOrDefault(x => x.Name == name && x.Language == lang);
                        if (text == null)
                        {
                            return string.Empty;
                        }
                        return text.Text;
                    });

                    string exportKey = string.Format("{0}_{1}", key, name);
                    // Setting rows carry the raw choice value as Id, which is empty for such
                    // choices; import uses the current choice for these rows and does not read the
                    // Id.
                    AddRow(result, questionName, exportKey, choice.Value, values);
                }
            }
        }

        private void ExportMessages(DataTable result)
        {
            // Every message definition gets a row, sorted by name, whether or not it has any text.
            foreach (IMessageCode em in errorDefinitions.OrderBy(x => x.Name))
            {
                AddRowValues((lang) => GetErrorMessageText(em, lang));
                AddRow(result, KEY_ERROR_MESSAGE, em.Name, string.Empty, values);
            }
        }

        /// <summary>
        /// Looks up the text in three places: the questionnaire's own message text, then the
        /// default message text, then the resource string "TranslateMessage_{Name}Message".
        /// </summary>
        private string GetErrorMessageText(IMessageCode errorMessage, string language)
        {
            ILocalizableText translationText = questionnaireErrorMessages.FirstOrDefault(x => x.ErrorMessageId == errorMessage.Id && x.Language == language);

            if (translationText == null && defaultMessages != null && defaultMessages.Count() > 0) //System messages, because 5601 and 5604 can't return an Error, because the error does not exist.
            {
                translationText = defaultMessages.FirstOrDefault(x => x.ErrorMessageId == errorMessage.Id && x.Language == language);
            }

            string text = string.Empty;
            if (translationText != null)
            {
                text = translationText.Text;
            }
            else if (resourceSets.ContainsKey(language) && resourceSets[language] != null)  // this happens for messages that don't show up on the lines above (from the database), namely two pipes text boxes
            {
                // GetString can return null for a missing key; AddRowValues then keeps null and
                // does not fall back to the default language.
                text = resourceSets[language].GetString(string.Format("TranslateMessage_{0}Message", errorMessage.Name));
            }

            return text;
        }

        /// <summary>
        /// Uses the same block filter and "Block_{name}" keys as Initialize, so every exported
        /// theme key is accepted on import.
        /// </summary>
        private void ExportLookAndFeel(DataTable result)
        {
            ExportLookAndFeel(result, version.Theme, "Default");
            foreach (IBlock block in version.Blocks.Where(b => b.Version == version.Version && !b.UseDefaultTheme && b.Theme != null && b.Theme.Version == version.Version))
            {
                ExportLookAndFeel(result, block.Theme, string.Format("Block_{0}", block.Name));
            }
        }

        private void ExportLookAndFeel(DataTable result, ITheme theme, string themeName)
        {
            IEnumerable<IThemeText> themeTexts = theme.ThemeTexts;
            // Only texts in the exported languages are considered.
            themeTexts = themeTexts.Where(x => languages.Contains(x.Language));

            // Every theme default text gets a row for each theme, sorted by name, with the theme
            // key as Id.
            foreach (IThemeDefaultText themeDefaultText in themeDefaultTexts.OrderBy(x => x.Name))
            {
                AddRowValues((lang) =>
                {
                    var localizableText = themeTexts.Where(x => x.ThemeDefaultTextId == themeDefaultText.Id && x.Language == lang).FirstOrDefault();
                    return GetLookAndFeelText(localizableText, themeDefaultText, lang);
                });

                AddRow(result, KEY_LOOK_AND_FEEL, themeDefaultText.Name, themeName, values);
            }
        }

        /// <summary>
        /// A stored text is truncated to MAX_CELL_CONTENT characters; when no stored text exists,
        /// the resource "TranslateTheme_{Name}Text" is used, except for Url texts, which stay
        /// empty.
        /// </summary>
        private string GetLookAndFeelText(ILocalizableText localizableText, IThemeDefaultText tdt, string language)
        {
            string text = string.Empty;
            if (localizableText != null)
            {
                text = localizableText.Text.Length > MAX_CELL_CONTENT ? localizableText.Text.Substring(0, MAX_CELL_CONTENT) : localizableText.Text;
            }
            else if (tdt.TypeEnum != ThemeDefaultTextType.Url && resourceSets.ContainsKey(language) && resourceSets[language] != null) // Url TDT was never translated before
            {
                text = resourceSets[language].GetString(string.Format("TranslateTheme_{0}Text", tdt.Name));
            }
            return text;
        }

        private void ExportShortcuts(DataTable result)
        {
            // The Id cell holds the shortcut's position, which ImportLookAndFeelTexts matches
            // exactly.
            foreach (IShortcut shortcut in shortcuts.OrderBy(x => x.Position))
            {
                AddRowValues((lang) =>
                {
                    // SingleOrDefault throws if a shortcut has more than one text for a language.
                    var text = shortcut.ButtonTexts.SingleOrDefault(x => x.Language == lang);
                    if (text == null)
                    {
                        return string.Empty;
                    }
                    return text.Text;
                });

                AddRow(result, KEY_LOOK_AND_FEEL, KEY_SHORTCUT, shortcut.Position, values);
            }
        }
        /// <summary>
        /// Chooses the prefix for variable keys: AREA for image-area questions, DROPDOWN for
        /// drill-down questions, and VARIABLE for everything else. Import recognizes all three as
        /// variable properties.
        /// </summary>
        private string GetVariableKeyByQuestionType(IQuestion question)
        {
            string variableKey = KEY_VARIABLE;
            switch (question.Type.Name)
            {
                case "ImageAreaEvaluator": {   variableKey = KEY_AREA; break;  }
                case "DrillDown": { variableKey = KEY_DROPDOWN; break; }
            }
            return variableKey;
        }

        #endregion Export

        /// <summary>
        /// Result of parsing a Property cell. Valid starts true, so a name that is never parsed
        /// stays valid with no position.
        /// </summary>
        private class IndexedProperty
        {
            public IndexedProperty()
            {
                Valid = true;
            }

            /// <summary>
            /// Two forms are accepted. "TYPE_n_name" with a positive n gives type TYPE, position n
            /// and the rest as name, e.g. "ROW_2_Images_1" gives ROW, 2, "Images_1". A two-part
            /// name is swapped, e.g. "CHOICE_Image" gives name CHOICE and type Image. Anything else
            /// stays invalid.
            /// </summary>
            public void Extract(string property)
            {
                Valid = false;
                var array = property.Split(new char[] { '_' });
                var arrayPos = array.Count() >= 3 ? array[1] : "";

                int pos = 0;
                if (int.TryParse(arrayPos, out pos) && pos > 0)
                {
                    Position = pos;
                    PropertyType = array[0];
                    Name = (string.Join("_", array.Skip(2)));
                    Valid = true;
                }
                // For export/import of Mobile settings on Single question enabled but type not selected on Web Control.
                else if (array.Count() == 2 && pos == 0)
                {
                    // Position is set to 0 here, so Position.HasValue is true for two-part names.
                    Position = pos;
                    PropertyType = array[1];
                    Name = (array[0]);
                    Valid = true;
                }
            }

            /// <summary>
            /// Parses "PREFIX_variable_setting", where the variable name may contain underscores,
            /// e.g. "VARIABLE_Q1_a_Label" gives variable "Q1_a" and type Label. The current
            /// variable is reused when its name matches; otherwise it is searched for, ignoring
            /// case.
            /// </summary>
            public IVariable ExtractVariable(IQuestion question, IVariable variable, string property)
            {
                IVariable currentVariable = null;
                Valid = false;
                var array = property.Split(new char[] { '_' });
                if (array.Count() >= 3)
                {
                    Name = array[0];
                    PropertyType = array.Last();
                    string variableName = string.Join("_", array.Skip(1).Take(array.Count() - 2));

                    if (variable != null && variable.Name.Equals(variableName, StringComparison.OrdinalIgnoreCase))
                    {
                        Valid = true;
                        currentVariable = variable;
                    }
                    else
                    {
                        currentVariable = question.Variables.FirstOrDefault(x => x.Name.Equals(variableName, StringComparison.OrdinalIgnoreCase));

                        // Valid only when a variable was found; fewer than three parts leave it
                        // invalid and return null.
                        Valid = currentVariable != null;
                    }
                }

                return currentVariable;
            }

            public string PropertyType { get; set; }

            public int? Position { get; set; }

            public string Name { get; set; }

            public bool Valid { get; set; }
        }

        /// <summary>
        /// Used two ways: on export as a flat name/value entry, and on import as a holder for a
        /// question's column-setting values at one position and language, which are serialized
        /// later.
        /// </summary>
        private class QuestionTranslatableSetting
        {
            public int Position
            {
                get;
                set;
            }
            public string Language
            {
                get;
                set;
            }
            public string Name
            {
                get;
                set;
            }
            public string Value
            {
                get;
                set;
            }
            public bool Exclusive
            {
                get;
                set;
            }
            public IQuestion Question
            {
                get;
                set;
            }
            public IQuestionSettingDefinition QuestionSettingDefinition
            {
                get;
                set;
            }
            public Dictionary<string, string> Values
            {
                get;
                set;
            }
            public IList<VariableTranslatableSetting> VariableSettings
            {
                get;
                set;
            }

            /// <summary>
            /// Export entries use this constructor; it leaves Values null, so AddValue only works
            /// on entries created by the import constructor.
            /// </summary>
            public QuestionTranslatableSetting()
            {
                VariableSettings = new List<VariableTranslatableSetting>();
            }

            /// <summary>
            /// Import entries start with one property value; more properties at the same position
            /// and language are added through AddValue.
            /// </summary>
            public QuestionTranslatableSetting(int position, string language, IQuestion question, IQuestionSettingDefinition questionSettingDefinition, string property, string value, bool exclusive)
            {
                Position = position;
                Language = language;
                Exclusive = exclusive;
                Question = question;
                QuestionSettingDefinition = questionSettingDefinition;
                Values = new Dictionary<string, string> { { property, value } };

                VariableSettings = new List<VariableTranslatableSetting>();
            }

            /// <summary>
            /// Dictionary.Add throws when the same property appears twice for one question,
            /// position and language.
            /// </summary>
            public void AddValue(string property, string value)
            {
                Values.Add(property, value);
            }
        }

        /// <summary>
        /// A flat variable setting for export, named "{prefix}_{variable}_{setting}" and kept on
        /// the holder entry built by CreateFlatListTranslatableSettings.
        /// </summary>
        private class VariableTranslatableSetting
        {
            public string Name
            {
                get;
                set;
            }
            public string Language
            {
                get;
                set;
            }
            public string Value
            {
                get;
                set;
            }
            public IVariableSettingDefinition VariableSettingDefinition
            {
                get;
                set;
            }

            public VariableTranslatableSetting()
            {

            }
            public VariableTranslatableSetting(string name, string language, IVariableSettingDefinition variableSettingDefinition, string value)
            {
                Name = name;
                Language = language;
                VariableSettingDefinition = variableSettingDefinition;
                Value = value;
            }
        }
    }
}
