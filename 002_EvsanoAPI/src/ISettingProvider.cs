/*
 * Looks up named settings: typed single values or sequences, translatable variants, per-variable
 * values, and a raw string without recalls applied.
 */
using Evsano.API.Entities;
using System.Collections.Generic;

namespace Evsano.API
{
    public interface ISettingProvider
    {
        string Language { get; }
        T GetSetting<T>(string name);
        T GetSetting<T>(string name, IVariable variable);
        IEnumerable<T> GetSettings<T>(string name);
        T GetTranslatableSetting<T>(string name);
        IEnumerable<T> GetTranslatableSettings<T>(string name);
        T GetVariableSetting<T>(IVariable variable, string name);
        string GetSettingValueWithoutRecall(string name);
        string GetVariableTranslatableSetting(IVariable variable, string name);
    }
}
