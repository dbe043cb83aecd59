/*
 * Models one choice of a grid column as a flat object. The provider-based constructor copies
 * identifiers, flags, text and per-choice settings off an IChoice, wrapping its skip and display
 * logic in ClientSkipLogic. The parameterless constructor creates both settings dictionaries and
 * defaults the choice to visible. The explicit IRandomizable members expose RandomizationDisabled,
 * Text and Code to list randomization. The JSON properties round-trip HideIf and DisplayIf through
 * Newtonsoft.Json, while ScriptIgnore keeps them, ImageUrl and the interface members out of
 * JavaScriptSerializer output.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.ListRandomization;
using Evsano.Model.SAT.Converters;
using Newtonsoft.Json;
using MelviVio.Web.Controls.Logic;

namespace MelviVio.Web.Controls.Grids
{
    public class ColumnChoice : IRandomizable
    {
        public ColumnChoice()
        {
            Settings = new Dictionary<string, object>();
            TranslatableChoiceSettings = new Dictionary<string, object>();
            Visible = true;
        }

        /// <summary>
        /// Chaining to this() makes sure TranslatableChoiceSettings exists before ImageUrl is
        /// assigned below; the Visible default of true is then overwritten by the choice's own
        /// value.
        /// </summary>
        public ColumnChoice(IChoiceProvider provider, IChoice choice) : this()
        {
            Id = choice.Id;
            Code = choice.Value;
            Text = provider.GetChoiceText(choice);
            Visible = choice.Visible;
            Default = choice.Default;
            RandomizationDisabled = choice.Fixed;
            Exclusive = choice.Exclusive;
            // A missing DisableColumns setting becomes an empty array, so callers can enumerate it
            // without a null check.
            DisableColumns = provider.GetChoiceSetting<IEnumerable<int>>(choice, "DisableColumns") ?? new int[0];
            ImageUrl = provider.GetTranslatableChoiceSetting(choice, "ImageUrl");
            WebColor = choice.GetSetting<string>("Color");
            Width = choice.GetSetting<string>("Width");
            // Null logic stays null rather than becoming an empty wrapper, which the JSON getters
            // below report as an empty string.
            HideIf = choice.SkipLogic == null ? null : new ClientSkipLogic(choice.SkipLogic);
            DisplayIf = choice.DisplayLogic == null ? null : new ClientSkipLogic(choice.DisplayLogic);
            Position = choice.Position;
            OpenEnd = choice.GetSetting<OpenEndSettings>("OpenEnd");
            OpenEndColumnLabel = provider.GetTranslatableChoiceSetting(choice, "OpenEndColumnLabel");
        }

        public int Id { get; set; }
        public string Code { get; set; }
        public string Text { get; set; }
        public int Position { get; set; }
        public bool Default { get; set; }
        public bool Visible { get; set; }
        public bool RandomizationDisabled { get; set; }
        public bool Exclusive { get; set; }
        public string OpenEndColumnLabel { get; set; }
        public string WebColor { get; set; }
        public IEnumerable<int> DisableColumns { get; set; }
        public string Width { get; set; }
        public ClientSkipLogic HideIf { get; set; }
        public ClientSkipLogic DisplayIf { get; set; }
        public OpenEndSettings OpenEnd { get; set; }

        public IDictionary<string, object> Settings { get; set; }
        public IDictionary<string, object> TranslatableChoiceSettings { get; set; }
        /// <summary>
        /// ImageUrl has no backing field; it reads and writes the "ImageUrl" key of
        /// TranslatableChoiceSettings, so assigning either one changes the other.
        /// </summary>
        [ScriptIgnore]
        public string ImageUrl
        {
            get { return Axis.GetSettingValue<string>(TranslatableChoiceSettings, "ImageUrl"); }
            set { Axis.SetSettingValue<string>(TranslatableChoiceSettings, "ImageUrl", value); }
        }

        #region IRandomizable Members

        /// <summary>
        /// These explicit implementations are visible only through an IRandomizable reference,
        /// where SequentiallyFixed mirrors RandomizationDisabled and Label mirrors Text.
        /// </summary>
        [ScriptIgnore]
        bool IRandomizable.SequentiallyFixed
        {
            get { return RandomizationDisabled; }
        }

        [ScriptIgnore]
        string IRandomizable.Label
        {
            get { return Text; }
        }

        [ScriptIgnore]
        string IRandomizable.Code
        {
            get { return Code; }
        }

        #endregion

        #region MAP

        /// <summary>
        /// Serialized skip logic of the choice
        /// </summary>
        [ScriptIgnore]
        public string SkipLogicJSON
        {
            get
            {
                // With no HideIf the getter yields an empty string, and the setter ignores null or
                // empty input, so writing an empty value back leaves any existing HideIf in place
                // rather than clearing it.
                if (HideIf == null) return string.Empty;
                var result = JsonConvert.SerializeObject(this.HideIf);
                return result;
            }

            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // The converter is passed so Newtonsoft.Json can build the ISkipLogic
                    // interface type; the result is then wrapped in ClientSkipLogic to match what
                    // the constructor produces.
                    JsonSkipLogicConverter skipLogicConverter = new JsonSkipLogicConverter(null);
                    this.HideIf = new ClientSkipLogic(JsonConvert.DeserializeObject<ISkipLogic>(value, skipLogicConverter));
                }
            }
        }

        /// <summary>
        /// Serialized display skip logic of the choice
        /// </summary>
        [ScriptIgnore]
        public string DisplayLogicJSON
        {
            get
            {
                // Same pattern as SkipLogicJSON, applied to DisplayIf.
                if (DisplayIf == null) return string.Empty;
                var result = JsonConvert.SerializeObject(this.DisplayIf);
                return result;
            }

            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    JsonSkipLogicConverter skipLogicConverter = new JsonSkipLogicConverter(null);
                    this.DisplayIf = new ClientSkipLogic(JsonConvert.DeserializeObject<ISkipLogic>(value, skipLogicConverter));
                }
            }
        }

        #endregion
    }
}
