/*
 * Forwards every configuration read to an inner IConfiguration that it loads from a file or from
 * an application configuration section. Startup reads the "file" and "section" settings, keeping
 * only the text before any comma, and when a file is named it watches that file so that changes
 * call Invalidate. Invalidate builds a Configuration from the path returned by GetFilePath, or
 * casts the named ConfigurationManager section to IConfiguration. Subclasses override GetFilePath
 * to change where the file is looked for.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Torrira.Common.Logging;

namespace Torrira.Service
{
	public class DefaultConfigService : BasicService, IConfigService, IConfiguration
	{
		#region privates
		private const string FILE = "file";
		private const string SECTION = "section";

		protected IConfiguration _config;
		private string _file;
		private string _section;
		private FileSystemWatcher _fileSystemWatcher;

		public override void Startup(string name, IConfiguration configuration)
		{
			base.Startup(name, configuration);

			_file = configuration.GetString(FILE);
			// Example: "app.config,backup" becomes "app.config".
			if (_file.Contains(","))
			{
				_file = _file.Substring(0, _file.IndexOf(","));
			}
            _section = configuration.GetString(SECTION);
			if (_section.Contains(","))
			{
				_section = _section.Substring(0, _section.IndexOf(","));
			}
			if (!string.IsNullOrEmpty(_file))
			{
				// GetFilePath("") gives the folder, and the file name acts as the watcher's
				// filter, so only changes to that one file raise Changed.
				string tmp = GetFilePath("");
				_fileSystemWatcher = new FileSystemWatcher(tmp, _file);

				_fileSystemWatcher.Changed += new FileSystemEventHandler(ConfigurationFile_Changed);
				_fileSystemWatcher.EnableRaisingEvents = true;
			}

			Invalidate();
		}

		/// <summary>
		/// Replaces the inner configuration directly; the next Invalidate, including one triggered
		/// by a file change, overwrites it.
		/// </summary>
		public void SetConfiguration(IConfiguration configuration)
		{
            _config = configuration;
		}

		public override void Shutdown()
		{
			base.Shutdown();

			_config = null;
		}

		/// <summary>
		/// On failure the error is logged and _config keeps its previous value, which is null if no
		/// load has yet succeeded.
		/// </summary>
		public void Invalidate()
		{
			string filePath = _file;

			try
			{
				if (!string.IsNullOrEmpty(_file))
				{
					filePath = GetFilePath(_file);
					_config = new Configuration(filePath);
				}
				else
				{
					_config =
							(IConfiguration)
							System.Configuration.ConfigurationManager.GetSection(_section);
				}
			}
			catch (Exception ex)
			{
				VxLogger.Instance.LogError("DefaultConfigService failed to get config follow to file/section:" + filePath + "/" + _section, ex);
			}
		}

		/// <summary>
		/// A single save can raise several Changed events, and each one reloads the whole file.
		/// </summary>
		private void ConfigurationFile_Changed(object sender, FileSystemEventArgs e)
		{
			Invalidate();
		}

		/// <summary>
		/// Joins the executing assembly's folder and the file name with a backslash, so an empty
		/// name gives the folder with a trailing backslash.
		/// </summary>
		protected virtual string GetFilePath(string file)
		{
			return
				Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + file;
		}
		#endregion

		#region IConfiguration Members
		/// <summary>
		/// The members below throw NullReferenceException while _config is null, such as before a
		/// successful load or after Shutdown.
		/// </summary>
		public int GetInt(string key, int defaultValue)
		{
			return _config.GetInt(key, defaultValue);
		}

		public int GetInt(string key)
		{
			return _config.GetInt(key);
		}


		public string[] GetKeys()
		{
			return _config.GetKeys();
		}

		public string[] GetKeys(string baseKey)
		{
			return _config.GetKeys(baseKey);
		}

		public long GetLong(string key, long defaultValue)
		{
			return _config.GetLong(key, defaultValue);
		}

		public long GetLong(string key)
		{
			return _config.GetLong(key);
		}

		public double GetDouble(string key, double defaultValue)
		{
			return _config.GetDouble(key, defaultValue);
		}

		public double GetDouble(string key)
		{
			return
				_config.GetDouble(key);
		}

		public string[] GetStringArray(string key)
		{
			return _config.GetStringArray(key);
		}

		public float GetFloat(string key, float defaultValue)
		{
			return _config.GetFloat(key, defaultValue);
		}

		public float GetFloat(string key)
		{
			return _config.GetFloat(key);
		}

		public short GetShort(string key, short defaultValue)
		{
			return _config.GetShort(key, defaultValue);
		}

		public short GetShort(string key)
		{
			return _config.GetShort(key);
		}

		public IConfiguration Subset(string baseKey)
		{
			return _config.Subset(baseKey);
		}

		public bool GetBoolean(string key, bool defaultValue)
		{
			return _config.GetBoolean(key, defaultValue);
		}

		public bool GetBoolean(string key)
		{
			return _config.GetBoolean(key);
		}


		public bool ContainsKey(string key)
		{
			return _config.ContainsKey(key);
		}

		public bool IsEmpty()
		{
			return _config.IsEmpty();
		}

		public string GetString(string key, string defaultValue)
		{
			return _config.GetString(key, defaultValue);
		}

		public string GetString(string key)
		{
			return _config.GetString(key);
		}

		public Hashtable Properties
		{
			get { return _config.Properties; }
		}
		#endregion
	}
}
