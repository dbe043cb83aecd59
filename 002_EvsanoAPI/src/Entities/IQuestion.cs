using Evsano.API.Enums;
using System;
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    /// <summary>
    /// A question inside a block. It carries texts per language, settings, actions, ask and skip
    /// logic, and index rows.
    /// </summary>
    public interface IQuestion : IBlockItem, IVersionable
    {
        string Name { get; set; }
        bool Active { get; set; }
        int? QuestionCategoryId { get; set; }

        IQuestionType Type { get; set; }
        IEnumerable<IQuestionSetting> Settings { get; set; }
        ILocalizableTextEnumerable<IQuestionShortText> ShortTexts { get; set; }
        ILocalizableTextEnumerable<IQuestionText> Texts { get; set; }
        ILocalizableTextEnumerable<IQuestionTitle> Titles { get; set; }
        IEnumerable<IVariable> Variables { get; set; }
        IQuestionCategory QuestionCategory { get; set; }
        ILocalizableTextEnumerable<ITranslatableQuestionSetting> TranslatableQuestionSettings { get; set; }
        IEnumerable<IQuestionPreLoadAction> PreLoadActions { get; set; }
        IEnumerable<IQuestionPostAnswerAction> PostAnswerActions { get; set; }
        /// <summary>
        /// Condition that must hold for the question to be asked.
        /// </summary>
        IQuestionAskLogic AskQuestionLogic { get;set; } 
        ISkipQuestionLogic SkipQuestionLogic { get; set; }
        IEnumerable<IIndexedQuestionProperty> IndexedQuestionProperties { get; set; }
        /// <summary>
        /// Referents are rows where this question refers to others; References are rows where
        /// others refer to it.
        /// </summary>
        IEnumerable<IIndexedQuestionReference> IndexedQuestionReferents { get; set; }
        IEnumerable<IIndexedQuestionReference> IndexedQuestionReferences { get; set; }
        AnswerRequired AnswerRequired { get; set; }

        void AddVariable(IVariable _variable);

        void AddPreLoadAction(IQuestionPreLoadAction _questionAction);
        void AddPostAnswerAction(IQuestionPostAnswerAction _questionAction);

        /// <summary>
        /// Gets the title for a given language.
        /// </summary>
        /// <param name="_language">The language.</param>
        /// <returns>The title.</returns>
        string GetTitle(string _language);

        /// <summary>
        /// Sets the title for a given language.
        /// </summary>
        /// <param name="_language">The language.</param>
        ILocalizableText SetTitle(string _language, string _text);

        /// <summary>
        /// Gets the text for a given language.
        /// </summary>
        /// <param name="_language">The language.</param>
        /// <returns>The text.</returns>
        string GetText(string _language);

        /// <summary>
        /// Sets the text for a given language.
        /// </summary>
        /// <param name="_language">The language.</param>
        /// <param name="_text">The text.</param>
        /// <returns>The localized text.</returns>
        ILocalizableText SetText(string _language, string _text);

        /// <summary>
        /// Gets the short text for a given language.
        /// </summary>
        /// <param name="_language">The language.</param>
        /// <returns>The short text.</returns>
        string GetShortText(string _language);

        /// <summary>
        /// Sets the short text for a given language.
        /// </summary>
        /// <param name="_language">The language.</param>
        /// <param name="_text">The text.</param>
        /// <returns>The localized short text.</returns>
        ILocalizableText SetShortText(string _language, string _text);

        /// <summary>
        /// Every choice the question uses, including choices held in choice lists.
        /// </summary>
        IEnumerable<IChoice> GetAllChoices();

        /// <summary>
        /// The definition decides the setting name, whether it is translatable and whether it is
        /// exclusive.
        /// </summary>
        IQuestionSetting AddSetting(IQuestionSettingDefinition _definition, string _value);
        ITranslatableQuestionSetting AddTranslatableSetting(IQuestionSettingDefinition _settingDefinition, string _language, string _text);
        T GetSetting<T>(string _name);
        /// <summary>
        /// Returns every value for a name, since a setting that is not exclusive can occur more
        /// than once.
        /// </summary>
        IEnumerable<T> GetSettings<T>(string _name);
        IEnumerable<IQuestionSetting> GetQuestionSettings(IQuestionSettingDefinition _definition);
        IEnumerable<IQuestionSetting> GetQuestionTypeSettings();
        IEnumerable<ITranslatableQuestionSetting> GetQuestionTypeTranslatableSettings();
        T GetTranslatableSetting<T>(string _language, string _name);
        IEnumerable<T> GetTranslatableSettings<T>(string _language, string _name);
        IEnumerable<ITranslatableQuestionSetting> GetQuestionTranslatableSettings(IQuestionSettingDefinition _definition, string _language);
        ITranslatableQuestionSetting GetQuestionTranslatableSetting(string name, string language);
        IEnumerable<IQuestionSettingDefinition> GetAllTranslatableSettingOfQuestion();
        /// <summary>
        /// Names of translatable settings whose definitions are exclusive.
        /// </summary>
        IEnumerable<string> GetAllExclusiveTranslatableSettingNames();
        int GetVariablesTranslatableVariableSettingsMaxCount();

        /// <summary>
        /// Converts the this question instance to a library object
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        ILibraryQuestion ToLibraryQuestion(string language);
        /// <summary>
        /// Builds a questionnaire question from a library question, the reverse of
        /// ToLibraryQuestion.
        /// </summary>
        IQuestion ToQuestionnaireQuestion();
    }
}
