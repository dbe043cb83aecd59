using System;

namespace Torrira.Service
{
	/// <summary>
	/// Service configuration definition
	/// </summary>
	public interface IConfiguration
	{
		/// <summary>
		/// The returned keys have the "baseKey." prefix stripped.
		/// </summary>
		IConfiguration Subset(string baseKey);

		bool IsEmpty();

		bool ContainsKey(string key);

		String[] GetKeys(string baseKey);

		String[] GetKeys();

		bool GetBoolean(string key);

		bool GetBoolean(string key, bool defaultValue);

		double GetDouble(string key);

		double GetDouble(string key, double defaultValue);

		float GetFloat(string key);

		float GetFloat(string key, float defaultValue);

		int GetInt(string key);

		/// <summary>
		/// An unparsable value can return 0 instead of the default in the Configuration
		/// implementation.
		/// </summary>
		int GetInt(string key, int defaultValue);

		long GetLong(string key);

		long GetLong(string key, long defaultValue);

		short GetShort(string key);

		short GetShort(string key, short defaultValue);

		String GetString(string key);

		String GetString(string key, string defaultValue);

		String[] GetStringArray(string key);

		/**
         * return all the properties in this configuration file
         * @return a Hashtable with all the Properties in the configuration
         */
		System.Collections.Hashtable Properties
		{
			get;
		}
	}
}
