/*
 * Turns parts of an imported questionnaire definition into entities held by the instance's context
 * and version: skip-logic strings, action properties and selections, lookup filters, themes, block
 * randomizations, shortcuts, message texts, survey properties and respondent columns. Most import
 * methods resolve names to entity ids through lookups such as GetVariableByName, GetQuestionByName
 * and GetBlockByName. A reference resolves only if its entity can be found when the method runs;
 * otherwise it is skipped, or for questions kept as the raw name. The GetSettingValue and
 * Convert/Find helpers handle loosely typed values, falling back to a default or the input instead
 * of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.API.SurveyEngine;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.Data;
using Evsano.Model.SAT.Converters;
using Evsano.Resources;
using Newtonsoft.Json;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireJsonService
    {
        #region Conversion methods

        // Import old-style skip logic expressions and convert to new-style
        private void ImportSkipLogic(ISkipLogic logicEntity, string expression)
        {
            // A null entity is ignored; otherwise Syntax is cleared first, so an empty expression
            // or a single basic condition leaves the entity with empty Syntax.
            if (logicEntity == null)
                return;
            logicEntity.Syntax = string.Empty;
            if (string.IsNullOrWhiteSpace(expression))
                return;

            // New style
            if (expression.StartsWith("logic:adv;"))
            {
                // Advanced expressions are stored verbatim after removing the prefix, without
                // parsing them into conditions.
                logicEntity.SkipLogicSyntaxType = SkipLogicSyntaxType.Advanced;
                logicEntity.Syntax = expression.Replace("logic:adv;", string.Empty);
                return;
            }

            // Old style - basic
            logicEntity.SkipLogicSyntaxType = SkipLogicSyntaxType.Normal;
            

            // Example: "logic:basic;Q1 = 1 and Q2 = 2" becomes "Q1 = 1 and Q2 = 2", which is split
            // into "Q1 = 1" and "Q2 = 2". The separators are the lowercase literals " and " and "
            // or ", so other casings do not split.
            string syntax = expression.Replace("logic:basic;", string.Empty);
            string[] operators = new string[] { " and ", " or " };
            // Captures a word-character variable name, whitespace, one of the listed operators
            // (case-insensitive), and any remaining text as the value. "Q1 IS EMPTY" therefore
            // gives an empty value.
            Regex conditionRegex = new Regex(@"^(?<variable>\w+)\s(?<operator>(IS EMPTY|IS NOT EMPTY|CONTAINS|DOES NOT CONTAIN|=|!=|<|<=|>|>=)+)\s*(?<value>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Only parts containing a bracket are passed through CleanLogicCondition, so "(Q1 = 1"
            // becomes "Q1 = 1" and can match the condition regex.
            string[] conditionExpressions = syntax.Split(operators, StringSplitOptions.RemoveEmptyEntries).Select(c => (!c.Contains("(") && !c.Contains(")")) ? c.Trim() : CleanLogicCondition(c).Trim()).ToArray();

            // With several conditions, each condition's text in the syntax is replaced by its
            // 1-based position, and brackets and separators stay. "(Q1 = 1 and Q2 = 2)" becomes
            // "(1 and 2)", and the operator is set to Or.
            if (conditionExpressions.Count() > 1)
            {
                logicEntity.ConditionOperator = ConditionType.Or;
                for (int conditionCount = 0; conditionCount < conditionExpressions.Count(); conditionCount++)
                {
                    // Replacement runs in split order, so the number a condition gets matches the
                    // order in which AddCondition receives it below.
                    syntax = syntax.Replace(conditionExpressions[conditionCount], string.Format("{0}", conditionCount + 1));
                }
                logicEntity.Syntax = syntax;
            }
            else
            {
                // A single condition is marked And and keeps the empty Syntax set at the start.
                logicEntity.ConditionOperator = ConditionType.And;
            }

            foreach (string conditionExpression in conditionExpressions)
            {
                // Parts that fail the regex are dropped silently, so the numbered syntax can refer
                // to more positions than conditions were added.
                Match conditionMatch = conditionRegex.Match(conditionExpression);
                if (conditionMatch.Success)
                {
                    string operatorExpression = conditionMatch.Groups["operator"].Value.Trim().ToUpper();
                    // The operator is upper-cased before lookup in logicOperators; an operator
                    // missing from that map adds no condition.
                    if (!string.IsNullOrWhiteSpace(operatorExpression) && logicOperators.ContainsKey(operatorExpression))
                    {
                        // The variable may resolve to null; it is passed to AddCondition as
                        // returned.
                        IVariable variableEntity = GetVariableByName(conditionMatch.Groups["variable"].Value);
                        logicEntity.AddCondition(variableEntity, logicOperators[operatorExpression], conditionMatch.Groups["value"].Value);
                    }
                }
            }
        }

        /// <summary>
        /// Removes only unbalanced brackets and keeps matched pairs. Example: "(Q1 = 1" removes
        /// index 0; "Q2 = 2)" removes index 6; "(Q1 = (1))" is returned unchanged.
        /// </summary>
        private string CleanLogicCondition(string logicCondition)
        {
            StringBuilder cleanedCondition = new StringBuilder();
            Stack<int> openBracket = new Stack<int>();
            Stack<int> closeBracket = new Stack<int>();

            for (int i = 0; i < logicCondition.Length; i++)
            {
                if (logicCondition[i].Equals('('))
                {
                    // Each '(' is pushed and popped by the next ')', so indexes left on this stack
                    // at the end are opening brackets that were never closed.
                    openBracket.Push(i);
                }
                else if (logicCondition[i].Equals(')'))
                {
                    if (openBracket.Count > 0)
                    {
                        openBracket.Pop();
                    }
                    else
                    {
                        // A ')' with no pending '(' is recorded as an unmatched closing bracket.
                        closeBracket.Push(i);
                    }
                }
            }

            for (int i = 0; i < logicCondition.Length; i++)
            {
                // Second pass copies every character whose index is in neither stack, which drops
                // exactly the unmatched brackets.
                if (!openBracket.Contains(i) && !closeBracket.Contains(i))
                {
                    cleanedCondition.Append(logicCondition[i]);
                }
            }

            return cleanedCondition.ToString();
        }

        /// <summary>
        /// Maps imported action properties to what the action entity stores. Name references become
        /// id strings under an "...Id" key, and unknown keys are copied as strings. A null
        /// dictionary is ignored.
        /// </summary>
        private void ImportActionProperties(IQuestionAction actionEntity, IDictionary<string, object> properties)
        {
            if (properties == null)
                return;
            foreach (KeyValuePair<string, object> kvp in properties)
            {
                string kvpValue = kvp.Value?.ToString();
                switch (kvp.Key)
                {
                    case "Variable":
                        // When the variable name does not resolve, no property is set at all.
                        IVariable variableEntity = GetVariableByName(kvpValue);
                        if (variableEntity != null)
                            actionEntity.SetPropertyValue("VariableId", variableEntity.Id.ToString());
                        break;
                    case "Question":
                        // Unlike the variable keys, an unresolved question name is still stored as
                        // the raw text under the same key.
                        IQuestion questionEntity = GetQuestionByName(kvpValue);
                        if (questionEntity != null)
                            actionEntity.SetPropertyValue("Question", questionEntity.Id.ToString());
                        else
                            actionEntity.SetPropertyValue("Question", kvpValue);
                        break;
                    case "RequestResponseVariable":
                        IVariable requestedResponseVar = GetVariableByName(kvpValue);
                        if (requestedResponseVar != null)
                            actionEntity.SetPropertyValue("RequestResponseVariableId", requestedResponseVar.Id.ToString());
                        break;
                    case "RequestDurationVariable":
                        IVariable requestedDurationVar = GetVariableByName(kvpValue);
                        if (requestedDurationVar != null)
                            actionEntity.SetPropertyValue("RequestDurationVariableId", requestedDurationVar.Id.ToString());
                        break;
                    case "Block":
                        IBlock blockEntity = GetBlockByName(kvpValue);
                        if (blockEntity != null)
                            actionEntity.SetPropertyValue("BlockId", blockEntity.Id.ToString());
                        break;
                    case "ActionResultVariable":
                        IVariable actionResultVariable = GetVariableByName(kvpValue);
                        if (actionResultVariable != null)
                            actionEntity.SetPropertyValue("ActionResultVariableId", actionResultVariable.Id.ToString());
                        break;
                    case "RequestStatusCodeVariable":
                        IVariable statusCodeVariable = GetVariableByName(kvpValue);
                        if (statusCodeVariable != null)
                            actionEntity.SetPropertyValue("RequestStatusCodeVariableId", statusCodeVariable.Id.ToString());
                        break;
                    case "InputVariable":
                        IVariable inputVariable = GetVariableByName(kvpValue);
                        if (inputVariable != null)
                            actionEntity.SetPropertyValue("InputVariableId", inputVariable.Id.ToString());
                        break;
                    case "TargetVariable":
                        IVariable targetVariable = GetVariableByName(kvpValue);
                        if (targetVariable != null)
                            actionEntity.SetPropertyValue("TargetVariableId", targetVariable.Id.ToString());
                        break;
                    case "Status":
                        // Status is given as an enum member name and stored as its numeric byte
                        // value. A value that does not parse leaves Status unset.
                        DispositionCode dispositionCode;
                        if (Enum.TryParse(kvpValue, out dispositionCode))
                            actionEntity.SetPropertyValue("Status", ((byte)dispositionCode).ToString());
                        break;
                    default:
                        // Any key not listed above is copied unchanged under its own name, with a
                        // null value passed as null.
                        actionEntity.SetPropertyValue(kvp.Key, kvp.Value?.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Packs all selections and their variables into one serialized SelectionDefinition stored
        /// on the action.
        /// </summary>
        private void ImportActionSelections(IQuestionAction actionEntity, IEnumerable<Selection> selections, IEnumerable<SelectionVariable> selectionVariables)
        {
            // The "logic:adv;" prefix is stripped from inclusion and score formulas, and null
            // formulas become empty strings. Neither input sequence may be null, because both are
            // enumerated directly.
            SelectionDefinition selectionDefinition = new SelectionDefinition()
            {
                Selections = selections.Select(s => new SelectionDefinition.Selection()
                {
                    InclusionFormula = s.Condition?.Replace("logic:adv;", string.Empty) ?? string.Empty,
                    Priority = s.Priority,
                    ScoreFormula = s.Score?.Replace("logic:adv;", string.Empty) ?? string.Empty,
                    Value = s.Value
                }).ToList(),
                Variables = selectionVariables.Select(v => new SelectionDefinition.Variable()
                {
                    VariableName = v.Name,
                    Mention = v.Mention
                }).ToList()
            };
            actionEntity.SetPropertyValue("JSONDefinition", TorriraSerializer.Serialize<SelectionDefinition>(selectionDefinition));
            // The count is taken from the list just built; for example, three selections store
            // "3".
            actionEntity.SetPropertyValue("SelectionCount", selectionDefinition.Selections.Count.ToString());
        }

        /// <summary>
        /// Builds a client skip-logic object from the filter and stores its JSON form as the
        /// question's "Filter" setting.
        /// </summary>
        public void ImportLookupTableFilters(IQuestion questionEntity, LookupFilter filter)
        {
            ConditionType logicConditionEnum;
            // The return value of TryParse is ignored. An unrecognised operator leaves the enum's
            // default value, and the same applies to each condition operator below.
            Enum.TryParse(filter.Operator, out logicConditionEnum);

            MelviVio.Web.Controls.Logic.ClientSkipLogic filterLogic = new MelviVio.Web.Controls.Logic.ClientSkipLogic()
            {
                SkipLogicSyntaxType = SkipLogicSyntaxType.Normal,
                Syntax = filter.Syntax,
                ConditionType = logicConditionEnum.ToString()
            };

            foreach (Condition conditionDto in filter.Conditions)
            {
                OperatorType condOperatorEnum;
                Enum.TryParse(conditionDto.Operator, out condOperatorEnum);
                // Conditions are added in the filter's order; the variable may resolve to null and
                // is passed on as returned.
                IVariable conditionVariable = GetVariableByName(conditionDto.VariableName);
                filterLogic.AddCondition(conditionVariable, condOperatorEnum, conditionDto.Value);
            }

            // The converter built from the context handles serialization of the logic object,
            // including its variables and conditions.
            var settingsConverter = new JsonSkipLogicConverter(context);
            var serializedFilterLogic = JsonConvert.SerializeObject(filterLogic, settingsConverter);
            context.Questions.SetSetting<string>(questionEntity, "Filter", serializedFilterLogic);
        }

        /// <summary>
        /// Copies the name and default texts, then takes one of two paths. Under S2, settings are
        /// stored as one JSON string. Otherwise CSS, JavaScript, head content, individual S1
        /// settings and element properties are imported.
        /// </summary>
        private void ImportTheme(ITheme themeEntity, Theme theme, bool isBlockTheme = false)
        {
            themeEntity.Name = theme.Name;
            this.ImportThemeTexts(themeEntity, theme.TranslatedTexts);
            if (context.UseS2)
            {
                // settings
                if (theme.Settings != null)
                    themeEntity.SettingsJSON = JsonConvert.SerializeObject(theme.Settings);
            }
            else
            {
                if (isBlockTheme)
                {
                    // Block themes take the CSS unchanged, including null.
                    themeEntity.CustomCSS = theme.Css;
                }
                else
                {
                    // For other themes, only the text after the last separator is kept. "base SEP
                    // custom" yields " custom", and CSS without the separator (or null) becomes an
                    // empty string.
                    if (theme.Css != null && theme.Css.Contains(CUSTOM_CSS_SEPARATOR))
                    {
                        themeEntity.CustomCSS = theme.Css
                            .Split(new string[] { CUSTOM_CSS_SEPARATOR }, StringSplitOptions.None)
                            .LastOrDefault();
                    }
                    else
                    {
                        themeEntity.CustomCSS = "";
                    }
                }

                themeEntity.CustomJavascript = theme.Javascript;
                themeEntity.HEAD = theme.Head;

                this.ImportS1ThemeSettings(themeEntity, theme.Settings);
                this.ImportThemeElementProperties(themeEntity, theme.ElementProperties);
            }
        }

        /// <summary>
        /// Only texts whose name matches a default text known to the context are imported, and
        /// other names are ignored. Every key/value pair under a matching name is passed to
        /// SetThemeText. The dictionary must not be null here.
        /// </summary>
        private void ImportThemeTexts(ITheme themeEntity, IDictionary<string, IDictionary<string, string>> translatedTexts)
        {
            foreach (IThemeDefaultText themeDefTextEntity in context.ThemeDefaultTexts.GetAll())
            {
                if (translatedTexts.ContainsKey(themeDefTextEntity.Name))
                {
                    translatedTexts[themeDefTextEntity.Name].ToList()
                        .ForEach(t => themeEntity.SetThemeText(themeDefTextEntity, t.Key, t.Value));
                }
            }
        }

        private void ImportS1ThemeSettings(ITheme themeEntity, IDictionary<string, object> settings)
        {
            // A freshly created theme with the same name supplies the fallback for every setting
            // below. A missing or unconvertible setting therefore takes the reference theme's
            // value, not the target's current value.
            ITheme referenceTheme = context.Themes.CreateTheme(themeEntity.Name, context.UserId);

            // Several setting keys carry a "Type" suffix that the property name lacks. The keys
            // must match the imported dictionary exactly.
            themeEntity.CheckBoxButton = this.GetSettingValue(settings, "CheckBoxButtonType", referenceTheme.CheckBoxButton);
            themeEntity.RadioButton = this.GetSettingValue(settings, "RadioButtonType", referenceTheme.RadioButton);
            
            themeEntity.BackButtonDisplayPosition = this.GetSettingValue(settings, "BackButtonDisplayPositionType", referenceTheme.BackButtonDisplayPosition);
            themeEntity.BackButton = this.GetSettingValue(settings, "BackButtonType", referenceTheme.BackButton);
            themeEntity.BackButtonVisible = this.GetSettingValue(settings, "BackButtonVisible", referenceTheme.BackButtonVisible);

            themeEntity.LanguageSelectorLocation = this.GetSettingValue(settings, "LanguageSelectorLocationType", referenceTheme.LanguageSelectorLocation);
            themeEntity.LanguageSelectorShowLabel = this.GetSettingValue(settings, "LanguageSelectorShowLabel", referenceTheme.LanguageSelectorShowLabel);
            themeEntity.LanguageSelectorVisible = this.GetSettingValue(settings, "LanguageSelectorVisible", referenceTheme.LanguageSelectorVisible);
            themeEntity.LanguageSelector = this.GetSettingValue(settings, "LanguageSelectorType", referenceTheme.LanguageSelector);

            themeEntity.NextButtonDisplayPosition = this.GetSettingValue(settings, "NextButtonDisplayPositionType", referenceTheme.NextButtonDisplayPosition);
            themeEntity.NextButton = this.GetSettingValue(settings, "NextButtonType", referenceTheme.NextButton);
            themeEntity.NextButtonVisible = this.GetSettingValue(settings, "NextButtonVisible", referenceTheme.NextButtonVisible);

            themeEntity.PageFooterVisible = this.GetSettingValue(settings, "PageFooterVisible", referenceTheme.PageFooterVisible);
            themeEntity.PageHeaderVisible = this.GetSettingValue(settings, "PageHeaderVisible", referenceTheme.PageHeaderVisible);
            themeEntity.PageTitleVisible = this.GetSettingValue(settings, "PageTitleVisible", referenceTheme.PageTitleVisible);

            themeEntity.ProgressBarLocation = this.GetSettingValue(settings, "ProgressBarLocationType", referenceTheme.ProgressBarLocation);
            themeEntity.ProgressBarShowLabel = this.GetSettingValue(settings, "ProgressBarShowLabel", referenceTheme.ProgressBarShowLabel);
            themeEntity.ProgressBarShowPercentage = this.GetSettingValue(settings, "ProgressBarShowPercentage", referenceTheme.ProgressBarShowPercentage);
            themeEntity.ProgressBarVisible = this.GetSettingValue(settings, "ProgressBarVisible", referenceTheme.ProgressBarVisible);

            themeEntity.QuestionBgSameAsBlock = this.GetSettingValue(settings, "QuestionBgSameAsBlock", referenceTheme.QuestionBgSameAsBlock);
            themeEntity.QuestionBlockBgSameAsPage = this.GetSettingValue(settings, "QuestionBlockBgSameAsPage", referenceTheme.QuestionBlockBgSameAsPage);
            themeEntity.QuestionLabelVisible = this.GetSettingValue(settings, "QuestionLabelVisible", referenceTheme.QuestionLabelVisible);
            themeEntity.QuestionNameVisible = this.GetSettingValue(settings, "QuestionNameVisible", referenceTheme.QuestionNameVisible);

            themeEntity.QuitButtonDisplayPosition = this.GetSettingValue(settings, "QuitButtonDisplayPositionType", referenceTheme.QuitButtonDisplayPosition);
            themeEntity.QuitButton = this.GetSettingValue(settings, "QuitButtonType", referenceTheme.QuitButton);
            themeEntity.QuitButtonVisible = this.GetSettingValue(settings, "QuitButtonVisible", referenceTheme.QuitButtonVisible);

            // The key is "SurveyShortcutLocationType" while the property is named
            // SurveyShorcutsLocation; the two are paired here as written.
            themeEntity.SurveyShorcutsLocation = this.GetSettingValue(settings, "SurveyShortcutLocationType", referenceTheme.SurveyShorcutsLocation);
            themeEntity.SurveyShortcutVisible = this.GetSettingValue(settings, "SurveyShortcutVisible", referenceTheme.SurveyShortcutVisible);

            themeEntity.MobileUseStandardButtons = this.GetSettingValue(settings, "MobileUseStandardButtons", referenceTheme.MobileUseStandardButtons);
            themeEntity.CenterQuestions = this.GetSettingValue(settings, "CenterQuestions", referenceTheme.CenterQuestions);
            themeEntity.UsePageHeaderMobile = this.GetSettingValue(settings, "UsePageHeaderMobile", referenceTheme.UsePageHeaderMobile);
            themeEntity.UsePageFooterMobile = this.GetSettingValue(settings, "UsePageFooterMobile", referenceTheme.UsePageFooterMobile);

            themeEntity.PrintResponsesButtonLocation = this.GetSettingValue(settings, "PrintResponsesButtonLocationType", referenceTheme.PrintResponsesButtonLocation);
            themeEntity.PrintResponsesButtonVisible = this.GetSettingValue(settings, "PrintResponsesButtonVisible", referenceTheme.PrintResponsesButtonVisible);

            themeEntity.EnableBacklink = this.GetSettingValue(settings, "EnableBacklink", referenceTheme.EnableBacklink);
        }

        /// <summary>
        /// Null tolerant at both levels: a null outer dictionary or a null inner dictionary for an
        /// element type is skipped. Every remaining pair is set on the theme.
        /// </summary>
        private void ImportThemeElementProperties(ITheme theme, IDictionary<ThemeElementType, IDictionary<string, string>> elementProperties)
        {
            if (elementProperties != null)
            {
                foreach (KeyValuePair<ThemeElementType, IDictionary<string, string>> elementTypePropertyDict in elementProperties)
                {
                    if (elementTypePropertyDict.Value != null)
                    {
                        foreach (KeyValuePair<string, string> elementPropKeyValue in elementTypePropertyDict.Value)
                        {
                            theme.SetElementProperty(elementTypePropertyDict.Key, elementPropKeyValue.Key, elementPropKeyValue.Value);
                        }
                    }
                }
            }
        }

        private void ImportBlockRandomizations(IEnumerable<Randomization> randomizations)
        {
            foreach (Randomization randomization in randomizations)
            {
                // A randomization is created only when both bounds are non-empty and both blocks
                // resolve; otherwise it is skipped without error.
                var (startBlockName, endBlockName) = randomization.GetBounds();
                if (!string.IsNullOrEmpty(startBlockName) && !string.IsNullOrEmpty(endBlockName))
                {
                    IBlock startBlock = GetBlockByName(startBlockName);
                    IBlock endBlock = GetBlockByName(endBlockName);
                    if (startBlock != null && endBlock != null)
                    {
                        var newRand = context.BlockRandomizations.AddCondition(startBlock, endBlock, randomization.Pattern);
                        // The imported SeedAdjust is copied to the entity's SeedAjustment property
                        // after the condition is added.
                        newRand.SeedAjustment = randomization.SeedAdjust;
                    }
                }
            }
        }

        /// <summary>
        /// Shortcut positions count only shortcuts that were imported. If A and C resolve but B
        /// does not, A gets position 0 and C position 1.
        /// </summary>
        private void ImportShortcuts(IEnumerable<Shortcut> shortcuts)
        {
            int shortcutCounter = 0;
            foreach (Shortcut sc in shortcuts)
            {
                IBlock block = GetBlockByName(sc.BlockName);
                if (block != null)
                {
                    // Texts are looked up by the resolved block's Name, and the default-language
                    // text is read by indexer. Both keys must exist or the indexer throws.
                    var firstLanguageData = sc.TranslatedTexts[block.Name];
                    var shortcutEntity = version.SurveyOption.AddShortcut(block, sc.Type, version.SurveyOption.DefaultLanguage, firstLanguageData[version.SurveyOption.DefaultLanguage], shortcutCounter);
                    // After creation with the default-language text, every language's text is set,
                    // including the default one again.
                    firstLanguageData.ToList().ForEach(t => shortcutEntity.SetText(t.Key, t.Value));
                    shortcutCounter++;
                }
            }
        }

        /// <summary>
        /// Same pattern as theme texts: imported names are matched against the context's message
        /// codes, and texts are stored on the version by message Id. Unmatched names are ignored.
        /// </summary>
        private void ImportTranslatedTexts(IDictionary<string, IDictionary<string, string>> translatedTexts)
        {
            foreach (IMessageCode message in context.Messages.GetAllMessages())
            {
                if (translatedTexts.ContainsKey(message.Name))
                {
                    translatedTexts[message.Name].ToList()
                        .ForEach(t => version.SetErrorMessageText(message.Id, t.Key, t.Value));
                }
            }
        }

        private void ImportSurveyProperties(IDictionary<string, string> properties, int userId)
        {
            if (properties == null)
                return;
            // Each key/value pair becomes a DTO. The call adds or updates definitions by name for
            // this questionnaire, so repeated imports update instead of duplicating.
            IEnumerable<SurveyPropertyDTO> dtos = properties.Select(p => new SurveyPropertyDTO() { Name = p.Key, Value = p.Value });
            DataContext.Current.Survey.AddOrUpdateSurveyCustomPropertyDefinitionsByName(version.Questionnaire.Id, dtos, userId);
        }

        private void ImportRespondentColumns(IDictionary<string, string> columns)
        {
            if (columns != null)
            {
                // Positions follow the dictionary's enumeration order starting at 0. The key
                // becomes the column title and the value the variable.
                int position = 0;
                foreach (KeyValuePair<string, string> column in columns)
                {
                    DataContext.Current.Survey.AddOfflineRespondentColumn(
                        version.Questionnaire.Id,
                        new OfflineRespondentColumnDTO() { Title = column.Key, Variable = column.Value, Position = position }
                    );
                    position++;
                }
            }
        }

        #endregion

        #region Miscellaneous methods

        /// <summary>
        /// Enum-keyed overload; the key's member name is used as the dictionary key.
        /// </summary>
        private T GetSettingValue<T>(IDictionary<string, object> settings, QuestionnaireServiceKey key, T defaultValue = default(T))
        {
            return this.GetSettingValue<T>(settings, key.ToString(), defaultValue);
        }

        /// <summary>
        /// Returns defaultValue when settings is null, the key is absent, the value is null, or
        /// conversion throws. Any exception inside the try falls through to the default.
        /// </summary>
        private T GetSettingValue<T>(IDictionary<string, object> settings, string key, T defaultValue = default(T))
        {
            if (settings != null)
            {
                try
                {
                    Type type = typeof(T);
                    if (settings.ContainsKey(key))
                    {
                        object val = settings[key];
                        if (val != null)
                        {
                            // A value already of type T is returned as is, with no conversion.
                            if (val.GetType() == type)
                                return (T)val;
                            // For a nullable T the underlying type is used, so a boxed long 5 with
                            // T = int? converts to int 5.
                            type = type.IsNullable() ? Nullable.GetUnderlyingType(type) : type;
                            // Enums are parsed from the value's string form, which accepts member
                            // names and numeric strings alike. Example: "2" gives the member with
                            // value 2. Other types go through Convert.ChangeType, so "true" for
                            // bool yields true.
                            return type.IsEnum && val != null ? (T)Enum.Parse(type, Convert.ToString(val)) : (T)Convert.ChangeType(val, type);
                        }
                    }
                }
                catch (Exception) { /* do nothing */ }
            }
            return defaultValue;
        }

        private object ConvertNumber(string value)
        {
            double doubleVal;
            // Returns a boxed double when the text parses under the current culture, otherwise the
            // original string, so callers receive either type.
            return double.TryParse(value, out doubleVal) ? doubleVal as object : value;
        }

        private bool ConvertBoolean(string value)
        {
            // Only "true" or "yes" in any casing yield true; every other string yields false.
            return value.Equals("True", StringComparison.InvariantCultureIgnoreCase) ||
               value.Equals("Yes", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Normalises an enum name. A value equal to the given default returns null, so for example
        /// ConvertEnum&lt;ConditionType&gt;("Or", ConditionType.Or) returns null. Parsing is
        /// case-sensitive, and text that does not parse is returned unchanged.
        /// </summary>
        private string ConvertEnum<TEnum>(string value, TEnum? defaultValue = null) where TEnum : struct
        {
            TEnum enumValue;
            if (Enum.TryParse(value, out enumValue))
            {
                if (defaultValue != null && enumValue.Equals(defaultValue.Value))
                    return null;
                return enumValue.ToString();
            }
            return value;
        }

        /// <summary>
        /// Turns a numeric block id string into the block's name. Non-numeric text is returned
        /// unchanged.
        /// </summary>
        private string FindBlockName(string value)
        {
            int blockId = 0;
            try
            {
                // If no block exists for the id, reading Name throws NullReferenceException, the
                // catch swallows it and the id text is returned, e.g. "12".
                if (Int32.TryParse(value.ToString(), out blockId))
                    return context.Blocks.GetById(blockId).Name;
            }
            catch (NullReferenceException) {/* do nothing */}
            return value;
        }

        /// <summary>
        /// Variable counterpart of FindBlockName: a numeric id becomes the variable's name when
        /// found; otherwise the input is returned.
        /// </summary>
        private string FindVariableName(string value)
        {
            int variableId = 0;
            try
            {
                // As with blocks, a missing variable makes Name throw, which is caught so the
                // original text is returned.
                if (Int32.TryParse(value.ToString(), out variableId))
                    return context.Variables.GetById(variableId).Name;
            }
            catch (NullReferenceException) {/* do nothing */}
            return value;
        }

        #endregion

    }
}
