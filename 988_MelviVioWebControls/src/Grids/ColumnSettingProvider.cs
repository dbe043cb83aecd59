using System.Collections.Generic;
using Evsano.API;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Grids
{
    /// <summary>
    /// The settings of a grid column's cells: a setting of the column's type settings (or its
    /// translatable settings) takes the place of the question's setting of the same name.
    /// </summary>
    public class ColumnSettingProvider : ISettingProvider
    {
        private readonly ISettingProvider baseProvider;

        public ColumnSettingProvider(ISettingProvider baseProvider, Column column)
        {
            this.baseProvider = baseProvider;
            Column = column;
        }

        public Column Column { get; private set; }

        public virtual string Language
        {
            get { return baseProvider.Language; }
        }

        public virtual T GetSetting<T>(string name)
        {
            if (Column.TypeSettings.ContainsKey(name))
                return Axis.GetSettingValue<T>(Column.TypeSettings, name);
            return baseProvider.GetSetting<T>(name);
        }

        public virtual T GetSetting<T>(string name, IVariable variable)
        {
            if (Column.TypeSettings.ContainsKey(name))
                return Axis.GetSettingValue<T>(Column.TypeSettings, name);
            return baseProvider.GetSetting<T>(name, variable);
        }

        public virtual IEnumerable<T> GetSettings<T>(string name)
        {
            return baseProvider.GetSettings<T>(name);
        }

        public virtual T GetTranslatableSetting<T>(string name)
        {
            if (Column.TranslatableSettings.ContainsKey(name))
                return Axis.GetSettingValue<T>(Column.TranslatableSettings, name);
            return baseProvider.GetTranslatableSetting<T>(name);
        }

        public virtual IEnumerable<T> GetTranslatableSettings<T>(string name)
        {
            return baseProvider.GetTranslatableSettings<T>(name);
        }

        public virtual T GetVariableSetting<T>(IVariable variable, string name)
        {
            return baseProvider.GetVariableSetting<T>(variable, name);
        }

        public virtual string GetSettingValueWithoutRecall(string name)
        {
            if (Column.TypeSettings.ContainsKey(name))
                return System.Convert.ToString(Column.TypeSettings[name]);
            return baseProvider.GetSettingValueWithoutRecall(name);
        }

        public virtual string GetVariableTranslatableSetting(IVariable variable, string name)
        {
            return baseProvider.GetVariableTranslatableSetting(variable, name);
        }
    }
}
