/*
 * Read contract for flat, string-keyed settings. Each supported type has a getter without a
 * default, one with a default, and a Try form that reports success, plus key listing and raw
 * access to the backing table.
 */
using System.Collections;
namespace Torrira.Configuration
{
    public interface IConfiguration
    {
        IConfiguration Subset(string baseKey);
        bool IsEmpty();
        bool ContainsKey(string key);
        /// <summary>
        /// In DBConfigService, baseKey selects keys that start with baseKey plus a dot, and the
        /// overload without a parameter lists every key.
        /// </summary>
        string[] GetKeys(string baseKey);
        string[] GetKeys();

        bool GetBoolean(string key);
        bool GetBoolean(string key, bool defaultValue);
        bool TryGetBoolean(string key, out bool value);

        double GetDouble(string key);
        double GetDouble(string key, double defaultValue);
        bool TryGetDouble(string key, out double value);

        float GetFloat(string key);
        float GetFloat(string key, float defaultValue);
        bool TryGetFloat(string key, out float value);


        int GetInt(string key);
        int GetInt(string key, int defaultValue);
        bool TryGetInt(string key, out int value);

        long GetLong(string key);
        long GetLong(string key, long defaultValue);
        bool TryGetLong(string key, out long value);

        short GetShort(string key);
        short GetShort(string key, short defaultValue);
        bool TryGetShort(string key, out short value);


        string GetString(string key);
        string GetString(string key, string defaultValue);
        bool TryGetString(string key, out string value);

        string[] GetStringArray(string key);
        /// <summary>
        /// Raw key/value table behind the getters; in DBConfigService, reading it triggers the
        /// first load.
        /// </summary>
        Hashtable Properties { get; }

    }
}
