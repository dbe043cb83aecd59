/*
 * Resolves localized display text for questions, choices, variables, theme texts, buttons and
 * error messages. Each lookup tries the requested language first and then the default language,
 * and error messages also try "en", and several lookups can pass the result through
 * Validator.SanitizeHtml. The second half supports a translation round trip. The Extract methods
 * read a question's reference-language texts into the structs at the end of the class, and
 * CombineTextExtraction flattens them into one array plus a map of skip/take slices. After
 * translation, ExtractTranslatedSectionText cuts each section back out by that map, and the
 * GetTranslated methods rebuild keyed, often JSON-serialized, dictionaries, so the translated list
 * must keep the exact order of the flattened one.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;

namespace System.Web.Mvc.Html
{
    public static class TranslateHelper
    {
        /// <summary>
        /// Used only by GetCustomOrDefaultErrorMessageText, as the last language tried after the
        /// requested and default languages.
        /// </summary>
        const string FALLBACK_LANGUAGE = "en";

        #region Question
        /// <summary>
        /// Gets the question title.
        /// </summary>
        /// <param name="question">The question.</param>
        /// <param name="language">The language.</param>
        /// <param name="defaultLanguage">The default language.</param>
        /// <returns></returns>
        public static string GetQuestionTitle(IQuestion question, string language, string defaultLanguage)
        {
            // A null question yields an empty string instead of throwing.
            var questionTitle = string.Empty;
            if (question != null)
            {
                questionTitle = question.Titles.GetText(language);
                // Whitespace-only text counts as missing, so the default language is tried; if
                // that is also blank, its value is returned as is.
                if (string.IsNullOrWhiteSpace(questionTitle))
                {
                    questionTitle = question.Titles.GetText(defaultLanguage);
                }
            }

            return questionTitle;
        }

        /// <summary>
        /// Gets the question text.
        /// </summary>
        /// <param name="question">The question.</param>
        /// <param name="language">The language.</param>
        /// <param name="defaultLanguage">The default language.</param>
        /// <returns></returns>
        public static string GetQuestionText(IQuestion question, string language, string defaultLanguage)
        {
            var questionText = string.Empty;
            if (question != null)
            {
                // Same fallback rule as GetQuestionTitle, applied to the question's Texts
                // collection.
                questionText = question.Texts.GetText(language);
                if (string.IsNullOrWhiteSpace(questionText))
                {
                    questionText = question.Texts.GetText(defaultLanguage);
                }
            }
            return questionText;
        }

        /// <summary>
        /// Gets the question short text.
        /// </summary>
        /// <param name="question">The question.</param>
        /// <param name="language">The language.</param>
        /// <param name="defaultLanguage">The default language.</param>
        /// <param name="sanitizeHtml">if set to <c>true</c> [sanitize HTML].</param>
        /// <returns></returns>
        public static string GetQuestionShortText(IQuestion question, string language, string defaultLanguage, bool sanitizeHtml)
        {
            var questionText = string.Empty;
            if (question != null)
            {
                // The requested language goes through GetShortText, while the fallback reads the
                // ShortTexts collection directly for the default language.
                questionText = question.GetShortText(language);
                if (string.IsNullOrWhiteSpace(questionText))
                {
                    questionText = question.ShortTexts.GetText(defaultLanguage);
                }
            }
            // Sanitizing runs after the fallback, so it also applies to the empty string returned
            // for a null question.
            if (!sanitizeHtml)
            {
                return questionText;
            }
            return Validator.SanitizeHtml(questionText);
        }
        #endregion

        #region Choice
        /// <summary>
        /// Gets the choice translatable setting.
        /// </summary>
        /// <param name="choice">The choice.</param>
        /// <param name="name">The name.</param>
        /// <param name="language">The language.</param>
        /// <param name="defaultLanguage">The default language.</param>
        /// <param name="sanitizeHtml">if set to <c>true</c> [sanitize HTML].</param>
        /// <returns></returns>
        public static string GetChoiceTranslatableSetting(IChoice choice, string name,
            string language, string defaultLanguage, bool sanitizeHtml)
        {
            // The fallback fires only when no setting object exists; a setting that exists with
            // empty text in the requested language is returned as empty. The second lookup is
            // skipped when both language codes are equal (ordinal, case-sensitive).
            var translatableSetting = choice.GetChoiceTranslatableSetting(name, language);
            if (translatableSetting == null && !string.Equals(language, defaultLanguage))
            {
                translatableSetting = choice.GetChoiceTranslatableSetting(name, defaultLanguage);
            }

            // A missing setting in both languages becomes an empty string, so the sanitizer never
            // receives null from here.
            var translatedText = translatableSetting != null ? translatableSetting.Text : string.Empty;

            if (!sanitizeHtml)
            {
                return translatedText;
            }
            return Validator.SanitizeHtml(translatedText);
        }

        /// <summary>
        /// Gets the translatable setting.
        /// </summary>
        /// <param name="question">The question.</param>
        /// <param name="name">The name.</param>
        /// <param name="language">The language.</param>
        /// <param name="defaultLanguage">The default language.</param>
        /// <returns></returns>
        public static string GetTranslatableSetting(IQuestion question, string name,
            string language, string defaultLanguage, bool sanitizeHtml)
        {
            // Unlike the choice variant, this falls back when the label is null or empty, not only
            // when the setting is absent.
            var label = question.GetTranslatableSetting<string>(language, name);
            if (string.IsNullOrEmpty(label) && !string.Equals(language, defaultLanguage))
            {
                label = question.GetTranslatableSetting<string>(defaultLanguage, name);
            }

            // Without sanitizing, a label missing in both languages is returned as null.
            if (!sanitizeHtml)
            {
                return label;
            }
            return Validator.SanitizeHtml(label);
        }
        #endregion

        /// <summary>
        /// Gets the translatable setting label.
        /// </summary>
        /// <param name="settingName">Name of the setting.</param>
        /// <returns></returns>
        public static string GetTranslatableSettingLabel(string settingName)
        {
            // ResourceManager.GetString looks the name up for the current UI culture and returns
            // null when there is no entry. In that case the raw setting name is shown, e.g.
            // "TotalRowLabel" with no resource entry displays as "TotalRowLabel".
            var label = global::Resources.Labels.ResourceManager.GetString(settingName);
            if (!string.IsNullOrEmpty(label))
            {
                return label;
            }
            return settingName;
        }

        /// <summary>
        /// The list must be identical in: 1) CheckUpdatedSettings TransformBackText, 2) IsTransatableSettingRichText TransformBackText, and 3)TranslateHelper IsTransatableSettingRichText TransformBackText.
        /// </summary>
        private static readonly string[] richTextSettings = new string[] { "CustomErrorMessage", "LeftLabel", "RightLabel", "TotalRowLabel" };

        /// <summary>
        /// Determines whether [is transatable setting rich text] [the specified setting name].
        /// </summary>
        /// <param name="settingName">Name of the setting.</param>
        /// <returns>
        ///   <c>true</c> if [is transatable setting rich text] [the specified setting name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsTransatableSettingRichText(string settingName)
        {
            // Invariant-culture, case-insensitive match, so "leftlabel" counts the same as
            // "LeftLabel".
            return richTextSettings.Contains(settingName, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        ///  The list must be identical in: 1) CheckUpdatedSettings TransformBackText, 2) IsTransatableSettingRichText TransformBackText, and 3)TranslateHelper IsTransatableSettingRichText TransformBackText.
        /// </summary>
        private static readonly string[] htmlSettings = new string[] { "Content" };

        /// <summary>
        /// Determines whether [is translatable setting HTML] [the specified setting name].
        /// </summary>
        /// <param name="settingName">Name of the setting.</param>
        /// <returns>
        ///   <c>true</c> if [is translatable setting HTML] [the specified setting name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsTranslatableSettingHtml(string settingName)
        {
            return htmlSettings.Contains(settingName, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Gets the trimmed span if too long.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="maxLength">Length of the max.</param>
        /// <returns></returns>
        public static string GetTrimmedSpanIfTooLong(string text, int maxLength)
        {
            // The test is strict, so text exactly maxLength long is still shortened. With
            // maxLength 10, a 10-character text keeps its first 9 characters plus "...", giving 12
            // visible characters. A maxLength of 0 makes Substring receive -1 and throw
            // ArgumentOutOfRangeException.
            if (text == null || text.Length < maxLength)
            {
                return text;
            }
            // The full text, attribute-encoded, goes into the title attribute so it shows on hover
            // over the shortened span.
            return string.Format("<span title=\"{1}\">{0}</span>", text.Substring(0, maxLength - 1) + "...", HttpUtility.HtmlAttributeEncode(text));
        }

        public static string GetCustomOrDefaultLookupTableColumnText(IEnumerable<LookupTablesTranslatableColumnText> texts, string columnName, string language)
        {
            // Matches language and column name exactly (ordinal); there is no default-language
            // fallback, and the first match in enumeration order wins.
            var customColumnText = texts.Where(t => t.Language == language && t.ColumnName == columnName).FirstOrDefault();
            if (customColumnText == null)
            {
                // Without a custom text the column name itself is displayed.
                return columnName;
            }

            return customColumnText.Text;
        }

        public static string GetLanguageThemeControl(IThemeDefaultText item, ILocalizableTextEnumerable<IThemeText> CurrentThemeTexts, string language, string defaultLanguage, bool sanitizeHtml)
        {
            // The item's own Id and Name drive the lookup; see GetCustomOrDefaultThemeText for the
            // order of sources.
            var themeText = GetCustomOrDefaultThemeText(item, CurrentThemeTexts, item.Id, item.Name, language, defaultLanguage);
            string result = string.Empty;
            // Null and whitespace-only results both become an empty string before optional
            // sanitizing.
            if (!string.IsNullOrWhiteSpace(themeText))
            {
                result = themeText;
            }

            if (!sanitizeHtml)
            {
                return result;
            }
            return Validator.SanitizeHtml(result);
        }

        public static string GetCustomOrDefaultThemeText(IThemeDefaultText item, ILocalizableTextEnumerable<IThemeText> CurrentThemeTexts, int themeDefaultTextId, string name, string language, string defaultLanguage)
        {
            // Custom theme text in the requested language wins, then the one in the default
            // language.
            var text = CurrentThemeTexts.FirstOrDefault(x => x.ThemeDefaultTextId == themeDefaultTextId && x.Language == language) ?? CurrentThemeTexts.FirstOrDefault(x => x.ThemeDefaultTextId == themeDefaultTextId && x.Language == defaultLanguage);
            if (text == null)
            {
                // Image-type entries have no resource default, so a missing custom text yields an
                // empty string.
                if (item.TypeEnum == ThemeDefaultTextType.Image) return string.Empty;
                // The resource key is built from the name, e.g. name "Next" gives
                // "TranslateTheme_NextText", read in the requested language's culture. An unknown
                // culture name makes the CultureInfo constructor throw CultureNotFoundException,
                // and a missing key returns null.
                return global::Resources.Types.ResourceManager.GetString(string.Format("TranslateTheme_{0}Text", name), new CultureInfo(language, false));
            }
            else
            {
                return text.Text;
            }
        }

        public static string GetCustomOrDefaultButtonText(IQuestionnaireContext context, IShortcut item, string language, string defaultLanguage)
        {
            // Requested language first, then default; if neither shortcut text exists the button
            // text is empty.
            var text = context.Shortcuts.GetTextByShortcutAndLanguage(item, language) ?? context.Shortcuts.GetTextByShortcutAndLanguage(item, defaultLanguage);
            if (text == null)
            {
                return string.Empty;

            }
            else
            {
                return text.Text;
            }
        }

        /// <summary>
        /// Gets the translatable setting.
        /// </summary>
        /// <param name="choice">The choice.</param>
        /// <param name="language">The language.</param>
        /// <param name="defaultLanguage">The default language.</param>
        /// <returns></returns>
        public static string GetChoiceText(IChoice choice, string language, string defaultLanguage, bool sanitizeHtml)
        {
            // Only null or empty text triggers the fallback; whitespace-only text in the requested
            // language is kept.
            var choiceText = choice.Texts.GetText(language);
            var res = string.IsNullOrEmpty(choiceText) ? choice.Texts.GetText(defaultLanguage) : choiceText;

            if (!sanitizeHtml)
            {
                return res;
            }
            return Validator.SanitizeHtml(res);
        }

        public static string GetVariableText(IVariable variable, string language, string defaultLanguage)
        {
            // Falls back only when the requested-language value is null; an empty string is
            // returned as is.
            return variable.GetTranslatableSetting("Name", language) ?? variable.GetTranslatableSetting("Name", defaultLanguage);
        }

        /// <summary>
        /// Lookup order: custom texts in the requested language, built-in texts in the requested
        /// language, then the default language, then "en", and finally the message's own name. For
        /// language "fr" with default "de", that tries custom fr, default fr, default de and
        /// default en.
        /// </summary>
        public static string GetCustomOrDefaultErrorMessageText(IMessageCode message, IEnumerable<IMessageText> ErrorMessagesTexts, IEnumerable<IMessageText> DefaultMessagesTexts, string language, string defaultLanguage)
        {
            // SingleOrDefault throws InvalidOperationException if two custom texts share the
            // message id and language, while the built-in lookups below take the first match.
            var text = ErrorMessagesTexts.Where(_x => _x.ErrorMessageId == message.Id && _x.Language == language).SingleOrDefault() as ILocalizableText;
            if (text == null)
            {
                text = DefaultMessagesTexts.Where(o => o.ErrorMessageId == message.Id && o.Language == language).FirstOrDefault() as ILocalizableText;
                if (text == null)
                {
                    // Skipped when both codes match, since that language was just tried.
                    if (language != defaultLanguage)
                    {
                        text = DefaultMessagesTexts.Where(o => o.ErrorMessageId == message.Id && o.Language == defaultLanguage).FirstOrDefault() as ILocalizableText;
                    }
                    // If either code is already "en", that language has been tried, so this step
                    // is skipped.
                    if (text == null && language != TranslateHelper.FALLBACK_LANGUAGE && defaultLanguage != TranslateHelper.FALLBACK_LANGUAGE)
                    {
                        text = DefaultMessagesTexts.Where(o => o.ErrorMessageId == message.Id && o.Language == TranslateHelper.FALLBACK_LANGUAGE).FirstOrDefault() as ILocalizableText;
                    }
                }
            }
            if (text == null)
            {
                // With no text in any tried language, the message name is shown instead.
                return message.Name;
            }
            else
            {
                return text.Text;
            }
        }

        /// <summary>
        /// Builds setting name → reference-language text for every translatable setting of the
        /// question that has a value in the reference language.
        /// </summary>
        public static SettingTextExtraction ExtractSettingTexts(IQuestion question, string referenceLanguageCode)
        {
            IEnumerable<IQuestionSettingDefinition> questionSettingDefinitions = question.GetAllTranslatableSettingOfQuestion();

            List<string> questionSettingDefinitionNames = questionSettingDefinitions.Select(x => x.Name).ToList();

            // One entry per definition, in definition order; an entry is null when the setting has
            // no text in the reference language.
            List<ITranslatableQuestionSetting> questionSettingWithRef = questionSettingDefinitions.Select(x => question.GetQuestionTranslatableSetting(x.Name, referenceLanguageCode)).ToList();

            // Zip pairs names and settings by position, then nulls and blacklisted names
            // ("ImageUrl", "Group") are dropped. ToDictionary throws if two definitions share a
            // name. CombineTextExtraction later reads keys and values from this same dictionary,
            // so they stay paired.
            Dictionary<string, string> settingDict = questionSettingDefinitionNames.Zip(questionSettingWithRef, (name, setting) => new { Name = name, Setting = setting })
                .Where(x => x.Setting != null && IsSettingAutoTranslatable(x.Name))
                .ToDictionary(x => x.Name, x => x.Setting.Text);

            return new SettingTextExtraction()
            {
                SettingDict = settingDict
            };
        }

        /// <summary>
        /// For each grid column, fills two parallel lists (setting names and texts), one inner list
        /// per column, in the same order.
        /// </summary>
        private static void ExtractTranslableColumnText(GridWrapper sourceWrapper, ref List<List<string>> columnTranslatableSettingNames, ref List<List<string>> columnTranslatableSettingTexts)
        {
            foreach (var col in sourceWrapper.Columns)
            {
                // The JSON round trip turns the stored axis settings object into a
                // string-to-string dictionary whatever its original runtime type.
                Dictionary<string, string> settingDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.SerializeObject(col.AxisSettings["AxisTranslatableSettings"]));
                // "Position" is not text, so it is excluded from translation.
                settingDict = settingDict.Where(kv => kv.Key != "Position").ToDictionary(kv => kv.Key, kv => kv.Value);

                columnTranslatableSettingNames.Add(settingDict.Select(kv => kv.Key).ToList());
                columnTranslatableSettingTexts.Add(settingDict.Select(kv => kv.Value).ToList());
            }
        }

        /// <summary>
        /// Collects grid texts: header labels, two side labels per row and the per-cell label lists
        /// of data rows.
        /// </summary>
        private static void ExtractTranslatableRowText(GridWrapper sourceWrapper, bool isNpsQuestion, ref List<string> rowLeftRightLabelTexts, ref List<string> columnTitleTexts, ref List<object> cellContentsObject, ref List<List<string>> cellContentsTexts)
        {
            // All TitleRow labels are flattened into one list, which later becomes the header
            // row's Labels_n keys.
            columnTitleTexts = sourceWrapper.Rows.OfType<TitleRow>().Select(x => x.Labels.ToList()).SelectMany(x => x).ToList();

            // Every row is visited, including the header row at index 0, so the side-label list
            // has one pair per row.
            for (int i = 0; i < sourceWrapper.Rows.Count(); i++)
            {
                Dictionary<string, object> settingDict = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(sourceWrapper.Rows.ToArray()[i].AxisSettings["AxisTranslatableSettings"]));
                string leftTexts = "";
                string rightTexts = "";

                // A row whose settings deserialize to JSON null contributes two empty side labels.
                if (settingDict != null)
                {
                    // A missing key gives "", while a key present with a null value gives null
                    // through the ?. operator.
                    leftTexts = settingDict.ContainsKey("LeftLabel") ? settingDict["LeftLabel"]?.ToString() : "";
                    rightTexts = settingDict.ContainsKey("RightLabel") ? settingDict["RightLabel"]?.ToString() : "";
                    // Row 0 is the header, whose labels were already taken as column titles, and
                    // Net Promoter questions contribute no cell contents.
                    if (i > 0 && settingDict.ContainsKey("Labels") && !isNpsQuestion)
                    {
                        List<object> settingArr = JsonConvert.DeserializeObject<List<object>>(JsonConvert.SerializeObject(settingDict["Labels"]));
                        cellContentsObject.AddRange(settingArr);
                    }
                }
                // Always exactly two entries per row, left then right; GetTranslatedSettingTexts
                // reads them back in pairs.
                List<string> row = new List<string>() { leftTexts, rightTexts };
                rowLeftRightLabelTexts.AddRange(row);
            }

            // Each collected Labels element must itself be a list of strings; the result holds one
            // inner list per cell, in row then column order.
            cellContentsTexts = JsonConvert.DeserializeObject<List<List<string>>>(JsonConvert.SerializeObject(cellContentsObject));
        }

        /// <summary>
        /// Builds the grid extraction from a GridWrapper built in the reference language; columns
        /// are read before rows.
        /// </summary>
        public static GridTextExtraction ExtractGridTexts(IQuestionnaireContext context, IQuestion question, string referenceLanguageCode)
        {
            // Net Promoter is recognized only by the exact type name "NetPromoter".
            bool isNpsQuestion = question.Type.Name == "NetPromoter";
            var wrapper = new GridWrapper(context, question, referenceLanguageCode);

            var columnTranslatableSettingNames = new List<List<string>>();
            var columnTranslatableSettingTexts = new List<List<string>>();
            var rowLeftRightLabelTexts = new List<string>();
            var columnTitleTexts = new List<string>();
            var cellContentObjects = new List<object>();
            var cellContentTexts = new List<List<string>>();

            ExtractTranslableColumnText(wrapper, ref columnTranslatableSettingNames, ref columnTranslatableSettingTexts);
            // columnTitleTexts and cellContentTexts are replaced inside this call, not appended
            // to, which is why they are passed by ref.
            ExtractTranslatableRowText(wrapper, isNpsQuestion, ref rowLeftRightLabelTexts, ref columnTitleTexts, ref cellContentObjects, ref cellContentTexts);
            return new GridTextExtraction
            {
                ColumnTranslatableSettingNames = columnTranslatableSettingNames,
                ColumnTranslatableSettingTexts = columnTranslatableSettingTexts,
                RowLeftRightLabelTexts = rowLeftRightLabelTexts,
                ColumnTitleTexts = columnTitleTexts,
                CellContentsTexts = cellContentTexts,
                CellContentsCounts = cellContentTexts.Select(x => x.Count()).ToList()
            };
        }

        /// <summary>
        /// For each variable, lists its auto-translatable setting names and its settings present in
        /// the reference language.
        /// </summary>
        public static VariableTextExtraction ExtractVariableTexts(IQuestion question, string referenceLanguageCode)
        {
            // Names are filtered only by the blacklist, while settings below are also filtered for
            // null; since later steps pair the flattened lists by position, that pairing holds
            // only while every listed name has a reference-language setting.
            var variableNames = question.Variables.Select((x) => x.GetAllTranslatableSettingNames().Where((y) => IsSettingAutoTranslatable(y)).ToList());
            var variablesSettings = question.Variables.Select(x => x.GetAllTranslatableSettingNames()
                .Select(y => x.GetVariableTranslatableSetting(y, referenceLanguageCode))
                .Where(z => z != null && IsSettingAutoTranslatable(z.VariableSettingDefinition.Name)).ToList());
            return new VariableTextExtraction()
            {
                VariableNames = variableNames.ToList(),
                VariablesSettings = variablesSettings.ToList()
            };
        }

        /// <summary>
        /// Collects choice texts and choice settings in the reference language, each keyed by
        /// choice id.
        /// </summary>
        public static ChoiceTextExtraction ExtractChoiceTexts(IQuestion question, string referenceLanguageCode)
        {
            var allChoices = question.GetAllChoices();
            List<int> choiceIds = allChoices.Select(x => x.Id).ToList();
            // Choices whose text is null in the reference language are dropped; ToDictionary
            // throws if two choices share an id.
            List<string> choiceTextsWithRef = allChoices.Select(x => x.GetText(referenceLanguageCode)).ToList();
            Dictionary<int, string> choiceTextDic = choiceIds.Zip(choiceTextsWithRef, (name, setting) => new { Name = name, Setting = setting })
              .Where(x => x.Setting != null)
              .ToDictionary(x => x.Name, x => x.Setting);

            // The choice's ChoiceListId, as a string, is used as the setting name for this lookup.
            List<ITranslatableChoiceSetting> choiceSettingTextsWithRef = allChoices.Select(x => x.GetChoiceTranslatableSetting(x.ChoiceListId.ToString(), referenceLanguageCode)).ToList();
            Dictionary<int, string> choiceSettingsTextDic = choiceIds.Zip(choiceSettingTextsWithRef, (id, setting) => new { Id = id, Setting = setting })
                .Where(x => x.Setting != null)
                .ToDictionary(x => x.Id, x => x.Setting.Text);

            return new ChoiceTextExtraction()
            {
                ChoicesOptionsText = choiceTextDic,
                ChoiceSettingsTexts = choiceSettingsTextDic
            };
        }

        /// <summary>
        /// Records where a section starts (skip) and how long it is (take), then moves skipCount
        /// past it. With skipCount 3 and takeCount 2, the section gets skip 3 / take 2 and
        /// skipCount becomes 5.
        /// </summary>
        private static void AddSliceCount(ref Dictionary<string, Dictionary<string, int>> sliceCountMap, string key, ref int skipCount, int takeCount)
        {
            sliceCountMap[key] = new Dictionary<string, int>() { { "skip", skipCount }, { "take", takeCount } };
            skipCount += takeCount;
        }

        /// <summary>
        /// Flattens all extracted texts into one array and records each section's slice. Section
        /// order is settings, columnTitleTexts, rowLeftRightLabelTexts,
        /// columnTranslatableSettingTexts, cellContentsTexts, variables, choices, choiceSettings.
        /// </summary>
        public static RawSurveyTextOrderedExtraction CombineTextExtraction(string title, string text, string shortText, SettingTextExtraction settingExtraction, GridTextExtraction gridExtraction, VariableTextExtraction variableExtraction, ChoiceTextExtraction choiceExtraction)
        {
            List<string> allTextInRefLang = new List<string>();
            // Starts at 3 because title, text and short text fill indices 0 to 2 and have no slice
            // entry. With 2 settings, 3 column titles and 4 side labels, the slices are settings
            // 3/2, columnTitleTexts 5/3 and rowLeftRightLabelTexts 8/4, and the next section
            // starts at 12.
            int skipCount = 3;
            var sectionIndex = 0;
            var sliceCountMap = new Dictionary<string, Dictionary<string, int>>();
            // Copy setting
            List<string> settingsOrder = new List<string>();
            List<string> variableIds = new List<string>();
            List<string> variableLabels = new List<string>();
            List<string> choiceOrder = new List<string>();
            List<string> choiceSettingOrder = new List<string>();
            allTextInRefLang.Add(title);
            allTextInRefLang.Add(text);
            allTextInRefLang.Add(shortText);
            // Keys and values come from the same dictionary enumeration, so SettingsOrder[i] names
            // the text at skip + i.
            settingsOrder = settingExtraction.SettingDict.Select(x => x.Key).ToList();
            allTextInRefLang.AddRange(settingExtraction.SettingDict.Select(x => x.Value).ToList());
            sectionIndex = settingsOrder.Count();
            AddSliceCount(ref sliceCountMap, "settings", ref skipCount, sectionIndex);

            // Copy grid
            allTextInRefLang.AddRange(gridExtraction.ColumnTitleTexts);
            AddSliceCount(ref sliceCountMap, "columnTitleTexts", ref skipCount, gridExtraction.ColumnTitleTexts.Count());
            allTextInRefLang.AddRange(gridExtraction.RowLeftRightLabelTexts);
            AddSliceCount(ref sliceCountMap, "rowLeftRightLabelTexts", ref skipCount, gridExtraction.RowLeftRightLabelTexts.Count());
            allTextInRefLang.AddRange(gridExtraction.ColumnTranslatableSettingTexts.SelectMany(x => x).ToList());
            AddSliceCount(ref sliceCountMap, "columnTranslatableSettingTexts", ref skipCount, gridExtraction.ColumnTranslatableSettingTexts.SelectMany(x => x).Count());
            allTextInRefLang.AddRange(gridExtraction.CellContentsTexts.SelectMany(x => x).ToList());
            AddSliceCount(ref sliceCountMap, "cellContentsTexts", ref skipCount, gridExtraction.CellContentsTexts.SelectMany(x => x).Count());

            // Copy variable
            variableIds.AddRange(variableExtraction.VariablesSettings.SelectMany(x => x).Select(x => x.VariableId.ToString()).ToList());
            variableLabels.AddRange(variableExtraction.VariableNames.SelectMany(x => x).ToList());
            allTextInRefLang.AddRange(variableExtraction.VariablesSettings.SelectMany(x => x).Select(x => x.Text).ToList());
            // The take equals the number of texts just added, because there is one id per text.
            AddSliceCount(ref sliceCountMap, "variables", ref skipCount, variableIds.Count());

            // Copy choices
            choiceOrder.AddRange(choiceExtraction.ChoicesOptionsText.Select(x => x.Key.ToString()).ToList());
            allTextInRefLang.AddRange(choiceExtraction.ChoicesOptionsText.Select(x => x.Value).ToList());
            AddSliceCount(ref sliceCountMap, "choices", ref skipCount, choiceOrder.Count());

            // Copy choice setting
            choiceSettingOrder.AddRange(choiceExtraction.ChoiceSettingsTexts.Select(x => x.Key.ToString()).ToList());
            allTextInRefLang.AddRange(choiceExtraction.ChoiceSettingsTexts.Select(x => x.Value).ToList());
            AddSliceCount(ref sliceCountMap, "choiceSettings", ref skipCount, choiceSettingOrder.Count());

            // Messages are not part of this array; ExtractMessageText handles them separately.
            return new RawSurveyTextOrderedExtraction()
            {
                AllTextInRefLang = allTextInRefLang.ToArray(),
                SettingsOrder = settingsOrder,
                VariableOrder = variableIds,
                VariableLabel = variableLabels,
                ChoiceOrder = choiceOrder,
                ChoiceSettingOrder = choiceSettingOrder,
                SliceCountMap = sliceCountMap
            };
        }

        public static MessageTextExtraction ExtractMessageText(IQuestionnaireContext context, string referenceLanguageCode)
        {
            // Only built-in messages in the reference language are read; the ids and texts lists
            // match by position.
            var messagesInRefLang = context.Messages.GetDefaultMessages(new string[] { referenceLanguageCode });
            var messageInRefLangIds = messagesInRefLang.Select(x => x.ErrorMessageId).ToList();
            var messageInRefLangTexts = messagesInRefLang.Select(x => x.Text).ToList();
            return new MessageTextExtraction()
            {
                MessageIds = messageInRefLangIds,
                MessageTexts = messageInRefLangTexts.ToArray()
            };
        }

        public static string[] ExtractTranslatedSectionText(List<string> allTranslatedText, Dictionary<string, Dictionary<string, int>> sliceMap, string sectionName)
        {
            // Throws KeyNotFoundException for an unknown section name; a translated list that is
            // too short just yields fewer items.
            return allTranslatedText.Skip(sliceMap[sectionName]["skip"]).Take(sliceMap[sectionName]["take"]).ToArray();
        }

        /// <summary>
        /// Rebuilds translated settings keyed by name, and, when the grid has rows, replaces the
        /// row and column setting entries with JSON built from the grid slices.
        /// </summary>
        public static Dictionary<string, object> GetTranslatedSettingTexts(RawSurveyTextOrderedExtraction rawExtraction, GridTextExtraction gridExtraction, string[] translatedSettingsText, string[] translatedColumnTitleTexts, string[] translatedRowLeftRightLabelTexts, string[] translatedColumnTranslatableSettingTexts, string[] translatedCellContentsTexts)
        {
            Dictionary<string, object> translatedSettingTexts = new Dictionary<string, object>();

            // Setting
            for (int count = 0; count < rawExtraction.SettingsOrder.Count(); count++)
            {
                // Relies on translatedSettingsText being in SettingsOrder order and at least as
                // long; Add throws on a repeated name.
                translatedSettingTexts.Add(rawExtraction.SettingsOrder[count], translatedSettingsText[count]);
            }

            // Grid
            if (translatedRowLeftRightLabelTexts.Count() > 0)
            {
                // Plain settings with these names are removed first, so the Add calls at the end
                // do not throw on duplicates.
                translatedSettingTexts.Remove("RowTranslatableSettings");
                translatedSettingTexts.Remove("ColumnTranslatableSettings");
                int translatedColumnSettingIndex = 0;
                int translatedColumnTitleTextsCount = translatedColumnTitleTexts.Count();
                var columnTranslatableSettings = new List<Dictionary<string, string>>();
                var rowTranslatableSettings = new List<Dictionary<string, string>>();

                // A single running index walks the flat translated column texts in the same
                // per-column order ExtractTranslableColumnText produced.
                for (int colIndex = 0; colIndex < gridExtraction.ColumnTranslatableSettingNames.Count(); colIndex++)
                {
                    Dictionary<string, string> d = new Dictionary<string, string>();
                    foreach (string name in gridExtraction.ColumnTranslatableSettingNames[colIndex])
                    {
                        d.Add(name, translatedColumnTranslatableSettingTexts[translatedColumnSettingIndex++]);
                    }

                    columnTranslatableSettings.Add(d);
                }

                // Steps by two because side labels were stored as left/right pairs, giving one
                // dictionary per grid row, header included.
                for (int rowIndex = 0; rowIndex < translatedRowLeftRightLabelTexts.Count(); rowIndex += 2)
                {
                    Dictionary<string, string> d = new Dictionary<string, string>();
                    d["LeftLabel"] = translatedRowLeftRightLabelTexts[rowIndex];
                    d["RightLabel"] = translatedRowLeftRightLabelTexts[rowIndex + 1];
                    // Only the header row gets the column titles, e.g. titles ["A","B"] become
                    // Labels_1 = "A" and Labels_2 = "B".
                    if (rowIndex == 0 && translatedColumnTitleTextsCount > 0)
                    {
                        // Header is stored as column titles in session data translation
                        for (int colIndex = 0; colIndex < translatedColumnTitleTextsCount; colIndex++)
                        {
                            d[$"Labels_{colIndex + 1}"] = translatedColumnTitleTexts[colIndex];
                        }
                    }

                    rowTranslatableSettings.Add(d);
                }

                // The index is reused here as a position in CellContentsCounts, and
                // cellContentsCountIndex is the position in the flat translated cell texts.
                translatedColumnSettingIndex = 0;
                int cellContentsCountIndex = 0;
                List<List<List<string>>> cellContentsMultiDimention = new List<List<List<string>>>();

                // Groups consecutive cells into rows of as many cells as there are column titles.
                // With counts [2,2,3,3] and 2 titles, row one gets cells of 2 and 2 texts, and row
                // two gets cells of 3 and 3.
                while (translatedColumnSettingIndex < gridExtraction.CellContentsCounts.Count())
                {
                    List<List<string>> row = new List<List<string>>();

                    for (int i = 0; i < translatedColumnTitleTextsCount; i++)
                    {
                        row.Add(translatedCellContentsTexts.Skip(cellContentsCountIndex).Take(gridExtraction.CellContentsCounts[translatedColumnSettingIndex]).ToList());
                        cellContentsCountIndex += gridExtraction.CellContentsCounts[translatedColumnSettingIndex];
                        translatedColumnSettingIndex += 1;
                    }

                    cellContentsMultiDimention.Add(row);
                }

                for (int rowIndex = 0; rowIndex < cellContentsMultiDimention.Count(); rowIndex++)
                {
                    for (int colIndex = 0; colIndex < cellContentsMultiDimention[rowIndex].Count(); colIndex++)
                    {
                        for (int cellIndex = 0; cellIndex < cellContentsMultiDimention[rowIndex][colIndex].Count(); cellIndex++)
                        {
                            // rowIndex + 1 skips the header dictionary at index 0. Keys follow
                            // Labels_{column}_{item}, e.g. the first item of the second column is
                            // "Labels_2_1".
                            rowTranslatableSettings[rowIndex + 1].Add($"Labels_{colIndex + 1}_{cellIndex + 1}", cellContentsMultiDimention[rowIndex][colIndex][cellIndex].ToString());
                        }
                    }
                }

                // Both grid structures are stored as JSON strings, not as objects.
                translatedSettingTexts.Add("RowTranslatableSettings", JsonConvert.SerializeObject(rowTranslatableSettings));
                translatedSettingTexts.Add("ColumnTranslatableSettings", JsonConvert.SerializeObject(columnTranslatableSettings));
            }

            return translatedSettingTexts;
        }

        /// <summary>
        /// Groups translated variable texts by variable id into name → text maps serialized as
        /// JSON. Order ["7","7","9"] with labels ["Name","Title","Name"] gives "7" →
        /// {"Name","Title"} and "9" → {"Name"}.
        /// </summary>
        public static Dictionary<string, object> GetTranslatedVariableTexts(RawSurveyTextOrderedExtraction rawExtraction, string[] translatedVariablesText)
        {
            Dictionary<string, Dictionary<string, string>> variableIds = new Dictionary<string, Dictionary<string, string>>();
            List<string> variableOrder = rawExtraction.VariableOrder;
            List<string> variableLabels = rawExtraction.VariableLabel;
            for (int count = 0; count < variableOrder.Count(); count++)
            {
                string id = variableOrder[count];
                if (!variableIds.ContainsKey(id))
                {
                    variableIds.Add(id, new Dictionary<string, string>());
                }
                // Pairs by position across VariableOrder, VariableLabel and the translated texts;
                // Add throws if one variable repeats a label.
                variableIds[id].Add(variableLabels[count], translatedVariablesText[count]);
            }

            return variableIds.ToDictionary(s => s.Key, s => JsonConvert.SerializeObject(s.Value) as object);
        }

        public static Dictionary<string, string> GetTranslatedChoiceTexts(RawSurveyTextOrderedExtraction rawExtraction, string[] translatedChoicesText)
        {
            // Zip stops at the shorter list, so missing translations drop trailing choices instead
            // of throwing.
            return rawExtraction.ChoiceOrder.Zip(translatedChoicesText, (k, v) => new { Key = k, Value = v })
                .ToDictionary(x => x.Key, x => x.Value);
        }

        public static Dictionary<string, IDictionary<string, string>> GetTranslatedChoiceSettingTexts()
        {
            return new Dictionary<string, IDictionary<string, string>>();
        }

        public static Dictionary<string, object> GetTranslatedMessagesText(MessageTextExtraction messageExtraction, string[] translatedMessageText)
        {
            // Each text is JSON-serialized on its own, so values are JSON string literals
            // including quotes; Zip stops at the shorter list.
            return messageExtraction.MessageIds.Zip(translatedMessageText, (messageId, text) => new { MessageId = messageId, Text = text }).ToDictionary(x => x.MessageId.ToString(), x => JsonConvert.SerializeObject(x.Text) as object);
        }

        public static bool IsSettingAutoTranslatable(string settingName)
        {
            // Exact, case-sensitive match; a new list is built on every call.
            var blackListSettingName = new List<string>() { "ImageUrl", "Group" };
            return !blackListSettingName.Contains(settingName);
        }

        /// <summary>
        /// Setting name → reference-language text, consumed by CombineTextExtraction and then
        /// GetTranslatedSettingTexts.
        /// </summary>
        public struct SettingTextExtraction
        {
            public Dictionary<string, string> SettingDict;
        }

        /// <summary>
        /// Names and texts per column are parallel lists; CellContentsCounts holds the item count
        /// of each entry of CellContentsTexts, in the same order.
        /// </summary>
        public struct GridTextExtraction
        {
            public List<List<string>> ColumnTranslatableSettingNames;
            public List<List<string>> ColumnTranslatableSettingTexts;
            public List<string> RowLeftRightLabelTexts;
            public List<string> ColumnTitleTexts;
            public List<List<string>> CellContentsTexts;
            public List<int> CellContentsCounts;
        }

        /// <summary>
        /// Both lists have one inner list per variable, in question.Variables order.
        /// </summary>
        public struct VariableTextExtraction
        {
            public List<List<string>> VariableNames;
            public List<List<ITranslatableVariableSetting>> VariablesSettings;
        }

        /// <summary>
        /// Both dictionaries are keyed by choice id.
        /// </summary>
        public struct ChoiceTextExtraction
        {
            public Dictionary<int, string> ChoicesOptionsText;
            public Dictionary<int, string> ChoiceSettingsTexts;
        }

        /// <summary>
        /// Output of CombineTextExtraction: the flat array plus the ordering lists needed to map
        /// translated texts back to keys.
        /// </summary>
        public struct RawSurveyTextOrderedExtraction
        {
            public string[] AllTextInRefLang;
            public List<string> SettingsOrder;
            /// <summary>
            /// One variable id per translated text, repeated for variables with several settings,
            /// and parallel to VariableLabel.
            /// </summary>
            public List<string> VariableOrder;
            /// <summary>
            /// This set is used and showed to users.
            /// </summary>
            public List<string> VariableLabel;
            public List<string> ChoiceOrder;
            public List<string> ChoiceSettingOrder;
            /// <summary>
            /// Section name → {"skip", "takes"} positions within AllTextInRefLang, read by
            /// ExtractTranslatedSectionText.
            /// </summary>
            public Dictionary<string, Dictionary<string, int>> SliceCountMap;
        }

        /// <summary>
        /// MessageIds and MessageTexts are parallel by position, as GetTranslatedMessagesText
        /// expects.
        /// </summary>
        public struct MessageTextExtraction
        {
            public List<int> MessageIds;
            public string[] MessageTexts;
        }


    }
}
