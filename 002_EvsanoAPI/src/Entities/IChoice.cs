/*
 * Models one answer choice of a question or choice list: its availability and exclusivity flags,
 * open-end input options, value, position and localized texts. Plain settings are addressed by
 * name alone, while translatable settings are addressed by both name and language. Skip and
 * display logic hang off the choice, and each points back to it through its own Choice property.
 */
using Evsano.API.Enums;
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface IChoice : IEntity
    {
        int QuestionId { get; set; }
        int ChoiceListId { get; set; }
        bool Available { get; set; }
        bool Exclusive { get; set; }
        bool Fixed { get; set; }
        bool Default { get; set; }
        /// <summary>
        /// The raw byte OpenEndType sits alongside OpenEnd, which exposes the OpenEndType enum.
        /// </summary>
        byte OpenEndType { get; set; }
        string OpenEndHeight { get; set; }
        string OpenEndWidth { get; set; }
        /// <summary>
        /// The open-end length limits, line count and both open-end flags are nullable, so each can
        /// be left unset.
        /// </summary>
        int? OpenEndMaxLength { get; set; }
        int? OpenEndMinLength { get; set; }
        string OpenEndSize { get; set; }
        int? OpenEndLines { get; set; }
        bool? EnforceOpenEnd { get; set; }
        bool? OpenEndDisplayWhenSelected { get; set; }
        bool Visible { get; set; }
        string Value { get; set; }
        int Position { get; set; }
        /// <summary>
        /// ParentValue is a string, like Value, rather than an id.
        /// </summary>
        string ParentValue { get; set; }
        IQuestion SkipToQuestion { get; set; }
        IEnumerable<IChoiceSetting> ChoiceSettings { get; set; }
        ILocalizableTextEnumerable<IChoiceText> Texts { get; set; }
        IChoiceList ChoiceList { get; set; }
        IChoiceSkipLogic SkipLogic { get; set; }
        IChoiceDisplayLogic DisplayLogic { get; set; }
        ILocalizableTextEnumerable<ITranslatableChoiceSetting> TranslatableChoiceSettings { get; set; }
        Evsano.API.Enums.OpenEndType OpenEnd { get; set; }

        /// <summary>
        /// Sets the text for a given language.
        /// </summary>
        /// <param name="_language">The language.</param>
        /// <param name="_text">The text.</param>
        /// <returns>The localized text.</returns>
        ILocalizableText SetText(string _language, string _text);

        /// <summary>
        /// Gets the text for a given language.
        /// </summary>
        string GetText(string _language);

        /// <summary>
        /// These plain settings are keyed by name only, and GetSetting and SetSetting are generic
        /// over the value's type.
        /// </summary>
        IChoiceSetting AddSetting(string _name, string _value);
        void RemoveSetting(string _name);
        T GetSetting<T>(string _name);
        void SetSetting<T>(string _name, T _value);


        /// <summary>
        /// GetTranslatableSetting returns the text as a string, while GetChoiceTranslatableSetting
        /// returns the whole setting entity.
        /// </summary>
        string GetTranslatableSetting(string name, string language);
        ITranslatableChoiceSetting GetChoiceTranslatableSetting(string name, string language);
        ITranslatableChoiceSetting AddTranslatableSetting(string name, string language, string text);
        /// <summary>
        /// The argument order differs from the other translatable-setting methods: here language
        /// comes first, then name.
        /// </summary>
        ITranslatableChoiceSetting SetTranslatableSetting(string language, string name, string value);
    }
}
