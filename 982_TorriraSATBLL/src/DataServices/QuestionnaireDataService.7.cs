/*
 * Imports spreadsheet-style rows (DataRow) into the questionnaire model held by context: choice
 * and grid open-end settings, grid rows and columns, continuation text, custom-question variables,
 * randomization groups, languages and shortcuts. The methods share cursor fields rather than
 * passing state, chiefly currentQuestion, currentChoice, currentChoiceList, currentGrid,
 * currentRandomization, previousItem and language, so the order rows arrive in matters. A column
 * resets the choice cursors, a variable-names row labels the grid row added just before it, and
 * randomization parameter rows change the most recently created randomization. Across these
 * methods, column 2 of a row carries text, column 3 a type or approach and column 4 a value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Torrira.Resources;
using Evsano.API.Enums;
using Evsano.API.Interfaces;
using Evsano.Resources;
using Evsano.Utilities;
using static Evsano.Utilities.Html;
using MelviVio.Web.Controls.Grids;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireDataService
    {
        /// <summary>
        /// Applies one named setting to a grid choice's open-end object and returns it, never null.
        /// When sourceOpenEnd is null a default object is built, and only then is newVariableName
        /// invoked to name it. Names are matched case-insensitively, and a name not listed below
        /// returns the object unchanged.
        /// </summary>
        private OpenEndSettings ImportGridOpenEndSettings(OpenEndSettings sourceOpenEnd, string settingName, string settingValue, Func<string> newVariableName)
        {
            OpenEndSettings openEnd = sourceOpenEnd ?? new OpenEndSettings()
            {
                AnswerCode = "0",
                EnforceOpenEnd = true,
                Height = "",
                Width = "",
                Size = "",
                Lines = 1,
                MaxLength = null,
                MinLength = null,
                VariableName = newVariableName(),
            };
            // Each parse-based case breaks on a failed parse, so a bad value leaves the earlier
            // value in place rather than resetting it.
            switch (settingName.ToLower())
            {
                case "openendtype":
                case "type":
                    GridOpenEndType type;
                    // The type is parsed ignoring case, so "none" and "None" both work.
                    if (!Enum.TryParse(settingValue, true, out type))
                        break;
                    openEnd.TypeEnum = type;

                    //Create a variable only if it's an open end
                    if (openEnd.TypeEnum == GridOpenEndType.None)
                        break;

                    // The stored name is passed through GetUniqueVariableName, and the name
                    // actually given to the created variable is written back, so
                    // openEnd.VariableName always matches a registered variable.
                    var opv = context.Variables.CreateVariable(currentQuestion, VariableType.Normal, GetUniqueVariableName(openEnd.VariableName), VariableDataType.Text);

                    //By default, every open-end has an other-specify variable. I can't control the variable type so I'll set it here
                    opv.HasOpenEnd = true;
                    openEnd.VariableName = opv.Name;
                    // Registering the variable under its final name is what lets a later
                    // openendvariable row find it with GetVariable.
                    AddVariable(opv.Name, opv);
                    break;
                case "openendvariable":
                    // A rename only takes effect after a type row has registered the variable, and
                    // it is skipped when the requested name is already in use.
                    var ooVar = GetVariable(openEnd.VariableName);
                    if (VariableExists(settingValue) || ooVar == null)
                        break;
                    var oldName = openEnd.VariableName;
                    ooVar.Name = settingValue;
                    openEnd.VariableName = settingValue;
                    // The old key is removed before the new one is added, which keeps the name
                    // lookup in step with the variable's new Name.
                    RemoveVariable(oldName);
                    AddVariable(ooVar.Name, ooVar);
                    break;
                case "openendanswercode":
                    openEnd.AnswerCode = settingValue;
                    break;
                case "enforceopenend":
                    bool eoe = true;
                    if (!bool.TryParse(settingValue, out eoe))
                        break;
                    openEnd.EnforceOpenEnd = eoe;
                    break;
                case "openendheight":
                    openEnd.Height = settingValue;
                    break;
                case "openendwidth":
                    openEnd.Width = settingValue;
                    break;
                case "openendsize":
                    openEnd.Size = settingValue;
                    break;
                case "openendlines":
                    int lines = 0;
                    if (!int.TryParse(settingValue, out lines))
                        break;
                    openEnd.Lines = lines;
                    break;
                case "maxopenendlength":
                    int maxOpenendLength = 0;
                    if (!int.TryParse(settingValue, out maxOpenendLength))
                        break;
                    openEnd.MaxLength = maxOpenendLength;
                    break;
                case "minopenendlength":
                    int minOpenendLength = 0;
                    if (!int.TryParse(settingValue, out minOpenendLength))
                        break;
                    openEnd.MinLength = minOpenendLength;
                    break;
                case "displayifdisableinstead":
                    bool displayIfDisableInstead = true;
                    if (bool.TryParse(settingValue, out displayIfDisableInstead))
                        openEnd.DisplayIfDisableInstead = displayIfDisableInstead;
                    break;
            }


            return openEnd;
        }

        /// <summary>
        /// Routes one setting of the current choice to the right place. On grid questions, open-end
        /// names go into an OpenEndSettings object and OpenEndColumnLabel is stored per language.
        /// Every other case goes through the switch, and unknown names are kept only when
        /// allowedChoiceSettings lists them.
        /// </summary>
        private void ImportChoiceSetting(string settingName, string settingValue)
        {
            if (currentQuestionIsGridQuestion
                && gridOpenEndSettings.Any(s => settingName.Equals(s, StringComparison.InvariantCultureIgnoreCase)))
            {
                // The setting may be null on the first open-end row for this choice.
                // ImportGridOpenEndSettings then creates it, which is why the result is written
                // back below.
                var openEnd = currentChoice.GetSetting<OpenEndSettings>("OpenEnd");
                // For question "q5" and a choice at position 3, the default variable name becomes
                // "Q5_C3_OE".
                openEnd = ImportGridOpenEndSettings(openEnd, settingName, settingValue,
                    () => string.Format("{0}_C{1}_OE", currentQuestion.Name.ToUpperInvariant(), currentChoice.Position));
                currentChoice.SetSetting<OpenEndSettings>("OpenEnd", openEnd);
            }
            else if (currentQuestionIsGridQuestion && settingName.Equals("OpenEndColumnLabel", StringComparison.OrdinalIgnoreCase))
            {
                currentChoice.SetTranslatableSetting(language, "OpenEndColumnLabel", settingValue);
            }
            else
            {
                switch (settingName.ToLower())
                {
                    case "openendtype":
                    case "type":
                        SetChoiceSetting<OpenEndType>(settingValue, currentChoice, c => c.OpenEnd);
                        break;
                    case "maxopenendlength":
                        SetChoiceSetting<int?>(settingValue, currentChoice, c => c.OpenEndMaxLength);
                        break;
                    case "minopenendlength":
                        SetChoiceSetting<int?>(settingValue, currentChoice, c => c.OpenEndMinLength);
                        break;
                    case "openendheight":
                        currentChoice.OpenEndHeight = settingValue;
                        break;
                    case "openendwidth":
                        currentChoice.OpenEndWidth = settingValue;
                        break;
                    case "openendsize":
                        currentChoice.OpenEndSize = settingValue;
                        break;
                    case "openendlines":
                        SetChoiceSetting<int?>(settingValue, currentChoice, c => c.OpenEndLines);
                        break;
                    case "displayopenendonlywhenselected":
                        SetChoiceSetting<bool?>(settingValue, currentChoice, c => c.OpenEndDisplayWhenSelected);
                        break;
                    case "enforceopenend":
                        SetChoiceSetting<bool?>(settingValue, currentChoice, c => c.EnforceOpenEnd);
                        break;
                    case "visible":
                        SetChoiceSetting<bool>(settingValue, currentChoice, c => c.Visible);
                        break;
                    case "exclusive":
                        SetChoiceSetting<bool>(settingValue, currentChoice, c => c.Exclusive);
                        break;
                    case "fixed":
                        SetChoiceSetting<bool>(settingValue, currentChoice, c => c.Fixed);
                        break;
                    case "default":
                        // A HybridGrid takes its kind from the type of its last column, so the
                        // Default flag follows the column currently being imported.
                        var grid = currentQuestionType.Name == "HybridGrid" && currentGrid != null && currentGrid.Columns.Count > 0
                                    ? currentGrid.Columns.Last().ColumnType.ToString()
                                    : currentQuestionType.Name;

                        bool gridChoice = grid == "ChoiceGrid" || grid == "ImageChoiceGrid" ||
                                    grid == "CheckBox" || grid == "ImageSelector" || grid == "ImageAreaSelector"
                                    || grid == "DrillDown" || grid == "TextHighlighter" || grid == "HeatMap";

                        bool singleChoice = grid == "RadioButton" || grid == "DropDownList" || grid == "Slider"
                                            || grid == "ImageAreaEvaluator" || grid == "AutoComplete";

                        // Multi-select kinds always accept Default. Single-select kinds accept it
                        // only while no choice in the list is Default yet, so for a RadioButton
                        // the first Default row wins and later ones are ignored. Any other kind
                        // ignores Default.
                        if (!gridChoice && (!singleChoice || currentChoiceList.Choices.Where(c => c.Default).FirstOrDefault() != null))
                            break;

                        SetChoiceSetting<bool>(settingValue, currentChoice, c => c.Default);
                        break;
                    case "disablecolumns":
                        SetChoiceDisabledColumns(settingName, settingValue);
                        break;
                    case "imageurl":
                        currentChoice.SetTranslatableSetting(language, settingName, settingValue);
                        break;
                    case "color":
                        // Values that Html.IsColorValid rejects are dropped silently, and the
                        // previous color is kept.
                        if (!Html.IsColorValid(settingValue))
                            break;
                        currentChoice.SetSetting<string>(settingName, settingValue);
                        break;
                    default:
                        // The match ignores case but stores settingName as written in the row, so
                        // the stored key keeps the row's spelling.
                        if (allowedChoiceSettings.Any(s => settingName.Equals(s, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            currentChoice.SetSetting<string>(settingName, settingValue);
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Handles a row that continues the item before it, using previousItem to decide what to
        /// extend. Question text gets column 2 appended and is then reformatted as HTML as a whole.
        /// </summary>
        private void ImportContinuationOfPreviousRow(DataRow row, string settingName)
        {
            if (previousItem == QuestionnaireServiceKey.QUESTION)
            {
                if (currentQuestion == null) return;

                var newContent = string.Concat(currentQuestion.GetText(language), row.ItemArray.ElementAt(2).ToString());
                newContent = FormatInputTextInValidHTML(newContent);
                currentQuestion.SetText(language, newContent);
            }
            else if (previousItem == QuestionnaireServiceKey.SETTING)
            {
                // Of the continued settings, only the Content of a CustomQuestion is extended,
                // from column 4; continuations of other settings are ignored.
                if (currentQuestionType.Name.Equals("CustomQuestion") && settingName.Equals("Content"))
                {
                    var newContent = string.Concat(currentQuestion.GetTranslatableSetting<string>(language, settingName), row.ItemArray.ElementAt(4).ToString());
                    context.Questions.SetTranslatableSetting<string>(currentQuestion, language, settingName, newContent);
                    // The whole joined content is scanned again. Variables found on an earlier
                    // pass already exist, so CreateCustomQuestionVariables skips them and only
                    // names that are new in this piece are created.
                    CreateCustomQuestionVariables(newContent);
                }
            }
        }

        /// <summary>
        /// Parses a comma-separated list of column numbers into the choice setting. The list is
        /// saved only when every part parses. For "1,3" it stores [1,3]. For "1,x" the loop stops
        /// at "x" and nothing is stored.
        /// </summary>
        private void SetChoiceDisabledColumns(string settingName, string settingValue)
        {
            IList<int> disabledColumns = new List<int>();
            int value = 0;
            string[] splittedValue = settingValue.Split(',');
            // -1 doubles as the stop marker, so an entry that really is -1 also ends the loop and
            // discards the list.
            for (int i = 0; i != splittedValue.Count() && value != -1; i++)
            {
                if (int.TryParse(splittedValue[i], out value))
                {
                    disabledColumns.Add(value);
                }
                else
                {
                    value = -1;
                }
            }

            if (value != -1)
                currentChoice.SetSetting<IEnumerable<int>>(settingName, disabledColumns);
        }

        /// <summary>
        /// Creates questionnaire variables for the %NAME:CHOICE:OPENEND% tokens that follow input,
        /// textarea or option tags in custom HTML. The input type may be quoted or unquoted. For
        /// &lt;input type="radio"&gt;…%Q1:2:X% the groups are variable Q1, type radio, choice 2 and
        /// openend X.
        /// </summary>
        private void CreateCustomQuestionVariables(string content)
        {
            var htmlControlRegex = new Regex(@"<(input.*?type\s*=\s*(?:[""'](?<type>[^""']*?)[""']|(?<type>\S+))|textarea|option).*?%(?<variable>\w+):?(?<choice>\w*):?(?<openend>\w*)%", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var customVariables = this.ExtractCustomQuestionVariables(htmlControlRegex.Matches(content));
            foreach (var customVariable in customVariables)
            {
                // A match with an empty variable group cannot name a variable, so it is skipped.
                if (String.IsNullOrWhiteSpace(customVariable.Name))
                    continue;

                // A variable that already exists is left untouched, including its choices, so only
                // a variable's first appearance defines it.
                currentVariable = GetVariable(customVariable.Name);
                if (currentVariable == null)
                {
                    // Without choice tokens the variable is free text. With choices it is a Normal
                    // variable backed by a choice list.
                    if (customVariable.Choices == null)
                        currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Text, GetUniqueVariableName(customVariable.Name), VariableDataType.Text);
                    else
                        currentVariable = context.Variables.CreateVariable(currentQuestion, VariableType.Normal, GetUniqueVariableName(customVariable.Name), VariableDataType.Text);

                    //By default, every open-end has an other-specify variable. I can't control the variable type so I'll set it here
                    currentVariable.HasOpenEnd = false;

                    if (customVariable.Choices != null)
                    {
                        foreach (var customChoice in customVariable.Choices)
                        {
                            // The choice list is created lazily on the first choice, so variables
                            // that have no choices never get one.
                            if (currentVariable.ChoiceList == null)
                                currentVariable.ChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);

                            var newChoice = currentVariable.ChoiceList.GetByValue(customChoice.Value);
                            if (newChoice == null)
                                newChoice = currentVariable.ChoiceList.AddChoice(customChoice.Value, currentVariable.ChoiceList.Choices.Count() + 1);


                            if (customChoice.HasOpenEnd)
                            {
                                //This need to be set at the variable level. we probably don't need a select list for this case so I ll just mimic the behavior that the variable is for an open end
                                currentVariable.HasOpenEnd = true;
                                // Any choice with an open-end token marks the whole variable as
                                // having an open end, because the flag is held at the variable
                                // level.
                                newChoice.OpenEnd = OpenEndType.YesWithoutSelectableList;
                            }
                            else
                            {
                                newChoice.OpenEnd = OpenEndType.None;
                            }

                        }

                        // MaxMention is counted only for checkbox controls, so radio or option
                        // variables keep the variable's own value.
                        if (customVariable.MaxMention > 0)
                            currentVariable.MaxMention = customVariable.MaxMention;
                    }

                    AddVariable(currentVariable.Name, currentVariable);

                }
            }
        }

        /// <summary>
        /// Folds regex matches into one CustomVariable per name, compared ignoring case, with each
        /// distinct choice value kept once. Given checkbox matches %Q2:1%, %Q2:2% and %Q2:1:X%, the
        /// result is Q2 with choices 1 and 2, MaxMention 2, and choice 1 open-ended.
        /// </summary>
        private List<CustomVariable> ExtractCustomQuestionVariables(MatchCollection matches)
        {
            var customVariables = new List<CustomVariable>();
            foreach (Match match in matches)
            {
                string variableName = match.Groups["variable"].Value;
                string controlType = match.Groups["type"].Value;
                CustomVariable customVariable = customVariables.FirstOrDefault(v => v.Name.Equals(variableName, StringComparison.CurrentCultureIgnoreCase));
                if (customVariable == null)
                {
                    // The name is stored uppercased. The control type comes from the first match
                    // for the name, and textarea or option matches give an empty type.
                    customVariable = new CustomVariable
                    {
                        Name = variableName.ToUpper(),
                        ControlType = controlType,
                        MaxMention = 0
                    };
                    customVariables.Add(customVariable);
                }

                string choiceValue = match.Groups["choice"].Value;

                if (!string.IsNullOrWhiteSpace(choiceValue))
                {
                    if (customVariable.Choices == null)
                        customVariable.Choices = new List<CustomChoice>();

                    // Choice values are compared exactly and are case-sensitive, unlike variable
                    // names.
                    CustomChoice choice = customVariable.Choices.FirstOrDefault(c => c.Value == choiceValue);
                    if (choice == null)
                    {
                        choice = new CustomChoice
                        {
                            Value = choiceValue,
                            HasOpenEnd = !string.IsNullOrWhiteSpace(match.Groups["openend"].Value)
                        };

                        customVariable.Choices.Add(choice);

                        // MaxMention grows once per distinct checkbox choice, so repeated tokens
                        // for the same choice do not inflate it.
                        if (customVariable.ControlType.Equals("checkbox", StringComparison.CurrentCultureIgnoreCase))
                            customVariable.MaxMention++;
                    }
                    else
                    {
                        // A repeated choice takes its open-end flag from its latest match, so a
                        // later token without an open-end part clears an earlier one.
                        choice.HasOpenEnd = !string.IsNullOrWhiteSpace(match.Groups["openend"].Value);
                    }
                }
            }

            return customVariables;
        }

        /// <summary>
        /// Appends one grid row labelled with column 2. Its type comes from column 3, and Position
        /// is the zero-based count of rows before it.
        /// </summary>
        private void ImportRow(DataRow row)
        {
            var content = row.ItemArray.ElementAt(2).ToString();

            if (currentGrid.Rows == null)
                currentGrid.Rows = new List<Row>();

            var type = row.Field<string>(3);
            RowType rtype = RowType.Variable;
            // A type that fails to parse falls back to Text. Text has no case of its own, so
            // unparseable types, like Variable, become answer-required VariableRows.
            if (!Enum.TryParse(type, out rtype))
                rtype = RowType.Text;
            switch (rtype)
            {
                case RowType.Title:
                    currentGrid.Rows.Add(new TitleRow { LeftLabel = content, Position = currentGrid.Rows.Count() });
                    break;
                case RowType.ContainedResponseTable:
                    // ContainedResponseTable rows are built as TextRow, not as a dedicated row
                    // class.
                    currentGrid.Rows.Add(new TextRow { LeftLabel = content, Position = currentGrid.Rows.Count() });
                    break;
                default:
                    currentGrid.Rows.Add(new VariableRow { LeftLabel = content, Position = currentGrid.Rows.Count(), AnswerRequired = true });
                    break;
            }
        }

        /// <summary>
        /// Attaches the uppercased, comma-split names from column 1 to the most recently added grid
        /// row, so it must follow the matching ImportRow call. "q1,q2" becomes ["Q1","Q2"].
        /// </summary>
        private void ImportVariableNames(DataRow row)
        {
            var variableNames = row.ItemArray.ElementAt(1).ToString().ToUpper();
            if (string.IsNullOrEmpty(variableNames) || currentGrid.Rows == null || currentGrid.Rows.Count() <= 0)
                return;

            //The last row should be the variableRow we just added
            currentGrid.Rows.Last().SetRowSettingValue<string[]>("VariableNames", variableNames.Split(','));
        }

        /// <summary>
        /// Appends one grid column of the type in column 3. The type is adjusted by question type:
        /// RunningTotal forces RunningTotal, ChoiceGrid allows only choice column types and
        /// otherwise uses RadioButton, and any other grid turns Unknown into NumericAnswer.
        /// </summary>
        private void ImportColumn(DataRow row)
        {
            var content = row.ItemArray.ElementAt(2).ToString();
            ColumnType type;
            if (!Enum.TryParse(row.ItemArray.ElementAt(3).ToString(), out type))
                type = ColumnType.Unknown;

            // A ChoiceGrid gets a fresh column list on every call, so such a grid keeps only the
            // most recently imported column.
            if (currentGrid.Columns == null || currentQuestionType.Name == "ChoiceGrid")
                currentGrid.Columns = new List<Column>();

            switch (currentQuestionType.Name)
            {
                case "RunningTotal":
                    type = ColumnType.RunningTotal;
                    break;
                case "ChoiceGrid":
                    type = IsChoiceColumnType(type) ? type : ColumnType.RadioButton;
                    break;
                default:
                    if (type == ColumnType.Unknown)
                        type = ColumnType.NumericAnswer;
                    break;
            }

            var column = Column.FromType(type);
            column.Label = content;
            column.Position = currentGrid.Columns.Count();

            currentGrid.Columns.Add(column);

            // Clearing the cursors ends any choice list of the previous column. Only
            // choice-variable columns get a new list, which is paired with the column in
            // ChoiceListColumns.
            currentChoice = null;
            currentChoiceList = null;
            if (column is ChoiceVariableColumn)
            {
                currentChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);

                currentGrid.ChoiceListColumns.Add(new ColumnsWithChoiceList
                {
                    Column = currentGrid.Columns.Last(),
                    ChoiceList = currentChoiceList
                });
            }
        }

        /// <summary>
        /// Handles one randomization row. The four named parameter rows change currentRandomization
        /// and are ignored when it is null. Any other name is read as an optional "min-max" range
        /// with a pattern row that creates a new RandomizationData.
        /// </summary>
        private void ImportRandomizationCondition(DataRow row, string name, int? parentId, ref IList<RandomizationData> collection)
        {
            if (name.Equals("RandomizationGroupCount", StringComparison.InvariantCultureIgnoreCase))
            {
                int rgroupCount;
                if (currentRandomization != null && int.TryParse(row.ItemArray.ElementAt(4).ToString(), out rgroupCount))
                {
                    currentRandomization.GroupCount = rgroupCount;
                }
            }
            else if (name.Equals("RandomizationSeedAjustment", StringComparison.InvariantCultureIgnoreCase))
            {
                int rseedAjustment;
                if (currentRandomization != null && int.TryParse(row.ItemArray.ElementAt(4).ToString(), out rseedAjustment))
                {
                    currentRandomization.SeedAjustment = rseedAjustment;
                }                
            }
            else if (name.Equals("RandomizationStart", StringComparison.InvariantCultureIgnoreCase))
            {
                var rStartName = row.ItemArray.ElementAt(4).ToString();
                if (currentRandomization != null && !string.IsNullOrEmpty(rStartName))
                {
                    currentRandomization.StartName = rStartName;
                }
            }
            else if (name.Equals("RandomizationEnd", StringComparison.InvariantCultureIgnoreCase))
            {
                var rEndName = row.ItemArray.ElementAt(4).ToString();
                if (currentRandomization != null)
                {
                    currentRandomization.EndName = rEndName;
                }
            }
            else
            {
                // "3-7" gives min "3" and max "7". A name without exactly one dash gives no range,
                // and both bounds stay null.
                string[] range = name?.Split('-');
                var hasRange = range?.Length == 2 && true;
                var min = hasRange ? range?[0] : null;
                var max = hasRange ? range?[1] : null;
                var approach = row.ItemArray.ElementAt(3).ToString();
                var randomChildrenCount = row.ItemArray.ElementAt(4).ToString();

                RandomizationPattern type;
                int numChildrenForSometimes = 1;

                var isApproachValid = Enum.TryParse(approach, true, out type);
                // int.TryParse sets the count to 0 on failure, so the initial 1 is never kept.
                // Patterns other than AlwaysRandomStartToEnd then receive 0 when column 4 is not a
                // number.
                var isRandomChildrenCountValid = int.TryParse(randomChildrenCount, out numChildrenForSometimes);

                // AlwaysRandomStartToEnd needs a numeric child count in column 4, while every
                // other pattern needs only a valid approach name.
                if ((type != RandomizationPattern.AlwaysRandomStartToEnd && isApproachValid) || (type == RandomizationPattern.AlwaysRandomStartToEnd && isRandomChildrenCountValid))
                {
                    currentRandomization = new RandomizationData(type, min, max,
                    numChildrenForSometimes, parentId);
                    // collection is passed by ref, so a null list is created here and handed back
                    // to the caller.
                    collection = collection ?? new List<RandomizationData>();
                    collection.Add(currentRandomization);
                    // A parentId means the randomization belongs to a block, and the block is
                    // flagged as having randomizations.
                    if (parentId.HasValue)
                        currentBlockHasRandomizations = true;
                }                
            }
        }
        /// <summary>
        /// Adds a language the system recognises if the version lacks it, comparing names ignoring
        /// case. The language also becomes the survey default when column 4 reads "Default" in any
        /// case. Unrecognised languages are ignored.
        /// </summary>
        private void ImportLanguage(DataRow row, string language)
        {
            if (DataContext.System.IsValidLanguage(language))
            {
                var defaultLanguage = row.ItemArray.ElementAt(4).ToString();
                if (!context.QuestionnaireVersion.Languages.Any(x => x.Language.Equals(language, StringComparison.OrdinalIgnoreCase)))
                {
                    context.QuestionnaireVersion.AddLanguage(language);
                }

                if (!string.IsNullOrEmpty(defaultLanguage) && defaultLanguage.Equals("Default", StringComparison.OrdinalIgnoreCase))
                {
                    context.QuestionnaireVersion.SurveyOption.DefaultLanguage = language;
                }
            }
        }

        /// <summary>
        /// Adds a shortcut for a named block using the exit type in column 3, parsed ignoring case,
        /// and the label in column 4. The row is skipped when the block or type is unknown, and a
        /// block never gets a second shortcut.
        /// </summary>
        private void ImportShortcut(DataRow row, string blockName)
        {
            ShortcutExitToType shortcutToType;
            var shortcutType = row.ItemArray.ElementAt(3).ToString();

            IBlock selectedBlockShortcut = GetBlock(blockName);
            if (selectedBlockShortcut != null && Enum.TryParse(shortcutType, true, out shortcutToType))
            {
                if (context.Shortcuts.GetShortcutByBlock(selectedBlockShortcut.Id) == null)
                {
                    EnsureEntityPersisted(selectedBlockShortcut);
                    var shortcut = context.QuestionnaireVersion.SurveyOption.AddShortcut(selectedBlockShortcut.Id, shortcutToType, language, row.ItemArray.ElementAt(4).ToString());
                    // Position is the shortcut count minus one, as a string, so with three
                    // shortcuts listed it becomes "2".
                    shortcut.Position = (context.QuestionnaireVersion.SurveyOption.Shortcuts.Count() - 1).ToString();
                }
            }
        }
    }
}
