/*
 * Represents one answer choice of a question, together with its name/value settings and its
 * per-language translatable settings, each held in its own DTO list. A choice can be built empty,
 * from a few explicit values, or copied from an IChoice. When copied from an IChoice, both
 * settings collections are converted item by item into ChoiceSettingDTO and
 * ChoiceTranslatableSettingDTO. Settings are read back through GetSetting and
 * GetTranslatableSetting, which return an empty string rather than null when nothing matches. An
 * item with no Code counts as a header rather than a selectable choice.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Newtonsoft.Json;

namespace Evsano.API.Questionnaire_Model.DTO
{
    public class ChoiceDTO
    {
        /// <summary>
        /// Both settings lists start empty so that GetSetting and GetTranslatableSetting can
        /// enumerate them without a null check; each of the three constructors does this.
        /// </summary>
        public ChoiceDTO()
        {
            Settings = new List<ChoiceSettingDTO>();
            TranslatableSettings = new List<ChoiceTranslatableSettingDTO>();
        }

        public ChoiceDTO(int id, int choiceListId, string code, string text, bool visible, bool isFixed)
        {

            Id = id;
            Code = code;
            Text = text;
            Visible = visible;
            Fixed = isFixed;
            Settings = new List<ChoiceSettingDTO>();
            TranslatableSettings = new List<ChoiceTranslatableSettingDTO>();
        }

        /// <summary>
        /// Copies the stored flags and the open-end sizing from the IChoice, and the choice's Value
        /// becomes Code; Text, ChoiceListId, Position, ParentValue and the logic strings are left
        /// at their defaults.
        /// </summary>
        public ChoiceDTO(IChoice choice)
        {
            Id = choice.Id;
            Code = choice.Value;
            Exclusive = choice.Exclusive;
            Default = choice.Default;
            Visible = choice.Visible;
            Fixed = choice.Fixed;
            OpenEndType = choice.OpenEndType;
            // The raw byte is kept in OpenEndType and also cast to the OpenEndType enum; a byte
            // with no named enum member still casts and yields an unnamed enum value.
            OpenEndTypeEnum = (OpenEndType) choice.OpenEndType;
            OpenEndHeight = choice.OpenEndHeight;
            OpenEndWidth = choice.OpenEndWidth;
            OpenEndSize = choice.OpenEndSize;
            OpenEndLines = choice.OpenEndLines;
            OpenEndMaxLength = choice.OpenEndMaxLength;
            OpenEndMinLength = choice.OpenEndMinLength;
            OpenEndDisplayWhenSelected = choice.OpenEndDisplayWhenSelected;
            EnforceOpenEnd = choice.EnforceOpenEnd;
            Settings = new List<ChoiceSettingDTO>();
            // Each entity setting becomes a new DTO object, so later edits to the items in
            // Settings don't alter the items of choice.ChoiceSettings; in the translatable loop
            // below, the entity's Text becomes the DTO's Value.
            foreach (var setting in choice.ChoiceSettings)
                Settings.Add(new ChoiceSettingDTO(setting.Name, setting.Value));

            TranslatableSettings = new List<ChoiceTranslatableSettingDTO>();
            foreach (var translatableSetting in choice.TranslatableChoiceSettings)
                TranslatableSettings.Add(new ChoiceTranslatableSettingDTO(translatableSetting.Name, translatableSetting.Text, translatableSetting.Language));
        }

        public int Id { get; set; }
        public int ChoiceListId { get; set; }
        public string Code { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; }
        public bool Fixed { get; set; }
        public bool Default { get; set; }
        public bool Exclusive { get; set; }
        public byte OpenEndType { get; set; }
        public OpenEndType OpenEndTypeEnum { get; set; }
        public string OpenEndHeight { get; set; }
        public string OpenEndWidth { get; set; }
        public string OpenEndSize { get; set; }
        public int? OpenEndLines { get; set; }
        public int? OpenEndMaxLength { get; set; }
        public int? OpenEndMinLength { get; set; }
        public bool? OpenEndDisplayWhenSelected { get; set; }
        public bool? EnforceOpenEnd { get; set; }
        public int Position { get; set; }
        public string ParentValue { get; set; }
        public IList<ChoiceSettingDTO> Settings { get; set; }
        public string SkipLogic { get; set; }
        public string DisplayLogic { get; set; }
        public IList<ChoiceTranslatableSettingDTO> TranslatableSettings { get; set; }
        public bool Edited { get; set; }
        public bool Deleted { get; set; }

        /// <summary>
        /// Indicates if the item is a choice or just a header for exclusive choices
        /// </summary>
        public bool Header
        {
            get { return string.IsNullOrEmpty(Code); }
        }

        public string GetSetting(string name)
        {
            // Compares Name with case-sensitive string equality and takes the first hit, so with
            // duplicate names the earliest entry wins; with no match the result is string.Empty,
            // e.g. GetSetting("Color") on an empty list returns "".
            var setting = Settings.FirstOrDefault(x => x.Name == name);
            return setting == null ? string.Empty : setting.Value;
        }

        public string GetTranslatableSetting(string name, string language)
        {
            // Name and Language must both match exactly, so a setting stored for "en" isn't
            // returned for "en-US"; in that case the result is string.Empty.
            var setting = TranslatableSettings.FirstOrDefault(x => x.Name == name && x.Language == language);
            return setting == null ? string.Empty : setting.Value;
        }
    }

    /// <summary>
    /// Untranslated name/value pair; the parameterless constructor allows creating it first and
    /// filling the properties afterwards.
    /// </summary>
    public class ChoiceSettingDTO
    {
        public ChoiceSettingDTO()
        { }

        public ChoiceSettingDTO(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Name/value pair tied to one language code; ChoiceDTO.GetTranslatableSetting looks it up by
    /// both Name and Language.
    /// </summary>
    public class ChoiceTranslatableSettingDTO
    {
        public ChoiceTranslatableSettingDTO(){}

        public ChoiceTranslatableSettingDTO(string name, string value, string language)
        {
            Name = name;
            Value = value;
            Language = language;
        }

        public string Name { get; set; }
        public string Value { get; set; }
        public string Language { get; set; }
    }

}
