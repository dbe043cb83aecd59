/*
 * Wraps an Axis as a grid row, reading row flags from AxisSettings and the left, right and
 * open-end labels from TranslatableSettings. FromAxis first builds a plain Row only to read
 * RowType, then re-wraps the same axis as VariableRow, TitleRow or TextRow, or falls back to the
 * plain Row. The serialization overrides HTML-encode the labels for the client and HTML-decode
 * them for translatable database settings. Label forwards to LeftLabel for randomization.
 */
using System.Collections.Generic;
using System.Web;
using Evsano.API;
using Evsano.API.ListRandomization;

namespace MelviVio.Web.Controls.Grids
{
    /// <summary>
    /// Represents a row axis
    /// </summary>
    public class Row : Axis, IRandomizable
    {
        public Row() { }

        /// <summary>
        /// Base constructor for the subclasses FromAxis picks; the three label keys are passed to
        /// ValidateSettingIsTranslatable before any subclass constructor body runs.
        /// </summary>
        protected Row(Axis axis) : base(axis)
        {
            ValidateSettingIsTranslatable("LeftLabel");
            ValidateSettingIsTranslatable("RightLabel");
            ValidateSettingIsTranslatable("OpenEndRowLabel");
        }

        public bool RandomizationDisabled
        {
            get { return GetRowSettingValue<bool>("RandomizationDisabled"); }
            set { SetRowSettingValue<bool>("RandomizationDisabled", value); }
        }

        public RowType RowType
        {
            // RowType is stored as a byte and cast back to the enum; the protected setter lets
            // only subclasses fix a row's type.
            get { return (RowType)GetRowSettingValue<byte>("RowType"); }
            protected set { SetRowSettingValue<byte>("RowType", (byte)value); }
        }

        public string WebColor
        {
            get { return GetSettingValue<string>(AxisSettings, "WebColor"); }
            set { SetSettingValue<string>(AxisSettings, "WebColor", value); }
        }

        public string LeftLabel
        {
            get { return GetTranslatableSettingValue<string>("LeftLabel"); }
            set { SetTranslatableSettingValue<string>("LeftLabel", value); }
        }

        public OpenEndSettings OpenEnd
        {
            get { return GetRowSettingValue<OpenEndSettings>("OpenEnd"); }
            set { SetRowSettingValue<OpenEndSettings>("OpenEnd", value); }
        }

        public string OpenEndRowLabel
        {
            get { return GetTranslatableSettingValue<string>("OpenEndRowLabel"); }
            set { SetTranslatableSettingValue<string>("OpenEndRowLabel", value); }
        }

        public string RightLabel
        {
            get { return GetTranslatableSettingValue<string>("RightLabel"); }
            set { SetTranslatableSettingValue<string>("RightLabel", value); }
        }

        public T GetRowSettingValue<T>(string name)
        {
            return GetSettingValue<T>(AxisSettings, name);
        }

        public void SetRowSettingValue<T>(string name, T value)
        {
            SetSettingValue<T>(AxisSettings, name, value);
        }

        public T GetTranslatableSettingValue<T>(string name)
        {
            return GetSettingValue<T>(TranslatableSettings, name);
        }

        public void SetTranslatableSettingValue<T>(string name, T value)
        {
            SetSettingValue<T>(TranslatableSettings, name, value);
        }

        public static Row FromAxis(Axis axis)
        {
            var row = new Row(axis);
            // On a matching case the probe Row is discarded and the subclass is built from the
            // original axis, so its settings are read again there.
            switch (row.RowType)
            {
                case RowType.Variable:
                    return new VariableRow(axis);

                case RowType.Title:
                    return new TitleRow(axis);

                case RowType.Text:
                    return new TextRow(axis);

                // Any other RowType value returns the probe Row itself, as a plain row.
                default:
                    return row;
            }
        }

        public override IDictionary<string, object> GetSerializableObjectForClient()
        {
            var obj = base.GetSerializableObjectForClient();
            // Html encodes labels on client
            obj["LeftLabel"] = HttpUtility.HtmlEncode(LeftLabel);
            obj["RightLabel"] = HttpUtility.HtmlEncode(RightLabel);
            obj["OpenEndRowLabel"] = HttpUtility.HtmlEncode(OpenEndRowLabel);
            // Removes the translatable settings since we already encode them here
            obj.Remove("AxisTranslatableSettings");
            return obj;
        }

        public override IDictionary<string, object> GetSerializableObjectForTranslatableDatabaseSettings()
        {
            // Decoding before storage reverses the client encoding, so a label arriving as "A
            // &amp; B" is stored as "A & B".
            var db = base.GetSerializableObjectForTranslatableDatabaseSettings();
            db["LeftLabel"] = HttpUtility.HtmlDecode(LeftLabel);
            db["RightLabel"] = HttpUtility.HtmlDecode(RightLabel);
            db["OpenEndRowLabel"] = HttpUtility.HtmlDecode(OpenEndRowLabel);
            return db;
        }

        #region IRandomizable Members

        /// <summary>
        /// Overriding these Axis members makes randomization see LeftLabel as the row's label and
        /// RandomizationDisabled as its fixed flag; assigning Label writes LeftLabel.
        /// </summary>
        public override string Label
        {
            get { return LeftLabel; }
            set { LeftLabel = value; }
        }

        public override bool SequentiallyFixed
        {
            get { return RandomizationDisabled; }
        }

        #endregion
    }
}
