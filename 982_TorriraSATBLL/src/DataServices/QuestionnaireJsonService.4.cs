/*
 * Exports and imports questionnaire definitions as JSON-ready objects. On export, choice lists are
 * collected per internal id and filled by ExportChoices, then merged so lists with identical
 * content share one export index, recorded in the shared state for GetChoiceListId. Other export
 * steps build language-keyed text maps: message texts with a fallback chain, question texts and
 * labels, choice texts, and nested setting values flattened into underscore-joined keys. Logic is
 * exported as a syntax-tagged expression string. Import first clears the current version's theme
 * properties, languages and choice lists, then applies each section of the incoming questionnaire
 * in a fixed order and saves once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.Data;
using Evsano.Model.SAT.Enums;

using Newtonsoft.Json;
using System.Collections;

using Resources;

namespace Torrira.SAT.BLL.DataServices;

public partial class QuestionnaireJsonService
{
    /// <summary>
    /// Builds an empty choice list for every id the context reports and lets ExportChoices fill
    /// them. It then deduplicates: each list is compared with those already in
    /// state.choiceListById, and it reuses the first equal one's index or is appended. For example,
    /// with empty state and internal lists 7 and 9 having identical choices, both map to export
    /// index 0. GetChoiceListId depends on the map filled here.
    /// </summary>
    private void ExportChoiceLists()
    {
        var choiceListsById = new Dictionary<int, IList<Evsano.API.WebAPI.Definition.Questionnaire.Choice>>();
        IEnumerable<int> ids = context.ChoiceLists.GetChoiceListIds();
        foreach (int id in ids)
        {
            choiceListsById.Add(id, new List<Evsano.API.WebAPI.Definition.Questionnaire.Choice>());
        }
        // ExportChoices is only called when at least one choice list id exists.
        if (choiceListsById.Count > 0)
        {
            var choiceListLIds = new int[choiceListsById.Keys.Count];
            choiceListsById.Keys.CopyTo(choiceListLIds, 0);
            //export all choices
            this.ExportChoices(choiceListsById, choiceListLIds);
        }
        //export all unique choice lists
        foreach ((int internalId, IList<Evsano.API.WebAPI.Definition.Questionnaire.Choice> list) in choiceListsById)
        {
            int? exportId = null;
            // The loop condition stops at the first match, so the lowest equal index wins.
            for (int i = 0; i < state.choiceListById.Count && !exportId.HasValue; i++)
            {
                if (this.ChoiceListsEqual(list, state.choiceListById[i]))
                {
                    exportId = i;
                }
            }
            if (!exportId.HasValue)
            {
                // The new index equals the count before Add, so export indexes stay contiguous
                // from zero.
                exportId = state.choiceListById.Count;
                state.choiceListById.Add(list);
            }

            state.choiceListIdByInternalId.Add(internalId, exportId.Value);
        }
    }

    /// <summary>
    /// Returns null for a null id and for any internal id that ExportChoiceLists did not record.
    /// </summary>
    private int? GetChoiceListId(int? choiceListId)
    {
        if (choiceListId.HasValue && state.choiceListIdByInternalId.TryGetValue(choiceListId.Value, out int exportId))
        {
            return exportId;
        }
        return null;
    }

    /// <summary>
    /// Compares positionally, so the same choices in a different order count as different lists.
    /// Settings and translated texts are compared through the DictionaryEquals overloads below.
    /// </summary>
    private bool ChoiceListsEqual(IList<Evsano.API.WebAPI.Definition.Questionnaire.Choice> a, IList<Evsano.API.WebAPI.Definition.Questionnaire.Choice> b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        if (a is null || b is null)
        {
            return false;
        }

        if (a.Count != b.Count)
        {
            return false;
        }

        for (int i = 0; i < a.Count; i++)
        {
            Evsano.API.WebAPI.Definition.Questionnaire.Choice aItem = a[i];
            Evsano.API.WebAPI.Definition.Questionnaire.Choice bItem = b[i];

            if (aItem.Value != bItem.Value ||
                aItem.ParentValue != bItem.ParentValue ||
                aItem.OpenEndDisplayLogic != bItem.OpenEndDisplayLogic ||
                aItem.DisplayLogic != bItem.DisplayLogic ||
                aItem.SkipLogic != bItem.SkipLogic ||
                aItem.Position != bItem.Position ||
                !this.DictionaryEquals<object>(aItem.Settings, bItem.Settings) ||
                !this.DictionaryEquals<string>(aItem.TranslatedTexts, bItem.TranslatedTexts))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Compares two-level maps. Keys are matched by position in enumeration order, so maps with the
    /// same entries enumerated in a different order count as unequal. Inner maps go to the
    /// single-level overload.
    /// </summary>
    private bool DictionaryEquals<T>(IDictionary<string, IDictionary<string, T>> a, IDictionary<string, IDictionary<string, T>> b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        if (a is null || b is null)
        {
            return false;
        }

        if (a.Keys.Count != b.Keys.Count)
        {
            return false;
        }

        var akeys = a.Keys.ToList();
        var bkeys = b.Keys.ToList();

        for (int i = 0; i < akeys.Count; i++)
        {
            string akey = akeys[i];
            string bkey = bkeys[i];
            if (akey != bkey)
            {
                return false;
            }
            IDictionary<string, T> aItem = a[akey];
            IDictionary<string, T> bItem = b[bkey];
            // A null inner map on both sides counts as equal; null on only one side does not.
            if (aItem is not null || bItem is not null)
            {
                if (aItem is null || bItem is null)
                {
                    return false;
                }
                if (!this.DictionaryEquals<T>(aItem, bItem))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Single-level version of the same positional key comparison. Values are compared with Equals.
    /// With T as object, this is the runtime type's Equals: value equality for boxed numbers and
    /// strings, and reference equality for types that do not override it.
    /// </summary>
    private bool DictionaryEquals<T>(IDictionary<string, T> a, IDictionary<string, T> b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        if (a is null || b is null)
        {
            return false;
        }

        if (a.Keys.Count != b.Keys.Count)
        {
            return false;
        }

        var akeys = a.Keys.ToList();
        var bkeys = b.Keys.ToList();

        for (int i = 0; i < akeys.Count; i++)
        {
            string akey = akeys[i];
            string bkey = bkeys[i];
            if (akey != bkey)
            {
                return false;
            }
            T aItem = a[akey];
            T bItem = b[bkey];
            // Two null values count as equal, which also keeps Equals from being called on null.
            if (aItem is not null || bItem is not null)
            {
                if (aItem is null || bItem is null)
                {
                    return false;
                }
                if (!aItem.Equals(bItem))
                {
                    return false;
                }
            }

        }



        return true;
    }

    /// <summary>
    /// Produces one entry per message code, ordered by name, mapping each language to the text from
    /// GetErrorMessageText. An extra "UnexpectedError" entry is then filled from the ErrorMessages
    /// resources. ToDictionary throws on duplicate message names, and Add throws if a message is
    /// already named "UnexpectedError".
    /// </summary>
    private IDictionary<string, IDictionary<string, string>> ExportMessagesAndErrors()
    {
        IDictionary<string, IDictionary<string, string>> messagesByCodeName =
            context.Messages.GetAllMessages().OrderBy(x => x.Name)
                   .ToDictionary<IMessageCode, string, IDictionary<string, string>>(m => m.Name,
                                 m => this.state.languages.ToDictionary(l => l,
                                                                        l => this.GetErrorMessageText(m, l)));

        messagesByCodeName.Add("UnexpectedError",
                               this.state.languages.ToDictionary(l => l,
                                                                 l => ErrorMessages.ResourceManager.GetString("UnexpectedError", new System.Globalization.CultureInfo(l, useUserOverride: false))));

        return messagesByCodeName;
    }

    /// <summary>
    /// Resolves a message text through this fallback order: the version's text in the language,
    /// then the default message in the language, then the default message in the default language.
    /// After that it tries the resource string in the language, then the resource in the default
    /// language. Default messages are consulted only when that collection is non-empty. For
    /// example, with no version text, only English defaults and "en" as default language, a request
    /// for "fr" returns the English default text. The result can still be null when no resource
    /// exists.
    /// </summary>
    private string GetErrorMessageText(IMessageCode errorMessage, string lang)
    {
        ILocalizableText messageText = this.version.MessageTexts.FirstOrDefault(x => x.ErrorMessageId == errorMessage.Id && x.Language == lang);
        if (messageText is null && this.state.defaultMessages is not null && this.state.defaultMessages.Count() > 0)
        {
            messageText = this.state.defaultMessages.FirstOrDefault(x => x.ErrorMessageId == errorMessage.Id && x.Language == lang);
            if (messageText is null && lang != this.state.defaultLanguage)
            {
                messageText = this.state.defaultMessages.FirstOrDefault(x =>
                                                                            x.ErrorMessageId == errorMessage.Id && x.Language == this.state.defaultLanguage);
            }
        }
        if (messageText is not null)
        {
            return messageText.Text;
        }

        // The resource key is built from the message name. A missing key yields null from
        // ResourceManager, which the whitespace check below treats as absent.
        string defaultText = Types.ResourceManager.GetString($"TranslateMessage_{errorMessage.Name}Message", new System.Globalization.CultureInfo(lang, false));
        if (string.IsNullOrWhiteSpace(defaultText) && lang != this.state.defaultLanguage)
        {
            defaultText = Types.ResourceManager.GetString($"TranslateMessage_{errorMessage.Name}Message", new System.Globalization.CultureInfo(this.state.defaultLanguage, false));
        }

        return defaultText;
    }

    /// <summary>
    /// Builds a map from text key to a per-language map. It holds title, text and short text, plus
    /// fixed grid UI labels for ForeachGrid questions, plus one entry per translatable setting
    /// definition. Each per-language map is built over state.languages and passed through Compact
    /// before being added. Add throws if a setting definition's name collides with a key already
    /// added.
    /// </summary>
    private IDictionary<string, IDictionary<string, string>> ExportQuestionTexts(IQuestion question)
    {
        var translatableTexts = new Dictionary<string, IDictionary<string, string>>();
        IDictionary<string, string> titles = this.state.languages.ToDictionary(l => l,
                                                                               l => question.Titles.FirstOrDefault(t => t.Language == l)?.Text).Compact();
        IDictionary<string, string> texts = this.state.languages.ToDictionary(l => l,
                                                                              l => question.Texts.FirstOrDefault(t => t.Language == l)?.Text).Compact();
        IDictionary<string, string> shortTexts = this.state.languages.ToDictionary(l => l,
                                                                                   l => question.ShortTexts.FirstOrDefault(t => t.Language == l)?.Text).Compact();
        translatableTexts.Add(KEY_TITLE, titles);
        translatableTexts.Add(KEY_TEXT, texts);
        translatableTexts.Add(KEY_SHORT_TEXT, shortTexts);

        // Enum.Parse is case-insensitive here and throws if the question type name is not a
        // QuestionTypes member.
        if ((Evsano.Model.SAT.Enums.QuestionTypes)Enum.Parse(typeof(Evsano.Model.SAT.Enums.QuestionTypes), question.Type.Name, true) == Evsano.Model.SAT.Enums.QuestionTypes.ForeachGrid)
        {
            IDictionary<string, string> search = this.state.languages.ToDictionary(l => l,
                                                                                   l => Labels.ResourceManager.GetString("Search", new System.Globalization.CultureInfo(l, useUserOverride: false))).Compact();
            IDictionary<string, string> dataTableLengthMenu = this.state.languages.ToDictionary(l => l,
                                                                                                l => InlineTexts.ResourceManager.GetString("DataTableLengthMenu", new System.Globalization.CultureInfo(l, useUserOverride: false))).Compact();
            IDictionary<string, string> selectedItemsLimit = this.state.languages.ToDictionary(l => l,
                                                                                               l => Labels.ResourceManager.GetString("SelectedItemsLimit", new System.Globalization.CultureInfo(l, useUserOverride: false))).Compact();
            IDictionary<string, string> selectedItems = this.state.languages.ToDictionary(l => l,
                                                                                          l => Labels.ResourceManager.GetString("SelectedItems", new System.Globalization.CultureInfo(l, useUserOverride: false))).Compact();
            IDictionary<string, string> dataTableEmptyTable = this.state.languages.ToDictionary(l => l,
                                                                                                l => InlineTexts.ResourceManager.GetString("DataTableEmptyTable", new System.Globalization.CultureInfo(l, useUserOverride: false))).Compact();
            IDictionary<string, string> dataTableInfo = this.state.languages.ToDictionary(l => l,
                                                                                          l => InlineTexts.ResourceManager.GetString("DataTableInfo", new System.Globalization.CultureInfo(l, useUserOverride: false))).Compact();
            IDictionary<string, string> dataTableInfoFiltered = this.state.languages.ToDictionary(l => l,
                                                                                                  l => InlineTexts.ResourceManager.GetString("DataTableInfoFiltered", new System.Globalization.CultureInfo(l, useUserOverride: false))).Compact();

            translatableTexts.Add(KEY_SEARCH, search);
            translatableTexts.Add(KEY_DATA_TABLE_LENGTH_MENU, dataTableLengthMenu);
            translatableTexts.Add(KEY_SELECTED_ITEMS_LIMIT, selectedItemsLimit);
            translatableTexts.Add(KEY_SELECTED_ITEMS, selectedItems);
            translatableTexts.Add(KEY_DATA_TABLE_EMPTY_TABLE, dataTableEmptyTable);
            translatableTexts.Add(KEY_DATA_TABLE_INFO, dataTableInfo);
            translatableTexts.Add(KEY_DATA_TABLE_INFO_FILTERED, dataTableInfoFiltered);
        }
        // Settings are grouped by definition. FirstOrDefault keeps only the first text per
        // language when a definition has several in one language.
        foreach (var translatableSetting in question.GetQuestionTypeTranslatableSettings().GroupBy(s => s.QuestionSettingDefinition))
        {
            var settingTexts = this.state.languages.ToDictionary(l => l,
                                                                 l => translatableSetting.FirstOrDefault(s => s.Language == l)?.Text).Compact();
            // A setting is added only when its compacted language map still has entries.
            if (settingTexts.Count > 0)
            {
                translatableTexts.Add(translatableSetting.Key.Name, settingTexts);
            }
        }

        return translatableTexts.Compact();
    }

    /// <summary>
    /// Merges choice texts and translatable choice settings into each choice's TranslatedTexts,
    /// keyed by KEY_TEXT or the setting name and then by language. Rows whose choice id is not in
    /// the dictionary are ignored. When a language repeats, the first row wins and later ones are
    /// dropped. Each choice's TranslatedTexts must already be non-null.
    /// </summary>
    private void ExportChoiceTexts(IDictionary<int, Evsano.API.WebAPI.Definition.Questionnaire.Choice> choices, IEnumerable<int> choiceIds)
    {
        foreach (IChoiceText text in this.context.ChoiceLists.GetChoiceTexts(choiceIds, this.state.languages))
        {
            if (choices.TryGetValue(text.ChoiceId, out Evsano.API.WebAPI.Definition.Questionnaire.Choice choice))
            {
                if (!choice.TranslatedTexts.TryGetValue(KEY_TEXT, out IDictionary<string, string> texts))
                {
                    // Capacity is sized to the language count, since each inner map holds at most
                    // one entry per language.
                    texts = new Dictionary<string, string>(this.state.languages.Length);
                    choice.TranslatedTexts.Add(KEY_TEXT, texts);
                }
                if (!texts.ContainsKey(text.Language))
                {
                    texts.Add(text.Language, text.Text);
                }
            }
        }
        foreach (ITranslatableChoiceSetting setting in this.context.ChoiceLists.GetTranslatableChoiceSettings(choiceIds, this.state.languages))
        {
            if (choices.TryGetValue(setting.ChoiceId, out Evsano.API.WebAPI.Definition.Questionnaire.Choice choice))
            {
                if (!choice.TranslatedTexts.TryGetValue(setting.Name, out IDictionary<string, string> translatedTexts))
                {
                    translatedTexts = new Dictionary<string, string>(this.state.languages.Length);
                    choice.TranslatedTexts.Add(setting.Name, translatedTexts);
                }
                if (!translatedTexts.ContainsKey(setting.Language))
                {
                    translatedTexts.Add(setting.Language, setting.Text);
                }
            }
        }
    }

    /// <summary>
    /// Creates the inner map for a name on first use. Add throws if the same language is added
    /// twice under one name. A null text is stored as null.
    /// </summary>
    private void AddTranslatableText(IDictionary<string, IDictionary<string, string>> translatableTexts, string language, string name, object text)
    {
        if (!translatableTexts.ContainsKey(name))
        {
            translatableTexts.Add(name, new Dictionary<string, string>());
        }
        translatableTexts[name].Add(language, text?.ToString());
    }

    /// <summary>
    /// Flattens nested settings into flat keys joined with underscores. "Position" keys are skipped
    /// at every dictionary level, and null values are skipped. For example, with a null prefix,
    /// {"Labels": {"Min": "Low"}} adds "Low" under the key "Labels_Min" for the given language.
    /// </summary>
    private void ExportTranslatableStrings(IDictionary<string, IDictionary<string, string>> translatableTexts, string keyPrefix, string language, IDictionary<string, object> values)
    {
        foreach (KeyValuePair<string, object> kv in values.Where(kv => kv.Key != "Position"))
        {
            string key = keyPrefix is null ? kv.Key : $"{keyPrefix}_{kv.Key}";
            // Strings reach the leaf branch, because string is IEnumerable<char> rather than
            // IEnumerable<object>. Strings are therefore stored whole, not split up.
            if (kv.Value is IDictionary<string, object>)
            {
                this.ExportTranslatableStrings(translatableTexts, key, language, (IDictionary<string, object>)kv.Value);
            }
            else if (kv.Value is IEnumerable<object>)
            {
                this.ExportTranslatableStrings(translatableTexts, key, language, (IEnumerable<object>)kv.Value);
            }
            else if (kv.Value != null)
            {
                this.AddTranslatableText(translatableTexts, language, key, kv.Value);
            }
        }
    }

    /// <summary>
    /// Sequence overload that uses 1-based positions as key parts. For example, prefix "Items" with
    /// ["a", "b"] yields the keys "Items_1" and "Items_2".
    /// </summary>
    private void ExportTranslatableStrings(IDictionary<string, IDictionary<string, string>> translatableTexts, string keyPrefix, string language, IEnumerable<object> values)
    {
        int counter = 1;
        foreach (object value in values)
        {
            string key = keyPrefix is null ? counter.ToString() : $"{keyPrefix}_{counter}";
            if (value is IDictionary<string, object>)
            {
                this.ExportTranslatableStrings(translatableTexts, key, language, (IDictionary<string, object>)value);
            }
            else if (value is IEnumerable<object> && ((IEnumerable<object>)value).Count() > 0)
            {
                this.ExportTranslatableStrings(translatableTexts, key, language, (IEnumerable<object>)value);
            }
            else if (value != null)
            {
                this.AddTranslatableText(translatableTexts, language, key, value);
            }
            // The counter advances for every element, null included, so key numbers follow the
            // element's position in the source sequence.
            counter++;
        }
    }

    /// <summary>
    /// Returns null when there is no logic or its compiled expression is empty. Otherwise it tags
    /// the expression with its syntax type, so a basic expression E becomes "logic:basic;E".
    /// </summary>
    private string ExportLogic(ISkipLogic logic)
    {
        if (logic is null)
        {
            return null;
        }
        string expression = this.CompileExpression(logic);
        if (string.IsNullOrEmpty(expression))
        {
            return null;
        }
        return (logic.SkipLogicSyntaxType == Evsano.API.Enums.SkipLogicSyntaxType.Advanced ? "logic:adv;" : "logic:basic;") + expression;
    }

    /// <summary>
    /// Advanced logic returns its stored syntax text as is. Any other logic is rendered with the
    /// invariant culture, so the exported text does not depend on the server's culture.
    /// </summary>
    private string CompileExpression(ISkipLogic logic)
    {
        Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.ISkipLogicDefinition skipLogicDefinition =
            Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.SequenceSkipLogicFactory.CreateSkipLogic(logic);
        if (skipLogicDefinition is Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.AdvancedSkipLogic advancedLogic)
        {
            return advancedLogic.Syntax;
        }

        return skipLogicDefinition.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Replaces the version's content with the incoming definition. Steps run in a fixed order:
    /// UpdateChoiceListReferences comes after both ImportBlocks and ImportChoiceLists, and logic
    /// and randomizations follow the blocks. Everything is saved with applySecurity at the end. The
    /// returned counts come from the input definition, not from the saved data.
    /// </summary>
    public QuestionnaireJsonResult Import(Evsano.API.WebAPI.Definition.Questionnaire.Questionnaire questionnaire, bool applySecurity, int userId)
    {
        this.ClearQuestionnaireVersion();
        this.version.Questionnaire.Name = questionnaire.Name;
        this.version.Questionnaire.UseS2 = questionnaire.UseS2;
        // The UseS2 flag is written through DataContext.Current, separately from the context saved
        // at the end.
        DataContext.Current.Survey.UpdateSurveyUseS2(version.Questionnaire.Id, questionnaire.UseS2);
        ImportLanguages(questionnaire.Languages, questionnaire.DefaultLanguage);
        ImportBlocks(questionnaire.Blocks, userId, false);
        ImportChoiceLists(questionnaire.ChoiceLists);
        UpdateChoiceListReferences(questionnaire.Blocks);
        ImportLogic(questionnaire.Blocks);
        ImportRandomizations(questionnaire.Blocks);
        ImportQuestionnaireSettings(questionnaire.Settings, userId);
        ImportTheme(version.Theme, questionnaire.Theme, false);
        ImportShortcuts(questionnaire.Shortcuts);
        ImportTranslatedTexts(questionnaire.TranslatedTexts);
        ImportBlockRandomizations(questionnaire.Randomizations);
        ImportSurveyProperties(questionnaire.SurveyProperties, userId);
        ImportRespondentColumns(questionnaire.Columns);
        context.SaveChanges(applySecurity);
        return new QuestionnaireJsonResult
        {
            ImportedBlocks = questionnaire.Blocks.Count(),
            ImportedQuestions = questionnaire.Blocks.Sum(block => block.Questions.Count())
        };
    }

    /// <summary>
    /// Each collection is copied with ToArray before deleting, so the loops do not enumerate
    /// collections that the deletions change. Languages are removed through the context, and theme
    /// settings JSON is reset to null.
    /// </summary>
    private void ClearQuestionnaireVersion()
    {
        foreach (IThemeElementProperty themeElementProperty in version.Theme.ThemeElementProperties.ToArray())
        {
            context.Themes.DeleteElementProperty(themeElementProperty);
        }
        foreach (IQuestionnaireLanguage questionnaireLanguage in version.Languages.ToArray())
        {
            context.RemoveLanguage(questionnaireLanguage.Language);
        }
        version.Theme.SettingsJSON = null;
        foreach (IChoiceList choiceList in version.ChoiceLists.ToArray())
        {
            version.DeleteChoiceList(choiceList);
        }
    }

    /// <summary>
    /// Languages are added in input order. The default language is set as given, without checking
    /// that it is among them.
    /// </summary>
    private void ImportLanguages(IEnumerable<string> languages, string defaultLanguage)
    {
        languages.ToList().ForEach(l => version.AddLanguage(l));
        version.SurveyOption.DefaultLanguage = defaultLanguage;
    }

    /// <summary>
    /// Applies survey options, then the survey objective read as an int, then quota and project
    /// settings, and saves through the context without an applySecurity argument. Import saves
    /// again afterwards.
    /// </summary>
    private void ImportQuestionnaireSettings(IDictionary<string, object> settings, int userId)
    {
        this.ImportSurveyOptions(settings);
        DataContext.Current.Survey.SetSurveyObjective(this.version.Questionnaire.Id, userId, this.GetSettingValue<int>(settings, QuestionnaireServiceKey.SURVEY_OBJECTIVE));
        this.ImportQuotaSettings(this.version.Questionnaire.Id, settings, userId);
        this.ImportProjectSettings(this.version.Questionnaire.Id, settings, userId);
        this.context.SaveChanges();
    }
}
