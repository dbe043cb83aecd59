using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using Evsano.API;
using Evsano.API.ListRandomization;

namespace MelviVio.Web.Controls.Grids
{
    /// <summary>
    /// Represents a column axis
    /// </summary>
    public class Column : Axis, IRandomizable
    {
        /// <summary>
        /// Column settings, equivalent to <see cref="Evsano.API.Axis.AxisSettings"/>
        /// </summary>
        public IDictionary<string, object> ColumnSettings
        {
            get { return AxisSettings; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Column"/> class.
        /// </summary>
        public Column() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Column"/> class.
        /// </summary>
        /// <param name="axis">The axis.</param>
        public Column(Axis axis) : base(axis)
        {
            // The remaining lines flatten a nested "TranslatableTypeSettings" dictionary into the
            // top level of the source axis's translatable settings, then remove the nested key.
            // This changes the passed-in axis, not only this copy.
            ValidateSettingIsTranslatable("Label");
            if (axis.TranslatableSettings.ContainsKey("TranslatableTypeSettings"))
            {
                // A value that is not a dictionary is treated as empty, so the key is still
                // removed.
                foreach (KeyValuePair<string, object> typeSetting in axis.TranslatableSettings["TranslatableTypeSettings"] as IDictionary<string, object> ?? new Dictionary<string, object>())
                {
                    axis.TranslatableSettings[typeSetting.Key] = typeSetting.Value;
                }
                axis.TranslatableSettings.Remove("TranslatableTypeSettings");
            }
        }

        /// <summary>
        /// Gets the type of the column.
        /// </summary>
        public ColumnType ColumnType
        {
            get
            {
                // ColumnType may be stored either as an enum name, such as "CheckBox", or as its
                // numeric byte text; both forms are accepted.
                var value = GetColumnSettingValue<string>("ColumnType");
                ColumnType columnType;
                byte columns;
                if (System.Enum.TryParse<ColumnType>(value, out columnType))
                {
                    columns = (byte)columnType;
                }
                else
                {
                    // When neither parse succeeds, columns stays 0 and the result is ColumnType 0,
                    // which the factories treat as a plain Column.
                    byte.TryParse(value, out columns);
                }
                return (ColumnType)columns;
            }
            // Always written back in name form, so a numeric stored value becomes a name after any
            // set.
            set { SetColumnSettingValue<string>("ColumnType", value.ToString()); }
        }

        /// <summary>
        /// Common settings for all types of columns.
        /// Column specific settings are retrieved/set on the TypeSettings dictionary.
        /// </summary>
        public IDictionary<string, object> TypeSettings
        {
            get
            {
                // Created and stored on first read, so callers can add entries to the returned
                // dictionary and have them kept.
                var typeSettings = GetColumnSettingValue<IDictionary<string, object>>("TypeSettings");
                if (typeSettings == null)
                {
                    typeSettings = new Dictionary<string, object>();
                    SetColumnSettingValue<IDictionary<string, object>>("TypeSettings", typeSettings);
                }
                return typeSettings;
            }
        }

        /// <summary>
        /// Gets or sets the column web <see cref="System.Drawing.Color"/> column value
        /// </summary>
        public string WebColor
        {
            get { return GetColumnSettingValue<string>("WebColor"); }
            set { SetColumnSettingValue<string>("WebColor", value); }
        }

        /// <summary>
        /// Gets or sets the column width
        /// </summary>
        public string Width
        {
            get { return GetColumnSettingValue<string>("Width"); }
            set { SetColumnSettingValue<string>("Width", value); }
        }

        /// <summary>
        /// Id of the choice list used to display in dropdown column type or as slider handles
        /// This value is taken from the column settings as "ChoiceListId"
        /// </summary>
        public int? ChoiceListId
        {
            get { return GetColumnSettingValue<int?>("ChoiceListId"); }
            set
            {
                SetColumnSettingValue<int?>("ChoiceListId", value);
            }
        }

        /// <summary>
        /// Gets or sets the setting provider.
        /// </summary>
        /// <value>
        /// The setting provider.
        /// </value>
        public ISettingProvider SettingProvider { get; internal set; }

        public bool IsMultipleCellColumnType
        {
            // Only choice columns of these three kinds render one cell per choice; dropdown and
            // slider choice columns do not.
            get { return this is ChoiceVariableColumn && (ColumnType == ColumnType.RadioButton || ColumnType == ColumnType.CheckBox || ColumnType == ColumnType.ImageSelector); }
        }

        public T GetColumnSettingValue<T>(string name)
        {
            return GetSettingValue<T>(ColumnSettings, name);
        }

        public T GetColumnTypeSettingValue<T>(string name)
        {
            return GetSettingValue<T>(TypeSettings, name);
        }

        public void SetColumnSettingValue<T>(string name, T value)
        {
            SetSettingValue<T>(ColumnSettings, name, value);
        }

        public T GetColumnTranslatableSettingValue<T>(string name)
        {
            return GetSettingValue<T>(TranslatableSettings, name);
        }

        public void SetColumnTranslatableSettingValue<T>(string name, T value)
        {
            SetSettingValue<T>(TranslatableSettings, name, value);
        }

        public override IDictionary<string, object> GetSerializableObjectForClient()
        {
            var obj = base.GetSerializableObjectForClient();
            // Only the Label is encoded here; other labels in the base object are sent as they
            // stand.
            obj["Label"] = HttpUtility.HtmlEncode(Label); // html encodes on client
            return obj;
        }

        public override IDictionary<string, object> GetSerializableObjectForDatabaseSettings()
        {
            var db = base.GetSerializableObjectForDatabaseSettings();
            // ChoiceListId is not written to the database settings, so it must be supplied again
            // after loading.
            db.Remove("ChoiceListId");
            return db;
        }

        public override IDictionary<string, object> GetSerializableObjectForTranslatableDatabaseSettings()
        {
            var settings = base.GetSerializableObjectForTranslatableDatabaseSettings();
            // Label is dropped from translatable storage; Left and Right labels are decoded back
            // from their HTML-encoded form.
            settings.Remove("Label");
            if (settings.ContainsKey("LeftLabel"))
            {
                settings["LeftLabel"] = HttpUtility.HtmlDecode(System.Convert.ToString(settings["LeftLabel"]));
            }
            if (settings.ContainsKey("RightLabel"))
            {
                settings["RightLabel"] = HttpUtility.HtmlDecode(System.Convert.ToString(settings["RightLabel"]));
            }
            return settings;
        }

        /// <summary>
        /// Instantiates a column of the specified type. 
        /// The column will be of class <see cref="ChoiceVariableColumn"/> if it's a choice type
        /// or <see cref="VariableColumn"/> if it's a variable type
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static Column FromType(ColumnType type)
        {
            // Slider always becomes a choice column here, but FromAxis does so only when VarType
            // is 0.
            if (type == ColumnType.CheckBox || type == ColumnType.DropDownList || type == ColumnType.RadioButton || type == ColumnType.ImageSelector || type == ColumnType.Slider)
            {
                return new ChoiceVariableColumn(type, new ColumnChoice[0]);
            }
            if (type != 0)
            {
                return new VariableColumn(type);
            }
            return new Column { ColumnType = type };
        }

        public static Column FromAxis(Axis axis)
        {
            var column = new Column(axis);
            // A slider with a nonzero VarType falls through to VariableColumn.
            if (column.ColumnType == ColumnType.CheckBox || column.ColumnType == ColumnType.DropDownList || column.ColumnType == ColumnType.RadioButton || column.ColumnType == ColumnType.ImageSelector || (column.ColumnType == ColumnType.Slider && GetSettingValue<byte>(column.TypeSettings, "VarType") == 0))
            {
                return new ChoiceVariableColumn(axis);
            }
            if (column.ColumnType != 0)
            {
                return new VariableColumn(axis);
            }

            return column;
        }
    }
}
