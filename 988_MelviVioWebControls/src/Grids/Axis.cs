using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace MelviVio.Web.Controls.Grids
{
    /// <summary>
    /// A grid row or column as the question stores it: one "…Settings" entry (a JSON object with
    /// its Position) and one "…TranslatableSettings" entry per language with the same Position,
    /// plus the hide-if logic kept on the translatable setting.
    /// </summary>
    public class Axis
    {
        public static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer();

        public Axis()
        {
            AxisSettings = new Dictionary<string, object>();
            TranslatableSettings = new Dictionary<string, object>();
        }

        public Axis(IDictionary<string, object> settings) : this()
        {
            if (settings == null)
                return;
            // The designer sends the translatable settings nested under "AxisTranslatableSettings",
            // as GetSerializableObjectForClient writes them.
            foreach (KeyValuePair<string, object> setting in settings)
            {
                var translatable = setting.Value as IDictionary<string, object>;
                if (setting.Key == "AxisTranslatableSettings" && translatable != null)
                {
                    foreach (KeyValuePair<string, object> translation in translatable)
                        TranslatableSettings[translation.Key] = translation.Value;
                }
                else
                {
                    AxisSettings[setting.Key] = setting.Value;
                }
            }
        }

        /// <summary>
        /// Texts come back from the designer HTML-encoded (see GetSerializableObjectForClient);
        /// this decodes the translatable ones before they are stored.
        /// </summary>
        public void DecodeTranslatableSettings()
        {
            foreach (string key in TranslatableSettings.Keys.ToArray())
            {
                var text = TranslatableSettings[key] as string;
                if (text != null)
                    TranslatableSettings[key] = HttpUtility.HtmlDecode(text);
            }
        }

        /// <summary>The new axis shares the settings dictionaries and stored settings of the source.</summary>
        public Axis(Axis axis)
        {
            AxisSettings = axis.AxisSettings;
            TranslatableSettings = axis.TranslatableSettings;
            AxisQuestionSetting = axis.AxisQuestionSetting;
            AxisTranslatableQuestionSetting = axis.AxisTranslatableQuestionSetting;
            HideIf = axis.HideIf;
        }

        public IDictionary<string, object> AxisSettings { get; set; }

        public IDictionary<string, object> TranslatableSettings { get; set; }

        [ScriptIgnore]
        public IQuestionSetting AxisQuestionSetting { get; set; }

        [ScriptIgnore]
        public ITranslatableQuestionSetting AxisTranslatableQuestionSetting { get; set; }

        [ScriptIgnore]
        public ISkipLogic HideIf { get; set; }

        public int Position
        {
            get { return GetSettingValue<int>(AxisSettings, "Position"); }
            set { SetSettingValue<int>(AxisSettings, "Position", value); }
        }

        public virtual string Label
        {
            get { return GetSettingValue<string>(TranslatableSettings, "Label"); }
            set { SetSettingValue<string>(TranslatableSettings, "Label", value); }
        }

        public virtual bool SequentiallyFixed
        {
            get { return false; }
        }

        public virtual string Code
        {
            get { return Position.ToString(); }
        }

        /// <summary>
        /// A setting that older versions stored with the language-independent settings is moved to
        /// the translatable ones.
        /// </summary>
        protected void ValidateSettingIsTranslatable(string name)
        {
            object value;
            if (AxisSettings.TryGetValue(name, out value))
            {
                if (!TranslatableSettings.ContainsKey(name))
                    TranslatableSettings[name] = value;
                AxisSettings.Remove(name);
            }
        }

        /// <summary>The settings as the designer's script reads them.</summary>
        public virtual IDictionary<string, object> GetSerializableObjectForClient()
        {
            var obj = new Dictionary<string, object>(AxisSettings);
            obj["Position"] = Position;
            obj["AxisTranslatableSettings"] = new Dictionary<string, object>(TranslatableSettings);
            return obj;
        }

        public virtual IDictionary<string, object> GetSerializableObjectForDatabaseSettings()
        {
            var settings = new Dictionary<string, object>(AxisSettings);
            settings["Position"] = Position;
            return settings;
        }

        public virtual IDictionary<string, object> GetSerializableObjectForTranslatableDatabaseSettings()
        {
            var settings = new Dictionary<string, object>(TranslatableSettings);
            settings["Position"] = Position;
            return settings;
        }

        public string BuildDatabaseSettingValue()
        {
            return Serializer.Serialize(GetSerializableObjectForDatabaseSettings());
        }

        public string BuildDatabaseTranslatableSettingValue()
        {
            return Serializer.Serialize(GetSerializableObjectForTranslatableDatabaseSettings());
        }

        /// <summary>The hide-if logic is kept on the axis's translatable setting.</summary>
        public void SaveSkipLogic(IQuestionnaireContext context)
        {
            if (AxisTranslatableQuestionSetting != null)
                AxisTranslatableQuestionSetting.SkipLogic = HideIf as IQuestionSettingSkipLogic;
        }

        /// <summary>
        /// A stored value converted to T (JSON objects and arrays included); default(T) when the
        /// setting is absent.
        /// </summary>
        public static T GetSettingValue<T>(IDictionary<string, object> settings, string name)
        {
            object value;
            if (settings == null || name == null || !settings.TryGetValue(name, out value) || value == null)
                return default(T);
            if (value is T)
                return (T)value;
            return Serializer.ConvertToType<T>(value);
        }

        public static void SetSettingValue<T>(IDictionary<string, object> settings, string name, T value)
        {
            settings[name] = value;
        }

        /// <summary>
        /// Builds the axes of a grid from the question's settingName entries, each joined to the
        /// translatableSettingName entry of the provider's language that has the same Position.
        /// When the provider knows the question, the stored settings and the hide-if logic are
        /// attached too.
        /// </summary>
        public static Axis[] FusionTranslatableSettings(IControlDataProvider provider, ISettingProvider settingProvider, string settingName, string translatableSettingName)
        {
            var settings = (settingProvider.GetSettings<Dictionary<string, object>>(settingName) ?? Enumerable.Empty<Dictionary<string, object>>()).ToArray();
            var translations = (settingProvider.GetTranslatableSettings<Dictionary<string, object>>(translatableSettingName) ?? Enumerable.Empty<Dictionary<string, object>>()).ToArray();

            IQuestionSetting[] questionSettings = null;
            ITranslatableQuestionSetting[] translatableQuestionSettings = null;
            var hasQuestion = provider as IHasQuestion;
            if (hasQuestion != null && hasQuestion.Question != null && hasQuestion.Question.Type != null)
            {
                IQuestion question = hasQuestion.Question;
                var definition = question.Type.GetSettingDefinition(settingName);
                var translatableDefinition = question.Type.GetSettingDefinition(translatableSettingName);
                if (definition != null)
                    questionSettings = question.GetQuestionSettings(definition).ToArray();
                if (translatableDefinition != null)
                    translatableQuestionSettings = question.GetQuestionTranslatableSettings(translatableDefinition, settingProvider.Language).ToArray();
            }

            var axes = new Axis[settings.Length];
            for (int i = 0; i < settings.Length; i++)
            {
                var axis = new Axis(settings[i]);
                if (!axis.AxisSettings.ContainsKey("Position"))
                    axis.Position = i;
                int translationIndex = System.Array.FindIndex(translations, t => GetSettingValue<int?>(t, "Position") == axis.Position);
                if (translationIndex < 0 && i < translations.Length && !translations[i].ContainsKey("Position"))
                    translationIndex = i;
                if (translationIndex >= 0)
                    foreach (KeyValuePair<string, object> translation in translations[translationIndex].Where(t => t.Key != "Position"))
                        axis.TranslatableSettings[translation.Key] = translation.Value;
                if (questionSettings != null && i < questionSettings.Length)
                    axis.AxisQuestionSetting = questionSettings[i];
                if (translatableQuestionSettings != null && translationIndex >= 0 && translationIndex < translatableQuestionSettings.Length)
                    axis.AxisTranslatableQuestionSetting = translatableQuestionSettings[translationIndex];
                axis.HideIf = axis.AxisTranslatableQuestionSetting != null ? (ISkipLogic)axis.AxisTranslatableQuestionSetting.SkipLogic : null;
                axes[i] = axis;
            }
            return axes;
        }
    }
}
