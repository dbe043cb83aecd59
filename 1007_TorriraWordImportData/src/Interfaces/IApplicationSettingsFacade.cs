namespace Torrira.WordImport.Data.Interfaces;

public interface IApplicationSettingsFacade
{
    /// <summary>
    ///     Gets value associated with a specified application setting
    /// </summary>
    /// <param name="key">the key under which the setting is stored</param>
    /// <returns>the value stored under the given key</returns>
    string GetSetting(string key, string defaultValue = "");
}
