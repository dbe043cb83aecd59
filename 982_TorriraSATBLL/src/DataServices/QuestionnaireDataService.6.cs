/*
 * Applies imported questionnaire settings, one name/value pair at a time, to whichever block,
 * question, variable, grid column or grid row is currently being built, reading shared fields such
 * as currentBlock, currentQuestion, currentVariable and currentGrid that the caller must set
 * before each call. Most importers match the setting name without regard to case, parse the value
 * into the type the target expects, and silently skip names they don't know or values that fail to
 * parse. Settings that name other questions or variables are not resolved here; they are queued in
 * questionnaireUseQuestionSettings, questionnaireUseVariableSettings or
 * questionnaireVariableListSettings for a later pass once everything they could refer to exists.
 * CAPI respondent columns and survey custom properties are written straight through
 * DataContext.Current.Survey, keyed by questionnaireId.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using static Evsano.API.SurveyControls.WebControlSettings;
using Evsano.Data;
using Evsano.Model;
using Evsano.Utilities;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using LookupTable = Evsano.Model.ClientDatabase.LookupTable;

namespace Torrira.SAT.BLL.DataServices
{
    /// <summary>
    /// Not a facade because it isn't an Entity.
    /// Data transfer object for survey questionnaire files.
    /// </summary>
    public partial class QuestionnaireDataService
    {
        /// <summary>
        /// Writes one CAPI respondent column per call, matching calls to columns by a running
        /// position counter, so the calls must arrive in column order starting from position 0.
        /// </summary>
        private void ImportCAPIRespondentColumn(string title, string variable)
        {
            Evsano.API.Survey.OfflineRespondentColumnDTO surveyProperty = null;
            // The first call of an import, at position 0, clears the questionnaire's offline
            // respondent columns before any column is written.
            if (currentCAPIRespondentColumnPosition == 0)
            {
                DataContext.Current.Survey.ClearOfflineRespondentColumn(questionnaireId);
            }
            // An existing column with the same position is looked for in capiRespondentColumns; a
            // null or empty list means every column is added as new.
            if (capiRespondentColumns.Value != null && capiRespondentColumns.Value.Count() > 0)
            {
                surveyProperty = capiRespondentColumns.Value.FirstOrDefault(c => c.Position == currentCAPIRespondentColumnPosition);
            }

            // A match keeps its Id and only has its title and variable replaced; otherwise a new
            // column is added with just those two values.
            if (surveyProperty != null)
            {
                surveyProperty.Title = title;
                surveyProperty.Variable = variable;
                DataContext.Current.Survey.UpdateOfflineRespondentColumn(questionnaireId, surveyProperty.Id, surveyProperty);
            }
            else
            {
                DataContext.Current.Survey.AddOfflineRespondentColumn(questionnaireId, new Evsano.API.Survey.OfflineRespondentColumnDTO
                {
                    Title = title,
                    Variable = variable
                });
            }
            // Advances the counter so the next call targets the next position, for example 0, then
            // 1, then 2 for three imported columns.
            currentCAPIRespondentColumnPosition++;
        }

        /// <summary>
        /// The setting name comes from the caller, while the value is always read from the fifth
        /// cell (index 4) of the row.
        /// </summary>
        private void ImportSurveyProperty(DataRow row, string settingName)
        {
            var settingValue = row.ItemArray.ElementAt(4).ToString();
            // Passed as a one-element array, so each call adds or updates a single custom property
            // definition, matched by name, for the current user.
            DataContext.Current.Survey.AddOrUpdateSurveyCustomPropertyDefinitionsByName(questionnaireId, new[]
            {
                new Evsano.API.Survey.SurveyPropertyDTO
                {
                    Name = settingName,
                    Value = settingValue
                }
            }, UserId);
        }

        /// <summary>
        /// Applies one setting to currentBlock; names are lower-cased before matching, and any name
        /// not listed falls into the empty default and is ignored.
        /// </summary>
        private void ImportBlockSetting(string settingName, string settingValue)
        {
            switch (settingName.ToLower())
            {
                case "autopagebreak":
                    SetBlockSetting<bool>(settingValue, currentBlock, b => b.AutoPageBreakAfterQuestion);
                    break;

                case "autoadvance":
                    SetBlockSetting<bool>(settingValue, currentBlock, b => b.AutoAdvance);
                    break;

                case "description":
                    currentBlock.Description = settingValue;
                    break;

                case "displayshortcuts":
                    SetBlockSetting<bool>(settingValue, currentBlock, b => b.DisplayShortcuts);
                    break;

                case "usedefaulttheme":
                    // The old value is captured first so a change can be told apart from a
                    // repeated value.
                    var oldUseDefaultTheme = currentBlock.UseDefaultTheme;
                    SetBlockSetting<bool>(settingValue, currentBlock, b => b.UseDefaultTheme);
                    // A new theme is created only when the flag flips from true to false, giving
                    // the block its own theme named after the block and copied from the
                    // questionnaire version's theme for all questionnaire languages; going from
                    // false to true leaves the block's current Theme untouched.
                    if (oldUseDefaultTheme != currentBlock.UseDefaultTheme && !currentBlock.UseDefaultTheme)
                    {
                        var parentTheme = context.QuestionnaireVersion.Theme;
                        ITheme theme = context.Themes.CreateTheme(currentBlock.Name, context.UserId);
                        theme.CopyFromTheme(parentTheme, currentBlock.Questionnaire.Languages, language);
                        currentBlock.Theme = theme;
                    }
                    break;

                case "enablelooping":
                    SetBlockSetting<bool>(settingValue, currentBlock, b => b.EnableLooping);
                    break;

                case "maxloopsize":
                    SetBlockSetting<int>(settingValue, currentBlock, b => b.MaxLoopSize);
                    // Clamps the loop size to at least 1, so an imported 0 or -3 becomes 1.
                    if (currentBlock.MaxLoopSize < 1)
                        currentBlock.MaxLoopSize = 1;
                    break;
                case "issection":
                    SetBlockSetting<bool>(settingValue, currentBlock, b => b.IsSection);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// An ordered if/else chain in which the first matching branch wins, so the Slider-specific
        /// and type-specific branches must stay above the generic fallback at the end.
        /// </summary>
        private void ImportQuestionSetting(string settingName, string settingValue)
        {
            // Specific codition for Slider Question when importing.
            if (currentQuestion.Type.Name == "Slider" && settingName.Equals("Type", StringComparison.OrdinalIgnoreCase))
            {
                // For Slider questions the Type setting decides whether the current variable
                // becomes a choice or open-end variable instead of being stored as a plain
                // setting.
                ImportSliderType(settingValue);
            }
            // Reserving the final job for 'StyleId' setting in Slider Question.
            else if (currentQuestion.Type.Name == "Slider" && settingName.Equals("StyleId", StringComparison.OrdinalIgnoreCase))
            {
                // Slider StyleId is queued with a placeholder in place of a referenced question
                // name and a String setting type, so it is applied in the later pass instead of
                // now.
                questionnaireUseQuestionSettings.Add(new UseQuestionSettings(currentQuestion.Name, "*NOT_A_USE_QUESTION*", settingName, settingValue, UseQuestionSettings.SettingType.String));
            }
            else if (settingName.Equals("AnswerRequired", StringComparison.OrdinalIgnoreCase))
            {
                SetQuestionSetting<AnswerRequired>(settingValue, currentQuestion, (q) => q.AnswerRequired);
            }
            else if (settingName.Equals("Active", StringComparison.OrdinalIgnoreCase))
            {
                SetQuestionSetting<bool>(settingValue, currentQuestion, (q) => q.Active);
            }
            else if (settingName.Equals("Title", StringComparison.OrdinalIgnoreCase))
            {
                currentQuestion.SetTitle(language, settingValue);
            }
            else if (settingName.Equals("ShortText", StringComparison.OrdinalIgnoreCase))
            {
                currentQuestion.SetShortText(language, settingValue);
            }
            else if (settingName.Equals("UseSameChoicesAs", StringComparison.OrdinalIgnoreCase))
            {
                // Postpone setting UseSameChoicesAs until all questions have been imported.
                questionnaireUseQuestionSettings.Add(new UseQuestionSettings(currentQuestion.Name, settingValue));
            }
            else if (randomizationPatternQuestionSettings.Contains(settingName, StringComparer.OrdinalIgnoreCase))
            {
                // In the Xml file, the different question types have a RandomizationPattern setting that is a string,
                // a custom enum.
                RandomizationPattern randomizationPattern;
                // Both conditions must hold: the text must parse to a RandomizationPattern,
                // ignoring case, and the question type must define the setting; otherwise the
                // setting is dropped.
                if (Enum.TryParse<RandomizationPattern>(settingValue, ignoreCase: true, result: out randomizationPattern)
                    && currentQuestion.Type.GetSettingDefinition(settingName) != null)
                {
                    // Stored as the enum's byte value rather than its name.
                    context.Questions.SetSetting<byte>(currentQuestion, settingName, (byte)randomizationPattern);
                }
            }
            else if (settingName.Equals("RandomizationSynchronizedQuestionId", StringComparison.OrdinalIgnoreCase) ||
                settingName.Equals("VariableRandomizationSyncQuestionId", StringComparison.OrdinalIgnoreCase) ||
                settingName.Equals("ColumnRandomizationSyncQuestionId", StringComparison.OrdinalIgnoreCase) ||
                settingName.Equals("RowRandomizationSyncQuestionId", StringComparison.OrdinalIgnoreCase))
            {
                // Synchronization settings name another question, which may not be imported yet,
                // so they are queued with the referenced name and an empty value for resolution as
                // a QuestionId.
                questionnaireUseQuestionSettings.Add(new UseQuestionSettings(currentQuestion.Name, settingValue, settingName, String.Empty, UseQuestionSettings.SettingType.QuestionId));
            }
            else if ((settingName.Equals("MinValue", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("MaxValue", StringComparison.OrdinalIgnoreCase))
                && (currentQuestionType.Name == "DateTimeAnswer" || currentQuestionType.Name == "NumericAnswer"))
            {
                ImportMinMaxSetting(settingName, settingValue);
            }
            else if (settingName.Equals("EliminateChoicesIfVariablesAnswered", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("EliminateChoicesIfVariablesNotAnswered", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("RowEliminationIfVariablesAnswered", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("RowEliminationIfVariablesNotAnswered", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("ColumnEliminationIfVariablesAnswered", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("ColumnEliminationIfVariablesNotAnswered", StringComparison.OrdinalIgnoreCase))
            {
                // Elimination variable lists are queued together with the current question so the
                // listed variables can be resolved after import.
                questionnaireVariableListSettings.Add(new VariableListSettings(currentQuestion, settingName, settingValue));
            }
            else if (currentQuestionType.Name.Equals("CustomQuestion") && settingName.Equals("Content"))
            {
                context.Questions.SetTranslatableSetting<string>(currentQuestion, language, settingName, settingValue);
                // The content is stored in the current language first and then scanned for the
                // variables the custom question needs.
                CreateCustomQuestionVariables(settingValue);
            }
            else if (currentQuestionType.Name.Equals("RespondentMetaData"))
            {
                var variableName = GetUniqueVariableName(settingValue);
                var variable = context.Variables.CreateVariable(currentQuestion, VariableType.OpenEnd, variableName, VariableDataType.Number, false);
                context.Questions.SetSetting<string>(currentQuestion, settingName, variableName);
                AddVariable(variableName, variable);
            }
            else if (currentQuestionType.Name.Equals("Timer")
                && ( settingName.Equals("FirstClickVariableName", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("LastClickVariableName", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("ClickCountVariableName", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("TotalTimeVariableName", StringComparison.OrdinalIgnoreCase)))
            {
                // Each of the four timer names gets its own open-end number variable, named from
                // the imported value made unique.
                var variableName = GetUniqueVariableName(settingValue);
                var variable = context.Variables.CreateVariable(currentQuestion, VariableType.OpenEnd, variableName, VariableDataType.Number, false);
                context.Questions.SetSetting<string>(currentQuestion, settingName, variableName);
                AddVariable(variableName, variable);
            }
            else if (settingName.Equals("FeedbackVariable", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("PromotersVariable", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("PassivesVariable", StringComparison.OrdinalIgnoreCase)
                || settingName.Equals("DetractorsVariable", StringComparison.OrdinalIgnoreCase))
            {
                // Unlike the timer and metadata variables, these are continuous number variables
                // that also have HasOpenEnd set to true.
                var variableName = GetUniqueVariableName(settingValue);
                var variable = context.Variables.CreateVariable(currentQuestion, VariableType.Continuous, variableName, VariableDataType.Number, false);
                variable.HasOpenEnd = true;
                context.Questions.SetSetting<string>(currentQuestion, settingName, variableName);
                AddVariable(variableName, variable);
            }
            else if (currentQuestionType.Name.Equals("LookupTable") && settingName.Equals("Name"))
            {
                // The table name is always stored; the LookupTable setting holding the table Id is
                // added only when a table with that name is found.
                context.Questions.SetSetting<string>(currentQuestion, settingName, settingValue);
                LookupTable lookupTable = DataContext.Current.LookupTables.GetLookupTable(settingValue);
                if (lookupTable != null)
                {
                    currentQuestion.AddSetting(currentQuestion.Type.GetSettingDefinition("LookupTable"), lookupTable.Id.ToString());
                }
            }
            else if (currentQuestionType.Name.Equals("AutoComplete") && settingName.Equals("InvalidAsOpenEnd"))
            {
                // The same value is applied both as the current variable's HasOpenEnd flag and as
                // a raw string setting on the question.
                SetEntitySetting<IVariable, bool>(settingValue, currentVariable, q => q.HasOpenEnd);
                context.Questions.SetSetting<string>(currentQuestion, settingName, settingValue);
            }
            else
            {
                // Fallback: a name the question type doesn't define, or one IsInternalSetting
                // flags, is skipped.
                IQuestionSettingDefinition settingDefinition = currentQuestion.Type.GetSettingDefinition(settingName);
                if (settingDefinition != null && !IsInternalSetting(settingDefinition))
                {
                    // Translatable definitions store the value under the current import language;
                    // the rest store one value for all languages.
                    if (settingDefinition.Translatable)
                    {
                        context.Questions.SetTranslatableSetting<string>(currentQuestion, language, settingName, settingValue);
                    }
                    else
                    {
                        context.Questions.SetSetting<string>(currentQuestion, settingName, settingValue);
                    }
                }
            }
        }

        /// <summary>
        /// Applies one setting to currentVariable; names with no variable setting definition are
        /// ignored.
        /// </summary>
        private void ImportVariableSetting(string settingName, string settingValue)
        {
            // The imported name GroupLabel is renamed to Group before the definition lookup, so it
            // is stored under Group.
            if (settingName.Equals("GroupLabel", StringComparison.OrdinalIgnoreCase))
            {
                settingName = "Group";
            }
            var settingDefinition = context.Variables.GetSettingDefinition(settingName);
            if (settingDefinition != null)
            {
                if (settingDefinition.Translatable)
                {
                    context.Variables.SetTranslatableSetting(currentVariable, language, settingName, settingValue);
                }
                else
                {
                    // These two Equals calls are ordinal and case-sensitive, so a name in other
                    // casing goes to the plain string branch.
                    if (settingName.Equals("RandomizationPattern"))
                    {
                        RandomizationPattern randomizationPattern;
                        // An unparseable pattern is dropped; a valid one is stored as its byte
                        // value.
                        if (Enum.TryParse<RandomizationPattern>(settingValue, ignoreCase: true, result: out randomizationPattern))
                        {
                            context.Variables.SetSetting<byte>(currentVariable, settingName, (byte)randomizationPattern);
                        }
                    }
                    else if (settingName.Equals("RandomizationSynchronizedQuestionId"))
                    {
                        // The referenced question may not exist yet, so the setting is queued with
                        // the value upper-cased.
                        questionnaireUseVariableSettings.Add(new UseVariableSettings(currentVariable, settingName, settingValue.ToUpper()));
                    }
                    else
                    {
                        context.Variables.SetSetting<string>(currentVariable, settingName, settingValue);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a MinValue/MaxValue string can be stored as is, queued as a variable
        /// reference, or dropped.
        /// </summary>
        private void ImportMinMaxSetting(string settingName, string settingValue)
        {
            // We now support using variables within MinValue, and MaxValue
            // Since Date questions accept string values within MinValue and MaxValue,
            // We need to check if a TodayValue string was used.
            // If so, we add the value anyway as the server can handle it.
            // If the value is enclosed in square brackets, we create a corresponding UseQuestionSettings
            // and will create the setting afterwards once we know all variables exist.
            var isDateQuestion = currentQuestionType.Name == "DateTimeAnswer";
            // Checked only inside the later parse step, where it lets decimal values through for
            // numeric questions.
            var isNumericQuestion = currentQuestionType.Name == "NumericAnswer";
            // Needs at least three characters, so "[AGE]" counts as a variable reference but "[]"
            // does not.
            var isVariableNameSyntax = settingValue.Length > 2 && settingValue.StartsWith("[") && settingValue.EndsWith("]");
            // The answer type is read only for date questions and is empty for numeric ones.
            var answerType = isDateQuestion ? currentQuestion.GetSetting<string>("Type") : string.Empty;
            // True only for date questions whose Type is DateTime, Date or Time; those values are
            // then checked against a format instead of as a day count.
            var isMinMaxNotUsingDateTime = isDateQuestion && (answerType == "DateTime" || answerType == "Date" || answerType == "Time");
            var isTodayValue = settingValue.Equals("TodayValue", StringComparison.OrdinalIgnoreCase);
            var format = string.Empty;

            // Picks the format from the question's own settings; for DateTime it is the date
            // format and time format joined by one space.
            if (isMinMaxNotUsingDateTime)
            {
                switch (answerType)
                {
                    case "Date":
                        format = currentQuestion.GetSetting<string>("DateFormat");
                        break;

                    case "Time":
                        format = currentQuestion.GetSetting<string>("TimeFormat");
                        break;

                    case "DateTime":
                        {
                            format = string.Format("{0} {1}", currentQuestion.GetSetting<string>("DateFormat"), currentQuestion.GetSetting<string>("TimeFormat"));
                        }
                        break;

                    default:
                        break;
                }
            }

            // A bracketed value is queued with the brackets stripped, for example "[AGE]" gives
            // the variable name "AGE", along with the full original text, and nothing else is
            // checked.
            if (isVariableNameSyntax)
            {
                questionnaireUseQuestionSettings.Add(new UseQuestionSettings(currentQuestion.Name, settingValue.Substring(1, settingValue.Length - 2), settingName, settingValue, UseQuestionSettings.SettingType.Variable));
                return;
            }

            // If value is Date,
            // Try to parse in different format
            // If it is an invalid date (e.g. February 31), it will return false and not create the setting.
            bool isMinMaxValueValid;
            // An integer is accepted outright unless the question uses a date format, where it is
            // treated as a day count or plain number.
            if (isMinMaxNotUsingDateTime || !Int32.TryParse(settingValue, out var dateInDays))
            {
                // For a numeric question, "12.5" fails the integer parse but passes this
                // invariant-culture decimal parse, so it is valid.
                if (isNumericQuestion && Decimal.TryParse(settingValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var decimalValue))
                {
                    isMinMaxValueValid = true;
                }
                else if (isMinMaxNotUsingDateTime)
                {
                    // With no format a general invariant-culture parse is tried; with a format the
                    // text must match it exactly, so an impossible day under "yyyy-MM-dd" fails
                    // and the setting is not created.
                    isMinMaxValueValid = (string.IsNullOrEmpty(format) && DateTime.TryParse(settingValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
                        || DateTime.TryParseExact(settingValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
                }
                else
                {
                    isMinMaxValueValid = false;
                }
            }
            else
            {
                // Can be a numeric value or a valid date in days.
                isMinMaxValueValid = true;
            }
            // TodayValue is stored even though it parses as neither a number nor a date.
            if (isMinMaxValueValid || isTodayValue)
            {
                // NOTE: This is just to make sure that we're not setting anything stupid.
                context.Questions.SetSetting<string>(currentQuestion, settingName, settingValue);
            }
        }

        /// <summary>
        /// Turns the slider's current variable into a choice or open-end variable depending on the
        /// Type text.
        /// </summary>
        private void ImportSliderType(string settingValue)
        {
            // Only text equal to the Choice enum name, ignoring case, gives 0; null or any other
            // text gives 1.
            var number = settingValue != null && settingValue.Equals(VariableType.Choice.ToString(), StringComparison.OrdinalIgnoreCase) ? 0 : 1;

            // 0 represents Choice Type
            // 1 represents other type
            if (number == 0)
            {
                currentVariable.VariableType = (byte)VariableType.Choice;
                currentVariable.DataType = (byte)VariableDataType.Number;

                // Only a choice slider needs a choice list
                currentChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
                currentVariable.ChoiceList = currentChoiceList;
            }
            else
            {
                currentVariable.VariableType = (byte)VariableType.OpenEnd;
                currentVariable.DataType = (byte)VariableDataType.Text;
                // Both the shared currentChoiceList and the variable's list are cleared, so later
                // choice rows have no list to fill.
                currentChoiceList = null;
                currentVariable.ChoiceList = null;
            }
        }

        /// <summary>
        /// Applies one setting to the last column of currentGrid; Last() requires the grid to have
        /// at least one column.
        /// </summary>
        private void ImportColumnSetting(string settingName, string settingValue)
        {
            // Last works only because the column is the last column the user has added at this stage.
            var column = currentGrid.Columns.Last();
            int intValue = 0;
            bool booleanValue;
            CasingConstraint caseMode;

            // Names are lower-cased before matching; most cases also check the column type and
            // that the value parses, and skip the setting otherwise.
            switch (settingName.ToLower())
            {
                case "answerrequired":
                    // Only VariableColumn instances carry AnswerRequired; other columns ignore the
                    // setting.
                    if (column is VariableColumn && bool.TryParse(settingValue, out booleanValue))
                    {
                        ((VariableColumn)column).AnswerRequired = booleanValue;
                    }
                    break;

                case "fixed":
                    // Fixed maps to RandomizationDisabled: a fixed column is kept out of
                    // randomization.
                    if (bool.TryParse(settingValue, out booleanValue) && column is VariableColumn)
                    {
                        ((VariableColumn)column).RandomizationDisabled = booleanValue;
                    }
                    break;

                case "width":
                    // Width is stored as raw text with no check.
                    column.Width = settingValue;
                    break;

                case "color":
                    // Colors failing Html.IsColorValid are dropped, keeping the column's current
                    // color.
                    if (Html.IsColorValid(settingValue))
                    {
                        column.WebColor = settingValue;
                    }
                    break;

                case "customerrormessage":
                    ImportColumnTranslatableSetting(column, settingName, settingValue);
                    break;

                case "controlwidth":
                    ImportColumnTypeSetting(column, settingName, settingValue);
                    break;

                case "size":
                    ImportColumnTypeSetting(column, settingName, settingValue);
                    break;

                case "casemode":
                    // NEW: Server-side CaseMode setting, was only client-side before.
                    if (column.ColumnType == ColumnType.Text && Enum.TryParse<CasingConstraint>(settingValue, ignoreCase: true, result: out caseMode))
                    {
                        // Text columns only; the case mode is stored as the enum's byte value.
                        ImportColumnTypeSetting(column, settingName, (byte)caseMode);
                    }
                    break;

                case "validationmask":
                    if (column.ColumnType == ColumnType.Text)
                    {
                        ImportColumnTypeSetting(column, settingName, settingValue);
                    }
                    break;

                case "maxanswerlength":
                    if (column.ColumnType == ColumnType.Text)
                    {
                        ImportColumnTypeSetting(column, settingName, settingValue);
                    }
                    break;

                case "minrequiredanswers":
                    // Minimum and maximum counts apply only to checkbox and image-selector columns
                    // and are stored as ints.
                    if ((column.ColumnType == ColumnType.CheckBox || column.ColumnType == ColumnType.ImageSelector) && int.TryParse(settingValue, out intValue))
                    {
                        ImportColumnTypeSetting(column, settingName, intValue);
                    }
                    break;

                case "maxallowedanswers":
                    if ((column.ColumnType == ColumnType.CheckBox || column.ColumnType == ColumnType.ImageSelector) && int.TryParse(settingValue, out intValue))
                    {
                        ImportColumnTypeSetting(column, settingName, intValue);
                    }
                    break;

                case "imageheight":
                case "imagewidth":
                    // Number of trailing characters to strip before validation: 1 for "%", 2 for
                    // "px", 0 otherwise; for "50px" the check parses "50".
                    var imageSettingValueUnit = settingValue.Contains("%") ? 1 : settingValue.Contains("px") ? 2 : 0;
                    var imageSettingValue = settingValue.Substring(0, settingValue.Length - imageSettingValueUnit);

                    if (column.ColumnType == ColumnType.ImageSelector && int.TryParse(imageSettingValue, out intValue))
                    {
                        // The stripped number is used only for the check; the original text with
                        // its unit, such as "50px", is what gets stored.
                        ImportColumnTypeSetting(column, settingName, settingValue);
                    }
                    break;

                case "vartype":
                    VariableType varType;
                    // Any column type accepts VarType; it is stored under the key "VarType" as the
                    // enum's byte value.
                    if (Enum.TryParse<VariableType>(settingValue, ignoreCase: true, out varType))
                    {
                        // new setting, the VarType setting was not taken into account before
                        ImportColumnTypeSetting(column, "VarType", (byte)varType);
                    }
                    break;

                case "rightlabel":
                case "leftlabel":
                    if (column.ColumnType == ColumnType.NumericAnswer || column.ColumnType == ColumnType.Text || column.ColumnType == ColumnType.Slider)
                    {
                        ImportColumnTranslatableSetting(column, settingName, settingValue);
                    }
                    break;

                case "minvalue":
                case "maxvalue":
                    if (column.ColumnType == ColumnType.NumericAnswer || column.ColumnType == ColumnType.Slider || column.ColumnType == ColumnType.StarRating)
                    {
                        ImportColumnTypeSetting(column, settingName, settingValue);
                    }
                    break;

                case "numberofdecimals":
                    if (column.ColumnType == ColumnType.Slider)
                    {
                        ImportColumnTypeSetting(column, settingName, settingValue);
                    }
                    break;

                case "autoformatting":
                    if (column.ColumnType == ColumnType.Slider && bool.TryParse(settingValue, out booleanValue))
                    {
                        ImportColumnTypeSetting(column, settingName, booleanValue);
                    }
                    break;

                case "defaultvalue":
                    decimal decimalValue;
                    // The default value is parsed with the current culture and stored as a
                    // decimal, for numeric and slider columns only.
                    if ((column.ColumnType == ColumnType.NumericAnswer || column.ColumnType == ColumnType.Slider) && decimal.TryParse(settingValue, out decimalValue))
                    {
                        ImportColumnTypeSetting(column, settingName, decimalValue);
                    }
                    break;

                case "noanswervalue":
                    if (column.ColumnType == ColumnType.NumericAnswer && int.TryParse(settingValue, out intValue))
                    {
                        ImportColumnTypeSetting(column, settingName, intValue);
                    }
                    break;

                case "displaynoanswer":
                    if (column.ColumnType == ColumnType.NumericAnswer && bool.TryParse(settingValue, out booleanValue))
                    {
                        ImportColumnTypeSetting(column, settingName, booleanValue);
                    }
                    break;

                case "cursorposition":
                case "showcurrentvalue":
                    if (column.ColumnType == ColumnType.NumericAnswer)
                    {
                        ImportColumnTypeSetting(column, settingName, settingValue);
                    }
                    break;

                case "styleid":
                    if (column.ColumnType == ColumnType.NumericAnswer)
                    {
                        var styleId = 0;
                        // The style id must be an int that matches an existing question type
                        // style; it is stored as the original string.
                        if (int.TryParse(settingValue, out styleId) && context.QuestionTypeStyles.GetById(styleId) != null)
                            ImportColumnTypeSetting(column, settingName, settingValue);
                    }
                    break;

                case "selectvaluelabel":
                case "noanswerlabel":
                    if (column.ColumnType == ColumnType.NumericAnswer)
                    {
                        ImportColumnTranslatableSetting(column, settingName, settingValue);
                    }
                    break;

                case "lowerboundnotfulfilledmessage":
                case "upperboundnotfulfilledmessage":
                    // These messages depend on the question type, RunningTotal, rather than on the
                    // column type.
                    if (currentQuestion.Type.Name == "RunningTotal")
                    {
                        ImportColumnTranslatableSetting(column, settingName, settingValue);
                    }
                    break;

                case "splitstarin":
                    if (column.ColumnType == ColumnType.StarRating && int.TryParse(settingValue, out intValue))
                    {
                        ImportColumnTypeSetting(column, settingName, intValue);
                    }
                    break;

                case "clearratingurl":
                case "imageurl":
                case "selectedimageurl":
                case "highlightedimageurl":
                case "clearratinghoverimageurl":
                    if (column.ColumnType == ColumnType.StarRating)
                    {
                        ImportColumnTranslatableSetting(column, settingName, settingValue);
                    }
                    break;

                case "eliminatechoicesifvariablesanswered":
                case "eliminatechoicesifvariablesnotanswered":
                case "eliminationexcludedfields":
                    // Elimination settings apply only to hybrid grid columns that show choices:
                    // checkbox, search, drop-down list or image selector.
                    if (currentQuestion.Type.Name == "HybridGrid" && (column.ColumnType == ColumnType.CheckBox || column.ColumnType == ColumnType.Search || column.ColumnType == ColumnType.DropDownList || column.ColumnType == ColumnType.ImageSelector))
                    {
                        ImportColumnTypeSetting(column, settingName, settingValue);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The first value for a name wins; later duplicates for the same column are ignored.
        /// </summary>
        private void ImportColumnTypeSetting(Column columnSetting, string settingName, object settingValue)
        {
            if (!columnSetting.TypeSettings.ContainsKey(settingName))
                columnSetting.TypeSettings.Add(settingName, settingValue);
        }

        /// <summary>
        /// Same first-value-wins rule, for the translatable settings of the column.
        /// </summary>
        private void ImportColumnTranslatableSetting(Column columnSetting, string settingName, string settingValue)
        {
            if (!columnSetting.TranslatableSettings.ContainsKey(settingName))
                columnSetting.TranslatableSettings.Add(settingName, settingValue);
        }

        /// <summary>
        /// Applies one setting to the last row of currentGrid, checking label prefixes and open-end
        /// names before the plain switch.
        /// </summary>
        private void ImportRowSetting(string settingName, string settingValue)
        {
            // LastOrDefault gives null for a grid with no rows; the type checks in the label and
            // open-end branches are false for null.
            var row = currentGrid.Rows.LastOrDefault();

            // Labels_ settings go only to title or text rows; the full setting name is passed
            // through to SetLabel.
            if (settingName.StartsWith("Labels_", StringComparison.InvariantCultureIgnoreCase))
            {
                if (row is TitleRow)
                    ((TitleRow)row).SetLabel(settingName, settingValue);
                else if (row is TextRow)
                    ((TextRow)row).SetLabel(settingName, settingValue);
            }
            else if (gridOpenEndSettings.Any(s => settingName.Equals(s, StringComparison.InvariantCultureIgnoreCase)))
            {
                // Open-end settings apply only to variable rows and merge into the row's existing
                // open end.
                if (row is VariableRow)
                {
                    // The default open-end name is the upper-cased question name plus "_OE" and
                    // the row count, so the third row of question q5 gives "Q5_OE3"; it is passed
                    // as a delegate rather than built here.
                    row.OpenEnd = ImportGridOpenEndSettings(row.OpenEnd, settingName, settingValue, () => String.Format("{0}_OE{1}", currentQuestion.Name.ToUpperInvariant(), currentGrid.Rows.Count()));
                }
            }
            else
            {
                bool booleanValue;
                // Names are lower-cased; a value that fails to parse ends its case early, and
                // names not listed match no case and are ignored.
                switch (settingName.ToLower())
                {
                    case "fixed":
                        if (!bool.TryParse(settingValue, out booleanValue))
                            break;
                        // Fixed is stored under RandomizationDisabled, as with columns.
                        row.SetRowSettingValue<bool>("RandomizationDisabled", booleanValue);
                        break;

                    case "rightlabel":
                        row.RightLabel = settingValue;
                        break;

                    case "mergecells":
                        if (!bool.TryParse(settingValue, out booleanValue))
                            break;
                        row.SetRowSettingValue<bool>("MergeCells", booleanValue);
                        break;

                    case "mergeleftlabel":
                        if (!bool.TryParse(settingValue, out booleanValue))
                            break;
                        row.SetRowSettingValue<bool>("MergeLeftLabel", booleanValue);
                        break;

                    case "mergerightlabel":
                        if (!bool.TryParse(settingValue, out booleanValue))
                            break;
                        row.SetRowSettingValue<bool>("MergeRightLabel", booleanValue);
                        break;

                    case "color":
                        if (!Html.IsColorValid(settingValue))
                            break;
                        // Invalid colors are skipped; valid ones are stored under WebColor.
                        row.SetRowSettingValue<string>("WebColor", settingValue);
                        break;

                    case "usechoicetexts":
                        if (!bool.TryParse(settingValue, out booleanValue))
                            break;
                        row.SetRowSettingValue<bool>("UseChoiceTexts", booleanValue);
                        break;

                    case "answerrequired":
                        // Only variable rows carry AnswerRequired.
                        if (row is VariableRow && bool.TryParse(settingValue, out booleanValue))
                        {
                            ((VariableRow)row).AnswerRequired = booleanValue;
                        }
                        break;

                    case "openendrowlabel":
                        row.OpenEndRowLabel = settingValue;
                        break;
                }
            }
        }
    }
}
